/*
 * Spawns collectibles along the spline paths under the children of `coin`, plus an optional skill
 * pickup and a puzzle piece. Awake sizes the slot arrays from the splines' durations and caches
 * the skill spawn points, so it must run before ShowCoins. The CreateCoins coroutine fills each
 * spline's slots, one spline per frame. For each slot it picks a special item from a priority
 * chain driven by JewelManager counters, or else a drop box or a pooled coin. OnDisable returns
 * the pooled coins and destroys several spawned objects, while HideNormalCoins only deactivates
 * what normalShowCoins recorded.
 */
using UnityEngine;
using System.Collections;

public class ObjectUtil : MonoBehaviour
{
    public GameObject coin;
    public GameObject other;
    public GameObject skill;

    /// <summary>
    /// Awake resets this to 0 and recomputes it, and CreateCoins then reuses it as the current
    /// spline's slot count, so a value set in the Inspector has no effect.
    /// </summary>
    public int coinCount = 15;
    public int shiftWidth = 15;

    /// <summary>
    /// ShowSkill picks one of these tags at random and passes it to GetSkill.
    /// </summary>
    private string[] skillTags = new string[] { "magnet", "invincible"};
	
    /// <summary>
    /// Spawn points for ShowSkill, taken from the children of `skill`; stays null when `skill` is
    /// unset or has no children.
    /// </summary>
    private Transform[] item_pos;
    public GameObject bridge;

    private SplineController[] coinControllers;

    public int coinRow = 10;

    public int coinColumn = 3;

    private int controllerCount;
    /// <summary>
    /// Pooled coins from AssetManager.GetCoin, indexed by global slot; OnDisable hands them back
    /// with PutbackCoin.
    /// </summary>
    private GameObject[] coins;
    /// <summary>
    /// Holds each slot's moon cake, shoes, jewel, drop box or coin for HideNormalCoins; the
    /// pineapple, banana, lollipop and new fruit items are not recorded here.
    /// </summary>
    private GameObject[] normalShowCoins;

    public bool shiftCoin;
    private GameObject skillObj;
    private GameObject puzzleObj;
    private GameObject dropBox;
    private GameObject jewelObj;
    private GameObject moonCakeObj;
    private GameObject pineappleObj;
    private GameObject bananaObj;
    private GameObject lollipopObj;

    private GameObject pineappleObjNew;
    private GameObject strawberryObjNew;
    private GameObject OrangeObjNew;

    private GameObject redEnvelopeObj;
    private GameObject shoesObj;//增加装备道具

    /// <summary>
    /// Decided once per CreateCoins run; when false, no jewel is placed even if its counter has
    /// reached the threshold.
    /// </summary>
    bool canCreateJewel = false;

    bool isCompetition = false;

    bool isCreateMoonCake = false;
    bool isCreateShoes = false;//增加装备道具

    /// <summary>
    /// Total slots are the sum of the floored spline durations. For example, two splines with
    /// Duration 10.7 and 5.2 give 10 + 5 = 15 slots, and both slot arrays get that length. Every
    /// child of `coin` is expected to carry a SplineController.
    /// </summary>
    void Awake()
    {
        coinCount = 0;
        controllerCount = coin.transform.childCount;
        if (controllerCount > 0)
        {
            coinControllers = new SplineController[ controllerCount ];
            for (int i = 0; i < controllerCount; i++)
            {
                coinControllers[ i ] = coin.transform.GetChild(i).GetComponent<SplineController>();
                coinCount += Mathf.FloorToInt(coinControllers[i].Duration);
            }
        }

        coins = new GameObject[ coinCount ];
        normalShowCoins = new GameObject[coinCount];

        if( skill != null )
        {
            int skillCount = skill.transform.childCount;
            if (skillCount > 0)
            {
                item_pos = new Transform[skillCount];
                for (int i = 0; i < skillCount; i++)
                {
                    item_pos[i] = skill.transform.GetChild(i);
                }
            }
        }
    }

    public void ShowCoins()
    {
        if( controllerCount > 0 )
        {
            StartCoroutine("CreateCoins");
        }
    }

