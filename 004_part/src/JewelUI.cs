/*
 * Drives the jewel-box exchange screen: owned jewel and pearl counts, the box's reward tiers, a
 * scrolling winner broadcast and the open-box button. OnEnable resets the manager's won counts and
 * reads the first-box flag from PlayerPrefs. It then calls Refresh for the counts and button text,
 * and LoadImage for the reward slots; Update runs the broadcast timer each frame. Reward strings
 * such as "2_500" from the manager's reward lists are decoded by GetItemName, GetItemSpriteName
 * and GetItemCount, which share the spriteID field and two lookup dictionaries. Opening a box
 * deducts items through the manager, records the reward and calls Refresh again.
 */
using UnityEngine;
using System.Collections.Generic;

public class JewelUI : MonoBehaviour {
	
	public static JewelUI instance;
	
	//tween
	public GameObject broadcast;
	public UILabel broadcastInfo;
	public TweenPosition broadTPos;
	/// <summary>
	/// Bounds in seconds for the random wait between two broadcasts. A new wait is drawn after each
	/// broadcast.
	/// </summary>
	public float maxCycle = 10.0f;
	public float minCycle = 5.0f;
	
	/// <summary>
	/// Starts at 0, so the first broadcast appears once a frame's delta has pushed it below zero.
	/// </summary>
	private float broadcastCycle;
	/// <summary>
	/// Seconds a broadcast line stays visible. It counts down only while the line is active and
	/// resets to 16 when it expires, not when a new message starts.
	/// </summary>
	private float broadcastShowCycle = 16f;
	
	public bool isFirstGet = true;
	
	public TweenScale tScale;
	public TweenPosition tPosition;
	
	public UILabel pearlCount;
	
	public UILabel openButtonlabel;
	public GameObject mask;
	public GameObject OpenButtonPearlSprite;
	
	public UILabel[] jewelCountLabels;
	public GameObject blinkGO;
	public UITexture[] FragmentUITexs;
	
	public UITexture rewardTexture;
	public UITexture activityTexture;
	
	public UITexture rewardShowTexture;
	
	public UISprite rewardShowSprte;
	
	public GameObject rewardShowUI;
	
	public UISprite[] rewardSprite;
			
	public UILabel rewardLable;
	public UILabel rewardCountLabel;	
	
	public UILabel rewardLevel;
	public UILabel rewardCondition;
	
	[HideInInspector]
	public bool isAutoUsePearl;
	
	public UIToggle AutoUsePearl;
	
	private bool isBigFour = false;
	
	public GameObject[] lackGo;
	
	public UILabel[] rewardNames;
	
	public UILabel[] rewardDes;
	
	public GameObject buttonEffectGO;
	
	public GameObject unknownGO;
	
	/// <summary>
	/// Reward texts picked at random for the broadcast line.
	/// </summary>
	string[] rewards = {" 60000金币"," 10000金币"," 10钻石"," 600钻石"," 美熊王"," 美熊王"," 50蜂蜜"," 50苹果"," 100钻石"};
	
	/// <summary>
	/// Maps a reward string to a display name through itemNames. A leading "1", "4" or "8" adds 50,
	/// 40 or 30 to the second field, so "1_3" reads key 53 and "4_2" reads key 42. Any other string
	/// uses its first field, so "2_500" reads key 2. int.Parse throws on a non-numeric field, and a
	/// key missing from itemNames throws at lookup.
	/// </summary>
	public string GetItemName(string str)
	{		
		string info = str;
		string[] sArrayItem = info.Split('_');
		if(sArrayItem[0] == "1")//for skin1
		{
			spriteID = int.Parse(sArrayItem[1]) + 50;
		}
		else if(sArrayItem[0] == "4")//for skin1
		{
			spriteID = int.Parse(sArrayItem[1]) + 40;
		}
		else if(sArrayItem[0] == "8")//for skin1
		{
			spriteID = int.Parse(sArrayItem[1]) + 30;
		}
		else
		{
			spriteID = int.Parse(sArrayItem[0]);
		}
		string spriteName = itemNames[spriteID];
		
		return spriteName;
	}
	
