/*
 * Keeps the player's inbox of messages, each with text, an optional award string and an optional
 * match record, and saves every field to PlayerPrefs under per-index keys with a stored count. A
 * second waiting list holds messages that a coroutine moves into the inbox after sixty seconds,
 * and entries still waiting at the next Awake are moved at once. Reading a message grants its
 * award if it was unread, opens the match panel if it has a record, then deletes it from the list
 * and from storage.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
/// <summary>
/// One inbox or waiting entry. Every field except isSingle is saved under its list index by the
/// storage helpers below.
/// </summary>
[System.Serializable]
public class MessageVO
{
    public string content = "";
    public string award = "";
    public bool isReaded = false;
    public bool isSingle = false;
    public string vsStr = "";//vs结果记录
}

public class MessageManager:MonoBehaviour
{
    public static MessageManager self;
    public List<MessageVO> messages;
    /// <summary>
    /// Messages still inside their sixty-second delay. AddWaitToMessages creates this list, so
    /// addWaitMessage needs Awake to have run first.
    /// </summary>
    List<MessageVO> waitMessages;

    int messageNum = 0;
    
    int waitMessageNum = 0;
    // Use this for initialization
	void Awake ()
    {
        self = this;
        // initManager must come first, because moving waiting entries appends to messages and
        // saves that list.
        initManager();

        AddWaitToMessages();
	}

    public int GetUnReadedCount()
    {
        int count = 0;
        for (int i = 0; i < messages.Count; i++)
        {
            if (!messages[i].isReaded)
            {
                count++;
            }
        }
        return count;
    }
	
    //把时间等待消息放到消息列表
    public void AddWaitToMessages()
    {
        // Replaces the waiting list. Entries read back from storage go straight to the inbox,
        // since their coroutines ended with the last session.
        waitMessages=new List<MessageVO>();
        string tempStr="";
        string award = "";
        MessageVO temp=null;
        waitMessageNum = getLocalWaitMessageNum();
        for(int i=0;i<waitMessageNum;i++)
        {
            tempStr = getLocalWaitMessageStr(i);
            // A blank slot, such as one cleared by removeData, is skipped instead of becoming an
            // empty message.
            if (tempStr != "" && tempStr.Length > 0)
            {
                award = getLocalWaitMessageAward(i);
                temp = new MessageVO();
                temp.content = tempStr;
                temp.award = award;
                temp.vsStr = getLocalWaitMessageVsStr(i);
                addNewMessage(temp);

            }


        }
        // Only the stored count is reset. The old slot keys stay, but they are not read while the
        // count is zero.
        ClearWaitMessages();
    }
    /// <summary>
    /// 消息转存后清除列表
    /// </summary>
    void ClearWaitMessages()
    {
        setLocalWaitMessageNum(0);
    }
    public void initManager()
    {

        // Rebuilds the inbox from storage in slot order. Blank slots are dropped, so later entries
        // shift down, and the next saveData writes them back without gaps.
        messages = new List<MessageVO>();

        string tempStr = "";
        string award = "";
        MessageVO temp=null;
        // With no stored count the default is 3, so three slots are read; on a first launch they
        // hold empty content and are all dropped.
        messageNum = getLocalMessageNum();
		for(int i=0;i<messageNum;i++)
		{
            tempStr = getLocalMessageStr(i);
			if(tempStr != ""&& tempStr.Length>0)
			{
                award = getLocalMessageAward(i);
                temp = new MessageVO();
                temp.content = tempStr;
                temp.award = award;
                temp.isReaded = getLocalMessageReaded(i);
                temp.vsStr = getLocalMessageVsStr(i);
                messages.Add(temp);
		
			}

			
		}


    }


    /// <summary>
    /// Writes the count and slots 0 to Count-1. Slots beyond that are left as they were; only the
    /// count keeps them from being loaded again.
    /// </summary>
    public void saveData()
    {
        setLocalMessageNum(messages.Count);
        for (int i = 0; i < messages.Count; i++)
        {
            setLocalMessageStr(i, messages[i].content);
            setLocalMessageAward(i, messages[i].award);
            setLocalMessageReaded(i, messages[i].isReaded);
            setLocalMessageVsStr(i, messages[i].vsStr);

        }
    }

    public void saveWaitData()
    {
        // Same layout as saveData under the wait keys, with no read flag.
        setLocalWaitMessageNum(waitMessages.Count);
        for (int i = 0; i < waitMessages.Count; i++)
        {
            setLocalWaitMessageStr(i, waitMessages[i].content);
            setLocalWaitMessageAward(i, waitMessages[i].award);
            setLocalWaitMessageVsStr(i, waitMessages[i].vsStr);
        }
    }
    /// <summary>
    /// 清理位置信息
    /// </summary>
    /// <param name="i"></param>
    public void removeData(int i)
    {
      
            // Blanks every field of slot i. readMassage passes the old last index after the list
            // has shrunk by one.
            setLocalMessageStr(i, "");
            setLocalMessageAward(i, "");
            setLocalMessageReaded(i, false);
        setLocalMessageVsStr(i, "");
      

    }

    //添加一个等待消息

    public void addWaitMessage(MessageVO message)
    {
        Debug.Log("aaaaaaaaaaaaaaaaaa");
        addWaitNewMessage(message);

        // The entry is saved to the waiting list first, so if the game closes during the delay the
        // next Awake still moves it into the inbox.
        StartCoroutine(nAddWaitMessage(message));
        


    }

    //60秒钟后等待消息转存
    public IEnumerator nAddWaitMessage(MessageVO message)
    {
        Debug.Log("bbbbbbbbbbbbbbbbbbbbbbbbbb");
        // Entries are appended in order and each one waits the same 60 seconds, so the oldest
        // waiting entry, at index 0, is the one whose delay has just ended.
        yield return new WaitForSeconds(60);
        removeWaitMessage();
        addNewMessage(message);
        Debug.Log("cccccccccccccccccccccccccc");
    }

    public void addNewMessage(MessageVO messageVo)
    {
        messages.Add(messageVo);
        saveData();
    }
    public void addWaitNewMessage(MessageVO messageVo)
    {
        waitMessages.Add(messageVo);
        saveWaitData();
    }
    /// <summary>
    /// Ids at or past Count are ignored. The award is granted only while the entry is unread, and a
    /// match record opens the result panel. After that the entry is removed and storage is
    /// compacted.
    /// </summary>
    public void readMassage(int id)
    {

        if (id < messages.Count)
        {
            if (messages[id] != null)
            {
                if (messages[id].award.Length > 0&&!messages[id].isReaded)
                {
                    giveAward(messages[id].award);
                }
                if (messages[id].vsStr.Length > 0)
                {
                    string vsStr = messages[id].vsStr;
                    // The record layout is myScore_enemyScore_imageIndex_nickname. For
                    // "120_90_2_ab_c" the extra pieces rebuild the nickname as "ab_c", and 120 >
                    // 90 gives R_Win.
                    string[] records = vsStr.Split('_');
                    myScore = int.Parse(records[0]);
                    ChallengeManger.self.singleEnemyPKInfo.score = int.Parse(records[1]);
                    ChallengeManger.self.singleEnemyPKInfo.imageIndex = int.Parse(records[2]);
                    ChallengeManger.self.singleEnemyPKInfo.nickName = records[3];
                    if (records.Length > 4)
                    {
                        for (int i = 4; i < records.Length; i++)
                        {
                            ChallengeManger.self.singleEnemyPKInfo.nickName += "_" + records[i];
                        }
                    }

                    // A tie counts as a loss, because only a strictly higher own score selects
                    // R_Win.
                    if (myScore > ChallengeManger.self.singleEnemyPKInfo.score)
                    {
                        ChallengeManger.self.vsUIState = VSState.R_Win;
                    }
                    else
                    {
                        ChallengeManger.self.vsUIState = VSState.R_Lose;
                    }
                    UIManager.self.ShowPanel(UIManager.self.vsUI, true);
                }
                messages[id].isReaded = true;

                messages.RemoveAt(id);
                saveData();
                // Example: removing one of five messages saves the shifted entries in slots 0 to 3
                // with a count of 4, and removeData(4) blanks the fifth slot left behind.
                removeData(messages.Count);
                Debug.Log("7");
            }
        }

    }
    public void removeWaitMessage()
    {
        // Expects at least one waiting entry, because RemoveAt(0) on an empty list throws.
        waitMessages.RemoveAt(0);
        saveWaitData();
    }

    /// <summary>
    /// 获得某个挑战奖励的字符串
    /// </summary>
    /// <param name="signType"></param>
    /// <returns></returns>
    public string GetAwardStr(SignType signType)
    {
        // Takes the reward config for the sign type and returns its second and third underscore
        // fields, so "x_2_500" gives "2_500". Fewer than three fields, or a sign type with no
        // match, gives an empty string.
        string award="";
        if (signType == SignType.Single_Coin1)
        {
            award = ChallengeManger.self.singleCoin1Reward;
        }
        else if (signType == SignType.Single_Coin2)
        {
            award = ChallengeManger.self.singleCoin2Reward;
        }
        else if (signType == SignType.Single_Diamond1)
        {
            award = ChallengeManger.self.singleDiamond1Reward;
        }
        else if (signType == SignType.Single_Diamond2)
        {
            award = ChallengeManger.self.singleDiamond2Reward;
        }
        string giveAwardStr = ""; 
        string[] awards = award.Split('_');
        if (awards.Length > 2)
        {
            giveAwardStr = awards[1] + "_" + awards[2];
        }
        return giveAwardStr;


    }
    /// <summary>
    /// 发奖牌
    /// </summary>
    /// <param name="awardStr"></param>
    public void giveAward(string awardStr)
    {
        // The award string is a comma list of underscore entries whose first field picks the kind;
        // "2_100,1_2_3" adds 100 coins and 3 magnets. Each grant adds a line to a single tip that
        // is shown at the end.
        string[] strs = awardStr.Split(',');
        string content = "";
        for (int i = 0; i < strs.Length; i++)
        {
            string str = strs[i] ?? "";
            string[] sTemp = str.Split('_');
            string type = sTemp[0] ?? "";
            // Trim lets entries with spaces after the commas, as in "2_100, 3_5", still match.
            // Unknown kinds are skipped and add no line.
            switch (type.Trim())
			{
			   case "2":
                   {

                       Debug.Log("金币");
                       content+="恭喜你获得金币x"+sTemp[1]+"\n";
                       // A non-numeric amount makes int.Parse throw, which stops the remaining
                       // entries and the tip.
                       PlayerData.self.AddCoin(int.Parse(sTemp[1] ?? ""));
                       
                       break;
			       
                   }
			    
			   case "3":
                   {
                       Debug.Log("钻石");
                       content += "恭喜你获得钻石x" + sTemp[1] + "\n";
                       PlayerData.self.AddDiamond(int.Parse(sTemp[1] ?? ""));
                       
                       break;
			       
                   }
			    
			   case "1":
                   {
                       // Prop entries carry a sub-kind and then a count, so "1_3_2" adds 2 of
                       // PropType.AirFly; any other sub-kind adds nothing.
                       switch (sTemp[1] ?? "")
                       {
                           case "1":
                               //helmet.
                               content += "恭喜你获得安全帽x" + sTemp[2] + "\n";
                               PropManager.self.AddPropNum(PropType.Helmet, int.Parse(sTemp[2] ?? ""));

                               break;
                           case "2":
                               content += "恭喜你获得吸铁石x" + sTemp[2] + "\n";
                               PropManager.self.AddPropNum(PropType.Magnet, int.Parse(sTemp[2] ?? ""));

                               break;
                           case "3":
                               content += "恭喜你获得开场飞行x" + sTemp[2] + "\n";
                               PropManager.self.AddPropNum(PropType.AirFly, int.Parse(sTemp[2] ?? ""));
                               break;
                       }
                       
                       break;
			       
                   }
                case "4":
                   {
                       content += "恭喜你解锁了新的角色 " + WordConfig.ROLE_NAMES[int.Parse(sTemp[1])]  + "\n";
                       PlayerData.self.onBuyRoleSuccess(int.Parse(sTemp[1]??""));

                       break;

                   }
                case "5":
                   {
                       content += "恭喜获取免费完整版游戏 所有功能免费开放" + "\n";
                       PaymentManagerDemo.instance.paymentSdk.getFreeVersion();
                       break;

                   }
                case "6":
                   {
                       content += "恭喜获得当前角色升一级" + "\n";
                       RoleManager.self.UpCurLife(RoleManager.self.roleId);
                       break;

                   }

                case "7":
                    {
                        // Pet numbers are 1-based: "7_2" names and unlocks petInfos[1].
                        content += "恭喜你解锁了" + FairyManager.self.petInfos[int.Parse(sTemp[1])-1].petName + "\n";
                        FairyManager.self.unLockPet(int.Parse(sTemp[1]) - 1);
                        break;
                    }

                case "8":
                    {
                        // The egg's name is looked up by its id string, and the egg is granted by
                        // the same id parsed as an int.
                        content += "恭喜你获得了" + PetEggManager.GetInstance().GetPetEgg(sTemp[1] ?? "").name + "\n";
                        PetEggManager.GetInstance().onGotPetEgg(int.Parse(sTemp[1] ?? ""));
                        break;

                    }
                case "9":
                    {
                        content += "恭喜你获得了苹果x" + sTemp[1] + "\n";
                        ItemDropMgr.SetFoodApple(ItemDropMgr.GetFoodApple() + int.Parse(sTemp[1] ?? ""));
                        break;

                    }
                case "10":
                    {
                        content += "恭喜你获得了蜂蜜x" + sTemp[1] + "\n";
                        ItemDropMgr.SetFoodHoney(ItemDropMgr.GetFoodHoney() + int.Parse(sTemp[1] ?? ""));
                        break;

                    }
			     
			    
			}

        }
        UIManager.self.showAlertTip(content, 3.3f);

    }
    #region 消息存取实现
    void setLocalMessageReaded(int id, bool isReaded)
    {
        // Each value is stored as a string through MD5Code.Encode and read back through
        // MD5Code.Decode. The read flag is kept as "1" or "0" and compared with 1 on load.
        PlayerPrefs.SetString("userMessageIsReaded_reg" + id, MD5Code.Encode(isReaded==true?"1":"0"));
    }

    bool getLocalMessageReaded(int id)
    {
        return  int.Parse(MD5Code.Decode(PlayerPrefs.GetString("userMessageIsReaded_reg" + id, MD5Code.Encode("0")))) == 1;
    }

    void setLocalMessageAward(int id, string award)
    {
        PlayerPrefs.SetString("userMessageAward_reg" + id, MD5Code.Encode(award));
    }

    string getLocalMessageAward(int id)
    {
        return MD5Code.Decode(PlayerPrefs.GetString("userMessageAward_reg" + id, MD5Code.Encode("")));
    }


    void setLocalMessageStr(int id, string content)
    {
        PlayerPrefs.SetString("userMessageContent_reg" + id, MD5Code.Encode(content));
    }

    string getLocalMessageStr(int id)
    {
        return MD5Code.Decode(PlayerPrefs.GetString("userMessageContent_reg" + id, MD5Code.Encode("")));

    }

    void setLocalMessageNum(int num)
    {
        PlayerPrefs.SetString("userMessageNum", MD5Code.Encode(num.ToString()));
    }

    int getLocalMessageNum()
    {
        // A missing count reads as 3, which initManager handles by dropping the empty slots.
        return int.Parse(MD5Code.Decode(PlayerPrefs.GetString("userMessageNum", MD5Code.Encode("3"))));
    }

    void setLocalMessageVsStr(int id, string vsStr)
    {
        PlayerPrefs.SetString("userMessageVsStr_reg" + id, MD5Code.Encode(vsStr));
    }

    string getLocalMessageVsStr(int id)
    {
        return MD5Code.Decode(PlayerPrefs.GetString("userMessageVsStr_reg" + id, MD5Code.Encode("")));
    }
    #endregion

    #region 等待消息存取

    void setLocalWaitMessageAward(int id, string award)
    {
        PlayerPrefs.SetString("userWaitMessageAward_reg" + id, MD5Code.Encode(award));
    }

    string getLocalWaitMessageAward(int id)
    {
        return MD5Code.Decode(PlayerPrefs.GetString("userWaitMessageAward_reg" + id, MD5Code.Encode("")));
    }


    void setLocalWaitMessageStr(int id, string content)
    {
        PlayerPrefs.SetString("userWaitMessageContent_reg" + id, MD5Code.Encode(content));
    }

    string getLocalWaitMessageStr(int id)
    {
        return MD5Code.Decode(PlayerPrefs.GetString("userWaitMessageContent_reg" + id, MD5Code.Encode("")));

    }

    void setLocalWaitMessageNum(int num)
    {
        PlayerPrefs.SetString("userWaitMessageNum", MD5Code.Encode(num.ToString()));
    }

    int getLocalWaitMessageNum()
    {
        // A missing waiting count reads as 0, so nothing is moved on a fresh install.
        return int.Parse(MD5Code.Decode(PlayerPrefs.GetString("userWaitMessageNum", MD5Code.Encode("0"))));
    }

    void setLocalWaitMessageVsStr(int id, string vsStr)
    {
        PlayerPrefs.SetString("userWaitMessageVsStr_reg" + id, MD5Code.Encode(vsStr));
    }

    string getLocalWaitMessageVsStr(int id)
    {
        return MD5Code.Decode(PlayerPrefs.GetString("userWaitMessageVsStr_reg" + id, MD5Code.Encode("")));
    }
    #endregion

    public int myScore = 0;
}
