/*
 * A shoe gift panel. Each time it is enabled, it sets the button caption from two aldeniaSdk
 * checks and replays its position tweens. Tapping buy tags the charge origin as this panel and
 * requests item 629.
 */
using UnityEngine;

public class ShoesGiftUI : MonoBehaviour
{
	public UILabel btnlab; 

	public static ShoesGiftUI instance;

	public TweenPosition[] myAni;

	void Awake()
	{
		instance = this;
	}

	void OnEnable()
	{
		if (btnlab != null)
		{
			if ((PlatformSDKManager.instance.aldeniaSdk.UseValidateUI()) || (PlatformSDKManager.instance.aldeniaSdk.IsOppoChannel()))
			{
				btnlab.text = "30元购买";
			}
			else
			{
				btnlab.text = "立即领取";
			}
		}

		// Each tween is reset before PlayForward, so it replays on every enable instead of staying
		// at its end position.
		for (int i = 0; i < myAni.Length; i++)
		{
			myAni[i].ResetToBeginning();
			myAni[i].PlayForward();
		}
	}

	public static void Show()
	{
		UIManager.self.ShowPanel(UIManager.self.ShoesGiftUI);
	}

    public void OnClickBuy()
    {
        PaymentManagerDemo.instance.chargeUI = UITag.鞋子礼包界面;
        PaymentManagerDemo.instance.onPayEquips(629, false);
    }

    public void OnClose()
    {
        UIManager.self.ShowPanel(UIManager.self.ShoesGiftUI, false);
    }
}