	/// <summary>
	/// Decodes the same way as GetItemName but looks up spriteNames, with one extra case. A leading
	/// "90" is not parsed and maps straight to key 44.
	/// </summary>
	public string GetItemSpriteName(string str)
	{		
		string info = str;
		string[] sArrayItem = info.Split('_');
		if(sArrayItem[0] == "1")//for skin1
		{
			spriteID = int.Parse(sArrayItem[1]) + 50;
		}
		else if(sArrayItem[0] == "4")//for skin1
		{
			spriteID = int.Parse(sArrayItem[1]) + 40;
		}
		else if(sArrayItem[0] == "8") //for skin1
		{		
			spriteID = int.Parse(sArrayItem[1]) + 30;
		}
		else if(sArrayItem[0] == "90") //calabash
		{		
			spriteID = 44;
		}
		else
		{
			spriteID = int.Parse(sArrayItem[0]);
		}
		string spriteName = spriteNames[spriteID];
		return  spriteName;
	}
		
	public void Awake()
	{
		Debug.Log("Jewelmanager Awake------------------------------------");
		instance = this;
	}

	// Use this for initialization
	public void OnEnable ()
	{
		// Cached once per opening. When it is true, Refresh and ChangeIsAutoUsePearlValue set the
		// same button text whatever the toggle says.
		isBigFour = JewelManager.instance.jewelImpl.IsBigFourChannel();
		unknownGO.SetActive(false);
		
		//toggle
		AutoUsePearl.value = true;
		Debug.Log("toglevalue---------: "+AutoUsePearl.value);
		isAutoUsePearl = true;
		Debug.Log("isOpenActivity =----------------" + JewelManager.instance.isOpenActivity);
		Debug.Log("ID------------------------------" + JewelManager.instance.ActivityID);
		Debug.Log("Jewelmanager Onenable------------------------------------");
		Debug.Log("-----intmax-------" + int.MaxValue);
		//hide the broadcast
		broadcast.SetActive(false);
		rewardShowUI.SetActive(false);
		
		// Clears won counts left from an earlier draw before anything is shown.
		JewelManager.instance.resetGetJewelCount();
		
		// The default is 1, so a device with no saved key counts as a first box; opening it
		// writes 0.
		isFirstGet = PlayerPrefs.GetInt("isFirstGetJewelBox", 1) == 1;
		
		Refresh();
		
		LoadImage();
	}
	
	// Update is called once per frame
	public void Update ()
	{
		DoBroadcast();
	}
	
	void DoBroadcast()
	{
		if(broadcastCycle < 0)
		{
			//create broadcast
			string pre = "恭喜幸运玩家 *******";
			// Random.Range on ints excludes the upper bound, so the number is 1001..9999 and the
			// index can reach every entry of rewards.
			int random = Random.Range(1001, 10000);
			int rewardRandom = Random.Range(0, rewards.Length);
			string broadcastText = pre + random + "获得了" + rewards[rewardRandom];
			
			broadcastInfo.text = broadcastText;
			
			//play tween
			broadcast.gameObject.SetActive(true);
			// Restarting the position tween from its first frame replays the scroll for each new
			// message.
			broadTPos.ResetToBeginning();
			
			broadcastCycle = Random.Range(minCycle, maxCycle);
			Debug.Log("--------------broadcastCycle--------------------" + broadcastCycle);
		}
		else
		{
			broadcastCycle -= Time.deltaTime;	
		}
		
		// activeInHierarchy is false while the object or any parent is inactive, so the display
		// timer only runs while the line is active in the scene.
		if(broadcast.activeInHierarchy)
		{
			broadcastShowCycle -= Time.deltaTime;	
		}
		
		if(broadcastShowCycle < 0)
		{
			broadcastShowCycle = 16f;
			broadcast.SetActive(false);
		}
	}
	
	public void RefreshPearlCount()
	{
		// Pearls are read under the "0000" key rather than ActivityID, the same as in
		// resetCountLabel.
		pearlCount.text = "拥有珍珠: " + JewelManager.instance.GetJewelValue(JewelType.PEARL, "0000");
	}
	
