/*
 * A popup panel: show activates it, tapping its image reports the click to the platform SDK and
 * destroys the panel, and cancel hides it so UIManager can move on to its next popup.
 */
using UnityEngine;

public class ActivityPanel : MonoBehaviour {

    public GameObject img;
    public GameObject empty;

    public void show()
    {
        gameObject.SetActive(true);
    }

    void Start(){
    }

    void Update()
    { 
    }

    void onEmptyClick() {
    }

    void onImageClick() {

        PlatformSDKManager.instance.aldeniaSdk.onActivityClick();
        Destroy(this.gameObject);
    }

    void OnCancel()
    {
        UIManager.self.ShowPanel(gameObject, false);
        UIManager.self.isShowingPopWin = false;
        UIManager.self.showPopWindows();
    }
}
