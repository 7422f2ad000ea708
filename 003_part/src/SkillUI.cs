/*
 * Skill upgrade panel for four props. On each enable it replays the board's slide-in tween and
 * redraws every slot from the levels stored in PropManager. Each slot shows its level as a
 * fraction of five and either the price of the next level or, at the cap, no buy button. The Up
 * methods ask PropManager whether an upgrade is allowed, apply it, then redraw only that slot.
 */
using UnityEngine;

public class SkillUI : MonoBehaviour {
	public GameObject tweenBoard;
	public Transform skill1;
	public Transform skill2;
	public Transform skill3;
	public Transform skill4;
	
	//下个级别价格
	private int[] prices = new int[5] {500, 800, 1200, 1800, 2600};
	
	void OnEnable() {
		TweenPosition t = tweenBoard.GetComponent<TweenPosition>();
		// Resetting before enabling makes the slide-in start from its first frame every time the
		// panel opens.
		t.ResetToBeginning();
		t.enabled = true;
		UpdateSkill(skill1, PropType.MAGNET);
		UpdateSkill(skill2, PropType.FLYER);
		UpdateSkill(skill3, PropType.DOUBLECOIN);
		UpdateSkill(skill4, PropType.STARTFLYER);
	}
	
	private void Update() {
	}
	
	private void UpdateSkill(Transform skillPanel, PropType type)
	{
		
		switch(type)
		{
			case PropType.MAGNET:
				// The level over a cap of five becomes a fill ratio, for example level 2 gives
				// 0.4.
				skillPanel.Find("level").GetComponent<UISprite>().fillAmount = PropManager.self.magnetLevel/5f;
			
				if (PropManager.self.magnetLevel < 5)
				{
					skillPanel.Find("buyBtn").Find("price").GetComponent<UILabel>().text = prices[PropManager.self.magnetLevel].ToString();		
				} else {
					// At level 5 there is no price to index, so the buy button is hidden instead.
					skillPanel.Find("buyBtn").gameObject.SetActive(false);
				}
				break;
			case PropType.FLYER:
				skillPanel.Find("level").GetComponent<UISprite>().fillAmount = PropManager.self.flyerLevel/5f;
			
				if (PropManager.self.flyerLevel < 5)
				{
					skillPanel.Find("buyBtn").Find("price").GetComponent<UILabel>().text = prices[PropManager.self.flyerLevel].ToString();		
				} else {
					skillPanel.Find("buyBtn").gameObject.SetActive(false);
				}
				break;
			case PropType.DOUBLECOIN:
				skillPanel.Find("level").GetComponent<UISprite>().fillAmount = PropManager.self.doubleCoinLevel/5f;
			
				if (PropManager.self.doubleCoinLevel < 5)
				{
					skillPanel.Find("buyBtn").Find("price").GetComponent<UILabel>().text = prices[PropManager.self.doubleCoinLevel].ToString();		
				} else {
					skillPanel.Find("buyBtn").gameObject.SetActive(false);
				}
				break;
			case PropType.STARTFLYER:
				skillPanel.Find("level").GetComponent<UISprite>().fillAmount = PropManager.self.startflyerLevel/5f;
			
				if (PropManager.self.startflyerLevel < 5)
				{
					skillPanel.Find("buyBtn").Find("price").GetComponent<UILabel>().text = prices[PropManager.self.startflyerLevel].ToString();		
				} else {
					skillPanel.Find("buyBtn").gameObject.SetActive(false);
				}
				break;
		}
	}
		
	private void UpMagnet()
	{
		if (PropManager.self.CanUpProp(PropType.MAGNET))
		{
			// The slot is redrawn only after a successful upgrade, so a refused upgrade leaves the
			// display unchanged.
			PropManager.self.UpProp(PropType.MAGNET);
			UpdateSkill(skill1, PropType.MAGNET);
		}
	}
	
	private void UpFlyer()
	{
		if (PropManager.self.CanUpProp(PropType.FLYER))
		{
			PropManager.self.UpProp(PropType.FLYER);
			UpdateSkill(skill2, PropType.FLYER);
		}
	}
	
	private void UpDoublecoin()
	{
		if (PropManager.self.CanUpProp(PropType.DOUBLECOIN))
		{
			PropManager.self.UpProp(PropType.DOUBLECOIN);
			UpdateSkill(skill3, PropType.DOUBLECOIN);
		}
	}
	private void UpStartFlyer()
	{
		if (PropManager.self.CanUpProp(PropType.STARTFLYER))
		{
			PropManager.self.UpProp(PropType.STARTFLYER);
			UpdateSkill(skill4, PropType.STARTFLYER);
		}
	}
	
	private void OnClose()
	{	
		UIManager.self.ShowPanel(this.gameObject, false);
	}
}
