using UnityEngine;

/// <summary>
/// The player's sign-up for one group PK mode: the mode, the server group, the best score sent
/// in it, and the match it belongs to. ChallengeManger keeps one per mode and stores it in
/// PlayerPrefs.
/// </summary>
public class JoinTypeInfo
{
	public SignType signType = SignType.NotJoin;
	public int groupId = -1;
	public int highScore = 0;
	public string matchId = "-1";
}
