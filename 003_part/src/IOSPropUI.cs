/*
 * Prop shop panel for the iOS payment flow. It replays its board's slide-in tween on each enable,
 * shows owned prop counts every frame and maps each buy action to one PayType purchase.
 */
using UnityEngine;
using BearCommon;

public class IOSPropUI : MonoBehaviour
{

    public UILabel helmetNum;
    public UILabel playtimeDoubleCoinNum;
    public UILabel startFlyerNum;
    public UILabel magnetNum;
    public GameObject tweenBoard;

    private void OnEnable()
    {
        TweenPosition tp = tweenBoard.GetComponent<TweenPosition>();
        // The tween is reset and re-enabled only if the board has a TweenPosition, so the slide-in
        // runs from its start each time the panel opens.
        if (tp)
        {
            tp.ResetToBeginning();
            tp.enabled = true;
        }
    }


    private void Update()
    {
        // The counts are rewritten every frame, so a purchase shows up on the next frame without
        // any refresh call.
        helmetNum.text = "已有:" + PropManager.helmetNum.ToString();
        playtimeDoubleCoinNum.text = "已有:" + PropManager.playtimeDoubleCoinNum.ToString();
        startFlyerNum.text = "已有:" + PropManager.startFlyerNum.ToString();
        magnetNum.text = "已有:" + PropManager.magnetNum.ToString();

    }

    private void BuyHelmet()
    {
        IOSPaymentManager.instance.onPayEquips((int)PayType.helmetTen);
    }

    private void OnClose()
    {
        PlayerData.self.hidePropShop();
        // Closing hides the prop shop through PlayerData and restores the game state saved in
        // Master.preGameState.
        Master.gameState = Master.preGameState;
    }


    private void BuyRolePackage()
    {
        IOSPaymentManager.instance.onPayEquips((int)PayType.rolePackage);
    }

    private void BuyCoin()
    {
        IOSPaymentManager.instance.onPayEquips((int)PayType.gift);
    }

    private void BuyParkage()
    {
        IOSPaymentManager.instance.onPayEquips((int)PayType.rolePackageExtra);
    }

    private void BuyStartFly()
    {
        IOSPaymentManager.instance.onPayEquips((int)PayType.startFlyTen);
    }

    private void BuyMagnet()
    {
        IOSPaymentManager.instance.onPayEquips((int)PayType.magnetTen);
    }

    private void BuyPlaytimeDouble()
    {
        // The playtime double coin prop is bought as PayType.coinTwoFiveTen.
        IOSPaymentManager.instance.onPayEquips((int)PayType.coinTwoFiveTen);
    }

}
