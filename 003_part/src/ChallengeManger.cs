/*
 * Tracks the player's challenge and PK state and relays requests for it to the platform SDK.
 * Sign-up status, group, high score and last match id for each match kind are kept in PlayerPrefs.
 * Awake sets the static self reference and copies the two full-match kinds into in-memory
 * JoinTypeInfo objects, so anything reading self or those objects needs Awake to have run first.
 * Fees, rewards and score lists arrive as underscore-delimited strings and overwrite the defaults.
 * Update drives a simulated opponent score and a once-per-second countdown. Request methods show
 * the loading overlay, and the matching refresh callbacks hide it and update whichever panels are
 * open.
 */
using UnityEngine;

public class ChallengeManger : MonoBehaviour {
	/// <summary>
	/// Assigned in Awake; other scripts reach the single scene instance through it, so it is null
	/// until that instance has awoken.
	/// </summary>
	public static ChallengeManger self;
	public string fullCoinReward;
	public string fullDiamondReward;
	public string singleCoin1Reward;
	public string singleCoin2Reward;
	public string singleDiamond1Reward;
	public string singleDiamond2Reward;
	public string revengeReward;

	public bool isFirstInChallenge
	{
		// Stored as 1 or 0, so a missing key reads as false.
		get { return PlayerPrefs.GetInt("isFirstInChallenge",0) == 1 ? true : false;}
		set { PlayerPrefs.SetInt("isFirstInChallenge",value ? 1 : 0); }
	}
	public int isGetFullCoinPoint
	{
		get { return PlayerPrefs.GetInt("isGetFullCoinPoint",0);}
		set { PlayerPrefs.SetInt("isGetFullCoinPoint",value); }
	}
	public int isGetFullDiamondPoint
	{
		get { return PlayerPrefs.GetInt("isGetFullDiamondPoint",0);}
		set { PlayerPrefs.SetInt("isGetFullDiamondPoint",value); }
	}

	/// <summary>
	/// The local player's own entry; GetSortedOtherChallengeUsersInfo uses its rank to exclude the
	/// player from the ranking list.
	/// </summary>
	public ChallengeUserInfo mChallengeUserInfo = null;
	public ChallengeUserInfo[] rankChallengeUsersInfo = null;

	public int fullDiamondJoinFee = 20;
	public int fullCoinJoinFee = 2000;
	public int singleCoin1JoinFee = 600;
	public int singleCoin2JoinFee = 2000;
	public int singleDiamond1JoinFee = 10;
	public int singleDiamond2JoinFee = 30;
	public int revengeFee = 20;

	/// <summary>
	/// Kept as text and parsed by getScoreList on demand, so a non-numeric value from setScoreList
	/// only fails there, at the moment it is read.
	/// </summary>
	public string singleCoin1ScoreList = "2";
	public string singleCoin2ScoreList = "2";
	public string singleDiamond1ScoreList = "4";
	public string singleDiamond2ScoreList = "5";
	public string revengeScoreList = "3";

	public SignInfo serverSignInfo;
	public SignType serverSignType;

	public VSState vsUIState = VSState.NO;

	/// <summary>
	/// Target score for the simulated opponent; virtualEnemyScore climbs toward it while a single
	/// PK is active.
	/// </summary>
	public SinglePKInfo singleEnemyPKInfo = new SinglePKInfo();
	/// <summary>
	/// Remaining countdown in whole ticks; Update lowers it once per refreshStep after refresh() is
	/// called, and GetOverTime formats it.
	/// </summary>
	public int overTime = 0;
	public int virtualEnemyScore = 0;

	private float waitTime = 0.0f;
	/// <summary>
	/// Raises the displayed opponent score toward its target in steps. After at least one second
	/// has built up, it adds 15 to 99 (the integer Random.Range excludes its upper bound) and
	/// clamps to the target. Example: target 120, score 0, a roll of 60 gives 60, then a roll of 80
	/// gives 140, which is clamped to 120, and then nothing more happens.
	/// </summary>
	private void SetVirtualEnemyScore()
	{
		// Time keeps building up even once the target is reached, so the first step after a new
		// target may come at once.
		waitTime += Time.deltaTime;
		
		if(virtualEnemyScore < singleEnemyPKInfo.score)
		{
			if(waitTime > 1.0f)
			{
				waitTime = 0.0f;
				virtualEnemyScore += Random.Range(15,100);
				
				if(virtualEnemyScore > singleEnemyPKInfo.score)
				{
					virtualEnemyScore = singleEnemyPKInfo.score;
				}
			}
		}
	}