	public void LoadImage()
	{
		// When the activity is open, fragments and rewards come from the manager's activity fields
		// (jewelTex, jRewardItems). Otherwise slot 0 shows a fixed sprite and slots 1..4 come from
		// jRewardItemsFromLocal.
		if(JewelManager.instance.isOpenActivity)
		{
			string[] imageUrls = JewelManager.instance.imageUrls;
			//load frag
			for(int i = 0;i < FragmentUITexs.Length;i++)
			{
				// jewelTex must hold at least as many textures as FragmentUITexs has slots.
				FragmentUITexs[i].mainTexture = JewelManager.instance.jewelTex[i];
				Debug.Log("after");
			}
			
			//load reward
			if(JewelManager.instance.mData.rewardImageUrl != "")
			{
				rewardTexture.gameObject.SetActive(true);
				rewardTexture.mainTexture = JewelManager.instance.RewardTex;
				
				rewardShowTexture.mainTexture = JewelManager.instance.rewardShowTex;
				
				rewardNames[0].text="美熊王";
				rewardDes[0].text = "美熊王";			
				
				rewardSprite[0].gameObject.SetActive(false);
				for(int i = 1;i < 5;i++)
				{
					string info = JewelManager.instance.jRewardItems[i - 1].rewardInfo;

					rewardSprite[i].spriteName = GetItemSpriteName(info);
					rewardNames[i].text = GetItemName(info);
					// Each description is the name followed by the count. For example, "2_500"
					// gives itemNames[2] + "x500".
					rewardDes[i].text = GetItemName(info) + "x" + GetItemCount(info);
				}
			}
			else
			{
				rewardTexture.gameObject.SetActive(false);
				rewardSprite[0].gameObject.SetActive(true);
				for(int i = 0;i < 5;i++)
				{
					string info = JewelManager.instance.jRewardItems[i].rewardInfo;
					rewardSprite[i].spriteName = GetItemSpriteName(info);
					rewardNames[i].text = GetItemName(info);
					rewardDes[i].text = GetItemName(info) + "x" + GetItemCount(info);
				}
			}		
		}
		else
		{
			//not open activity-----------------------
			rewardTexture.gameObject.SetActive(false);
			rewardSprite[0].gameObject.SetActive(true);
			
			// GetItemSpriteName maps "90" to key 44, so this slot shows spriteNames[44].
			rewardSprite[0].spriteName = GetItemSpriteName("90");//里面没有对应美熊王的定义为 90 葫芦
			
			rewardNames[0].text = "美熊王";
			rewardDes[0].text = "美熊王x1";
			
			for(int i = 1;i < 5;i++)
			{
				// Local rewards fill slots 1..4 from entries 0..3, because slot 0 holds the fixed
				// top prize set above.
				string info = JewelManager.instance.jRewardItemsFromLocal[i - 1].rewardInfo;
				rewardSprite[i].spriteName = GetItemSpriteName(info);
				rewardNames[i].text = GetItemName(info);
				rewardDes[i].text = GetItemName(info) + "x" + GetItemCount(info);
			}
			
		}
	}
	
	/// <summary>
	/// Recomputes the counts, the open button text and its effect. With auto pearl on,
	/// IsAvailableBox picks the text; with it off, IsAvailebleBoxWithJewel does; when
	/// IsBigFourChannel returned true, the text is fixed. The effect object follows IsAvailableBox
	/// only, whatever the toggle says.
	/// </summary>
	public void Refresh()
	{
		resetCountLabel();	
		
		
		if(isBigFour){
			openButtonlabel.text = "立即兑换";
		}
		else{
			if(isAutoUsePearl)
			{
				if(JewelManager.instance.IsAvailableBox())
				{
					openButtonlabel.text = "免费兑换";
				}
				else
				{
					openButtonlabel.text = "立即兑换";	
				}
				
			}
			else
			{
				if(JewelManager.instance.IsAvailebleBoxWithJewel())
				{
					openButtonlabel.text = "免费兑换";
				}
				else
				{
					openButtonlabel.text = "立即兑换";	
				}
			}
		}
		
		//如果当前箱子自动兑换可用
		if(JewelManager.instance.IsAvailableBox())
		{		
			buttonEffectGO.SetActive(true);
		}
		else
		{
			buttonEffectGO.SetActive(false);
		}
	}
		
