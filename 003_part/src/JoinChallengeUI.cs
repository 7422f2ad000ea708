using UnityEngine;

/// <summary>
/// Sign-up for the challenges (UIManager.joinChallengeUI), shown by MainUI.OnChallengeClick while
/// the player has no nickname: a nickname and a portrait (1-6). The nickname goes to the server
/// (ChallengeManger.UpdateUserName); once accepted, refresh stores both and opens the challenge
/// screen.
/// </summary>
public class JoinChallengeUI : MonoBehaviour {

	public static JoinChallengeUI self;

	public UIInput nameInput;
	public ImageLoader portraitImage;

	private int portraitIndex = 1;

	void Awake()
	{
		self = this;
	}

	/// <summary>
	/// The nickname the platform already knows for the player, if any, is offered as the default.
	/// </summary>
	void OnEnable()
	{
		ChallengeManger.self.GetNickName();
		nameInput.text = ChallengeManger.self.nickName;
		ShowPortrait();
	}

	/// <summary>
	/// Steps to the next of the six portraits.
	/// </summary>
	void OnPortraitClick()
	{
		portraitIndex = portraitIndex % 6 + 1;
		ShowPortrait();
	}

	void ShowPortrait()
	{
		Texture2D tex = Resources.Load("Portrait/portrait" + portraitIndex, typeof(Texture2D)) as Texture2D;
		portraitImage.ImageLoad(tex);
	}

	void OnJoinClick()
	{
		string nickName = nameInput.text.Trim();
		if (nickName.Length == 0)
		{
			UIManager.self.showAlertTip("请输入昵称！", 3.3f);
			return;
		}
		ChallengeManger.self.UpdateUserName(nickName);
	}

	/// <summary>
	/// The server accepted the nickname (it may return it changed). The portrait is stored as its
	/// resource name, "portrait1".."portrait6".
	/// </summary>
	public void refresh(string nickName)
	{
		ChallengeManger.self.NickName = nickName;
		ChallengeManger.self.MyPortrait = "portrait" + portraitIndex;
		UIManager.self.ShowPanel(gameObject, false);
		UIManager.self.ShowPanel(UIManager.self.challengeNewUI, true);
	}

	void OnClose()
	{
		UIManager.self.ShowPanel(gameObject, false);
	}
}