	public SignType SingleCoin1SignType
	{
		// A missing key reads as SignType value 0; the four single-match sign states are each
		// persisted under their own key.
		get{ return (SignType)PlayerPrefs.GetInt("SingleCoin1SignType", 0); }
		set{ PlayerPrefs.SetInt("SingleCoin1SignType", (int)value); }
	}

	public SignType SingleCoin2SignType
	{
		get{ return (SignType)PlayerPrefs.GetInt("SingleCoin2SignType", 0); }
		set{ PlayerPrefs.SetInt("SingleCoin2SignType", (int)value); }
	}

	public SignType SingleDiamond1SignType
	{
		get{ return (SignType)PlayerPrefs.GetInt("SingleDiamond1SignType", 0); }
		set{ PlayerPrefs.SetInt("SingleDiamond1SignType", (int)value); }
	}

	public SignType SingleDiamond2SignType
	{
		get{ return (SignType)PlayerPrefs.GetInt("SingleDiamond2SignType", 0); }
		set{ PlayerPrefs.SetInt("SingleDiamond2SignType", (int)value); }
	}

	/// <summary>
	/// Clears the persisted sign state of one single-match kind; any other SignType, including full
	/// matches and revenge, is ignored.
	/// </summary>
	public void ReSetSingeSingType(SignType signType)
	{
		if(signType == SignType.Single_Coin1)
		{
			SingleCoin1SignType = SignType.NotJoin;
		}
		else if(signType == SignType.Single_Coin2)
		{
			SingleCoin2SignType = SignType.NotJoin;
		}
		else if(signType == SignType.Single_Diamond1)
		{
			SingleDiamond1SignType = SignType.NotJoin;
		}
		else if(signType == SignType.Single_Diamond2)
		{
			SingleDiamond2SignType = SignType.NotJoin;
		}
	}

	/// <summary>
	/// Marks a single-match kind as joined by storing that same SignType as its own state; other
	/// types are ignored.
	/// </summary>
	public void SetSingleTypeInfoAfterSignSuccess(SignType signType)
	{
		if(signType == SignType.Single_Coin1)
		{
			SingleCoin1SignType = SignType.Single_Coin1;
		}
		else if(signType == SignType.Single_Coin2)
		{
			SingleCoin2SignType = SignType.Single_Coin2;
		}
		else if(signType == SignType.Single_Diamond1)
		{
			SingleDiamond1SignType = SignType.Single_Diamond1;
		}
		else if(signType == SignType.Single_Diamond2)
		{
			SingleDiamond2SignType = SignType.Single_Diamond2;
		}
	}

	public SignType FullDiamondSignType
	{
		get{ return (SignType)PlayerPrefs.GetInt("FullDiamondSignType", 0); }
		set{ PlayerPrefs.SetInt("FullDiamondSignType", (int)value); }
	}

	public int FullDiamondGroupId
	{
		// The default of -1 matches the value ResetFullDiamondTypeInfo writes, so "never joined"
		// and "reset" read back the same.
		get{ return PlayerPrefs.GetInt("FullDiamondGroupId", -1); }
		set{ PlayerPrefs.SetInt("FullDiamondGroupId", value); }
	}

	public int FullDiamondHighScore
	{
		get{ return PlayerPrefs.GetInt("FullDiamondHighScore", 0); }
		set{ PlayerPrefs.SetInt("FullDiamondHighScore", value); }
	}

	/// <summary>
	/// Clears both the in-memory JoinTypeInfo and its persisted copy. The in-memory group becomes
	/// 0, while the stored one becomes -1.
	/// </summary>
	public void ResetFullDiamondTypeInfo()
	{
		fullDiamondJoinTypeInfo.signType = SignType.NotJoin;
		fullDiamondJoinTypeInfo.groupId = 0;
		fullDiamondJoinTypeInfo.highScore = 0;
		fullDiamondJoinTypeInfo.matchId = "-1";
		FullDiamondSignType = SignType.NotJoin;
		FullDiamondGroupId = -1;
		FullDiamondHighScore = 0;
	}

