/*
 * Role picker for the relay mode, keeping its selection and counters in
 * DeathRelayManager.instance. OnEnable either restores the last confirmed role or resets the
 * choice to 0, shows today's free count or the infinite label, and picks which buttons to show
 * based on whether every role is unlocked. OnClickRole stores the clicked role id and updates the
 * preview. OnSure then takes one of three paths: buy a locked role, join using a free or infinite
 * count, or offer to buy infinite count. Both purchase paths clear the join flags and set a buy
 * flag before handing off to PaymentManagerDemo.
 */
using UnityEngine;

public class DeathrelayUI : MonoBehaviour {
	
	public static DeathrelayUI instance;
	//选中状态
	public GameObject[] highlightGO;

	public UISprite selectedRole;
	public UILabel selectedRoleName;

	public GameObject roleHint;

	public UILabel todayCount;
	public GameObject xiongerFree;

	public GameObject midBtn;
	
	public GameObject rightBtn;

	public GameObject roleBagBtn;

	/// <summary>
	/// Assigned in OnEnable, and OnClickRole and OnSure read it, so the panel must have been
	/// enabled before either runs.
	/// </summary>
	private static DeathRelayManager Minstamce;
	
	
    public void Awake()
    {
        instance = this;
    }

    public void Start () {
	    
	}

    public void OnEnable()
	{
	    Minstamce = DeathRelayManager.instance;
        // With no confirmed selection, the role id is reset to 0, which OnSure treats as "nothing
        // chosen".
        if (!Minstamce.isSuccessSelected)
	    {	
            selectedRole.gameObject.SetActive(false);
            roleHint.SetActive(true);
            selectedRoleName.text = "";
            Minstamce.selectedRoleID = 0;
        }
        else
        {
            selectedRole.gameObject.SetActive(true);
            roleHint.SetActive(false);
            
            SetSelectedRoleHighlight(Minstamce.selectedRoleID);
            // The role id indexes the sprite and name arrays directly, so each selectable id needs
            // an entry in both.
            selectedRole.spriteName = Minstamce.touxiangSpriteNames[Minstamce.selectedRoleID];
            selectedRoleName.text = Minstamce.roleNames[Minstamce.selectedRoleID];
        }
	    
	    // Zero hides the free badge and any other value shows it; the count label below is
	    // separate and shows "无限" when the count is infinite.
	    if (Minstamce.todayFreeCount == 0)
	    {
	        xiongerFree.SetActive(false);
	    }
        else xiongerFree.SetActive(true);
	    
		
		if(Minstamce.isInfiniteCount)
		{
			todayCount.text = "无限";
		}
		else
		{
			todayCount.text = Minstamce.todayFreeCount + "";
		}

	    // When every role is unlocked only the middle button shows; otherwise the right button and
	    // the role bag button show instead.
	    if (RoleManager.self.IsUnLockAll())
	    {
	        midBtn.SetActive(true);
	        rightBtn.SetActive(false);
	        roleBagBtn.SetActive(false);
	    }
	    else
	    {
            midBtn.SetActive(false);
            rightBtn.SetActive(true);
            roleBagBtn.SetActive(true); 
	    }
	}
	
	
	//点击角色按钮
	public void OnClickRole(GameObject obj)
	{
		// Each role button's object name must be its role id as an integer, otherwise int.Parse
		// throws.
		int tempID = int.Parse(obj.name);
		
		selectedRole.gameObject.SetActive(true);
		roleHint.SetActive(false);
		
		Minstamce.selectedRoleID = tempID;
		
		SetSelectedRoleHighlight(tempID);
		selectedRole.spriteName = Minstamce.touxiangSpriteNames[tempID];
		selectedRoleName.text = Minstamce.roleNames[tempID];
	}
	
	//设置选中状态
	private void SetSelectedRoleHighlight(int index)
	{
        // Each highlight object's name is parsed as a role id; only the one matching index stays
        // active, so index 0 hides all unless an object is named "0".
        foreach (GameObject go in highlightGO)
		{
			if(int.Parse(go.name) == index)
			{
				go.SetActive(true);
			}
			else
			{
				go.SetActive(false);
			}
		}
	}
	
	
	public void OnClose()
	{
        UIManager.self.ShowPanel(UIManager.self.DeathRelayPanleUI, false);
	}

    /// <summary>
    /// 背包按钮
    /// </summary>
    public void OnRoleBagBtn()
    {
        // Opens the payment flow for item 29.
        PaymentManagerDemo.instance.onPayEquips(29, false);
    }

