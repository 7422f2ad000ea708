/*
 * A MonoBehaviour that drives one entry of a pet list, showing one pet egg's stage and progress
 * and loading its 3D model. Refresh reads the egg's PetEggNode through key id+1 and walks its
 * stage flags in a fixed order (not collected, collected, hatching, hatch ended, feeding, second
 * hatch ended, upgrading, max level). For the first stage that matches, it turns named child
 * objects on or off, positions progress bars and writes labels. With isRefreshModel true it also
 * starts a NetLoader download whose callback parents the model under this item. Update recomputes
 * the speed-up price once a second while the first hatch runs, and the show/hide handlers copy the
 * visible pet's bonuses into FairyManager.
 */
using UnityEngine;
using System;



/// <summary>
/// Nearly every lookup goes by child name, so the prefab must contain children with the exact names
/// tested here ("bar", "barBack", "TimeShow", "Name", "LV", "PropertyLabel1" and the rest);
/// FindChild on a missing name makes the following GetComponent call fail.
/// </summary>
public class PetEggUIListItem : MonoBehaviour
{
	/// <summary>
	/// Only cleared here, when Refresh loads a model; nothing in this class reads it.
	/// </summary>
	public bool isFirstIn;
	/// <summary>
	/// Zero-based list index: the egg key and the PlayerPrefs key suffixes use id+1, while
	/// FairyManager visibility calls and petPrices use id itself.
	/// </summary>
	public int id;
	public GameObject collectBtn;
	public GameObject buyBtn;
	public UILabel priceLabel;
	public GameObject priceSprite;
	public GameObject priceParent;

	/// <summary>
	/// Null until the first Refresh call, so Update does nothing but the price label before that.
	/// </summary>
	private PetEggNode petEgg;
	/// <summary>
	/// The model this item owns; each set*ModelInfo destroys the previous one before taking the new
	/// object, so at most one model stays parented here.
	/// </summary>
	public GameObject curModel = null;
	public GameObject guideFinger;

	/// <summary>
	/// Set to this item's id by the show and hide handlers, then used to save the current pet.
	/// </summary>
	private int curSelectPet = 0;
	
	public UILabel fullPet;

	public GameObject discountHint;
	/// <summary>
	/// Cached by Refresh; onShowClick reads it, so Refresh must have run before a show click.
	/// </summary>
	private PetEggManager petEggManager;

	/// <summary>
	/// Starts at 10, above the 1-second threshold, so the first hatching frame recomputes the price
	/// at once instead of after a one-second wait.
	/// </summary>
	float step=10.0f;
	
	/// <summary>
	/// Zero until Refresh(true) sets it to id+1 (so at least 1); the follow-up loaders return early
	/// while it is zero.
	/// </summary>
	int curLoadPetModelId = 0;

	/// <summary>
	/// Runs every frame. It rewrites the super-feed label from charge item 44, then, only during
	/// the first hatch, reprices the speed-up button about once a second.
	/// </summary>
	void Update()
	{
		ChargeItem chargeItem=PaymentManagerDemo.instance.getChargeItem(44);
		fullPet.text=chargeItem.price+"元 超级喂养";

		
		// Nothing is known about the egg before Refresh has run.
		if(petEgg == null)
			return;
		// The same three flags select the hatching branch in Refresh, so the price updates only
		// while the speed-up button is shown.
		if(petEgg.is1Hatching == 1 && petEgg.is1Hatched == 0  && petEgg.is1HatchEnd==0)
		{
			step += Time.deltaTime;
			// step gathers frame time; once it reaches one second it resets to zero, so
			// GetLeftTime and the label update run about once per second, not every frame.
			if(step >= 1.0f)
			{
				step = 0.0f;
				// Eggs are keyed from 1 while list indices start at 0.
				int petId = id+1;
				// Remaining hatch time, used here as seconds (divided by 3600 below).
				float time=PetEggManager.GetInstance().GetLeftTime(petId);

				// The two branches differ only in the hourly rate: a fixed 10000 for this channel
				// symbol, and speedUpDiamondPerHour from the SDK for the rest.
				if (PlatformSDKManager.instance.scriptDefineSymbol == "Channel_TencentTV") 
				{
					int priceNum=30;
					if (time <= 0.0f) {
					Refresh ();
					}else{
					// Seconds become hours before the rate is applied; for example 7200 s left
					// gives 2 hours, and GetNeedDianmondNum receives 20000.
					priceNum=PetEggManager.GetInstance().GetNeedDianmondNum(time/3600.0f*10000);
					priceLabel.text=priceNum.ToString();
					}
				} else {
					int priceNum=30;
					if (time <= 0.0f) {
						Refresh ();
					} else {
						// For example 5400 s left at a rate of 4 per hour passes 1.5*4 = 6 to
						// GetNeedDianmondNum. When time reaches zero the label is left alone and
						// Refresh redraws the item instead.
						priceNum = PetEggManager.GetInstance().GetNeedDianmondNum (time / 3600.0f * PlatformSDKManager.instance.aldeniaSdk.speedUpDiamondPerHour); 
						priceLabel.text=priceNum.ToString ();
					}
				}
			}
		}
	}

	/// <summary>
	/// Does nothing unless PetUI allows clicks. Otherwise it resets the challenge sign type, tells
	/// MainUI (if there is one) to open its shop through SendMessage, which needs no receiver, and
	/// shows the new-pet panel.
	/// </summary>
	private void onCollectClick()
	{
		if (PetUI.self.isClickEnable)
		{
			ChallengeManger.self.enterSignType = SignType.NotJoin;
			if (UIManager.self.MainUI != null)
				UIManager.self.MainUI.SendMessage("OnShop", SendMessageOptions.DontRequireReceiver);
			UIManager.self.ShowPanel(UIManager.self.NewPetUI, false);
		}
	}

	public void onBuySuccess()
	{

	}

	/// <summary>
	/// Places the first egg model. Unlike the other two placers, it also hides the "wenhaodan"
	/// placeholder child, which the not-collected branch of Refresh turns on.
	/// </summary>
	private void setEgg1ModelInfo(GameObject obj)
	{
		// A still-alive previous model is destroyed first, so repeated loads do not stack models
		// under this item.
		if (curModel) Destroy(curModel);
		curModel = obj;
		transform.FindChild ("wenhaodan").gameObject.SetActive(false);
		obj.transform.parent = transform;
		// The two egg models use the same position and scale and differ only in Y rotation (0
		// here, 180 for the second egg).
		obj.transform.localPosition = new Vector3(-145.0722f,860.0f, -321.0138f);
		obj.transform.localRotation = Quaternion.Euler(0f,0f,0f);
		obj.transform.localScale = new Vector3(6.0f, 6.0f, 6.0f);
	}
	private void setEgg2ModelInfo(GameObject obj)
	{
		if (curModel) Destroy(curModel);
		curModel = obj;
		obj.transform.parent = transform;
		obj.transform.localPosition = new Vector3(-145.0722f,860.0f, -321.0138f);
		obj.transform.localRotation = Quaternion.Euler(0f,180f,0f);
		obj.transform.localScale = new Vector3(6.0f, 6.0f, 6.0f);
	}
	