	public int severGroupId;
	/// <summary>
	/// Copies serverSignType and severGroupId into storage and memory, so both fields must hold the
	/// server's reply before this is called. The high score restarts at 0, and the match id is
	/// taken from LastMatchId as currently stored.
	/// </summary>
	public void SetfullDiamondJoinTypeInfoAfterSignSuccess()
	{
		FullDiamondSignType = serverSignType;
		FullDiamondGroupId = severGroupId;
		FullDiamondHighScore = 0;

		fullDiamondJoinTypeInfo.signType = serverSignType;
		fullDiamondJoinTypeInfo.groupId = severGroupId;
		fullDiamondJoinTypeInfo.highScore = 0;
		fullDiamondJoinTypeInfo.matchId = LastMatchId;
	}

	public SignType FullCoinSignType
	{
		get{ return (SignType)PlayerPrefs.GetInt("FullCoinSignType", 0); }
		set{ PlayerPrefs.SetInt("FullCoinSignType", (int)value); }
	}
	
	public int FullCoinGroupId
	{
		get{ return PlayerPrefs.GetInt("FullCoinGroupId", -1); }
		set{ PlayerPrefs.SetInt("FullCoinGroupId", value); }
	}
	
	public int FullCoinHighScore
	{
		get{ return PlayerPrefs.GetInt("FullCoinHighScore", 0); }
		set{ PlayerPrefs.SetInt("FullCoinHighScore", value); }
	}

	/// <summary>
	/// Same reset as the diamond variant, but for the full coin match keys.
	/// </summary>
	public void ResetFullCoinTypeInfo()
	{
		fullCoinJoinTypeInfo.signType = SignType.NotJoin;
		fullCoinJoinTypeInfo.groupId = 0;
		fullCoinJoinTypeInfo.highScore = 0;
		fullCoinJoinTypeInfo.matchId = "-1";
		FullCoinSignType = SignType.NotJoin;
		FullCoinGroupId = -1;
		FullCoinHighScore = 0;
	}
	
	/// <summary>
	/// Coin counterpart of SetfullDiamondJoinTypeInfoAfterSignSuccess, with the same need for the
	/// server fields to be set beforehand.
	/// </summary>
	public void SetfullCoinJoinTypeInfoAfterSignSuccess()
	{
		FullCoinSignType = serverSignType;
		FullCoinGroupId = severGroupId;
		FullCoinHighScore = 0;
		
		fullCoinJoinTypeInfo.signType = serverSignType;
		fullCoinJoinTypeInfo.groupId = severGroupId;
		fullCoinJoinTypeInfo.highScore = 0;
		fullCoinJoinTypeInfo.matchId = LastMatchId;
	}

	public string LastMatchId
	{
		get{ return PlayerPrefs.GetString("LastMatchId", "-1"); }
		set{ PlayerPrefs.SetString("LastMatchId", value); }
	}

	/// <summary>
	/// Stored URL-escaped and unescaped on read, so any characters survive the PlayerPrefs round
	/// trip unchanged.
	/// </summary>
	public string NickName
	{
		get{ return WWW.UnEscapeURL(PlayerPrefs.GetString("NickName", WWW.EscapeURL(""))); }
		set{ PlayerPrefs.SetString("NickName", WWW.EscapeURL(value)); }
	}

	public string MyPortrait
	{
		get{ return WWW.UnEscapeURL(PlayerPrefs.GetString("Portrait", WWW.EscapeURL(""))); }
		set{ PlayerPrefs.SetString("Portrait", WWW.EscapeURL(value)); }
	}

	public bool IsRegistered
	{
		// Reads the same NickName key as the property above; the player counts as registered once
		// a non-empty name has been saved.
		get{ return WWW.UnEscapeURL(PlayerPrefs.GetString("NickName", "")) != ""; }
	}

