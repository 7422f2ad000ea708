/*
 * One flippable reward card. Bind loads a CardItem, Show runs the CardAnima intro, and the
 * animation's half-way events report back through the stored callback. A click either opens the
 * VIP purchase panel or hands the card to CardUI, and GiveReward grants the bound item and
 * switches the card's look to rewarded. Reset puts the card face-down and clears the callback, so
 * it can be reused.
 */
using UnityEngine;

public class CardItemUI : MonoBehaviour {
    public GameObject leafLeft;
    public GameObject leafRight;
    public GameObject rlBack;
    public GameObject rlContent;
    public GameObject rlFlag;
    public GameObject rlFlag2;
    public UISprite spLogo;
    public UILabel labNum;
    public UISprite spBg;
    public GameObject rlEffect;
    public bool isShowContent = false;
    public bool isShowVip = false;
    public bool isVipItem = false;

    private CardAnima anima;

    public Item bindItem;

    public CardItem bindCard;
    public int bindIndex;
    private CallBack_Void_B onShowResult = null;
    
    void Awake()
    {
        // Registers OnHalf with the animation, so the flip events reach this card.
        anima = GetComponent<CardAnima>();
        anima.SetHalfEvent(OnHalf);
    }

    public void Reset()
    { 
        anima.reset();
        onShowResult = null;
        anima.enabled = false;
        rlBack.SetActive(true);
        rlContent.SetActive(false);
        isShowContent = false;
        if(leafLeft != null)
        { 
            leafLeft.SetActive(false);
        }
        if (leafRight != null)
        {
            leafRight.SetActive(false);
        }
        rlFlag2.SetActive(isVipItem);
        transform.localEulerAngles = Vector3.zero;
        rlEffect.SetActive(false);
        spBg.spriteName = "fpgn_1";
    }

    /// <summary>
    /// Grants the item as an "id_count" string through WordConfig, which is the same format the
    /// picture alert parses. It then turns on the effect and the rewarded background.
    /// </summary>
    public void GiveReward(bool showTip = true)
    {
        string rStr = bindItem.id + "_" + bindItem.count;
        WordConfig.addUserItem(rStr);
        if (showTip)
        {
            UIManager.self.ShowAlertTipWithPic(rStr, 3);

        }
        rlEffect.SetActive(true);
        spBg.spriteName = "fpgn_6";
    }

    public void ShowContent(bool isGet)
    {
        rlBack.SetActive(false);
        rlContent.SetActive(true);
        rlFlag2.SetActive(isVipItem);
        isShowContent = true;
        if (isGet)
        {
            spBg.spriteName = "fpgn_6";
        }
        else 
        {
            rlEffect.SetActive(false);
            spBg.spriteName = "fpgn_6";
        }
    }

    /// <summary>
    /// A null itemId becomes "", so the Item is always built with a string.
    /// </summary>
    public void Bind(CardItem card, bool showFlag = false)
    {
        bindCard = card;
        bindItem = new Item(card.itemId ?? "", card.count);
        spLogo.spriteName = bindItem.spriteName;
        labNum.text = "x"+bindItem.count;
        rlFlag.SetActive(false);
    }

    /// <summary>
    /// The callback is kept until Reset, and OnHalf invokes it. A null anima skips the animation,
    /// and then the callback never runs.
    /// </summary>
    public void Show(CallBack_Void_B callback, float delay = 0)
    {
        onShowResult = callback;
        if (anima != null)
        {
            anima.timeToShow = delay;
            anima.reset();
            anima.startIntro(false);
        }
    }

    public void Hide()
    {
        if (anima != null)
        {
            anima.startOutro();
        }

    }
    /// <summary>
    /// The first half-way event passes false and the second passes true. Other counts, or a null
    /// callback, do nothing.
    /// </summary>
    public void OnHalf(int times)
    {
        if (times == 1)
        {
            if(onShowResult != null)
            { 
                onShowResult(false);
            }
            
        }
        else if(times == 2)
        {
            if (onShowResult != null)
            { 
                onShowResult(true);
            }
        }
    }
    /// <summary>
    /// The VIP state is refreshed before any check. Cards already revealed ignore clicks, and
    /// VIP-only cards open the purchase panel for non-VIP players instead of being picked.
    /// </summary>
    public void OnClickCard()
    {
        CardUI.instance.hasVip = (VipManager.instance.getVipLevel() > 0);
        if (isShowContent)
            return;
        if (isVipItem && !CardUI.instance.hasVip)
        {
            
            VipManager.instance.vipImpl.showVIPPurchasePanel();
            return;
        }
        CardUI.instance.OnClickItem(this);
    }

    /// <summary>
    /// After a successful purchase the click is retried, and it now passes the VIP check if the
    /// level went above zero.
    /// </summary>
    void OnBuyVipResult(bool result, int parma1, int param2)
    {
        if (result)
        {
            OnClickCard();
        }
    }
}