	public void OnSure()
	{
		// Role id 0 means nothing was chosen.
		if(Minstamce.selectedRoleID == 0)
		{
			UIManager.self.showAlertTip("请选择接力角色", 3.3f);
			return;
		}
		// Role 2 skips the lock check; for other roles the unlock query uses the id minus one.
		if (Minstamce.selectedRoleID != 2 && !RoleManager.self.IsRoleUnlock(Minstamce.selectedRoleID - 1))
		{
		    int PayId;
            // Ids 1 to 4 map to 600 to 603, and ids 5 and up map to 600 plus the id; for example,
            // id 3 gives 602 and id 5 gives 605.
            if (Minstamce.selectedRoleID - 1 < 4)
            {
                PayId = 600 + Minstamce.selectedRoleID - 1;
            }
		    else
            {
                PayId = 600 + Minstamce.selectedRoleID;
		    }
            BuyItem item = PaymentManagerDemo.instance.getBuyItem(PayId);
            H_PayType payType = PaymentManagerDemo.instance.GetPayType(item);
            string tip = "是否购买该角色。";
            // If funds fall short, BuyRole opens payment directly; otherwise the player confirms
            // first.
            bool lack = IsLack(payType, item);
            if (lack)
            {
                BuyRole();
            }
            else
            {
                UIManager.self.commonShowTipUI.Show(tip, new CallBack_Void(BuyRole), null);
            }
		} 
		else if(Minstamce.todayFreeCount > 0 || Minstamce.isInfiniteCount) //有免费次数
		{
			Debug.Log("isJoinDeathRalay is true");
			// These flags record the joined selection, which OnEnable restores the next time the
			// panel opens.
			Minstamce.isJoinDeathRalay = true;
			Minstamce.isCanJoinDeatRelay = true;
            Minstamce.isSuccessSelected = true;
            UIManager.self.ShowPanel(UIManager.self.DeathRelayPanleUI, false);
		}
		else //无免费次数，去购买
		{
		    Debug.Log("lack free count");
		    BuyItem item = PaymentManagerDemo.instance.getBuyItem(14);
		    string tip = "今日免费次数用完,是否话费140钻石购买无限接力";
            // Accepting the dialog runs BuyInfiniteCount.
            UIManager.self.commonShowTipUI.Show(tip, new CallBack_Void(BuyInfiniteCount), null);
		}
		
	}

    /// <summary>
    /// 是否金额不足
    /// </summary>
    /// <param name="type"></param>
    /// <param name="item"></param>
    /// <returns></returns>
    private bool IsLack(H_PayType type, BuyItem item)
    {
        // Compares the item's diamand price against the balance for its currency; RMB and
        // unrecognised pay types always count as short.
        switch (type)
        {
            case H_PayType.ByDiamond:
                if (item.diamand > PlayerData.Diamond) return true;
                break;
            case H_PayType.ByCoin:
                if (item.diamand > PlayerData.Coin) return true;
                break;
            case H_PayType.ByMelon:
                if (item.diamand > PlayerData.Melon) return true;
                break;
            case H_PayType.ByPeach:
                if (item.diamand > PlayerData.Peach) return true;
                break;
            case H_PayType.ByRMB:   //人名币支付，默认不足，调出购买
                return true;
            default:
                return true;
        }
        return false;
    }

    /// <summary>
    /// 购买无限次数
    /// </summary>
    public void BuyInfiniteCount()
    {
        // Clears the join flags and marks the purchase as coming from this panel before paying for
        // item 14.
        Minstamce.isJoinDeathRalay = false;
        Minstamce.isDeathUIBuyInfinite = true;
        Minstamce.isCanJoinDeatRelay = false;
        PaymentManagerDemo.instance.onPayEquips(14, false);
    }

    /// <summary>
    /// 购买角色
    /// </summary>
    public void BuyRole()
    {
        Minstamce.isJoinDeathRalay = false;
        Minstamce.isCanJoinDeatRelay = false;
        Minstamce.isDeathUIBuyRole = true;
        // Uses the same id-to-pay-id mapping as OnSure.
        if (Minstamce.selectedRoleID - 1 < 4)
        {
            PaymentManagerDemo.instance.onPayEquips(600 + Minstamce.selectedRoleID - 1, false);
        }
        else
        {
            PaymentManagerDemo.instance.onPayEquips(600 + Minstamce.selectedRoleID, false); 
        }
    }
}