	/// <summary>
	/// Keeps, per sign type, an underscore-joined list of uids under the key "&lt;type
	/// number&gt;UidsStrs", plus an int per uid under "&lt;type number&gt;&lt;uid&gt;". Example:
	/// type 3 with uids a then b gives "3UidsStrs" = "a_b", and "3a" and "3b" hold the given types.
	/// A repeated uid is appended again.
	/// </summary>
	public void AddUids(string uid, int type,SignType signType)
	{
		if(PlayerPrefs.GetString((int)signType + "UidsStrs", "") == "")
		{
			PlayerPrefs.SetString((int)signType + "UidsStrs", uid);
		}
		else
		{
			PlayerPrefs.SetString((int)signType + "UidsStrs", PlayerPrefs.GetString((int)signType + "UidsStrs", "") + "_" + uid);
		}

		PlayerPrefs.SetInt((int)signType + uid,type);
	}
	
	/// <summary>
	/// Empties the list and sets each listed uid's int to 0; the per-uid keys themselves are kept.
	/// Split always returns at least one element, so with no list stored this writes 0 under the
	/// bare "&lt;type number&gt;" key.
	/// </summary>
	public void DeleteUids(SignType signType)
	{
		string[] uids = PlayerPrefs.GetString((int)signType + "UidsStrs","").Split ('_');
		if(uids.Length > 0)
		{
			PlayerPrefs.SetString((int)signType + "UidsStrs", "");
			for (int i = 0; i < uids.Length; i++)
			{
				PlayerPrefs.SetInt((int)signType + uids [i], 0);
			}
		}
	}

	public string nickName = "";

	/// <summary>
	/// Makes this instance the shared one, then loads the persisted full-match state into memory.
	/// </summary>
	void Awake()
	{
		int diamond = PlayerData.Diamond;
		self = this;
		SetJoinInfo();
	}

	/// <summary>
	/// Builds fresh JoinTypeInfo objects from PlayerPrefs; both full-match kinds share the single
	/// stored LastMatchId.
	/// </summary>
	private void SetJoinInfo()
	{
		fullDiamondJoinTypeInfo = new JoinTypeInfo ();
		fullDiamondJoinTypeInfo.signType = FullDiamondSignType;
		fullDiamondJoinTypeInfo.groupId = FullDiamondGroupId;
		fullDiamondJoinTypeInfo.highScore = FullDiamondHighScore;
		fullDiamondJoinTypeInfo.matchId = LastMatchId;

		fullCoinJoinTypeInfo = new JoinTypeInfo ();
		fullCoinJoinTypeInfo.signType = FullCoinSignType;
		fullCoinJoinTypeInfo.groupId = FullCoinGroupId;
		fullCoinJoinTypeInfo.highScore = FullCoinHighScore;
		fullCoinJoinTypeInfo.matchId = LastMatchId; 
	}

	public JoinTypeInfo fullDiamondJoinTypeInfo = null;
	public JoinTypeInfo fullCoinJoinTypeInfo = null;
	public JoinTypeInfo fullJoinInfo = null;
	public JoinTypeInfo singleJoinInfo = null;

	/// <summary>
	/// Expects "coinFee_diamondFee", for example "2000_20". Strings shorter than two characters or
	/// without an underscore keep the current fees, and a non-numeric part makes int.Parse throw.
	/// </summary>
	public void setJoinFee (string str)
	{
		if (str.Length > 1)
		{
			// "_"[0] is simply the character '_' used as the separator.
			string[] arrStr = str.Split ("_"[0]);
			if (arrStr.Length > 1)
			{
				fullCoinJoinFee = int.Parse (arrStr [0]);
				fullDiamondJoinFee = int.Parse (arrStr [1]);
			}
		}
	}

	/// <summary>
	/// Needs at least five parts, in order: coin1, coin2, diamond1, diamond2, revenge. With fewer
	/// parts all five fees stay unchanged.
	/// </summary>
	public void setSingleJoinFee (string str)
	{
		if (str.Length > 1)
		{
			string[] arrStr = str.Split ("_"[0]);
			if (arrStr.Length > 4)
			{
				singleCoin1JoinFee = int.Parse (arrStr [0]);
				singleCoin2JoinFee = int.Parse (arrStr [1]);
				singleDiamond1JoinFee = int.Parse (arrStr [2]);
				singleDiamond2JoinFee = int.Parse (arrStr [3]);
				revengeFee = int.Parse (arrStr [4]);
			}
		}
	}
	
