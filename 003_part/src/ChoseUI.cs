using UnityEngine;

/// <summary>
/// The group PK chooser (UIManager.choseUI, opened for "fullPK"): how many players have signed up
/// for the coin and the diamond group PK. Signing up itself happens on the challenge screen.
/// </summary>
public class ChoseUI : MonoBehaviour {

	public static ChoseUI self;

	public UILabel fullCoinNumLabel;
	public UILabel fullDiamondNumLabel;

	void Awake()
	{
		self = this;
	}

	/// <summary>
	/// The counts show a placeholder until the sign data arrives and refresh fills them in.
	/// </summary>
	void OnEnable()
	{
		fullCoinNumLabel.text = "获取中";
		fullDiamondNumLabel.text = "获取中";
		ChallengeManger.self.GetSignData();
	}

	public void refresh()
	{
		fullCoinNumLabel.text = "" + ChallengeManger.self.serverSignInfo.fullCoinJoinNum;
		fullDiamondNumLabel.text = "" + ChallengeManger.self.serverSignInfo.fullDiamondJoinNum;
	}

	void OnEnterClick()
	{
		UIManager.self.ShowPanel(UIManager.self.challengeNewUI, true);
		OnClose();
	}

	void OnClose()
	{
		UIManager.self.ShowPanel(gameObject, false);
	}
}
