/*
 * Panel that closes itself or calls openKefu on the platform SDK.
 */
using UnityEngine;

public class CustomerService : MonoBehaviour
{
    public void OnClose()
    {
        UIManager.self.ShowPanel(gameObject, false);
    }
    
    public void OnClickComplaint()
    {
        PlatformSDKManager.instance.aldeniaSdk.openKefu();
    }
}
