/*
 * Empty component: its Start and Update methods do nothing.
 */
using UnityEngine;

public class PhysicControl : MonoBehaviour {
	
	void Start () {
	
	}
	
	void Update () {
	
	}
}
