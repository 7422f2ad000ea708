/*
 * Inspector-set pair of a row object and its label for one privilege line.
 */
using UnityEngine;

[System.Serializable]
public class VIPPrivilage
{
	public GameObject item;
	public UILabel  message;
}
