/*
 * An empty MonoBehaviour; it holds no state and defines no behaviour.
 */
using UnityEngine;

public class StoreKitManager:MonoBehaviour
{	
}
