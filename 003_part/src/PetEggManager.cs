/*
 * Keeps the pet egg records in a dictionary keyed by the egg number as a string, loaded from the
 * config text by init, and mirrors each player change into PlayerPrefs. Most values are stored as
 * strings passed through MD5Code.Encode and read back through MD5Code.Decode. Most keys get a
 * Rank360 prefix when the SDK's is360RankPkModel flag is on, so that mode keeps a separate save.
 * The hatch, feed and level methods update the stored value, copy it onto the node, then remove
 * and re-add the node under the same key. dropPetEgg picks the next egg to award by checking each
 * uncollected egg's condition against the current drop screen.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class PetEggManager  {
	/// <summary>
	/// Count of played games, loaded from PlayerPrefs by Read; playedOnceGame writes it back after
	/// each increment, so Read must run first or the stored count restarts from the in-memory 0.
	/// </summary>
	int  gameCount = 0;

//	记录游戏局数
	public void playedOnceGame(){
		gameCount++;
		PlayerPrefs.SetInt("petEgg_gameCount", gameCount);
	}

    /// <summary>
    /// Filled by Read; the loops from 1 to Count build keys with i + "", so they only reach entries
    /// whose petId is "1", "2" and so on.
    /// </summary>
    public Dictionary<string, PetEggNode> petEggDic;

    private static PetEggManager uniqueSelf = null;

    /// <summary>
    /// Stored as a plain int 1 or 0, under a separate key in Rank360 mode; a missing key reads as
    /// false.
    /// </summary>
    public bool isHaveEggHatch
    {
        get
        {
			if (PlatformSDKManager.instance.aldeniaSdk.is360RankPkModel)
				return PlayerPrefs.GetInt ("Rank360petEgg_isHaveEggHatch", 0) == 1 ? true : false;
			else
            	return PlayerPrefs.GetInt("petEgg_isHaveEggHatch", 0) == 1 ? true : false;
        }
        set
        {
			if (PlatformSDKManager.instance.aldeniaSdk.is360RankPkModel)
				PlayerPrefs.SetInt ("Rank360petEgg_isHaveEggHatch", value ? 1 : 0);
			else
            	PlayerPrefs.SetInt("petEgg_isHaveEggHatch", value ? 1 : 0);
        }
    }


    /// <summary>
    /// Rounds a value to a whole count with a minimum of one: below 1 gives 1, otherwise a fraction
    /// under .5 rounds down and .5 or more rounds up, so 0.3 gives 1, 2.4 gives 2 and 2.5 gives 3.
    /// </summary>
    public int GetNeedDianmondNum(float fl)
    {
        int need;
        if (fl < 1)
        { 
            need = 1;
        }else{
            // t is the fractional part, e.g. 2.7 - 2 = 0.7.
            float t = fl - (int)fl;
            if( t < 0.5f){
                need = (int)fl;
            }else{
                need = (int)fl+1;
            }
        }

        return need;
    }

    /// <summary>
    /// Returns the seconds left on an egg's hatch timer: the time saved under TimeCount1 plus the
    /// id is decoded and parsed, its distance from now is taken, and that is subtracted from
    /// hatchTime, which is multiplied by 60 here.
    /// </summary>
    public float GetLeftTime(int petId)
    {
        DateTime now = DateTime.Now;
		string date;
		if (PlatformSDKManager.instance.aldeniaSdk.is360RankPkModel)
			date = MD5Code.Decode (PlayerPrefs.GetString ("Rank360TimeCount1" + petId));
		else
        	date = MD5Code.Decode(PlayerPrefs.GetString("TimeCount1" + petId));
        DateTime before = Convert.ToDateTime(date);

        TimeSpan b_span = new TimeSpan(before.Ticks);

        TimeSpan n_span = new TimeSpan(now.Ticks);
        // Duration makes the gap positive whichever time is later, so a saved time in the future
        // counts the same as one in the past.
        TimeSpan t_span = b_span.Subtract(n_span).Duration();

        float s = 0;
		// Whole days, hours, minutes and seconds are summed into seconds and the fraction is
		// dropped, so a gap of 1 h 2 min 3.9 s gives 3723.
		s = float.Parse(t_span.Days.ToString()) * 24 * 60 * 60 +
			float.Parse(t_span.Hours.ToString()) * 60 * 60 +
				float.Parse(t_span.Minutes.ToString()) * 60 +
					float.Parse(t_span.Seconds.ToString());

        // With hatchTime 30 this is 1800 minus the elapsed seconds, and it goes negative once the
        // wait is over.
        float leftTime = GetInstance().GetPetEgg(petId + "").hatchTime * 60 - s;

        return leftTime;
    }

    /// <summary>
    /// Returns the number of the first egg, in order 1..Count, that is not collected and whose
    /// condition is met on the current DropPetEgg.type screen, or -1 if none is.
    /// </summary>
    public int dropPetEgg()
    {
        PetEggNode n = null;
        for (int i = 1; i <= petEggDic.Count; i++)
        {
            petEggDic.TryGetValue(i + "", out n);
            if (n != null)
            {
                if (n.isCollected == 1)
                    continue;
                string s = n.collectCondition;
                // collectCondition has the form method_amount; "_"[0] is the character '_', the
                // first part is cast to PetEggDropType, and a condition without an underscore
                // throws at sArray[1].
                string[] sArray = s.Split("_"[0]);

                string num = sArray[1];
                int collectMethod = int.Parse(sArray[0]);
                switch ((PetEggDropType)collectMethod)
                {
                    case PetEggDropType.TOTAL_LOGIN_COUNT:
                        // Login-count eggs drop only on the login screen, compared against the
                        // encoded login-day count, which defaults to 0.
                        if (DropPetEgg.type == ShowType.login)
                        {
                            if (int.Parse(MD5Code.Decode(PlayerPrefs.GetString("MypetEggLoginDay", MD5Code.Encode("0")))) >= int.Parse(num))
                                return i;
                        }
                        break;
                    case PetEggDropType.TOTAL_DISTANCE:
						if (DropPetEgg.type == ShowType.Rank) {
							// The distance amount is in units of 10000, so an amount of 3 needs a
							// stored total of at least 30000.
							if (int.Parse (MD5Code.Decode (PlayerPrefs.GetString ("achievement_petEggTotalDistance", MD5Code.Encode ("0")))) >= int.Parse (num) * 10000) {
								return i;
							}  	    
						}
                        break;
                    case PetEggDropType.TOTAL_GAME_COUNT:
                        if (DropPetEgg.type == ShowType.Rank)
                        {
                            if (PlayerPrefs.GetInt("petEgg_gameCount",0) >= int.Parse(num))
                            {
                                return i;
                            }
                        }
                        break;
                    case PetEggDropType.SINGLE_DISTANCE:
                        // SINGLE_DISTANCE never matches here, so such an egg is never returned.
                        break;
                    case PetEggDropType.TOTAL_PET_COUNT:
                        if(DropPetEgg.type == ShowType.pet){
                            if(GetInstance().getPlayerEggCount() >= int.Parse(num))
                                return i;
                        }
                        break;
                    case PetEggDropType.TOTAL_COIN_CLOLLECT_COUNT:
                        // This and the following achievement-based conditions apply on every
                        // screen except login.
                        if(DropPetEgg.type != ShowType.login){
                            if(AchievementManager.self.achieveData.totalCollectCoin >= int.Parse(num))
                            {
                                return i;
                            }
                        }
                        break;
                    case PetEggDropType.TOTAL_PK_COUNT:
                        if(DropPetEgg.type == ShowType.Rank){
                            if (int.Parse(MD5Code.Decode(PlayerPrefs.GetString("achievement_totalSinglePkCount", MD5Code.Encode("0")))) >= int.Parse(num))
                            {
                                return i;
                            }
                        }
                        break;
                    case PetEggDropType.TOTAL_KICK_ANIMAL_COUNT:
                        if(DropPetEgg.type != ShowType.login){
                            if(AchievementManager.self.achieveData.totalKickCount >= int.Parse(num))
                            {
                                return i;
                            }
                        }
                        break;
                    case PetEggDropType.TOTAL_BEAT_GTQ_COUNT:
                        if(DropPetEgg.type != ShowType.login){
                            if(AchievementManager.self.achieveData.totalKillBossCount >= int.Parse(num))
                            {
                                return i;
                            }
                        }
                        break;
                    case PetEggDropType.TOTAL_ROLE_COUNT:
                        if(DropPetEgg.type != ShowType.login){
                            if(AchievementManager.self.achieveData.totalOwnRoleCount >= int.Parse(num))
                            {
                                return i;
                            }
                        }
                        break;
                    case PetEggDropType.TOTAL_USE_ITEM_COUNT:
                        if(DropPetEgg.type != ShowType.login){
                            if(AchievementManager.self.achieveData.totalUseItemCount >= int.Parse(num))
                            {
                                return i;
                            }
                        }
                        break;
                    case PetEggDropType.TOTAL_CONTINUOUSELY_COMPLETE_EVERYDAYTASK:
                        if(DropPetEgg.type != ShowType.login){
                            if (JewelManager.instance.EveryDayTaskCompleteCount() >= int.Parse(num))
                            {
                                return i;
                            }
                        }
                        break;
                    default:
                        break;
                }
            }
        }
        return -1;
    }

    /// <summary>
    /// Marks an egg as collected in PlayerPrefs and on its node, then refreshes PetUI when it is
    /// open.
    /// </summary>
    public void onGotPetEgg(int id)
    {
		if(PlatformSDKManager.instance.aldeniaSdk.is360RankPkModel)
			PlayerPrefs.SetString("Rank360IsCollected"+id,MD5Code.Encode("1"));
		else
			PlayerPrefs.SetString("IsCollected"+id,MD5Code.Encode("1"));
        PetEggNode n = null;
        petEggDic.TryGetValue(id + "", out n);
        if (n != null)
            n.isCollected = 1;
        petEggDic.Remove(id+"");
        petEggDic.Add(id+"",n);

        if (PetUI.self && PetUI.self.gameObject.activeSelf)
            PetUI.self.refresh();
    }

    /// <summary>
    /// Counts collected eggs among keys 1..Count; this feeds the TOTAL_PET_COUNT drop condition.
    /// </summary>
    public int getPlayerEggCount()
    {
        int count = 0;
        PetEggNode tmp = null;
        for(int i=1; i<=petEggDic.Count; i++){
            petEggDic.TryGetValue(i+"",out tmp);
            if( tmp != null){
                if(tmp.isCollected==1)
                    count++;
            }
        }

        return count;
    }

    /// <summary>
    /// Must run before any method that reads petEggDic, which stays null until Read builds it.
    /// </summary>
    public void init()
    {
        Read();
    }

    /// <summary>
    /// Lazily creates the single shared instance on first call; init is separate and must still be
    /// called.
    /// </summary>
    public static PetEggManager GetInstance()
    {
        if (uniqueSelf == null)
        {
            uniqueSelf = new PetEggManager();
        }
        return uniqueSelf;
    }

    /// <summary>
    /// Reads the stored flag rather than the dictionary, so it does not depend on init; an unset
    /// key decodes to 0 and reads as not collected.
    /// </summary>
    public bool isGotPet(int id)
    {
		if (PlatformSDKManager.instance.aldeniaSdk.is360RankPkModel)
			return (int.Parse (MD5Code.Decode (PlayerPrefs.GetString ("Rank360IsCollected" + id, MD5Code.Encode ("0")))) == 1) ? true : false;
		else
        	return (int.Parse(MD5Code.Decode(PlayerPrefs.GetString("IsCollected" + id, MD5Code.Encode("0")))) == 1) ? true : false;
    }

    /// <summary>
    /// True only when eggs 1 through 8 all have the stored collected flag; the first missing one
    /// returns false.
    /// </summary>
    public bool IsGetAllPet(){
		for (int i=1;i<=8;i++) {
			if(PlatformSDKManager.instance.aldeniaSdk.is360RankPkModel){
				if(int.Parse(MD5Code.Decode(PlayerPrefs.GetString("Rank360IsCollected"+i, MD5Code.Encode("0"))))==1){}
				else{
					return false;		
				}
			}
			else{
				if(int.Parse(MD5Code.Decode(PlayerPrefs.GetString("IsCollected"+i, MD5Code.Encode("0"))))==1){}
				else{
					return false;	
				}
			}
		}
        return true;
    }

    /// <summary>
    /// Same check as IsGetAllPet but skips eggs 1, 2 and 5, so only 3, 4, 6, 7 and 8 must be
    /// collected.
    /// </summary>
    public bool IsGetAllSpecialPet(){
        for (int i = 1; i <= 8; i++)
        {
            if (i == 1 || i == 2 || i == 5)
                continue;
			if(PlatformSDKManager.instance.aldeniaSdk.is360RankPkModel){
				if(int.Parse (MD5Code.Decode( PlayerPrefs.GetString ("Rank360IsCollected" + i,MD5Code.Encode("0"))))==1){}
				else{
					return false;		
				}
			}
			else{
				if(int.Parse (MD5Code.Decode( PlayerPrefs.GetString ("IsCollected" + i,MD5Code.Encode("0"))))==1){}
				else{
					return false;		
				}
			}
        }
        return true;
    }

    void Read()
    {
		// The config text is split on carriage returns, one egg per segment, each parsed by
		// PetEggNode; Dictionary.Add throws if two segments share a petId.
		string[] spNode = PetUpdateController.self.petConfigData.Split('\r');
        petEggDic = new Dictionary<string, PetEggNode>();
        for (int i = 0; i < spNode.Length; i++)
        {
            PetEggNode node = new PetEggNode(spNode[i]);
            petEggDic.Add(node.petId, node);
        }

        // Loads the played-game count so later increments continue from the saved value.
        gameCount = PlayerPrefs.GetInt("petEgg_gameCount",0);
    }

    /// <summary>
    /// Advances a two-step hatch flag: the first call sets stage 1 and any later call sets stage 2,
    /// each saved under its own key.
    /// </summary>
    public void Hatch(string petId)
    {
        PetEggNode n = null;
        petEggDic.TryGetValue(petId, out n);
        if (n != null)
        {
            if (n.is1Hatching == 0)
            {
				if (PlatformSDKManager.instance.aldeniaSdk.is360RankPkModel)
					PlayerPrefs.SetString ("Rank360Is1Hatching" + petId, MD5Code.Encode ("1"));
				else
                	PlayerPrefs.SetString("Is1Hatching" + petId, MD5Code.Encode("1"));
                n.is1Hatching = 1;
            }
            else
            {
				if (PlatformSDKManager.instance.aldeniaSdk.is360RankPkModel)
					PlayerPrefs.SetString ("Rank360Is2Hatching" + petId, MD5Code.Encode ("1"));
				else
                	PlayerPrefs.SetString("Is2Hatching" + petId, MD5Code.Encode("1"));
                n.is2Hatching = 1;
            }
            // Remove and Add put the same node back under its key.
            petEggDic.Remove(petId);
            petEggDic.Add(petId, n);

        }
        else
        {
            Debug.Log("Does not have this petEgg" + petId);
        }
    }

    /// <summary>
    /// Same two-step pattern as Hatch, for the hatch-end flags.
    /// </summary>
    public void HatchEnd(string petId)
    {
        PetEggNode n = null;
        petEggDic.TryGetValue(petId, out n);
        if (n != null)
        {
            if (n.is1HatchEnd == 0)
            {
				if (PlatformSDKManager.instance.aldeniaSdk.is360RankPkModel)
					PlayerPrefs.SetString ("Rank360Is1HatchEnd" + petId, MD5Code.Encode ("1"));
				else
                	PlayerPrefs.SetString("Is1HatchEnd" + petId, MD5Code.Encode("1"));
                n.is1HatchEnd = 1;
            }
            else
            {
				if (PlatformSDKManager.instance.aldeniaSdk.is360RankPkModel)
					PlayerPrefs.SetString ("Rank360Is2HatchEnd" + petId, MD5Code.Encode ("1"));
				else
                	PlayerPrefs.SetString("Is2HatchEnd" + petId, MD5Code.Encode("1"));
                n.is2HatchEnd = 1;
            }
            petEggDic.Remove(petId);
            petEggDic.Add(petId, n);

        }
        else
        {
            Debug.Log("Does not have this petEgg" + petId);
        }
    }

    /// <summary>
    /// Same two-step pattern; the second call also fixes the pet's sex and star.
    /// </summary>
    public void Hatched(string petId)
    {
        PetEggNode n = null;
        petEggDic.TryGetValue(petId, out n);
        if (n != null)
        {
            if (n.is1Hatched == 0)
            {
				if (PlatformSDKManager.instance.aldeniaSdk.is360RankPkModel)
					PlayerPrefs.SetString ("Rank360Is1Hatched" + petId, MD5Code.Encode ("1"));
				else
                	PlayerPrefs.SetString("Is1Hatched" + petId, MD5Code.Encode("1"));
                n.is1Hatched = 1;
            }
            else
            {
				if (PlatformSDKManager.instance.aldeniaSdk.is360RankPkModel)
					PlayerPrefs.SetString ("Rank360Is2Hatched" + petId, MD5Code.Encode ("1"));
				else
                	PlayerPrefs.SetString("Is2Hatched" + petId, MD5Code.Encode("1"));
                // Range with int bounds excludes the upper one, so s is 0 or 1; two specific egg
                // names override it with 0 and 1.
                int s = UnityEngine.Random.Range(0, 2);
                if (n.name == "小恶魔")
                {
                    s = 0;
                }
                else if (n.name == "小天使")
                {
                    s = 1;
                }
                // star is 1 to 12.
                int star = UnityEngine.Random.Range(1, 13);
				if (PlatformSDKManager.instance.aldeniaSdk.is360RankPkModel) {
					PlayerPrefs.SetString ("Rank360Sex" + petId, MD5Code.Encode (s + ""));
					PlayerPrefs.SetString ("Rank360Star" + petId, MD5Code.Encode (star + ""));
				} else {
					PlayerPrefs.SetString ("Sex" + petId, MD5Code.Encode (s + ""));
					PlayerPrefs.SetString ("Star" + petId, MD5Code.Encode (star + ""));
				}
                n.is2Hatched = 1;
                n.sex = s;
                n.star = star;
            }

            petEggDic.Remove(petId);
            petEggDic.Add(petId, n);

        }
        else
        {
            Debug.Log("Does not have this petEgg" + petId);
        }
    }

    /// <summary>
    /// Adds one honey to the stored count and reloads the node from storage, so a stored 3 becomes
    /// 4 on both.
    /// </summary>
    public void HatchFeed(string petId)
    {
        PetEggNode n = null;
        petEggDic.TryGetValue(petId, out n);
        if (n != null)
        {
			if (PlatformSDKManager.instance.aldeniaSdk.is360RankPkModel) {
				PlayerPrefs.SetString ("Rank360HatchHoneyUsed" + petId, MD5Code.Encode (int.Parse (MD5Code.Decode (PlayerPrefs.GetString ("Rank360HatchHoneyUsed" + petId,MD5Code.Encode("0")))) + 1+""));
				n.hatchHoneyUsed = int.Parse (MD5Code.Decode (PlayerPrefs.GetString ("Rank360HatchHoneyUsed" + petId, MD5Code.Encode ("0"))));
			} else {
				PlayerPrefs.SetString ("HatchHoneyUsed" + petId, MD5Code.Encode (int.Parse (MD5Code.Decode (PlayerPrefs.GetString ("HatchHoneyUsed" + petId,MD5Code.Encode("0")))) + 1+""));
				n.hatchHoneyUsed = int.Parse (MD5Code.Decode (PlayerPrefs.GetString ("HatchHoneyUsed" + petId, MD5Code.Encode ("0"))));
			}
            petEggDic.Remove(petId);
            petEggDic.Add(petId, n);

        }
        else
        {
            Debug.Log("Does not have this petEgg" + petId);
        }
    }

    /// <summary>
    /// Same as HatchFeed, for the upgrade-apple count.
    /// </summary>
    public void UpLevel(string petId)
    {
        PetEggNode n = null;
        petEggDic.TryGetValue(petId, out n);
        if (n != null)
        {
			if (PlatformSDKManager.instance.aldeniaSdk.is360RankPkModel) {
				PlayerPrefs.SetString ("Rank360UpGradeAppleUsed" + petId, MD5Code.Encode ((int.Parse (MD5Code.Decode (PlayerPrefs.GetString ("Rank360UpGradeAppleUsed" + petId,MD5Code.Encode("0")))) + 1)+""));
				n.upGradeAppleUsed = int.Parse (MD5Code.Decode (PlayerPrefs.GetString ("Rank360UpGradeAppleUsed" + petId, MD5Code.Encode ("0"))));
			} else {
				PlayerPrefs.SetString ("UpGradeAppleUsed" + petId, MD5Code.Encode ((int.Parse (MD5Code.Decode (PlayerPrefs.GetString ("UpGradeAppleUsed" + petId,MD5Code.Encode("0")))) + 1)+""));
				n.upGradeAppleUsed = int.Parse (MD5Code.Decode (PlayerPrefs.GetString ("UpGradeAppleUsed" + petId, MD5Code.Encode ("0"))));
			}
            petEggDic.Remove(petId);
            petEggDic.Add(petId, n);

        }
        else
        {
            Debug.Log("Does not have this petEgg" + petId);
        }
    }

    /// <summary>
    /// Adds num to the level, saves it and resets the apple count to 0, so the next UpLevel starts
    /// from 1.
    /// </summary>
    public void UpLeveled(string petId,int num)
    {
        PetEggNode n = null;
        petEggDic.TryGetValue(petId, out n);
        if (n != null)
        {
            n.level += num;
			if (PlatformSDKManager.instance.aldeniaSdk.is360RankPkModel) {
				PlayerPrefs.SetString ("Rank360Level" + petId, MD5Code.Encode (n.level+""));
				PlayerPrefs.SetString ("Rank360UpGradeAppleUsed" + petId, MD5Code.Encode ("0"));
				n.upGradeAppleUsed = int.Parse (MD5Code.Decode (PlayerPrefs.GetString ("Rank360UpGradeAppleUsed" + petId, MD5Code.Encode ("0"))));
			} else {
				PlayerPrefs.SetString ("Level" + petId, MD5Code.Encode (n.level+""));
				PlayerPrefs.SetString ("UpGradeAppleUsed" + petId, MD5Code.Encode ("0"));
				n.upGradeAppleUsed = int.Parse (MD5Code.Decode (PlayerPrefs.GetString ("UpGradeAppleUsed" + petId, MD5Code.Encode ("0"))));
			}
            petEggDic.Remove(petId);
            petEggDic.Add(petId, n);

        }
        else
        {
            Debug.Log("Does not have this petEgg" + petId);
        }
    }

    /// <summary>
    /// Returns null when no egg has that key.
    /// </summary>
    public PetEggNode GetPetEgg(string petId)
    {
        PetEggNode n= null;
        petEggDic.TryGetValue(petId,out n);
        return n;
    }

}
