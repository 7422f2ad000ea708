using UnityEngine;

/// <summary>
/// One row of a challenge group's ranking, as the server's rank replies give it (uid, nickname,
/// score, rank). mySelf marks the player's own row.
/// </summary>
public class ChallengeUserInfo
{
	public string userId = "";
	public string nickName = "";
	public string score = "0";
	public int rank = 0;
	public bool mySelf = false;

	/// <summary>
	/// The rival's portrait (1-6). It is the one kept per sign type and user id, the same key the
	/// rank rows and the run's rival display use; a rival without one gets a random one, kept
	/// from then on.
	/// </summary>
	public int imageIndex
	{
		get
		{
			SignType signType = ChallengeManger.self.enterSignType;
			int index = PlayerPrefs.GetInt(((int)signType).ToString() + userId, 0);
			if (index == 0)
			{
				index = Random.Range(1, 7);
				ChallengeManger.self.AddUids(userId, index, signType);
			}
			return index;
		}
	}
}