	/// <summary>
	/// Each argument replaces its reward only if it is longer than one character, so an empty or
	/// one-character value keeps the previous reward.
	/// </summary>
	public void setReward (string str1, string str2, string str3, string str4, string str5,string str6,string str7)
	{
		if (str1.Length > 1)
		{
			fullCoinReward = str1;
		}
		
		if (str2.Length > 1)
		{
			fullDiamondReward = str2;
		}
		
		if (str3.Length > 1)
		{
			singleCoin1Reward = str3;
		}
		
		if (str4.Length > 1)
		{
			singleCoin2Reward = str4;
		}	
		
		if (str5.Length > 1)
		{
			singleDiamond1Reward = str5;
		}

		if(str6.Length > 1)
		{
			singleDiamond2Reward = str6;
		}
		
		if(str7.Length > 1)
		{
			revengeReward = str7;
		}
	}

	/// <summary>
	/// Same five-part order as setSingleJoinFee. Values are stored unparsed, and with fewer than
	/// five parts nothing changes.
	/// </summary>
	public void setScoreList (string str)
	{
		string[] temps = str.Split ('_');
		if(temps.Length > 4)
		{
			singleCoin1ScoreList = temps[0];
			singleCoin2ScoreList = temps[1];
			singleDiamond1ScoreList = temps[2];
			singleDiamond2ScoreList = temps[3];

			revengeScoreList = temps[4];
		}
	}

	public SignType enterSignType;

	/// <summary>
	/// Returns the parsed score list of the kind set in enterSignType. Full matches and NotJoin
	/// give 0.
	/// </summary>
	public int getScoreList()
	{
		int result = 0;
		switch(enterSignType)
		{
		case SignType.Single_Coin1:

			result = int.Parse(singleCoin1ScoreList);
			break;
		case SignType.Single_Coin2:

			result = int.Parse(singleCoin2ScoreList);
			break;
		case SignType.Single_Diamond1:

			result = int.Parse(singleDiamond1ScoreList);
			break;
		case SignType.Single_Diamond2:

			result = int.Parse(singleDiamond2ScoreList);
			break;
		case SignType.Single_revenge:
			
			result = int.Parse(revengeScoreList);
			break;
		default:
			break;
		}
		return result;
	}

	/// <summary>
	/// Static and shared by all instances, unlike the per-instance join info.
	/// </summary>
	public static int groupId;
	public static int highScore;

	private bool isStartOverTime = false;
	private float refreshStep = 1.0f;
	private float curStep = 0.0f;

	/// <summary>
	/// Starts the countdown; overTime must already hold the remaining ticks.
	/// </summary>
	public void refresh()
	{
		isStartOverTime = true;
	}

	void Update()
	{

		// The simulated opponent only advances while a single-match kind is entered.
		if(IsSinglePK() && singleEnemyPKInfo != null)
		{
			SetVirtualEnemyScore();
		}

		if(!isStartOverTime)
			return;

		// Ticks at most once per frame, and the remainder above refreshStep is dropped when
		// curStep returns to 0. With overTime at 2, the reset runs on the third tick, when the
		// value reaches -1. It is then set back to 0 and the countdown stops until refresh is
		// called again.
		curStep += Time.deltaTime;
		if(curStep >= refreshStep)
		{
			curStep = 0.0f;
			overTime--;
			if(overTime < 0)
			{
				ResetJoin ();
				overTime = 0;
				isStartOverTime = false;
			}
		}
	}

	/// <summary>
	/// Clears both full-match kinds and their uid lists. enterSignType is cleared only if it points
	/// at a full match, so an ongoing single PK is left alone.
	/// </summary>
	public void ResetJoin()
	{
		ResetFullDiamondTypeInfo();
		ResetFullCoinTypeInfo();
		DeleteUids(SignType.Full_Coin);
		DeleteUids(SignType.Full_Diamond);
		
		if(enterSignType == SignType.Full_Coin || enterSignType == SignType.Full_Diamond)
			enterSignType = SignType.NotJoin;
	}

