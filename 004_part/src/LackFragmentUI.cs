/*
 * Runs the missing-fragment dialog, which offers a free choice that sends the player into a game
 * and a paid choice that buys pearls. Enabling the dialog selects one of the two at random. The
 * tab handlers keep isFree, the label colours, the tab sprites and the confirm text in step, and
 * the confirm button acts on whichever tab is selected.
 */
using UnityEngine;

public class LackFragmentUI : MonoBehaviour
{

    public UILabel OnSureLabel;
    public UILabel PayLabel;
    public UILabel FreeLabel;
    public UISprite PaySprite;
    public UISprite FreeSprite;
    public GameObject payDes;


    public Color selectColor;
    public Color unSelectColor;
    bool isFree = true;
    public void OnEnable()
    {
        // The integer overload of Random.Range excludes 100, so 0 to 49 selects the free tab and
        // 50 to 99 the paid one, an even split.
        int pattern = Random.Range(0, 100);
		if (pattern < 50)
        {
            OnFreeButton();
        }
        else
        {
            OnPayButton();
        }

    }

    public void OnFreeButton()
    {
        isFree = true;

        FreeLabel.color = selectColor;
        PayLabel.color = unSelectColor;

        PaySprite.spriteName = "sjhd_tk2";
        FreeSprite.spriteName = "sjhd_tk1";

        OnSureLabel.text = "前往收集";
        payDes.SetActive(false);
      

    }

    public void OnPayButton()
    {
        isFree = false;

        FreeLabel.color = unSelectColor;
        PayLabel.color = selectColor;

        PaySprite.spriteName = "sjhd_tk1";
        FreeSprite.spriteName = "sjhd_tk2";

        OnSureLabel.text = "购  买";

        payDes.SetActive(true);
      
    }

    public void OnSureButton()
    {
        if (isFree)//前往收集  免费
        {
            // Resets the collected-jewel count and clears the result-screen flag before both
            // screens close and a game starts.
            JewelManager.instance.resetGetJewelCount();
            JewelManager.instance.isShowJewelResultUI = false;

            JewelManager.instance.jewelImpl.SendLog(102);
            JewelManager.instance.jewelImpl.SendPageLog(2, "碎片缺少界面", "前往收集", "前往收集按钮次数");

            JewelManager.instance.jewelImpl.CloseLackFragmentUI();
            JewelManager.instance.jewelImpl.CloseJewelUI();
            JewelManager.instance.jewelImpl.StartGameFromLackFragmentUI();
        }
        else //support发送 650
        {
            // Sets this flag before the charge tag and the BUY_650 purchase request.
            JewelManager.instance.isFromLackFragmentUI = true;

            JewelManager.instance.jewelImpl.SendLog(103);
            JewelManager.instance.jewelImpl.SendPageLog(2, "碎片缺少界面", "购买", "购买按钮次数");

            JewelManager.instance.jewelImpl.SetChargeUITag((int)UITagJewel.JewelLackUITag);
            JewelManager.instance.jewelImpl.BuyPearlWithMoney((int)JewelConst.BUY_650);
        }


    }

    public void OnCloseButton()
    {
        JewelManager.instance.jewelImpl.CloseLackFragmentUI();
    }

}
