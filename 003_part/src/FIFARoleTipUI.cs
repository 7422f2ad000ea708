/*
 * show finds a role to unlock, stores its id, and fills {y} with that role's name; onSure starts
 * that role's purchase and closes the panel.
 */
using UnityEngine;

public class FIFARoleTipUI : MonoBehaviour {
	private int lockRoleId = 0; 
	public UILabel roleTipLabel;
	public void show(string str)
	{
		lockRoleId = RoleManager.self.getUnlockRoleId();

		str = str.Replace("{y}",WordConfig.ROLE_NAMES[lockRoleId]??"");
		roleTipLabel.text = str;
	}

	void onSure()
	{
		// Ids below 4 pay item 600 plus the id, and others 601 plus the id; for example, 2 gives
		// 602 and 4 gives 605.
		if(lockRoleId< 4)
		{
			PaymentManagerDemo.instance.onPayEquips(600+lockRoleId,false);
		}
		else
		{
			PaymentManagerDemo.instance.onPayEquips(600+lockRoleId+1,false);
		}		
		OnClose();
	}
	
	void OnClose()
	{
        UIManager.self.ShowPanel(UIManager.self.FIFARoleTipUI.gameObject, false);
	}
}