	/// <summary>
	/// Places the grown pet model slightly higher and nearer the camera than the eggs (y 894.57, z
	/// -400, against 860 and -321).
	/// </summary>
	private void setPetModelInfo(GameObject obj)
	{
		if (curModel) Destroy(curModel);
		curModel = obj;
		obj.transform.parent = transform;
		obj.transform.localPosition = new Vector3(-145.0722f, 894.5726f, -400f);
		// The model with id "pet7_1" faces -120 degrees; every other pet faces 180.
		if (petEgg.petModelId == "pet7_1") {
			obj.transform.localRotation = Quaternion.Euler (0f, -120f, 0f);		
		} else {
			obj.transform.localRotation = Quaternion.Euler (0f, 180f, 0f);
		}

		obj.transform.localScale = new Vector3(6.0f, 6.0f, 6.0f);

		// For that same model, once the shown level (level+1) reaches
		// FairyManager.horseChangeLevel, every inactive child of the model is switched on; below
		// that level its children stay as loaded.
		if (petEgg.petModelId == "pet7_1" && petEgg.level + 1 >= FairyManager.self.horseChangeLevel) {
			for(int j=0;j<obj.transform.childCount;j++)
			{
				if(!obj.transform.GetChild(j).gameObject.activeSelf)
					obj.transform.GetChild(j).gameObject.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Loader callback for the first-egg stage. After placing the model it fetches the second-egg
	/// model, which the chained callback then discards.
	/// </summary>
	public void onGotEgg1Model(string id, GameObject obj)
	{
		setEgg1ModelInfo(obj);
		loadEgg1NextModel();
	}
	/// <summary>
	/// Loader callback for the second-egg stage; it places the model and then fetches the grown pet
	/// model through the same discard callback.
	/// </summary>
	public void onGotEgg2Model(string id, GameObject obj)
	{
		setEgg2ModelInfo(obj);
		loadEgg2NextModel();
	}
	/// <summary>
	/// Loader callback for the final stage; no follow-up load is started.
	/// </summary>
	public void onGotPetModel(string id, GameObject obj)
	{
		setPetModelInfo(obj);
	}

	/// <summary>
	/// Starts a download of the egg's second-egg model. The result goes to onGotNextModel, which
	/// destroys it, so this call never changes what the item shows.
	/// </summary>
	private void loadEgg1NextModel()
	{
		// Zero means Refresh(true) has not run for this item, so there is no egg to look up.
		if(curLoadPetModelId==0)
			return;
		PetEggNode tempPetEgg = PetEggManager.GetInstance().GetPetEgg(""+curLoadPetModelId);
		
		GameObject load = new GameObject();
		load.AddComponent<NetLoader>();
		// A new GameObject carries each NetLoader; the same pattern is used for every load in this
		// class.
		load.GetComponent<NetLoader>().getModel(tempPetEgg.egg2ModelId, tempPetEgg.petVersion, onGotNextModel);
	}
	/// <summary>
	/// Callback for the follow-up loads: the received object is destroyed at once and never
	/// parented or shown.
	/// </summary>
	public void onGotNextModel(string id, GameObject obj)
	{
		Destroy(obj);
	
	}
	/// <summary>
	/// Same as loadEgg1NextModel, but fetches the grown pet model, one stage ahead of the second
	/// egg.
	/// </summary>
	private void loadEgg2NextModel()
	{
		if(curLoadPetModelId==0)
			return;
		PetEggNode tempPetEgg = PetEggManager.GetInstance().GetPetEgg(""+curLoadPetModelId);
		
		GameObject load = new GameObject();
		load.AddComponent<NetLoader>();
		load.GetComponent<NetLoader>().getModel(tempPetEgg.petModelId, tempPetEgg.petVersion, onGotNextModel);
	}

	/// <summary>
	/// Rebuilds the whole item from the egg node. It sets the buy button, optionally starts a model
	/// load, picks one stage branch to toggle children, then writes the name, sex and star, and the
	/// property text. With isRefreshModel false the current model is kept; updatePetInfo relies on
	/// this for cheap redraws.
	/// </summary>
	public void Refresh(bool isRefreshModel = false)
	{
		// The old model is destroyed here even though the new one arrives later through a
		// callback, so the item shows no model until the download finishes.
		if (curModel && isRefreshModel) Destroy(curModel);
		petEggManager = PetEggManager.GetInstance();
		// For example id 2 reads egg "3". The string concatenation builds the dictionary key.
		petEgg = petEggManager.GetPetEgg((id + 1) + "");
		// The discount hint is shown only for the egg whose petId is "9".
		if(petEgg.petId!="9")
		{
			discountHint.SetActive(false);
		}
		else
		{
			discountHint.SetActive(true);
		}


		
		// The buy button exists only for uncollected eggs.
		if(petEgg.isCollected == 0)
		{
			//购买按钮显示
			buyBtn.SetActive(true);
			
			// petEgg.price is prefixed with "1_" and passed to WordConfig; element 0 of the result
			// is used as a sprite name and element 1 as the count shown after "x".
			string[] nameCount=WordConfig.getAwardSpriteNameAndCount("1_"+petEgg.price);
			
			// This channel symbol uses a fixed currency sprite and takes the price from
			// TencentTVPay.petPrices indexed by the zero-based id; other builds use the WordConfig
			// pair.
			if (PlatformSDKManager.instance.scriptDefineSymbol == "Channel_TencentTV")
			{
				buyBtn.transform.FindChild("type").GetComponent<UISprite> ().spriteName = "201406191623";
				buyBtn.transform.FindChild("type").GetComponent<UISprite>().MarkAsChanged();
				buyBtn.transform.FindChild("priceLabel").GetComponent<UILabel>().text = TencentTVPay.self.petPrices[id].ToString();
			}else{
				buyBtn.transform.FindChild("type").GetComponent<UISprite> ().spriteName = nameCount [0];
				buyBtn.transform.FindChild("type").GetComponent<UISprite>().MarkAsChanged();
				buyBtn.transform.FindChild("priceLabel").GetComponent<UILabel>().text = "x"+nameCount [1];
			}
		}
		else
		{
			buyBtn.SetActive(false);
		}
		
		// Which model is fetched follows the stage: nothing before collection, the first egg
		// before the first hatch, the second egg before the second hatch, and the pet after that.
		if (isRefreshModel)
		{
			isFirstIn = false;
			// Stored before the async load returns; the follow-up loaders read it in their
			// callbacks.
			curLoadPetModelId = id + 1;
			if(petEgg.isCollected == 0)
			{
				
			}
			else if(petEgg.is1Hatched == 0 && petEgg.isCollected == 1)
			{
				// Reached when the egg is collected and its first hatch is not done.
				GameObject load = new GameObject();
				load.AddComponent<NetLoader>();
				load.GetComponent<NetLoader>().getModel(petEgg.egg1ModelId, petEgg.petVersion, onGotEgg1Model);
			} 
			else if(petEgg.is1Hatched == 1 && petEgg.is2Hatched==0)
			{
				GameObject load = new GameObject();
				load.AddComponent<NetLoader>();
				load.GetComponent<NetLoader>().getModel(petEgg.egg2ModelId, petEgg.petVersion, onGotEgg2Model);
			}
			else
			{
				GameObject load = new GameObject();
				load.AddComponent<NetLoader>();
				load.GetComponent<NetLoader>().getModel(petEgg.petModelId, petEgg.petVersion, onGotPetModel);
			}
		}
		
		// The stage chain below is an if/else-if sequence, so order matters: an egg whose flags
		// fit several conditions gets the first matching layout.
		if (petEgg.isCollected == 0)
		{
			for (int i = 0; i < transform.childCount; i++)
			{
				GameObject item = transform.GetChild(i).gameObject;
				if (item.name == "wenhaodan")
				{
					item.SetActive(true);
				}
				else if (item.name == "bar")
				{
					if(PlatformSDKManager.instance.aldeniaSdk.is360RankPkModel)
					{
						item.SetActive(false);
					}else{
						item.SetActive(true);
					}
					// collectCondition has the form "type_target", for example "3_50" for 50
					// games. A string without '_' makes condition1[1] throw.
					string condition = petEgg.collectCondition;
					string[] condition1 = condition.Split('_');
					// par_2 is the target. Most types divide by it, so a target of "0" turns the
					// fill into infinity or NaN.
					string par_2 = condition1[1];
					string conditionType = condition1[0];
					float num = 0;
					// The progress fill is current/target. Types 1, 2, 3, 5 and 7 are not capped
					// here, while 6 and 8 to 12 are limited to 1 with Mathf.Min; for example 20 of
					// 50 games gives 0.4.
					if (conditionType == "1")
					{
						// Login days sit in PlayerPrefs as an MD5Code-encoded string, with an
						// encoded "0" as the default, so a missing key counts as zero days.
						num = (float)int.Parse(MD5Code.Decode(PlayerPrefs.GetString("MypetEggLoginDay", MD5Code.Encode("0")))) / (float)int.Parse(par_2);
					}
					else if (conditionType == "2")
					{
						// The stored distance is divided by 10000, so the target is in units of
						// 10000 m; for example 123456 becomes 12.3456.
						string strTotalDistance=(float.Parse(MD5Code.Decode(PlayerPrefs.GetString("achievement_petEggTotalDistance", MD5Code.Encode("0")))) / 10000.0f).ToString();
						string[] similar=strTotalDistance.Split('.');
						string tempStrTotalDistance="";
						if(similar.Length>1)
						{
							// The value is cut (not rounded) to one decimal through the string:
							// "12.3456" becomes "12.3". With no '.' in the text, the whole part is
							// used as it is.
							tempStrTotalDistance=similar[0]+"."+similar[1].Substring(0,1);
						}
						else
						{
							tempStrTotalDistance=similar[0];
						}
						// Continuing the example, 12.3 against a target of 50 gives a fill of
						// 0.246.
						num = float.Parse(tempStrTotalDistance) / int.Parse(par_2);
					}
					else if (conditionType == "3")
					{
						num =(float)PlayerPrefs.GetInt("petEgg_gameCount", 0) / (float)int.Parse(par_2);
					}
					else if (conditionType == "4")
					{
						// Type 4 never shows progress; its label target comes from firstPackageDis
						// instead of par_2.
						num = 0;
					}
					else if (conditionType == "5")
					{
						// The owned-egg count is a plain int, turned to float before dividing so
						// the result keeps its fraction.
						num = (float)PetEggManager.GetInstance().getPlayerEggCount() / int.Parse(par_2);
					}
					else if (conditionType == "6")
					{
						num = Mathf.Min(AchievementManager.self.achieveData.totalCollectCoin / float.Parse(par_2), 1.0f);
					}
					else if (conditionType == "7")
					{
						float temp = float.Parse(MD5Code.Decode(PlayerPrefs.GetString("achievement_totalSinglePkCount", MD5Code.Encode("0"))));
						num = float.Parse(MD5Code.Decode(PlayerPrefs.GetString("achievement_totalSinglePkCount", MD5Code.Encode("0")))) / int.Parse(par_2);
					}
					else if (conditionType == "8")
					{
						num = Mathf.Min(AchievementManager.self.achieveData.totalKickCount / float.Parse(par_2), 1.0f);
					}
					else if (conditionType == "9")
					{
						num = Mathf.Min(AchievementManager.self.achieveData.totalKillBossCount / float.Parse(par_2), 1.0f);
					}
					else if (conditionType == "10")
					{
						num = Mathf.Min(AchievementManager.self.achieveData.totalOwnRoleCount / float.Parse(par_2), 1.0f);
					}
					else if (conditionType == "11")
					{
						num = Mathf.Min(AchievementManager.self.achieveData.totalUseItemCount / float.Parse(par_2), 1.0f);
					}
					else if (conditionType == "12")
					{
						num = Mathf.Min(JewelManager.instance.EveryDayTaskCompleteCount() / float.Parse(par_2), 1.0f);
					}
					
					// The fill is written even when no type matched, and in that case it is 0.
					item.GetComponent<UISprite>().fillAmount = num;
					item.transform.localPosition = new Vector3(126.0351f, 920.0f, 0f);
				}
				else if (item.name == "barBack")
				{
					if(PlatformSDKManager.instance.aldeniaSdk.is360RankPkModel)
					{
						item.SetActive(false);
					}else{
						item.SetActive(true);
						item.transform.localPosition = new Vector3(125.94f,920f,-1000f);
					}
				}
				else if (item.name == "ProportionShow")
				{
					if(PlatformSDKManager.instance.aldeniaSdk.is360RankPkModel)
					{
						item.SetActive(false);
					}else{
						item.SetActive(true);
						item.transform.localPosition = new Vector3(103.5f, 920.0f, -1200f);
					}
					// The label repeats the same parse and reads as the bar but shows the raw
					// "current/target" text, so any change to a condition type must update both
					// blocks.
					string condition = petEgg.collectCondition;
					string[] condition1 = condition.Split('_');
					string par_2 = condition1[1];
					string conditionType = condition1[0];
					
					if (conditionType == "1")
					{
						item.GetComponent<UILabel>().text = MD5Code.Decode(PlayerPrefs.GetString("MypetEggLoginDay", MD5Code.Encode("0"))) + "/" + par_2;
					}
					else if (conditionType == "2")
					{
						string strTotalDistance=(float.Parse(MD5Code.Decode(PlayerPrefs.GetString("achievement_petEggTotalDistance", MD5Code.Encode("0")))) / 10000.0f).ToString();
						string[] similar=strTotalDistance.Split('.');
						string tempStrTotalDistance="";
						if(similar.Length>1)
						{
							tempStrTotalDistance=similar[0]+"."+similar[1].Substring(0,1);
						}
						else
						{
							tempStrTotalDistance=similar[0];
						}
						item.GetComponent<UILabel>().text = tempStrTotalDistance+ "/" + par_2;
					}
					else if (conditionType == "3")
					{
						item.GetComponent<UILabel>().text =PlayerPrefs.GetInt("petEgg_gameCount", 0) + "/" + par_2;
					}
					else if (conditionType == "4")
					{
						// Type 4 shows a fixed 0 over the SDK's firstPackageDis value and ignores
						// par_2.
						item.GetComponent<UILabel>().text = 0  + "/" + PlatformSDKManager.instance.aldeniaSdk.firstPackageDis;
					}
					else if (conditionType == "5")
					{
						item.GetComponent<UILabel>().text = PetEggManager.GetInstance().getPlayerEggCount()  + "/" + par_2;
					}
					else if (conditionType == "6")
					{
						item.GetComponent<UILabel>().text = AchievementManager.self.achieveData.totalCollectCoin + "/" + par_2;
					}
					else if (conditionType == "7")
					{
						item.GetComponent<UILabel>().text = float.Parse(MD5Code.Decode(PlayerPrefs.GetString("achievement_totalSinglePkCount", MD5Code.Encode("0")))) + "/" + par_2;
					}
					else if (conditionType == "8")
					{
						item.GetComponent<UILabel>().text =  AchievementManager.self.achieveData.totalKickCount + "/" + par_2;
					}
					else if (conditionType == "9")
					{
						item.GetComponent<UILabel>().text =  AchievementManager.self.achieveData.totalKillBossCount + "/" + par_2;
					}
					else if (conditionType == "10")
					{
						item.GetComponent<UILabel>().text =  AchievementManager.self.achieveData.totalOwnRoleCount + "/" + par_2;
					}
					else if (conditionType == "11")
					{
						item.GetComponent<UILabel>().text =  AchievementManager.self.achieveData.totalUseItemCount + "/" + par_2;
					}
					else if (conditionType == "12")
					{
						item.GetComponent<UILabel>().text = JewelManager.instance.EveryDayTaskCompleteCount() + "/" + par_2;
					}
				}
				else if (item.name == "UpGrade" || item.name == "SureHatch"
				         || item.name == "TimeShow" || item.name == "Hatch" || item.name=="HatchSpeedUp"
				         || item.name == "HatchFeed" || item.name == "fengmiguan"
				         || item.name == "pingguo" || item.name == "SummonButton" || item.name == "FullPet")
				{
					item.SetActive(false);
				}
			}
		}
		else if (petEgg.is1Hatching == 0 && petEgg.isCollected == 1)
		{
			// Collected but not yet hatching: only the Hatch button is left on.
			for (int i = 0; i < transform.childCount; i++)
			{
				GameObject item = transform.GetChild(i).gameObject;
				if (item.name == "Hatch")
				{
					item.SetActive(true);
				}
				else if (item.name == "UpGrade" || item.name == "bar" ||  item.name == "barBack"
				         || item.name == "SureHatch" || item.name == "TimeShow" || item.name=="HatchSpeedUp"
				         || item.name == "HatchFeed" || item.name == "ProportionShow" || item.name == "fengmiguan"
				         || item.name == "pingguo" || item.name == "wenhaodan" || item.name == "SummonButton" || item.name == "FullPet")
				{
					item.SetActive(false);
				}
			}
		}
		else if (petEgg.is1Hatching == 1  && petEgg.is1Hatched == 0 && petEgg.is1HatchEnd==0)
		{
			// First hatch in progress: the speed-up button, bar and timer are shown, and the bar
			// gets the remaining hatch time.
			for (int i = 0; i < transform.childCount; i++)
			{
				GameObject item = transform.GetChild(i).gameObject;
				if (item.name == "HatchSpeedUp")
				{
					item.SetActive(true);

					// This channel swaps the price icon on the speed-up button; other builds keep
					// the prefab's sprite.
					if(PlatformSDKManager.instance.scriptDefineSymbol == "Channel_TencentTV")
					{
						priceSprite.GetComponent<UISprite>().spriteName ="201406191623";
					}
				}
				else if (item.name == "bar")
				{
					item.SetActive(true);
					item.transform.localPosition = new Vector3(-147f, 1093f, -1000f);
				}
				else if (item.name == "barBack")
				{
					item.SetActive(true);
					item.transform.localPosition = new Vector3(-147f, 1093f, -1000f);
				}
				else if (item.name == "TimeShow")
				{
					item.SetActive(true);
				}
				else if (item.name == "Hatch" || item.name == "UpGrade" || item.name == "SureHatch"  
				         || item.name == "HatchFeed" || item.name == "ProportionShow" || item.name == "fengmiguan"
				         || item.name == "pingguo" || item.name == "wenhaodan" || item.name == "SummonButton" || item.name == "FullPet")
				{
					item.SetActive(false);
				}
			}
			// Two time sources exist. A non-zero "TimeCount" key holds the start as seconds
			// counted from the day of the month; otherwise a date string under "TimeCount1" (or
			// "Rank360TimeCount1" in rank mode) is used. Rank mode always takes the second path.
			if (float.Parse(MD5Code.Decode(PlayerPrefs.GetString("TimeCount" + (id + 1), MD5Code.Encode("0")))) != 0.0f && PlatformSDKManager.instance.aldeniaSdk.is360RankPkModel==false)
			{
				// now.ToString() is split on '/', ' ' and ':'. Indexes 3 to 5 are taken as
				// hour, minute and second; the day of the month, whose place in the string depends
				// on the culture, is taken from the date itself.
				DateTime now = DateTime.Now;
				string[] sArray = now.ToString().Split(new Char[] { '/', ' ', ':' });
				float seconds = now.Day * 24 * 60 * 60 + float.Parse(sArray[3]) * 60 * 60 + float.Parse(sArray[4]) * 60 + float.Parse(sArray[5]);
				// The seconds count restarts with each month, so a start near the end of a month
				// can be larger than the current value.
				if(seconds - float.Parse(MD5Code.Decode(PlayerPrefs.GetString("TimeCount" + (id + 1), MD5Code.Encode("0")))) < 0)
				{
					// In that case the current time is rebuilt on the day after the stored day.
					// For example, a start on day 31 at 23:00 is 2761200; at 01:00 on day 1 this
					// gives floor(2761200/86400)+1 = 32 and 32*86400+3600 = 2768400, which is 7200
					// s elapsed.
					seconds = Mathf.Floor(float.Parse(MD5Code.Decode(PlayerPrefs.GetString("TimeCount" + (id + 1), MD5Code.Encode("0")))) / 60 / 60 / 24) + 1 ;
					seconds = seconds*24 * 60 * 60 + float.Parse(sArray[3]) * 60 * 60 + float.Parse(sArray[4]) * 60 + float.Parse(sArray[5]);
				}
				// hatchTime is in minutes, so the remaining time is hatchTime*60 minus elapsed
				// seconds; with 120 minutes and 7200 s elapsed it is 0. Negative results are
				// clamped to 0.
				float time = (petEgg.hatchTime * 60) - (seconds - float.Parse(MD5Code.Decode(PlayerPrefs.GetString("TimeCount" + (id + 1), MD5Code.Encode("0")))));
				if (time < 0.0f) time = 0.0f;
				transform.FindChild("bar").GetComponent<BarManager>().SetHatchTime(time);
			}
			else
			{
				DateTime nowDate = DateTime.Now;
				string temp ;
				if(PlatformSDKManager.instance.aldeniaSdk.is360RankPkModel)
					 temp=MD5Code.Decode(PlayerPrefs.GetString("Rank360TimeCount1" + (id + 1)));
				else
					temp=MD5Code.Decode(PlayerPrefs.GetString("TimeCount1" + (id + 1)));
				// The stored start is parsed with Convert.ToDateTime, so it must use a date format
				// the current culture can read.
				DateTime tempNowDate = Convert.ToDateTime(temp);
				TimeSpan endDate = new TimeSpan(tempNowDate.Ticks);
				TimeSpan startDate = new TimeSpan(nowDate.Ticks);
				// Duration() makes the gap positive whatever the order, so a start time in the
				// future is treated like the same time in the past.
				TimeSpan endTime = endDate.Subtract(startDate).Duration();//计算时间差
				float time = 0f;
				//转换成秒
				time = float.Parse(endTime.Days.ToString()) * 24 * 60 * 60 + float.Parse(endTime.Hours.ToString()) * 60 * 60 + float.Parse(endTime.Minutes.ToString()) * 60 + float.Parse(endTime.Seconds.ToString());
				// For example, 30 minutes of hatch time and a gap of 10 min 15 s give 1800 - 615 =
				// 1185 s left.
				time = petEgg.hatchTime * 60 - time;
				if (time < 0.0f) time = 0.0f;
				transform.FindChild("bar").GetComponent<BarManager>().SetHatchTime(time);
			}
		}
		else if (petEgg.is1HatchEnd == 1 && petEgg.is1Hatched == 0)
		{
			for (int i = 0; i < transform.childCount; i++)
			{
				GameObject item = transform.GetChild(i).gameObject;
				// First hatch finished but not confirmed: only the SureHatch button shows.
				if (item.name == "SureHatch")
				{
					item.SetActive(true);
				}
				else if (item.name == "Hatch" || item.name == "HatchSpeedUp" || item.name == "UpGrade" || item.name == "bar" || item.name == "barBack"
				         || item.name == "TimeShow" || item.name == "HatchFeed" || item.name == "ProportionShow" || item.name == "fengmiguan"
				         || item.name == "pingguo" || item.name == "wenhaodan" || item.name == "SummonButton" || item.name == "FullPet")
				{
					item.SetActive(false);
				}
				
			}
		}
		else if(petEgg.is1Hatched == 1  && petEgg.is2Hatching==0)
		{
			for (int i = 0; i < transform.childCount; i++)
			{
				// After the first hatch the bar shows honey feeding; this branch is also chosen
				// while the second hatch is still pending.
				GameObject item = transform.GetChild(i).gameObject;
				if (item.name == "HatchFeed" || item.name=="fengmiguan")
				{
					item.SetActive(true);
				}
				else if (item.name == "bar")
				{
					item.SetActive(true);
					// Casting hatchHoney to float avoids integer division; for example 3 of 10
					// used gives 0.3. A hatchHoney of 0 would divide by zero.
					item.GetComponent<UISprite>().fillAmount = petEgg.hatchHoneyUsed / (float)petEgg.hatchHoney;

					item.transform.localPosition = new Vector3(-127f, 1130f, -1000f);
				}
				else if (item.name == "barBack")
				{
					item.SetActive(true);
					
					item.transform.localPosition = new Vector3(-127f, 1130f, -1000f);
				}
				else if (item.name == "ProportionShow")
				{
					item.SetActive(true);
					
					item.transform.localPosition = new Vector3(-163f, 1130.0f, -1200f);
					item.GetComponent<UILabel>().text = petEgg.hatchHoneyUsed + " / " + petEgg.hatchHoney;
				}
				else if (item.name == "UpGrade" || item.name == "bar" || item.name == "SureHatch"
				         || item.name == "barBack" || item.name == "TimeShow" || item.name == "Hatch"
				         || item.name == "HatchSpeedUp" || item.name == "TimeShow" || item.name == "pingguo" || item.name == "wenhaodan" || item.name == "SummonButton" || item.name == "FullPet")
				{
					item.SetActive(false);

				}
			}
		}
		else if(petEgg.is2HatchEnd == 1 && petEgg.is2Hatched==0)
		{
			for (int i = 0; i < transform.childCount; i++)
			{
				// Second hatch finished but not confirmed: again only SureHatch shows.
				GameObject item = transform.GetChild(i).gameObject;
				if (item.name == "SureHatch")
				{
					item.SetActive(true);
				}
				else if (item.name == "Hatch" || item.name == "HatchSpeedUp" || item.name == "UpGrade" || item.name == "bar" || item.name == "barBack"
				         || item.name == "TimeShow" || item.name == "HatchFeed" || item.name == "ProportionShow" || item.name == "pingguo" || item.name == "fengmiguan" ||
				         item.name == "wenhaodan" || item.name == "SummonButton" || item.name == "FullPet")
				{
					item.SetActive(false);

				}
			}
		}
		else if(petEgg.is2Hatched == 1 && petEgg.level<petEgg.maxLevel)
		{
			for (int i = 0; i < transform.childCount; i++)
			{
				// Fully hatched and below max level: summon, upgrade, apple, bar and label are on.
				GameObject item = transform.GetChild(i).gameObject;
				if (item.name == "SummonButton")
				{
					item.SetActive(true);

					// Button_Hide shows while this pet is visible and Button_Show while it is not,
					// so the button always offers the opposite action.
					if(FairyManager.self.getPetVisible(id))
					{
						item.transform.FindChild("Button_Hide").gameObject.SetActive(true);
						item.transform.FindChild("Button_Show").gameObject.SetActive(false);
					}
					else
					{
						item.transform.FindChild("Button_Hide").gameObject.SetActive(false);
						item.transform.FindChild("Button_Show").gameObject.SetActive(true);
					}
				}
				if (item.name == "UpGrade" || item.name == "pingguo" || item.name == "FullPet")
				{
					item.SetActive(true);
					// The guide finger plays once; the PlayerPrefs flag is set before the tween
					// starts, so later refreshes skip it while the key stays 1.
					if(PlayerPrefs.GetInt("IsShowPetGuideFinger",0)==0)
					{
						PlayerPrefs.SetInt("IsShowPetGuideFinger",1);

						guideFinger.SetActive(true);
						TweenAlpha twennAlpha = guideFinger.GetComponent<TweenAlpha>() as TweenAlpha;
						twennAlpha.ResetToBeginning();
						// The alpha tween restarts from its start value and lasts 4 seconds on
						// every first showing.
						twennAlpha.duration = 4.0f;
						twennAlpha.PlayForward();
					}
				}
				else if (item.name == "bar")
				{
					item.SetActive(true);
					// Apple progress is used/required with a float cast; for example 4 of 8 gives
					// 0.5.
					item.GetComponent<UISprite>().fillAmount = petEgg.upGradeAppleUsed / (float)petEgg.upGradeApple;

					item.transform.localPosition = new Vector3(-127f, 1130f, -1000f);
				}
				else if (item.name == "barBack")
				{
					item.SetActive(true);

					item.transform.localPosition = new Vector3(-127f, 1130f, -1000f);
				}
				else if (item.name == "ProportionShow")
				{
					item.SetActive(true);
					item.GetComponent<UILabel>().text = petEgg.upGradeAppleUsed + " / " + petEgg.upGradeApple;
				}
				else if (item.name == "Hatch" || item.name == "HatchSpeedUp" || item.name == "SureHatch" ||
				         item.name == "HatchFeed" || item.name == "TimeShow" || item.name == "fengmiguan" || item.name == "wenhaodan")
					
				{
					item.SetActive(false);
				}
			}
		}
		else if(petEgg.level == petEgg.maxLevel)
		{
			for (int i = 0; i < transform.childCount; i++)
			{
				// At max level only the summon button stays, with the same show/hide choice as the
				// branch above.
				GameObject item = transform.GetChild(i).gameObject;
				if (item.name == "Hatch" || item.name == "HatchSpeedUp" || item.name == "UpGrade" || item.name == "bar" || item.name == "SureHatch"
				         || item.name == "barBack" || item.name == "TimeShow" || item.name == "HatchFeed" || item.name == "ProportionShow" || item.name == "pingguo"
				         || item.name == "wenhaodan" || item.name == "fengmiguan" || item.name == "FullPet")
				{
					item.SetActive(false);
				}
				else if (item.name == "SummonButton")
				{
					item.SetActive(true);
					if(FairyManager.self.getPetVisible(id))
					{
						item.transform.FindChild("Button_Hide").gameObject.SetActive(true);
						item.transform.FindChild("Button_Show").gameObject.SetActive(false);
					}
					else
					{
						item.transform.FindChild("Button_Hide").gameObject.SetActive(false);
						item.transform.FindChild("Button_Show").gameObject.SetActive(true);
					}
				}
			}
		}
		// level is zero-based in the data, so level 0 is shown as "lv1".
		transform.FindChild("Name").GetComponent<UILabel>().text = (petEgg.name) + "   lv" + (petEgg.level + 1);
		transform.FindChild("LV").GetComponent<UILabel>().text = "";
		// A negative sex value hides the sex and star badges and their backgrounds; any value of 0
		// or more shows them.
		if (petEgg.sex >= 0)
		{
			for (int i = 0; i < transform.childCount; i++)
			{
				GameObject item = transform.GetChild(i).gameObject;
				if (item.name == "Sex")
				{
					item.SetActive(true);
					// Sex 0 picks sprite "sexnan" and any other non-negative value picks "sexnv".
					item.transform.GetComponent<UISprite>().spriteName = "sex" + (petEgg.sex == 0 ? "nan" : "nv");
				}
				else if (item.name == "Star")
				{
					item.SetActive(true);
					item.transform.GetComponent<UISprite>().spriteName = "star" + petEgg.star;
				}
				else if (item.name == "sbackstar")
				{
					item.SetActive(true);
				}
				else if (item.name == "sbacksex")
				{
					item.SetActive(true);
				}
			}
		}
		else
		{
			for (int i = 0; i < transform.childCount; i++)
			{
				GameObject item = transform.GetChild(i).gameObject;
				if (item.name == "Sex")
				{
					item.SetActive(false);
				}
				else if (item.name == "Star")
				{
					item.SetActive(false);
				}
				else if (item.name == "sbackstar")
				{
					item.SetActive(false);
				}
				else if (item.name == "sbacksex")
				{
					item.SetActive(false);
				}
			}
		}

		// The property text uses three buckets that are coarser than the stage chain: not
		// collected, collected but before the second hatch, and hatched.
		if(petEgg.isCollected == 0)
			SetPropertiesNotCollected(petEgg);
		else if(petEgg.is2Hatched == 0 && petEgg.isCollected==1)
			SetPropertiesBuyeNotHatched(petEgg);
		else
			SetPropertiesHatched(petEgg);

	}
	
	/// <summary>
	/// Lists the attributes the pet will have after hatching and, outside rank mode, the
	/// achievement that unlocks it for free, then colors that text yellow.
	/// </summary>
	private void SetPropertiesNotCollected(PetEggNode petEgg)
	{
		transform.FindChild("PropertyLabel").GetComponent<UILabel>().text = "未收集";
		transform.FindChild("PropertyLabel1").GetComponent<UILabel>().text = "\n孵化后属性\n";
		if (petEgg.defend != 0)
		{
			transform.FindChild("PropertyLabel1").GetComponent<UILabel>().text += "抵挡受伤一次\n";
		}
		if (petEgg.fly != 0)
		{
			// Level-gated skills state the level that unlocks them instead of whether they are
			// active.
			transform.FindChild("PropertyLabel1").GetComponent<UILabel>().text +=( petEgg.flyLevel) + "级开放开场飞行\n";
		}
		if (petEgg.boxdrop != 0)
		{
			transform.FindChild("PropertyLabel1").GetComponent<UILabel>().text += (petEgg.dropBoxLevel) + "级开放宝箱掉落\n";
		}
		if (petEgg.revive != 0)
		{
			transform.FindChild("PropertyLabel1").GetComponent<UILabel>().text += "免费复活一次\n";
		}
		if (petEgg.gold != 0)
		{
			transform.FindChild("PropertyLabel1").GetComponent<UILabel>().text += "金币加成: " + petEgg.gold + "%\n";
		}
		if (petEgg.score != 0)
		{
			transform.FindChild("PropertyLabel1").GetComponent<UILabel>().text += "积分加成: " + petEgg.score + "%\n";
		}
		// In rank mode the condition text is cleared and no condition is parsed.
		if(PlatformSDKManager.instance.aldeniaSdk.is360RankPkModel)
		{
			transform.FindChild("PropertyLabel2").GetComponent<UILabel>().text="";
		}
		else{
			transform.FindChild("PropertyLabel2").GetComponent<UILabel>().text = "完成成就可以免费获得\n\n\n";
			// Parsed in the same "type_target" form as in Refresh; the wording for each type must
			// match the counters used for the progress bar.
			string condition = petEgg.collectCondition;
			string[] condition1 = condition.Split('_');
			string par_2 = condition1[1];
			string conditionType = condition1[0];
			
			if (conditionType == "1")
			{
				transform.FindChild("PropertyLabel2").GetComponent<UILabel>().text += "累计登陆" + par_2 + "天";
			}
			else if (conditionType == "2")
			{
				transform.FindChild("PropertyLabel2").GetComponent<UILabel>().text += "累计奔跑距离" + par_2 + "万米";
			}
			else if (conditionType == "3")
			{
				transform.FindChild("PropertyLabel2").GetComponent<UILabel>().text +="累计游戏次数" + par_2 + "次";
			}
			else if (conditionType == "4")
			{
				// Type 4 again takes its distance from the SDK rather than from par_2.
				transform.FindChild("PropertyLabel2").GetComponent<UILabel>().text += "单次奔跑" + PlatformSDKManager.instance.aldeniaSdk.firstPackageDis + "米";
			}
			else if (conditionType == "5")
			{
				transform.FindChild("PropertyLabel2").GetComponent<UILabel>().text += "拥有宠物蛋" + par_2 + "个";
			}
			else if (conditionType == "6")
			{
				transform.FindChild("PropertyLabel2").GetComponent<UILabel>().text += "累计收集金币"+ par_2 + "个";
			}
			else if (conditionType == "7")
			{
				transform.FindChild("PropertyLabel2").GetComponent<UILabel>().text += "累计参与单挑赛" + par_2 + "次";
			}
			else if (conditionType == "8")
			{
				transform.FindChild("PropertyLabel2").GetComponent<UILabel>().text +="累计撞到小动物" + par_2 + "次";
			}
			else if (conditionType == "9")
			{
				transform.FindChild("PropertyLabel2").GetComponent<UILabel>().text += "累计击败光头强" + par_2 + "次";
			}
			else if (conditionType == "10")
			{
				transform.FindChild("PropertyLabel2").GetComponent<UILabel>().text +="拥有角色" + par_2 + "个";
			}
			else if (conditionType == "11")
			{
				transform.FindChild("PropertyLabel2").GetComponent<UILabel>().text +="累计使用道具" + par_2 + "次";
			}
			else if (conditionType == "12")
			{
				transform.FindChild("PropertyLabel2").GetComponent<UILabel>().text +="累计完成每日挑战" + par_2 + "天";
			}
			// The Vector4 is converted to the label's Color, here yellow at full alpha.
			transform.FindChild("PropertyLabel2").GetComponent<UILabel>().color = new Vector4(0.8f,0.8f, 0f, 1f);
		}
	}
	
	/// <summary>
	/// Shown for eggs that are collected but not fully hatched. It lists post-hatch attributes and
	/// a red note that the pet can be carried from level 2 (level 1 in zero-based data, as
	/// onShowClick checks).
	/// </summary>
	private void SetPropertiesBuyeNotHatched(PetEggNode petEgg)
	{
		transform.FindChild("PropertyLabel").GetComponent<UILabel>().text ="";
		transform.FindChild("PropertyLabel1").GetComponent<UILabel>().text = "孵化后属性\n";
		if (petEgg.defend != 0)
		{
			transform.FindChild("PropertyLabel1").GetComponent<UILabel>().text += "抵挡受伤一次\n";
		}
		if (petEgg.fly != 0)
		{
			transform.FindChild("PropertyLabel1").GetComponent<UILabel>().text += (petEgg.flyLevel) + "级开放开场飞行\n";
		}
		if (petEgg.boxdrop != 0)
		{
			transform.FindChild("PropertyLabel1").GetComponent<UILabel>().text +=(petEgg.dropBoxLevel) + "级开放宝箱掉落\n";
		}
		if (petEgg.revive != 0)
		{
			transform.FindChild("PropertyLabel1").GetComponent<UILabel>().text += "免费复活一次\n";
		}
		if (petEgg.gold != 0)
		{
			transform.FindChild("PropertyLabel1").GetComponent<UILabel>().text += "金币加成: " + petEgg.gold + "%\n";
		}
		if (petEgg.score != 0)
		{
			transform.FindChild("PropertyLabel1").GetComponent<UILabel>().text += "积分加成: " + petEgg.score + "%\n";
		}
		transform.FindChild("PropertyLabel2").GetComponent<UILabel>().text = "未孵化\n";
		transform.FindChild("PropertyLabel2").GetComponent<UILabel>().text += "2级可携带";
		transform.FindChild("PropertyLabel2").GetComponent<UILabel>().color = new Vector4(1f, 0f, 0f, 1f);
	}
	
	/// <summary>
	/// Shows current attributes and, below max level, the attributes at the next level.
	/// </summary>
	private void SetPropertiesHatched(PetEggNode petEgg)
	{
		transform.FindChild("PropertyLabel").GetComponent<UILabel>().text = "";
		transform.FindChild("PropertyLabel1").GetComponent<UILabel>().text = "当前属性\n";
		if (petEgg.defend != 0)
		{
			transform.FindChild("PropertyLabel1").GetComponent<UILabel>().text += "抵挡受伤一次\n";
		}
		// Skills unlock by shown level: with flyLevel 3 the current text lists flight from data
		// level 2 on, and the next-level text from level 1.
		if (petEgg.fly != 0 && petEgg.flyLevel<=petEgg.level+1)
		{
			transform.FindChild("PropertyLabel1").GetComponent<UILabel>().text += "开场飞行效果\n";
		}
		if (petEgg.boxdrop != 0 && petEgg.dropBoxLevel<=petEgg.level+1)
		{
			transform.FindChild("PropertyLabel1").GetComponent<UILabel>().text += "宝箱掉落效果\n";
		}
		if (petEgg.revive != 0)
		{
			transform.FindChild("PropertyLabel1").GetComponent<UILabel>().text += "免费复活一次\n";
		}
		if (petEgg.gold != 0)
		{
			// The gold and score bonuses grow by one point per zero-based level; for example gold
			// 5 at level 2 shows 7% now and 8% after the upgrade.
			transform.FindChild("PropertyLabel1").GetComponent<UILabel>().text += "金币加成: " + (petEgg.gold + petEgg.level) + "%\n";
		}
		if (petEgg.score != 0)
		{
			transform.FindChild("PropertyLabel1").GetComponent<UILabel>().text += "积分加成: " + (petEgg.score + petEgg.level) + "%\n";
		}
		
		// At max level the next-level block is replaced by a plain "max level" note.
		if(petEgg.level != petEgg.maxLevel)
		{
			transform.FindChild("PropertyLabel2").GetComponent<UILabel>().text = "升级后属性\n";
			if (petEgg.defend != 0)
			{
				transform.FindChild("PropertyLabel2").GetComponent<UILabel>().text += "抵挡受伤一次\n";
			}
			if (petEgg.fly != 0 && petEgg.flyLevel<=petEgg.level+2)
			{
				transform.FindChild("PropertyLabel2").GetComponent<UILabel>().text += "开场飞行效果\n";
			}
			if (petEgg.boxdrop != 0 && petEgg.dropBoxLevel<=petEgg.level+2)
			{
				transform.FindChild("PropertyLabel2").GetComponent<UILabel>().text += "宝箱掉落效果\n";
			}
			if (petEgg.revive != 0)
			{
				transform.FindChild("PropertyLabel2").GetComponent<UILabel>().text += "免费复活一次\n";
			}
			if (petEgg.gold != 0)
			{
				transform.FindChild("PropertyLabel2").GetComponent<UILabel>().text += "金币加成: " + (petEgg.gold + (petEgg.level) + 1) + "%\n";
			}
			if (petEgg.score != 0)
			{
				transform.FindChild("PropertyLabel2").GetComponent<UILabel>().text += "积分加成: " + (petEgg.score + (petEgg.level) + 1) + "%\n";
			}
			transform.FindChild("PropertyLabel2").GetComponent<UILabel>().color = new Vector4(1f, 1f, 1f, 1f);
		}
		else
		{
			transform.FindChild("PropertyLabel2").GetComponent<UILabel>().text = "已满级";
		}
	}
	
	/// <summary>
	/// Writes a time given in seconds to TimeShow as HH:MM:SS after adding one second, so 0.5 s
	/// shows as 00:00:01 and never as 00:00:00 during the countdown.
	/// </summary>
	public void RefreshBar(float time)
	{
		time++;
		// For example time 3725.4 becomes 3726.4, giving h=1, m=2, s=6 and "01:02:06". Hours above
		// 99 keep all their digits.
		int h = (int)(time / 3600.0f);
		int m = (int)((time - h * 3600) / 60.0f);
		int s = (int)(time - h * 3600 - m * 60);
		string strH = Deal(h);
		string strM = Deal(m);
		string strS = Deal(s);
		transform.FindChild("TimeShow").GetComponent<UILabel>().text = strH + ":" + strM + ":" + strS;
	}
	
	/// <summary>
	/// Pads only one-digit values with a leading zero; two or more digits pass unchanged.
	/// </summary>
	private string Deal(int i)
	{
		string str;
		if (i.ToString().Length == 1)
		{
			str = "0" + i.ToString();
		}
		else
		{
			str = i.ToString();
		}
		return str ;
	}
	
	/// <summary>
	/// Showing a pet needs data level 1 or more (shown "lv2"). Otherwise every listed pet index is
	/// hidden and only this one is shown, so at most one pet is visible afterwards.
	/// </summary>
	public void onShowClick(GameObject obj)
	{
		if (petEggManager.GetPetEgg((id + 1) + "").level < 1)
		{
			UIManager.self.showAlertTip("需要宠物升到2级!", 3.3f);
		}
		else
		{
			// The hide loop runs over PetUI.panelsList.Count, so it assumes list index i matches
			// FairyManager pet index i.
			for (int i = 0; i < PetUI.self.panelsList.Count; i++)
			{
				FairyManager.self.setPetVisible(i, false);
			}
			curSelectPet = id;
			FairyManager.self.setPetVisible(curSelectPet, true);
			// Bonuses are copied before the list redraw so FairyManager already has the new pet's
			// values when other UI reads them.
			OnChangePetVisible();
			// updatePetInfo redraws every item, which updates each summon button's show/hide
			// state.
			updatePetInfo();
			
			if (RoleUI.self != null)
			{
				RoleUI.self.FlushPetButton();
			}
		}
	}
	
	/// <summary>
	/// Hides only this pet, with no level check, then updates bonuses, the list and the role UI the
	/// same way as onShowClick.
	/// </summary>
	public void onHideClick()
	{
		curSelectPet = id;
		FairyManager.self.setPetVisible(curSelectPet, false);
		OnChangePetVisible();
		updatePetInfo();
		
		if (RoleUI.self != null)
		{
			RoleUI.self.FlushPetButton();
		}
	}
	
	/// <summary>
	/// Redraws each list item without reloading models, then saves curSelectPet as the current pet
	/// only if FairyManager says the player owns it.
	/// </summary>
	void updatePetInfo()
	{
		foreach (GameObject a in PetUI.self.panelsList)
		{
			a.GetComponent<PetEggUIListItem>().Refresh(false);
		}
		if (FairyManager.self.isHasPet(curSelectPet))
			FairyManager.self.saveCurPet(curSelectPet);
	}
	
	/// <summary>
	/// Copies the first visible pet's bonuses into FairyManager and returns. Each hidden pet before
	/// it zeroes the values, so with no visible pet they all end at zero.
	/// </summary>
	private void OnChangePetVisible()
	{
		for (int j = 0; j < FairyManager.self.pets.Length; j++)
		{
		
			if(FairyManager.self.getPetVisible(j))
			{
				PetEggNode pet = PetEggManager.GetInstance().GetPetEgg(""+(j+1));
				// A percentage plus level is turned into a multiplier: score 5 at level 2 gives
				// 0.07. An attribute of 0 gives 0 whatever the level.
				FairyManager.self.scoreAdd = pet.score == 0 ? 0 : (pet.score + pet.level) * 0.01f;
				FairyManager.self.coinAdd = pet.gold == 0 ? 0 : (pet.gold + pet.level) * 0.01f;
				FairyManager.self.isFairyHelmet = pet.defend == 0 ? false : true;
				// Flight and box drop need the attribute to equal exactly 1 and the shown level
				// (level+1) to reach the unlock level, which matches the current-attribute text.
				FairyManager.self.isFly = (pet.fly != 1 || pet.flyLevel> pet.level+1) ? false : true;
				FairyManager.self.isBoxDrop = (pet.boxdrop != 1 || pet.dropBoxLevel>pet.level+1) ? false : true;
				FairyManager.self.isSurrection = pet.revive == 0 ? false : true;
				
				return;
			}
			else
			{
				// Reached for each hidden pet before the first visible one; with an empty pets
				// array nothing is reset.
				FairyManager.self.scoreAdd = 0;
				FairyManager.self.coinAdd = 0;
				FairyManager.self.isFairyHelmet = false;
				FairyManager.self.isFly = false;
				FairyManager.self.isBoxDrop = false;
				FairyManager.self.isSurrection = false;
			}
		}
	}

	/// <summary>
	/// Hides the guide finger that Refresh shows on the first upgrade-stage display.
	/// </summary>
	public void FinishShowFinger()
	{
		guideFinger.SetActive (false);
	}
}