	/// <summary>
	/// For each type index i, a count below 1 colours the label red, hides the fragment texture and
	/// shows the lack marker. FragmentUITexs and lackGo must be at least as long as
	/// jewelCountLabels. Types come from casting i to JewelType, so label order must follow the
	/// enum order.
	/// </summary>
	public void resetCountLabel()
	{		
		for(int i = 0;i < jewelCountLabels.Length;i++)
		{
			int index = JewelManager.instance.GetJewelValue((JewelType)i,JewelManager.instance.ActivityID);
			if(index < 1)
			{
				jewelCountLabels[i].color = Color.red; 
				FragmentUITexs[i].gameObject.SetActive(false);
				lackGo[i].SetActive(true);
			}
			else
			{
				jewelCountLabels[i].color = Color.white;
				FragmentUITexs[i].gameObject.SetActive(true);
				lackGo[i].SetActive(false);
			}
			
			// Outside the activity the label text is left as it is, and only its colour changes.
			if(JewelManager.instance.isOpenActivity)
			{
				jewelCountLabels[i].text = JewelManager.instance.fragmentRealNames[i];
			}

		}
		
		pearlCount.text="拥有珍珠: " + JewelManager.instance.GetJewelValue(JewelType.PEARL,"0000");
	}
	
	public void OnClose()
	{
		JewelManager.instance.jewelImpl.CloseJewelUI();
	}
	
	public void OnCloseWithEffect()
	{
		// Both tweens restart from their first frame, and enabling them plays them.
		tScale.ResetToBeginning();
		tScale.enabled = true;
		
		tPosition.ResetToBeginning();
		tPosition.enabled = true;
	}
	
	public void HideUI()
	{
		// Undoes the scale and position left behind by the close tweens, so the panel is back in
		// its resting pose for the next opening.
		transform.localScale = new Vector3(1,1,1);
		transform.localPosition = new Vector3(0,0,-200);
		
		Debug.Log(JewelManager.instance);
		JewelManager.instance.jewelImpl.CloseJewelUI();
		Debug.Log("hideUI");
	}
	
	public void OnJewelShopButton()
	{
		JewelManager.instance.jewelImpl.SendLog(104);
		JewelManager.instance.jewelImpl.OpenPearlShopUI();
	}
	
	public void OnOpenBoxButton()
	{
		// The first box needs IsAvailebleBoxWithJewel whatever the toggle says, and it grants the
		// fixed reward string below. If that check fails, nothing happens here except the Refresh
		// at the end.
		if(isFirstGet)
		{
			if(JewelManager.instance.IsAvailebleBoxWithJewel())
			{
				JewelManager.instance.rewardInfoStr = "2_2888";
				JewelManager.instance.jewelImpl.AddJewelReward(JewelManager.instance.rewardInfoStr);
				JewelManager.instance.DeductJewelAndPearl();
				isFirstGet = false;
				PlayerPrefs.SetInt("isFirstGetJewelBox", 0);
				JewelManager.instance.jewelImpl.OpenJewelGetRewardUI();
			}
		}
		else
		{
			// Later boxes: with auto pearl on, IsAvailableBox allows the open and the deduction is
			// given GetDamandPearlCount(). With it off, only IsAvailebleBoxWithJewel qualifies.
			// Either failure opens the lack-fragment panel.
			if(isAutoUsePearl)
			{
				if(JewelManager.instance.IsAvailableBox())
				{
					JewelManager.instance.rewardInfoStr = JewelManager.instance.GetRandomJewelRewardItem();
					JewelManager.instance.jewelImpl.AddJewelReward(JewelManager.instance.rewardInfoStr);
					JewelManager.instance.DeductJewelAndPearl(JewelManager.instance.GetDamandPearlCount());
					JewelManager.instance.jewelImpl.OpenJewelGetRewardUI();
					Debug.Log("使用珍珠打开箱子");
				}
				else
				{
					JewelManager.instance.jewelImpl.ShowLackFragmentUI();
				}
			}
			else
			{
				if(JewelManager.instance.IsAvailebleBoxWithJewel())
				{
					JewelManager.instance.rewardInfoStr = JewelManager.instance.GetRandomJewelRewardItem();
					JewelManager.instance.jewelImpl.AddJewelReward(JewelManager.instance.rewardInfoStr);
					JewelManager.instance.DeductJewelAndPearl();
					JewelManager.instance.jewelImpl.OpenJewelGetRewardUI();
					Debug.Log("使用宝石打开箱子");
				}
				else
				{
					JewelManager.instance.jewelImpl.ShowLackFragmentUI();
				}
			}
		}
		// Runs on every path, so counts, button text and effect reflect any deduction just made.
		Refresh();
	}
	
