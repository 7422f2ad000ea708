/*
 * Gift push panel for a single gift type. The static Show opens the panel through UIManager,
 * stores the type on the instance captured in Awake and calls Refresh. Refresh moves the confirm
 * button, close button and confirm label to per-type positions for three of the gift types, picks
 * the confirm text from platform SDK checks, and loads the logo and button sprites named after the
 * type's integer value. OnClickBuy maps the same three types to purchase ids, and OnClose hides
 * the panel.
 */
using UnityEngine;

[System.Serializable]
public enum ShowBoxGiftType
{
    人物礼包 = 1,
    vip礼包 = 2,
    宠物喂养礼包 = 3,
    鞋子礼包 = 4,
    功夫熊大礼包 = 5,
    光头强礼包 = 6,
    动感熊大礼包 = 7,
    优惠礼包 = 8,
    联通包月礼包 = 9,
    StageComplete = 10, // the stage-complete gift push (Testing's menu item)
}

public class ShowGiftBoxPushUI : MonoBehaviour
{
    /// <summary>
    /// Local positions copied onto the confirm button by Refresh, one set per gift layout.
    /// </summary>
    public Vector3 confirmButtonPosForGift4,
        confirmButtonPosForGift5, 
        confirmButtonPosForGift6, 
        confirmButtonPosForGift7;

    public Vector3 closeButtonPosForGift4,
     closeButtonPosForGift5,
     closeButtonPosForGift6,
     closeButtonPosForGift7;

    public Vector3 confirmButtonTextPosForGift4,
         confirmButtonTextPosForGift5,
         confirmButtonTextPosForGift6,
         confirmButtonTextPosForGift7;


    public ShowBoxGiftType mGiftType;

    public GameObject btnConfirm;
    public GameObject btnClose;

    public UILabel labConfirmButton;

    public UISprite spConfirmButton;
    public UISprite spCloseButton;

    public UITexture txtLogo;
    /// <summary>
    /// Set only in Awake, so Show works only once this panel has been awakened; before that it is
    /// null.
    /// </summary>
    internal static ShowGiftBoxPushUI instance;
    public static void Show(ShowBoxGiftType type)
    {
        UIManager.self.ShowPanel(UIManager.self.ShowGiftBoxPushUI, true);

        // The type must be stored before Refresh, because every asset name and position below is
        // derived from it.
        instance.mGiftType = type;

        instance.Refresh();
    }



    void Awake()
    {
        instance = this;
    }


    [ContextMenu("刷新")]
    public void Refresh()
    {
        // Gift types without a case here keep whatever positions the buttons already have.
        switch (mGiftType)
        {
            case ShowBoxGiftType.功夫熊大礼包:
                btnConfirm.transform.localPosition = confirmButtonPosForGift5;
                btnClose.transform.localPosition = closeButtonPosForGift5;
                labConfirmButton.transform.localPosition = confirmButtonTextPosForGift5;
                break;
            case ShowBoxGiftType.光头强礼包:
                btnConfirm.transform.localPosition = confirmButtonPosForGift6;
                btnClose.transform.localPosition = closeButtonPosForGift6;
                labConfirmButton.transform.localPosition = confirmButtonTextPosForGift6;
                break;
            case ShowBoxGiftType.动感熊大礼包:
                btnConfirm.transform.localPosition = confirmButtonPosForGift7;
                btnClose.transform.localPosition = closeButtonPosForGift7;
                labConfirmButton.transform.localPosition = confirmButtonTextPosForGift7;
                break;
        }

        // Without an SDK manager the label keeps its current text.
        if(PlatformSDKManager.instance != null)
        {
            if(PlatformSDKManager.instance.aldeniaSdk.UseValidateUI() || PlatformSDKManager.instance.aldeniaSdk.IsOppoChannel())
            {
                labConfirmButton.text = "立即购买";
            }
            else
            {
                labConfirmButton.text = "立即解锁";
            }
        }

        //logo
        txtLogo.mainTexture = Resources.Load("Textures/ShowGiftBoxPushUI/gift_" + (int)mGiftType, typeof(Texture2D)) as Texture2D;
        // The path uses the enum's integer value, so 光头强礼包 loads gift_6; MakePixelPerfect then
        // resizes the widget to the loaded texture.
        txtLogo.MakePixelPerfect();

        //close button
        spCloseButton.spriteName = "gift_" + (int)mGiftType + "_close";
        // For 光头强礼包 this sprite name is gift_6_close.
        spCloseButton.MakePixelPerfect();

        //confirm button
        spConfirmButton.spriteName = "gift_" + (int)mGiftType + "_button";
        // For 光头强礼包 this sprite name is gift_6_button.
        spConfirmButton.MakePixelPerfect();

    }


    public void OnClickBuy()
    {
        // Records this panel as the origin of the charge before the payment call starts.
        PaymentManagerDemo.instance.chargeUI = UITag.人物礼包推送界面_ShowGiftBoxPushUI;
        // Gift types without a case start no purchase.
        switch (mGiftType)
        {
            case ShowBoxGiftType.功夫熊大礼包:
                PaymentManagerDemo.instance.onPayEquips(604, false);
                break;
            case ShowBoxGiftType.光头强礼包:
                PaymentManagerDemo.instance.onPayEquips(608, false);
                break;
            case ShowBoxGiftType.动感熊大礼包:
                PaymentManagerDemo.instance.onPayEquips(609, false);

                break;
        }
    }
    public void OnClose()
    {
        UIManager.self.ShowPanel(UIManager.self.ShowGiftBoxPushUI,false);
    }
}