    IEnumerator CreateCoins()
    {
        canCreateJewel = JewelManager.instance.GetRandomItem() != JewelType.Snow;
		isCompetition	= BearGameManager.getInstance().mInf.IsCompetitionMode2();

        // Chooses the one spline that gets a drop box in its middle slot; -1 matches no spline.
        // Integer Random.Range excludes the upper bound, so the value lies in
        // 0..controllerCount-1.
        int mIndex = -1;
        if (BearGameManager.getInstance().mInf.IsDropBox())
        {
            mIndex = Random.Range(0, controllerCount);
        }

        // Global slot index across all splines, bounded by the array length set in Awake.
        int k = 0;

        for (int j = 0; j < controllerCount; j++)
        {
            SplineController controller = coinControllers[j];
            controller.Setup(true);

            coinCount = Mathf.FloorToInt(controller.Duration);
            for (int i = 0; i < coinCount; ++i)
            {
                // The jewel threshold is drawn again for every slot. With MinCoinCount 20 and
                // MaxCoinCount 30 it ranges over 20 to 29 slots since the last jewel, because the
                // maximum is excluded.
                int mUseCoinNum = Random.Range(JewelManager.instance.MinCoinCount, JewelManager.instance.MaxCoinCount);
                bool isCreateJewel = (JewelManager.instance.CoinCount >= mUseCoinNum);
                isCreateShoes = AssetManager.self.CanCreateShoesObj() && BearGameManager.getInstance().mInf.IsCurShoesCanShowOnce();
                
                int mPineappleNum	= Random.Range(JewelManager.instance.minPineapple,	JewelManager.instance.maxPineapple);
                int mBananaNum		= Random.Range(JewelManager.instance.minBanana,		JewelManager.instance.maxBanana);
                int mLollipopNum	= Random.Range(JewelManager.instance.minLollipop,	JewelManager.instance.maxLollipop);
               
				bool canCreatePineappleObj		= JewelManager.instance.PineappleCount >= mPineappleNum;
                bool canCreateBananaObj			= JewelManager.instance.BananaCount >= mBananaNum;
                bool canCreateLollipopObj		= JewelManager.instance.LollipopCount >= mLollipopNum;
               
                // The new fruit use fixed maxima rather than random thresholds.
                bool			canCreatePineappleObjNew	= JewelManager.instance.PineAppleCountNew		>= JewelManager.instance.Max_Pine_Apple_New;
                bool			canCreateStrawBerryNew		= JewelManager.instance.StrawBerryCountNew		>= JewelManager.instance.Max_Straw_Berry_New;
                bool			canCreateOrangeNew			= JewelManager.instance.orangeCountNew			>= JewelManager.instance.Max_Straw_Orange_New;
                
                // Only the first true branch in this chain runs for a slot, so a lower item waits
                // until no item above it is due. Positions use i / (coinCount - 1), which spreads
                // the slots from 0 to 1; with 10 slots, i = 4 sits at 4/9 ≈ 0.44.
                if (isCreateMoonCake)
                {
                    moonCakeObj = AssetManager.self.createMoonCakeObj();
                    moonCakeObj.transform.position = controller.getPointAtPercent(i * 1.0f / (coinCount - 1));
                    moonCakeObj.transform.parent = gameObject.transform;
                    normalShowCoins[k] = moonCakeObj;
                }
                else if (isCreateShoes)
                {
                    shoesObj = AssetManager.self.createShoesObj();
                    shoesObj.transform.position = controller.getPointAtPercent(i * 1.0f / (coinCount - 1));
                    shoesObj.transform.parent = gameObject.transform;
                    normalShowCoins[k] = shoesObj;
                }
                else if (canCreateJewel && isCreateJewel)
                {
                    // Resetting the counter that triggered this branch restarts the wait before
                    // the next jewel; each fruit and lollipop branch below follows the same
                    // pattern.
                    JewelManager.instance.CoinCount = 0;
                    jewelObj = AssetManager.self.createJewelObj();
                    jewelObj.transform.position = controller.getPointAtPercent(i * 1.0f / (coinCount - 1));
                    normalShowCoins[k] = jewelObj;
                }
                else if (canCreatePineappleObj)
                {
                    JewelManager.instance.PineappleCount = 0;
                    pineappleObj = AssetManager.self.CreatePineappleObj();
                    pineappleObj.transform.position = controller.getPointAtPercent(i * 1.0f / (coinCount - 1));
                    pineappleObj.transform.parent = gameObject.transform;
                }
                else if (canCreateBananaObj)
                {
                    JewelManager.instance.BananaCount = 0;
                    bananaObj = AssetManager.self.CreateBananaObj();
                    bananaObj.transform.position = controller.getPointAtPercent(i * 1.0f / (coinCount - 1));
                    bananaObj.transform.parent = gameObject.transform;
                }
                else if (canCreateLollipopObj)
                {
                    JewelManager.instance.LollipopCount = 0;
                    lollipopObj = AssetManager.self.CreateLollipop();
                    lollipopObj.transform.position = controller.getPointAtPercent(i * 1.0f / (coinCount - 1));
                    lollipopObj.transform.parent = gameObject.transform;
                }
                else if (canCreatePineappleObjNew)
                {
                    JewelManager.instance.PineAppleCountNew = 0;
                    pineappleObjNew = AssetManager.self.CreatePineappleObjNew();
                    pineappleObjNew.transform.position = controller.getPointAtPercent(i * 1.0f / (coinCount - 1));
                    pineappleObjNew.transform.parent = gameObject.transform;

                }
                else if (canCreateStrawBerryNew)
                {
                    JewelManager.instance.StrawBerryCountNew = 0;
                    strawberryObjNew = AssetManager.self.CreateStrawBerryNew();
                    strawberryObjNew.transform.position = controller.getPointAtPercent(i * 1.0f / (coinCount - 1));
                    strawberryObjNew.transform.parent = gameObject.transform;

                }
                else if (canCreateOrangeNew)
                {
                    JewelManager.instance.orangeCountNew = 0;
                    OrangeObjNew = AssetManager.self.CreateOrangeObjNew();
                    OrangeObjNew.transform.position = controller.getPointAtPercent(i * 1.0f / (coinCount - 1));
                    OrangeObjNew.transform.parent = gameObject.transform;
                }
               
                else
                {
                    // The drop box takes the middle slot of the chosen spline, found by integer
                    // division, e.g. slot 5 of 10.
                    if (mIndex == j && i == coinCount / 2)
                    {
                        dropBox = AssetManager.self.CreatePuzzle();
                        dropBox.transform.rotation = Quaternion.Euler(0, 0, 0);
                        dropBox.transform.position = controller.getPointAtPercent(i * 1.0f / (coinCount - 1));
                        normalShowCoins[k] = dropBox;
                    }
                    else
                    {
                        coins[k] = AssetManager.self.GetCoin();
                        // Only coins take the spline's orientation at their percent.
                        coins[k].transform.rotation = controller.getQuaternionAtPercent(i * 1.0f / (coinCount - 1));
                        coins[k].transform.position = controller.getPointAtPercent(i * 1.0f / (coinCount - 1));
                        normalShowCoins[k] = coins[k];
                    }

                }
                // Every counter, including RedEnvelopeCount, advances once per slot whatever was
                // placed, so each one counts the slots since its last reset.
                k++;
                JewelManager.instance.CoinCount++;
                JewelManager.instance.PineAppleCountNew++;
                JewelManager.instance.StrawBerryCountNew++;
                JewelManager.instance.orangeCountNew++;
                JewelManager.instance.PineappleCount++;
                JewelManager.instance.BananaCount++;
                JewelManager.instance.LollipopCount++;
                JewelManager.instance.RedEnvelopeCount++;
            }

            // Yielding after each spline spreads the spawning over one frame per spline.
            yield return 1;
        }
    }