	JewelType[] types;
	int[] generate;
	/// <summary>
	/// Test helper. It draws 100 random types and tallies them in generate by enum value, so every
	/// JewelType value must be below 100. It then adds each drawn type to the inventory and
	/// refreshes.
	/// </summary>
	public void TestAddJewel()
	{
		types = new JewelType[100];
		generate = new int[100];
		
		for(int i = 0;i < 100;i++)
		{
			
			JewelType type = JewelManager.instance.GetRandomItem();
			types[i] = type;
			generate[(int)type]++;
			Debug.Log("------------get type ------------- " + type);
		}
		
		for(int i = 0;i < 100;i++)
		{
			JewelManager.instance.AddJewelInGame(types[i],1);	
		}
			
		Refresh();
	}
	
	/// <summary>
	/// Scratch value written by GetItemName and GetItemSpriteName. It only holds meaning right
	/// after one of them returns.
	/// </summary>
	int spriteID;
	
	/// <summary>
	/// Keys produced by GetItemSpriteName. A key missing here throws KeyNotFoundException at
	/// lookup.
	/// </summary>
	Dictionary<int,string> spriteNames = new Dictionary<int, string>()
	{
		{2,"sjhd_pic_3"},
		{3,"sjhd_pic_5"},
		{9,"sjhd_pic_2"},
		{10,"sjhd_pic_1"},
		{12,"sjhd_7"},
		{18,"201406192003"},
		{19,"201406191639"},
		{20,"201406191638"},
		{31,"pet_fyh"},
		{32,"pet_jxxm"},
		{33,"pet_fyl"},
		{34,"pet_fth"},
		{35,"pet_xts"},
		{36,"pet_xem"},
		{37,"pet_jytm"},
		{38,"pet_rzm"},
		{41,"sjhd_pic_6"},
		{42,"sjhd_pic_6"},
		{43,"sjhd_pic_6"},
		{44,"sjhd_pic_8"},
		{45,"sjhd_pic_8"},
		{46,"sjhd_pic_6"},
		{47,"sjhd_pic_6"},
		{48,"sjhd_pic_6"},
		{51,"sjhd_pic_10"},
		{52,"sjhd_pic_11"},
		{53,"sjhd_pic_11"},
		{54,"sjhd_pic_12"},
		{90,"sjhd_pic_7"},	//摇钱葫芦
		
	};
	
	
	
	//-------------------for item name
	Dictionary<int,string> itemNames = new Dictionary<int, string>()
	{
		{2,"金币"},
		{3,"钻石"},
		{9,"苹果"},
		{10,"蜂蜜"},
		{12,"珍珠"},
		{18,"代金卷"},
		{19,"西瓜"},
		{20,"桃子"},
		{31,"风翼白虎"},
		{32,"机械熊猫"},
		{33,"福运青龙"},
		{34,"飞天小哈"},
		{35,"小天使"},
		{36,"小恶魔"},
		{37,"金翼天马"},
		{38,"忍者喵"},
		{40,"熊大"},
		{41,"熊二"},
		{42,"圣诞熊"},
		{43,"美熊王"},
		{44,"功夫熊猫"},
		{45,"李小熊"},
		{46,"太空熊"},
		{47,"海盗熊"},
		{51,"安全帽"},
		{52,"吸铁石"},
		{53,"开场飞行"},
		{54,"双倍金币"},
 
		
	};
	
	/// <summary>
	/// Returns the count part of a reward string, taken only from its first comma-separated item.
	/// "2_500,3_10" gives "500" and "1_3_5" gives "5", while items starting with "4" or "8" always
	/// give "1".
	/// </summary>
	string GetItemCount(string info)
	{
		string[] itemInfo = info.Split(',');
		
		string firstItem = itemInfo[0];
		string[] sArrayItem = firstItem.Split('_');
		
		if(sArrayItem[0] == "1")//for skin items
		{
			string itemCount = sArrayItem[sArrayItem.Length-1];
			return itemCount;
		}
		else if(sArrayItem[0] == "4")//for skin items
		{
			return "1";
		}
		else if(sArrayItem[0] == "8")//for skin items 
		{
			return "1";
		}
		else
		{
			string itemCount = sArrayItem[sArrayItem.Length-1];
			return itemCount;
		}
	}
	
		
		
	
	
