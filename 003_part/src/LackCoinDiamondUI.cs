/*
 * Prompts about a missing resource with a buy-or-claim button and, on confirm, runs the caller's
 * callback with the stored id. Show stores the id, callback and tip and builds the label through
 * getPreDes; OnSure closes the panel before invoking the callback.
 */
using UnityEngine;
using GameData;
using GameUtil;
using BearGame;

public class LackCoinDiamondUI : MonoBehaviour
{
    public UILabel tipLabel;
    public UILabel buyDes;

    private CallBack_Void_S mCallback = null;

    public string mTip;
    public int mID;
    public BuyType mType = BuyType.None;

    public void Show( string tip, int id, CallBack_Void_S callback = null, BuyType pType = BuyType.None, int lackType = 0 )
    {
        if ( PlatformSDKManager.instance.aldeniaSdk.isShowBuy )
        {
            buyDes.text = "购买";
        }
        else
        {
            buyDes.text = "领取";
        }

		// When the SDK shows neither the lack-of-wealth panel nor the buy label and a callback
		// exists, the callback runs at once with the id as text and the panel stays hidden; with
		// no callback the panel still opens.
		if( PlatformSDKManager.instance.aldeniaSdk.IsShowLackWealthUI () == false && PlatformSDKManager.instance.aldeniaSdk.isShowBuyLable () == false )
		{
			if(callback != null)
			{
                callback( id + "" );
				return;
			}
		}

        mID = id;
        mCallback = callback;
        mTip = tip;
        tipLabel.text = getPreDes( lackType );

        mType = pType;

        UIManager.self.ShowPanel( gameObject, true );

        if( ResurrectionUI.self != null && ResurrectionUI.self.gameObject.activeInHierarchy )
        {
            ResurrectionUI.self.isCanClickBtn = true;
        }
    }

    public void OnSure()
    {
        OnClose();

        if( mCallback != null )
        {
            string data = mID.ToString();
            
            mCallback( data );

            // buyType is set only after the callback has returned.
            if( mType != BuyType.None )
                PaymentManagerDemo.instance.buyType = mType;
        }
    }

    public void OnClose()
    {
        if( PlatformSDKManager.instance.aldeniaSdk.discountStr != "" )
        {
            PlatformSDKManager.instance.aldeniaSdk.discountStr = "";
        }

        UIManager.self.ShowPanel( gameObject, false );
    }

    public string getPreDes( int type )
    {
        // 1 prefixes a diamond shortage, 2 coins, 3 to 6 melon, peach, honey and apple; 0 keeps
        // the tip as given and any other value blanks the label.
        switch( type )
        {
            case 0: return mTip;
            case 2: return "金币不足, " + mTip;
            case 1: return "钻石不足, " + mTip;
            case 3: return "西瓜不足, " + mTip;
            case 4: return "桃子不足, " + mTip;
            case 5: return "蜂蜜不足, " + mTip;
            case 6: return "苹果不足, " + mTip;
            default:
                return "";
        }
    }
}