    /// <summary>
    /// Needs item_pos to have been filled by Awake. When show is true, it places the skill object
    /// at a random spawn point, copying that point's rotation, and activates it; false does
    /// nothing.
    /// </summary>
    public void ShowSkill( bool show )
    {
        if( show )
        {
            string skill_tag = skillTags[UnityEngine.Random.Range(0, skillTags.Length)];
            Transform trsItemPos = item_pos[UnityEngine.Random.Range(0, item_pos.Length)];

            skillObj = BearGameManager.getInstance().mInf.GetSkill(skill_tag);
            skillObj.transform.rotation = trsItemPos.rotation;
            skillObj.transform.position = trsItemPos.position;
            
            skillObj.SetActive(true);

        }
    }

    /// <summary>
    /// When the info manager allows it, places a puzzle piece 10 units along the up axis of this
    /// object's MapNode StartPoint.
    /// </summary>
    public void ShowPuzzle()
    {
        if (BearGameManager.getInstance().mInf.IsCreatePuzzle())
        {
            puzzleObj = AssetManager.self.CreatePuzzle();
            Transform mTrans = this.gameObject.GetComponent<MapNode>().StartPoint;
            puzzleObj.transform.position = mTrans.position + mTrans.transform.up * 10;
        }
    }

    public void ShowItemDrap()
    {
        if (BearGameManager.getInstance().mInf.IsDropBox())
        {
           
        }
    }


