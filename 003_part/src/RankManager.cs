/*
 * Keeps a daily top-ten score table and the day's longest distance in PlayerPrefs. Each rank is
 * stored under "rank1" to "rank10" as role_pet_score_day. Start publishes self and calls Read,
 * which clears any slot whose stored day of the month differs from today. scores caches the slots
 * in descending order, index 0 for rank 1. AddRankData inserts a score into both the cache and the
 * stored strings.
 */
using UnityEngine;
using BearCommon;

/// <summary>
/// 排名管理类。
/// </summary>
public class RankManager : MonoBehaviour
{	
	private static int MaxRank = 10;
	/// <summary>
	/// The default day of -1 never equals a day of the month, so a slot that was never stored is
	/// reset on the first Read.
	/// </summary>
	static string defaultData = "1_1_0_-1";
	
	private int[] scores;
	public static RankManager self;
	public int highDistance = 0;
	void Start()
    {
        self = this;
        Read();
    }
	
	void Read()
    {
        scores = new int[MaxRank];
        for (int i = 1; i <= MaxRank; i++)
        {
            // Any slot from another day resets the slot and also resets highDistance. As a result,
            // the day's best distance starts again from 0.
            if (int.Parse(PlayerPrefs.GetString("rank" + (i), defaultData).Split('_')[3]) != System.DateTime.Now.Day)
            {//如果是新的一天
                scores[i - 1] = 0;
                PlayerPrefs.SetString("rank" + (i), "1_1_0_" + System.DateTime.Now.Day);
                PlayerPrefs.SetString("highDistance", MD5Code.Encode("0"));
            }
            else
            {//如果不是新的一天
                int data = int.Parse(PlayerPrefs.GetString("rank" + (i), defaultData).Split('_')[2]);
                scores[i - 1] = data;
            }
        }
        highDistance = int.Parse(MD5Code.Decode(PlayerPrefs.GetString("highDistance", MD5Code.Encode("0"))));
    }
	
	void Update()
    {
	}
	/// <summary>
	/// 保存最高游戏距离
	/// </summary>
	public void saveDistance()
    {
        int curHDistance = int.Parse(MD5Code.Decode(PlayerPrefs.GetString("highDistance", MD5Code.Encode("0"))));//当前最高距离
        if (Mathf.FloorToInt(BearUIManager.getInstance().mInf.GetGameDistance()) > curHDistance)
        {//如果大于最高距离则保存
            // The distance is floored before both the comparison and the save, so 1234.9 is stored
            // as 1234.
            PlayerPrefs.SetString("highDistance", MD5Code.Encode(Mathf.FloorToInt(BearUIManager.getInstance().mInf.GetGameDistance()).ToString()));
        }
        highDistance = int.Parse(MD5Code.Decode(PlayerPrefs.GetString("highDistance", MD5Code.Encode("0"))));//贷到排行榜读取最高距离入口
    }
	/// <summary>
	/// 根据输入的排名获得排行榜的数据,字符串的格式为："角色名_宠物名_值_排名日期"。
	/// </summary>
	/// <returns>
	/// The rank data.
	/// </returns>
	/// <param name='rank'>
	/// Rank.
	/// </param>
	public static string GetRankData(int rank)
    {
        return PlayerPrefs.GetString("rank" + rank, defaultData);
    }
	//根据序号获取该名次积分
	public int getRankScore(int index)
    {
        // index is 0-based, while GetRankData takes the 1-based rank.
        return scores[index];
	}
	//判断距离是否是当日最长距离
	public bool isHighDistance(int distance)
    {
		return distance>int.Parse(MD5Code.Decode(PlayerPrefs.GetString("highDistance", MD5Code.Encode("0"))));
	}
	//判断积分是否在当前排行榜前十
	public bool isHighScore(int score)
    {
	    for (int i = 0; i < MaxRank; i++)
        {
	        if (score < scores[i])
				
	            return false;
	    }
	    return true;
	}
	
	public string getBeatInfo()
    {
		return "";
	}
	/// 当玩家游戏结束，则更新排行榜信息
	public void AddRankData(string roleId, string petId, int score)
    {
	    int rank;
	    for (rank = 0; rank < MaxRank; rank++)//比较积分
        {
	        // The score has to be strictly greater, so a tie is placed below the existing equal
	        // scores. A score lower than all ten is dropped.
	        if (score > scores[rank])
            {
	            break;
	        }
	    }
	    if (rank < MaxRank)
        {
	        // Shifts from the bottom up, so the entry at rank 10 falls off. Worked example: with
	        // scores 90, 50, 0 and a new score of 70, the list becomes 90, 70, 50 and the old rank
	        // 2 string moves to rank 3.
	        for (int i = MaxRank - 1; i > rank; i--)
            {
	            scores[i] = scores[i - 1];
	            PlayerPrefs.SetString("rank" + (i + 1), PlayerPrefs.GetString("rank" + (i), defaultData));
	        }
	        scores[rank] = score;
	        PlayerPrefs.SetString("rank" + (rank + 1), roleId + '_' + petId + '_' + score + '_' + System.DateTime.Now.Day);
	    }
	}
}