	/// <summary>
	/// Records the current time as whole seconds since a fixed reference date, with a window of
	/// 21600. isCurChallengeOver compares against both values.
	/// </summary>
	public void saveJoinTime ()
	{
		System.TimeSpan timeSpan = (System.DateTime.Now - System.DateTime.Parse ("2014-01-01"));
		PlayerPrefs.SetString ("lastChallengeNowTime", ((int)timeSpan.TotalSeconds).ToString ());
		PlayerPrefs.SetString ("lastChallengeOverTime", ((int)21600).ToString ());
	}

	/// <summary>
	/// Like saveJoinTime, but saves the remaining overTime as the window, so a later check uses the
	/// countdown as it stood.
	/// </summary>
	public void SaveTime ()
	{
		System.TimeSpan timeSpan = (System.DateTime.Now - System.DateTime.Parse ("2014-01-01"));
		PlayerPrefs.SetString ("lastChallengeNowTime", ((int)timeSpan.TotalSeconds).ToString ());
		PlayerPrefs.SetString ("lastChallengeOverTime", ((int)overTime).ToString ());
	}

	/// <summary>
	/// True when nothing was ever saved (both values 0), when more seconds than the window have
	/// passed, or when the clock reads earlier than the saved time. Example: saved at 1000 with
	/// window 600; at 1500 it returns false, and at 1601 it returns true.
	/// </summary>
	public bool isCurChallengeOver ()
	{
		System.TimeSpan timeSpan = (System.DateTime.Now - System.DateTime.Parse ("2014-01-01"));			
		int now = (int)timeSpan.TotalSeconds;
		int lastChallengeNowTime = int.Parse (PlayerPrefs.GetString ("lastChallengeNowTime", "0"));
		int lastChallengeOverTime = int.Parse (PlayerPrefs.GetString ("lastChallengeOverTime", "0"));
		
		if(lastChallengeNowTime == 0 && lastChallengeOverTime == 0) return true;
		
		if((now - lastChallengeNowTime) > lastChallengeOverTime)
			return true;
		else if(now < lastChallengeNowTime)
			return true;
		else
			return false;
	}
	
	/// <summary>
	/// Splits overTime into hours, minutes and seconds, each zero-padded by Deal. Example: 3725
	/// gives 1, 2 and 5, shown as "01:02:05". Hours are not capped at 24.
	/// </summary>
	public string GetOverTime()
	{
		int timeR = overTime;
		int hour = timeR / 3600;
		int minu = (timeR - hour * 3600) / 60;
		int sec = (timeR - (hour * 3600) - (minu * 60));
		
		string hourStr = Deal(hour);
		string minuStr = Deal(minu);
		string secStr = Deal(sec);
		
		string info = (hourStr + ":" + minuStr + ":" + secStr);
		
		return info;
	}

	/// <summary>
	/// Pads a number with a leading zero only when its text is one character long, so 7 becomes
	/// "07" and 12 stays "12".
	/// </summary>
	private string Deal(int i)
	{
		string result;
		if (i.ToString().Length == 1)
		{
			result = "0" + i.ToString();
		}
		else
		{
			result = i.ToString();
		}
		return result;
	}

	/// <summary>
	/// Returns {sprite name, count}. The second part picks the kind. Kind "1" reads a subtype from
	/// the third part and the count from the fourth. The other listed kinds take the count from the
	/// third part. An unknown kind, or a string without an underscore, gives {"", "0"}.
	/// </summary>
	public string[] getAwardSpriteName (string awardStr)
	{
		string[] awardSplitStr = awardStr.Split ('_');
		string result = "";
		string count = "0";
		if (awardSplitStr.Length > 1)
		{
			switch (awardSplitStr [1])
			{
			case "1":
				if (awardSplitStr [2] == "1")
				{
					result = "201406191640";
				}
				else if (awardSplitStr [2] == "2")
				{
					result = "201406191634";
				}
				else if (awardSplitStr [2] == "3")
				{
					result = "201406191633";
				}
				count = awardSplitStr [3];
				break;
			case "2":
				result = "201406191623";
				count = awardSplitStr [2];
				break;
			case "3":
				result = "201406191621";
				count = awardSplitStr [2];
				break;
			case "9":
				result = "pingguo";
				count = awardSplitStr [2];
				break;
			case "10":
				result = "fengmiguan";
				count = awardSplitStr [2];
				break;
			default:
				break;
			}
		}
		return (new string[] { result, count });
	}