	//for test
	public void TestShowResult()
	{
	}
			
	/// <summary>
	/// Sets the tier title and a player count that is drawn at random on each call, not read from
	/// any data. Int Random.Range excludes the maximum, so tier 1 gives 3..9, tier 2 100..499, tier
	/// 3 1000..3999, tier 4 80000..199999 and tier 5 50000..1999999. Any other level leaves both
	/// labels unchanged. The bracketed hex codes are NGUI colour tags.
	/// </summary>
	void SetRewardLevelAndCondition(int level)
	{
		string pre = "[00ff00]当前[ffffff]有[00ff00]";
		int conditionCount = 0;
		switch(level)
		{
			case 1:
				rewardLevel.text = "特等奖";
				conditionCount = Random.Range(3,10);
				rewardCondition.text = pre + conditionCount + "[ffffff]位玩家获得该奖励";
				break;
			case 2:
				rewardLevel.text = "一等奖";
				conditionCount = Random.Range(100,500);
				rewardCondition.text = pre + conditionCount + "[ffffff]位玩家获得该奖励";
				break;
			case 3:
				rewardLevel.text = "二等奖";
				conditionCount = Random.Range(1000,4000);
				rewardCondition.text = pre + conditionCount + "[ffffff]位玩家获得该奖励";
				break;
			case 4:
				int left = 200000;
				int right = 80000;
				rewardLevel.text = "三等奖";
				conditionCount = Random.Range(right,left);
				rewardCondition.text = pre + conditionCount + "[ffffff]位玩家获得该奖励";
				break;
			case 5:
				int left1 = 2000000;
				int right1 = 50000;
				rewardLevel.text = "四等奖";
				conditionCount = Random.Range(right1,left1);
				rewardCondition.text = pre + conditionCount + "[ffffff]位玩家获得该奖励";
				break;
		}
	}
	
	/// <summary>
	/// When the activity has a reward image, the top tier shows rewardShowTexture, which LoadImage
	/// set. Without one, it shows the first list entry as a sprite, and outside the activity it
	/// shows the fixed "90" sprite.
	/// </summary>
	public void OnRewardInfoButton()
	{
		SetRewardLevelAndCondition(1);
		if(JewelManager.instance.isOpenActivity)
		{
			if(JewelManager.instance.mData.rewardImageUrl != "")
			{
				rewardShowTexture.gameObject.SetActive(true);
				rewardShowSprte.gameObject.SetActive(false);		
				
				rewardLable.text = "美熊王";
				rewardCountLabel.text = "x1";
				
			}
			else
			{	
				rewardShowTexture.gameObject.SetActive(false);
				rewardShowSprte.gameObject.SetActive(true);
				
				rewardShowSprte.spriteName = GetItemSpriteName(JewelManager.instance.jRewardItems[0].rewardInfo);
				rewardLable.text = GetItemName(JewelManager.instance.jRewardItems[0].rewardInfo);
				rewardCountLabel.text = "x " + GetItemCount(JewelManager.instance.jRewardItems[0].rewardInfo);	
			}
		}
		else
		{
			rewardShowTexture.gameObject.SetActive(false);
			rewardShowSprte.gameObject.SetActive(true);
			rewardLable.text = "美熊王";
			rewardCountLabel.text = "x1";
			rewardShowSprte.spriteName = GetItemSpriteName("90");//摇钱葫芦
		}
		
		
		rewardShowUI.SetActive(true);
		
	}
	
