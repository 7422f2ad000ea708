/*
 * Panel for the 360 ranking event: it shows the event period from the SDK, and its join handler
 * turns on rank PK mode and opens the shop once the player is logged in.
 */
using UnityEngine;

public class Rank360UI : MonoBehaviour
{
    public static Rank360UI self;
    public UILabel time;
    void Awake()
    {
        self = this;
    }

    void Start()
    {
        time.text = "活动时间：" + PlatformSDKManager.instance.aldeniaSdk.Rank360Time;
    }

    public void OnClose()
    {
        UIManager.self.ShowPanel(UIManager.self.Rank360UI, false);
    }
    private void onJoinClick()
    {
        ChallengeManger.self.enterSignType = SignType.NotJoin;
        // Without a login nothing is switched on. The login is started and the panel stays open
        // for another tap.
        if (PlatformSDKManager.instance.IsLogin())
        {
            PlatformSDKManager.instance.aldeniaSdk.Set360RankPkModel(true);
            if (UIManager.self.MainUI != null) UIManager.self.MainUI.SendMessage("OnShop", SendMessageOptions.DontRequireReceiver);
            OnClose();
        }
        else
        {
            PlatformSDKManager.instance.Login();
        }
    }

    private void onRankClick()
    {
        SDKLinkUIManager.instance.showRank();
    }
}