	/// <summary>
	/// Editor preview that draws a coin icon at each slot position CreateCoins would use, with the
	/// same percent formula. It rebuilds controllerCount and coinControllers on every draw and
	/// skips children without a SplineController.
	/// </summary>
	void OnDrawGizmosSelected()
	{
		controllerCount = coin.transform.GetChildCount();
		if (controllerCount > 0)
		{
			coinControllers = new SplineController[ controllerCount ];
			for (int i = 0; i < controllerCount; i++)
			{
				coinControllers[ i ] = coin.transform.GetChild(i).GetComponent<SplineController>();
			}
		}
		
		SplineController controller = null;
		for (int j = 0; j < controllerCount; j++)
		{
			controller = coinControllers[ j ];
			if ( controller )
			{
				controller.Setup(true);
				
				int mCoinCount = Mathf.FloorToInt(controller.Duration);
				for (int i = 0; i < mCoinCount; ++i)
				{
					float percent = i * 1.0f / (mCoinCount - 1);
					Vector3 point = controller.getPointAtPercent(percent);
					Gizmos.DrawIcon(point, "coin.png");
				}
			}
		}
	}

    /// <summary>
    /// Reactivates the optional `other` object each time this object is enabled.
    /// </summary>
    void OnEnable()
    {
        if (other != null)
        {
            other.SetActive(true);
        }
    }

    /// <summary>
    /// Returned coins are nulled so that a later disable cannot hand them back twice. The
    /// single-object fields hold only the most recently created object of each kind; the skill,
    /// drop box, puzzle, jewel and moon cake are destroyed here.
    /// </summary>
    void OnDisable()
    {
        for( int i = 0; i < coins.Length; i++ )
        {
            if( coins[ i ] != null )
            {
                AssetManager.self.PutbackCoin(coins[ i ]);
                coins[ i ] = null;
            }
        }

        if (skillObj != null)
        {
            Destroy(skillObj);
            skillObj = null;
        }

        if( dropBox != null ) Destroy( dropBox );
        dropBox = null;

        if( puzzleObj != null ) Destroy( puzzleObj );
        puzzleObj = null;

        if ( jewelObj != null )  Destroy( jewelObj );
        jewelObj = null;

        if ( moonCakeObj != null ) Destroy( moonCakeObj );
        moonCakeObj = null;
    }

    /// <summary>
    /// Deactivates rather than destroys, so pooled coins stay in `coins` for OnDisable to return.
    /// </summary>
    public void HideNormalCoins()
    {
        if (normalShowCoins != null)
        {
            for (int i = 0; i < normalShowCoins.Length; i++)
            {
                if (normalShowCoins[i] != null)
                {
                    normalShowCoins[i].SetActive(false);
                }
            }
        }
    }

    public string[] activeTrapTags;
}