	/// <summary>
	/// Tiers 2 to 5 all follow one pattern. Tier n reads jRewardItems[n-2] when there is a reward
	/// image URL, since the image takes the top tier, and jRewardItems[n-1] when there is none.
	/// Outside the activity it reads jRewardItemsFromLocal[n-2].
	/// </summary>
	public void OnSecRewardButton()
	{
		SetRewardLevelAndCondition(2);
			
		rewardShowTexture.gameObject.SetActive(false);
		rewardShowSprte.gameObject.SetActive(true);		
		
		if(JewelManager.instance.isOpenActivity)
		{
			if(JewelManager.instance.mData.rewardImageUrl != "")
			{
				rewardShowSprte.spriteName = GetItemSpriteName(JewelManager.instance.jRewardItems[0].rewardInfo);
				rewardLable.text = GetItemName(JewelManager.instance.jRewardItems[0].rewardInfo);
				rewardCountLabel.text = "x " + GetItemCount(JewelManager.instance.jRewardItems[0].rewardInfo);
			}
			else
			{
				rewardShowSprte.spriteName = GetItemSpriteName(JewelManager.instance.jRewardItems[1].rewardInfo);
				rewardLable.text = GetItemName(JewelManager.instance.jRewardItems[1].rewardInfo);
				rewardCountLabel.text = "x " + GetItemCount(JewelManager.instance.jRewardItems[1].rewardInfo);	
			}
		}
		else
		{
			rewardShowSprte.spriteName = GetItemSpriteName(JewelManager.instance.jRewardItemsFromLocal[0].rewardInfo);
			rewardLable.text = GetItemName(JewelManager.instance.jRewardItemsFromLocal[0].rewardInfo);
			rewardCountLabel.text = "x " + GetItemCount(JewelManager.instance.jRewardItemsFromLocal[0].rewardInfo);	
		}
	
		MakeImagePerfect();
		rewardShowUI.SetActive(true);
	}
	
	public void OnThirdRewardButton()
	{
		SetRewardLevelAndCondition(3);
		
		rewardShowTexture.gameObject.SetActive(false);
		rewardShowSprte.gameObject.SetActive(true);
		
		if(JewelManager.instance.isOpenActivity)
		{
			if(JewelManager.instance.mData.rewardImageUrl != "")
			{
				rewardShowSprte.spriteName = GetItemSpriteName(JewelManager.instance.jRewardItems[1].rewardInfo);
				rewardLable.text = GetItemName(JewelManager.instance.jRewardItems[1].rewardInfo);
				rewardCountLabel.text = "x " + GetItemCount(JewelManager.instance.jRewardItems[1].rewardInfo);
			}
			else
			{
				rewardShowSprte.spriteName = GetItemSpriteName(JewelManager.instance.jRewardItems[2].rewardInfo);
				rewardLable.text = GetItemName(JewelManager.instance.jRewardItems[2].rewardInfo);
				rewardCountLabel.text = "x " + GetItemCount(JewelManager.instance.jRewardItems[2].rewardInfo);	
			}
		}
		else
		{
			rewardShowSprte.spriteName = GetItemSpriteName(JewelManager.instance.jRewardItemsFromLocal[1].rewardInfo);
			rewardLable.text = GetItemName(JewelManager.instance.jRewardItemsFromLocal[1].rewardInfo);
			rewardCountLabel.text = "x " + GetItemCount(JewelManager.instance.jRewardItemsFromLocal[1].rewardInfo);	
		}
		
		MakeImagePerfect();
		rewardShowUI.SetActive(true);
	}
	
	public void OnFourthRewardButton()
	{
		SetRewardLevelAndCondition(4);
		
		rewardShowTexture.gameObject.SetActive(false);
		rewardShowSprte.gameObject.SetActive(true);
		
		if(JewelManager.instance.isOpenActivity)
		{
			if(JewelManager.instance.mData.rewardImageUrl != "")
			{
				rewardShowSprte.spriteName = GetItemSpriteName(JewelManager.instance.jRewardItems[2].rewardInfo);
				rewardLable.text = GetItemName(JewelManager.instance.jRewardItems[2].rewardInfo);
				rewardCountLabel.text = "x " + GetItemCount(JewelManager.instance.jRewardItems[2].rewardInfo);
			}
			else
			{
				rewardShowSprte.spriteName = GetItemSpriteName(JewelManager.instance.jRewardItems[3].rewardInfo);
				rewardLable.text = GetItemName(JewelManager.instance.jRewardItems[3].rewardInfo);
				rewardCountLabel.text = "x " + GetItemCount(JewelManager.instance.jRewardItems[3].rewardInfo);	
			}
		}
		else
		{
			rewardShowSprte.spriteName = GetItemSpriteName(JewelManager.instance.jRewardItemsFromLocal[2].rewardInfo);
			rewardLable.text = GetItemName(JewelManager.instance.jRewardItemsFromLocal[2].rewardInfo);
			rewardCountLabel.text = "x " + GetItemCount(JewelManager.instance.jRewardItemsFromLocal[2].rewardInfo);	
		}
		
		MakeImagePerfect();
		rewardShowUI.SetActive(true);
	}
	
