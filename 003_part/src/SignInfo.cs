using UnityEngine;

/// <summary>
/// The server's sign-up counts (onGotSignData): the current match id, the players signed up for
/// each group PK and each single PK, and the CP contest count.
/// </summary>
public class SignInfo
{
	public string matchId = "";
	public int fullCoinJoinNum = 0;
	public int fullDiamondJoinNum = 0;
	public int pk1JoinNum = 0;
	public int pk2JoinNum = 0;
	public int pk3JoinNum = 0;
	public int pk4JoinNum = 0;
	public int cpcount = 0;
}
