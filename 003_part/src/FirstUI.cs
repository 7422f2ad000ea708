using UnityEngine;

/// <summary>
/// The challenge hub (UIManager.firstUI): the entries to the group PK, the single PK and the CP
/// contest, and the message box with its unread count. The screens it opens hide it again when
/// a run starts from them.
/// </summary>
public class FirstUI : MonoBehaviour {

	public static FirstUI self;

	public GameObject unReadNumBack;
	public UILabel unReadNumLabel;

	void Awake()
	{
		self = this;
	}

	/// <summary>
	/// Asks for the unread message count each time the hub opens; the reply comes back through
	/// ChallengeManger.RefreshUserMsgList.
	/// </summary>
	void OnEnable()
	{
		ChallengeManger.self.GetUserMsgList();
	}

	//刷新邮件的数量，并显示背景
	public void RefreshLabel(int num)
	{
		if (num > 0)
		{
			unReadNumBack.SetActive(true);
			unReadNumLabel.text = "" + num;
		}
		else
		{
			unReadNumBack.SetActive(false);
			unReadNumLabel.text = "";
		}
	}

	void OnMsgClick()
	{
		ChallengeManger.self.ShowUserMsg();
	}

	void OnFullPKClick()
	{
		PlatformSDKManager.instance.aldeniaSdk.JumpIntoGameType("fullPK");
	}

	void OnSinglePKClick()
	{
		PlatformSDKManager.instance.aldeniaSdk.JumpIntoGameType("singlePK");
	}

	void OnCPClick()
	{
		PlatformSDKManager.instance.aldeniaSdk.JumpIntoGameType("CP");
	}

	void OnClose()
	{
		UIManager.self.ShowPanel(gameObject, false);
	}
}