	public void OnFifthRewardButton()
	{
		SetRewardLevelAndCondition(5);
		
		rewardShowTexture.gameObject.SetActive(false);
		rewardShowSprte.gameObject.SetActive(true);
		if(JewelManager.instance.isOpenActivity)
		{
			if(JewelManager.instance.mData.rewardImageUrl != "")
			{
				rewardShowSprte.spriteName = GetItemSpriteName(JewelManager.instance.jRewardItems[3].rewardInfo);
				rewardLable.text = GetItemName(JewelManager.instance.jRewardItems[3].rewardInfo);
				rewardCountLabel.text = "x " + GetItemCount(JewelManager.instance.jRewardItems[3].rewardInfo);
			}
			else
			{
				rewardShowSprte.spriteName = GetItemSpriteName(JewelManager.instance.jRewardItems[4].rewardInfo);
				rewardLable.text = GetItemName(JewelManager.instance.jRewardItems[4].rewardInfo);
				rewardCountLabel.text = "x " + GetItemCount(JewelManager.instance.jRewardItems[4].rewardInfo);	
			}
		}
		else
		{
			rewardShowSprte.spriteName = GetItemSpriteName(JewelManager.instance.jRewardItemsFromLocal[3].rewardInfo);
			rewardLable.text = GetItemName(JewelManager.instance.jRewardItemsFromLocal[3].rewardInfo);
			rewardCountLabel.text = "x " + GetItemCount(JewelManager.instance.jRewardItemsFromLocal[3].rewardInfo);	
		}
		
		MakeImagePerfect();
		rewardShowUI.SetActive(true);
	}
	
	void MakeImagePerfect()
	{
	}
	
	public void OnCloseRewardShowUI()
	{
		rewardShowUI.SetActive(false);
	}
	
	//创建放大后闪烁动画
	void CreateBigBlink()
	{
		// Spawns a copy of blinkGO under this panel at z -500. Each call adds another instance.
		GameObject blink = (GameObject)GameObject.Instantiate(blinkGO);
		blink.transform.parent = transform;
		blink.transform.localPosition = new Vector3(0,0,-500);
	}
	
	/// <summary>
	/// Copies the toggle's value into isAutoUsePearl and repeats Refresh's button-text choice,
	/// leaving the counts and the button effect as they were.
	/// </summary>
	public void ChangeIsAutoUsePearlValue()
	{
		isAutoUsePearl = AutoUsePearl.value;
		
		Debug.Log("Togelvalue-----------------" + AutoUsePearl.value);
		Debug.Log("isAutoUsePearl-------------" + isAutoUsePearl);
		
		if(isBigFour){
			openButtonlabel.text = "立即兑换";
		}
		else{
			
			
			if(isAutoUsePearl)
			{
				if(JewelManager.instance.IsAvailableBox())
				{
					openButtonlabel.text = "免费兑换";
				}
				else
				{
					openButtonlabel.text = "立即兑换";	
				}
				
			}
			else
			{
				if(JewelManager.instance.IsAvailebleBoxWithJewel())
				{
					openButtonlabel.text = "免费兑换";
				}
				else
				{
					openButtonlabel.text = "立即兑换";	
				}
			}
		}
		
	}
	
	public void OnActivityButton()
	{
		Debug.Log("------OnActivityButton------------excuted");
		// Only the third argument varies: it passes the activity id from mData.
		JewelManager.instance.jewelImpl.OpenOldRank("","jewelCollection",JewelManager.instance.mData.id);
	}
	
	public void OnHelpButton()
	{
		string message = "1.可在任何模式下获得兑换道具。\n"+
										 "2.道具不足可以使用5个珍珠兑换一个道具。";
		// Shows the two-line help text in jewelImpl's message box.
		JewelManager.instance.jewelImpl.ShowMessageWithBox(message);
	}
	
	public void OnFragmentButton()
	{
		JewelManager.instance.jewelImpl.OpenFragmentInfoUI();
	}
}