	/// <summary>
	/// Returns every ranked user except the one whose rank equals the local player's, in reverse
	/// array order. Example: ranks [1,2,3] with the player at rank 2 gives [3,1]. It returns null
	/// when the list is missing or has at most one entry.
	/// </summary>
	public ChallengeUserInfo[] GetSortedOtherChallengeUsersInfo()
	{
		if(rankChallengeUsersInfo == null || rankChallengeUsersInfo.Length <= 1)
		{
			return null;
		}

		ChallengeUserInfo[] sortedChallengeUsersInfo = null;
		// One slot fewer than the input, since exactly one entry, the player's own, is expected to
		// be skipped.
		sortedChallengeUsersInfo = new ChallengeUserInfo[rankChallengeUsersInfo.Length - 1];
		int k = 0;
		for (int j = 0; j < rankChallengeUsersInfo.Length; j++)
		{
			if (mChallengeUserInfo.rank == rankChallengeUsersInfo[rankChallengeUsersInfo.Length - j - 1].rank)
			{
				continue;
			}
			sortedChallengeUsersInfo [k] = rankChallengeUsersInfo [rankChallengeUsersInfo.Length - j - 1];
			k++;
		}

		return sortedChallengeUsersInfo;
	}

	public bool IsSinglePK()
	{
		if(enterSignType == SignType.Single_Coin1 || enterSignType == SignType.Single_Coin2
		  || enterSignType == SignType.Single_Diamond1 || enterSignType == SignType.Single_Diamond2
		  || enterSignType == SignType.Single_revenge)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Depth-first search: each child is checked, then its subtree is searched before the next
	/// sibling. The first match is returned, or null if there is none; tr itself is never compared.
	/// </summary>
	public Transform FindChildRecursively(Transform tr, string name)
	{
		for (int i = 0; i < tr.childCount; i++)
		{
			if (tr.GetChild(i).name == name) 
			{
				return tr.GetChild(i);
			}
			else
			{
				Transform res = FindChildRecursively(tr.GetChild(i), name);
				if (res != null) return res;
			}
		}
		return null;
	}

	/// <summary>
	/// This request and ShowUserMsg go straight to the SDK without the loading overlay. The reply
	/// comes back through RefreshUserMsgList.
	/// </summary>
	public void GetUserMsgList()
	{
		PlatformSDKManager.instance.aldeniaSdk.GetUserMsgList ();
	}

	/// <summary>
	/// Passes the message count to whichever of the two panels currently exists.
	/// </summary>
	public void RefreshUserMsgList(int num)
	{
		if(FirstUI.self != null)
			FirstUI.self.RefreshLabel(num);
		if(RoleUI.self != null)
			RoleUI.self.RefreshLabel(num);
	}

	public void ShowUserMsg()
	{
		PlatformSDKManager.instance.aldeniaSdk.ShowUserMsg();
	}

	/// <summary>
	/// Shows the loading overlay before the SDK call; RefreshChallengeRank hides it once the
	/// ranking arrives.
	/// </summary>
	public void GetChallengeRank(string type)
	{
		UIManager.self.shotLoadingUI.show ();
		PlatformSDKManager.instance.aldeniaSdk.getChallengeRank (type);
	}

	public void RefreshChallengeRank()
	{
		Debug.Log ("--------------RefreshChallengeRank()--------------");
		UIManager.self.shotLoadingUI.hide ();
		UIManager.self.ShowPanel (UIManager.self.challengeUI, true);
	}
	
	public void GetSignData()
	{
		UIManager.self.shotLoadingUI.show ();
		PlatformSDKManager.instance.aldeniaSdk.getSignData ();
	}

	/// <summary>
	/// Hides the overlay, then refreshes only the sign-up panels that exist and are active.
	/// </summary>
	public void RefreshSignData()
	{
		UIManager.self.shotLoadingUI.hide ();
		if (ChoseUI.self != null && UIManager.self.choseUI.activeSelf)
			ChoseUI.self.refresh();
		if (SingleChoseUI.self != null && UIManager.self.singleChoseUI.activeSelf)
			SingleChoseUI.self.refresh ();
		if (FIFAUI.self != null && UIManager.self.FIFAUI.activeSelf)
			FIFAUI.self.refresh ();
		if (ChallengeNewUI.self != null && UIManager.self.challengeNewUI.activeInHierarchy)
			ChallengeNewUI.self.refresh ();
	}

	public void PkBaomin(string type)
	{
		UIManager.self.shotLoadingUI.show ();
		PlatformSDKManager.instance.aldeniaSdk.PKBaoming (type);
	}

	/// <summary>
	/// Assumes ChallengeNewUI.self has been set, since it is called without a null check.
	/// </summary>
	public void refreshAfterGetBaominData ()
	{
		UIManager.self.shotLoadingUI.hide ();
		ChallengeNewUI.self.refreshAfterGetBaominData ();
	}
	
	public void PKSigleBaomin (string type)
	{
		UIManager.self.shotLoadingUI.show ();
		PlatformSDKManager.instance.aldeniaSdk.PKSingleBaomin (type);
	}
	
	public void refreshAsfterPKSingleMatched ()
	{
		UIManager.self.shotLoadingUI.hide ();
		VsUI.self.refresh ();
	}

	public void UpdateUserName(string nickName)
	{
		UIManager.self.shotLoadingUI.show ();
		PlatformSDKManager.instance.aldeniaSdk.updateUserName (nickName);
	}

	public void refreshAfterNickCallback (string str)
	{
		UIManager.self.shotLoadingUI.hide ();
		JoinChallengeUI.self.refresh (str);
	}

	public void GetNickName()
	{
		PlatformSDKManager.instance.aldeniaSdk.getNickName ();
	}

	/// <summary>
	/// Scales the player's combat value by a random factor from 0.8 to 1.2 and truncates it.
	/// Example: 1000 gives a value from 800 to 1200.
	/// </summary>
	public int GetVirtualCompat()
	{
		int ret = AdvancedManager.instance.GetPlayerCombatValue ();

		float num = Random.Range (-0.2f, 0.2f);
		float compatFinal = (1+num) * ret;

		return (int)compatFinal;
	}

	/// <summary>
	/// Makes an opponent honor one or two steps above the player's, capped at 20. The tens digit
	/// picks the tier and the ones digit the level. Example: 9 plus 2 gives 11, which is Silver at
	/// level 1. A player honor of 0 returns Bronze level 0 without rolling.
	/// </summary>
	public HonorRankData GetVirtualHonor()
	{
		HonorRankData hrd = new HonorRankData ();
		int playerHonor = AdvancedManager.instance.honorIndex;
		
		int finalHonor = 0;

		if (playerHonor == 0)
		{
			hrd.rank = PlayerRank.Bronze;
			hrd.rankLeve = 0;
			return hrd;
		}

		//随机1-5为正向1个，6-10为正向2个
		int randNum = Random.Range(0, 10);
		// randNum runs from 0 to 9, so each branch has five of the ten outcomes.
		if(randNum < 5)
		{
			finalHonor = playerHonor + 1;
		}
		else
		{
			finalHonor = playerHonor + 2;
		}

		// The cap keeps finalHonor/10 at 2 or below, so 20 maps to Gold level 0.
		if (finalHonor >= 20)
			finalHonor = 20;
		
		switch(finalHonor/10)
		{
			case 0:
					
				hrd.rank = PlayerRank.Bronze;
				break;
			case 1:

				hrd.rank = PlayerRank.Silver;
				break;
			case 2:

				hrd.rank = PlayerRank.Gold;
				break;
			default:
				hrd.rank = PlayerRank.Bronze;
				break;
		}

		hrd.rankLeve = (finalHonor % 10);

		return hrd;
	}
}

public class HonorRankData
{
	public PlayerRank rank = PlayerRank.Bronze;
	public int rankLeve = 0;
}
