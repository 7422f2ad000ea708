using UnityEngine;

/// <summary>
/// The challenge rank panel (UIManager.challengeUI), shown by ChallengeManger.RefreshChallengeRank
/// when a group's ranking arrives. Its ChallengeListViewGroup builds the rows and keeps
/// settleTimeLabel counting down to the group's settlement.
/// </summary>
public class ChallengeUI : MonoBehaviour {

	public static ChallengeUI self;

	public UILabel settleTimeLabel;

	void Awake()
	{
		self = this;
	}

	void OnClose()
	{
		UIManager.self.ShowPanel(gameObject, false);
	}
}
