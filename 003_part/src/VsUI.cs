/*
 * Drives the versus panel of a one-on-one challenge: each time it is enabled it reads
 * ChallengeManger.self.vsUIState and lays out one of four screens (matching, win, lose, waiting
 * for the result). In the matching screen a normal challenge sends a sign-up request, and refresh
 * then runs a scrolling portrait animation alongside a timed StartGame sequence that launches the
 * game and hides the panel. A revenge challenge skips the scrolling: the opponent is shown at once
 * and the game starts after six seconds. The shared flag isClosing and the timestamp restrictTime
 * let Update close a matching screen that is still open 11 seconds after SetMatchState, unless
 * refresh or the revenge start has set the flag first. Win, lose and wait screens stay up until
 * OnSureClick hides them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class VsUI : MonoBehaviour {

	/// <summary>
	/// Assigned in Awake to the most recently woken instance, so other code can reach the panel
	/// without a reference.
	/// </summary>
	public static VsUI self;
	public GameObject enemyIG;
	public GameObject myIG;

	public UILabel myName;
	public UILabel myScore;
	public UILabel enmeyName;
	public UILabel enemyScore;

	public UILabel label1;

	public UISprite stateSprite;

	public UISprite myBackImage;
	public UISprite enemyBackImage;

	public UILabel label2;
	public UILabel label3;

	public UILabel rewardLabel;
	public UISprite rewardSprite;

	public GameObject sureButton;

	/// <summary>
	/// 匹配时轮转的次数
	/// </summary>
	public float rotateCount = 40;

	/// <summary>
	/// The three portrait slots under enemyIG that RotateMatchImage moves vertically. Local y 0 is
	/// the visible slot, gap is above it, and -gap and -2 * gap are below it.
	/// </summary>
	private Transform EnemyImage1;
	private Transform EnemyImage2;
	private Transform EnemyImage3;

	/// <summary>
	/// vs图片的位置间距
	/// </summary>
	private float gap = 200;
	/// <summary>
	/// 匹配图片的数量
	/// </summary>
	private int imageNum = 6;

	/// <summary>
	/// Time.time when SetMatchState ran. Update measures its 11-second timeout from here.
	/// </summary>
	public float restrictTime = 0;

	/// <summary>
	/// When true, Update does not start the timeout close. OnEnable and SetMatchState clear it.
	/// refresh, setRevengeGameStart and Update itself set it.
	/// </summary>
	private bool isClosing = false;

	public GameObject staticVS;
	public GameObject rotatePlane;
	public GameObject bgAniDown;
	public GameObject bgAniTop;
	public GameObject vs;

	public GameObject myMath;
	public UILabel myNameLabel;
	public UISprite myHonorSprite;
	public UISprite myHonorLeveSprite;
	public UILabel myCompatLabel;
	public GameObject myBg;

	public GameObject enemyMath;
	public UILabel enemyNameLabel;
	public UISprite enemyHonorSprite;
	public UISprite enemyHornorLevelSprite;
	public UILabel enemyCompatLabel;
	public GameObject enemyBg;
	
	public GameObject medals;

	private GameObject rotateObj1;
	private GameObject rotateObj2;
	private GameObject rotateObj3;

	void Awake()
	{
		// Resolved once here and not refreshed afterwards, so the child objects must already exist
		// under enemyIG when the panel first wakes.
		EnemyImage1 = ChallengeManger.self.FindChildRecursively(enemyIG.transform, "Image1");
		EnemyImage2 = ChallengeManger.self.FindChildRecursively(enemyIG.transform, "Image2");
		EnemyImage3 = ChallengeManger.self.FindChildRecursively(enemyIG.transform, "Image3");

		self = this;
	}

	void OnEnable()
	{
		// Hides the detail groups and shows the plain name and score labels again, because
		// StartGame swaps them the other way. The chosen state method then decides which labels
		// show.
		isClosing = false;

		myMath.SetActive(false);
		enemyMath.SetActive(false);

		myName.gameObject.SetActive(true);
		myScore.gameObject.SetActive(true);
		enmeyName.gameObject.SetActive(true);
		enemyScore.gameObject.SetActive(true);

		SetVSStateUI();

		// Hides this child while the panel is open. OnSureClick turns it back on under the same
		// activeSelf condition.
		if (UIManager.self.DropPetEggPanel1.activeSelf)
		{
			UIManager.self.DropPetEggPanel1.transform.FindChild("shengteng").gameObject.SetActive(false);
		}



	}

	/// <summary>
	/// Tilts obj about z to angle over 0.5 s. The one-second wait afterwards does not delay the
	/// caller, because nothing in this class waits on this coroutine.
	/// </summary>
	IEnumerator TweenRotateAni(GameObject obj, int angle)
	{
		TweenRotation.Begin(obj, 0.5f, Quaternion.Euler(0, 0, angle));

		yield return new WaitForSeconds(1f);

	}

	/// <summary>
	/// Revenge path. No matching animation runs, so after a fixed six seconds this starts the game
	/// and hides the panel itself.
	/// </summary>
	IEnumerator setRevengeGameStart()
	{

		yield return new WaitForSeconds(6f);

		MainUI.self.StartGame();


		vs.SetActive(false);
		rotatePlane.SetActive(false);
		bgAniDown.SetActive(false);
		bgAniTop.SetActive(false);
		// Stops Update from launching CloseUI for this session, since the panel is already being
		// hidden here.
		isClosing = true;
		UIManager.self.ShowPanel(gameObject, false);
	}

	/// <summary>
	/// Two branches. A revenge opponent is already known and is shown directly. Any other sign type
	/// shows the player's details, leaves the opponent slot as "matching", and sends the sign-up
	/// request.
	/// </summary>
	private void SetMatchState()
	{
		restrictTime = Time.time;
		isClosing = false;
		if (ChallengeManger.self.enterSignType == SignType.Single_revenge)
		{
			staticVS.SetActive(true);

			rotatePlane.SetActive(true);
			bgAniDown.SetActive(true);
			bgAniTop.SetActive(true);

			// The stored nickname is URL-escaped, so it is unescaped for display.
			myName.text = WWW.UnEscapeURL(PlayerPrefs.GetString("NickName"));
			myScore.text = "";
			enmeyName.text = ChallengeManger.self.singleEnemyPKInfo.nickName;

			enemyScore.text = "";
			label1.gameObject.SetActive(true);
			label1.text = "挑战";

			stateSprite.gameObject.SetActive(false);
			myBackImage.spriteName = "2014428a3";
			enemyBackImage.spriteName = "2014428a3";

			label2.text = "获胜可得";
			label2.transform.localPosition = new Vector3(-231, -120, -130);

			label3.text = "即将开始游戏...";
			label3.transform.localPosition = new Vector3(-176, -230, -134);


			rewardSprite.gameObject.SetActive(true);
			rewardLabel.gameObject.SetActive(true);
			SetRewardSpriteAndNum();
		
			sureButton.SetActive(false);

			//把自己的图片和匹配到的图片都加载成相应的头像
			Texture2D enemytex = Resources.Load("Portrait/portrait" + ChallengeManger.self.singleEnemyPKInfo.imageIndex, typeof(Texture2D)) as Texture2D;
			EnemyImage1.GetComponent<ImageLoader>().ImageLoad(enemytex);

			// Uses only the last character of MyPortrait as the portrait index, e.g. a value
			// ending in "3" loads "Portrait/portrait3". An index of two or more digits would lose
			// its leading digits.
			Texture2D mytex = Resources.Load("Portrait/portrait" + ChallengeManger.self.MyPortrait.Substring(ChallengeManger.self.MyPortrait.Length - 1, 1), typeof(Texture2D)) as Texture2D;
			myIG.transform.FindChild("Image").GetComponent<ImageLoader>().ImageLoad(mytex);

			StartCoroutine(setRevengeGameStart());
		}
		else
		{
			staticVS.SetActive(false);


			//玩家信息
			myMath.SetActive(true);
			myNameLabel.text = WWW.UnEscapeURL(PlayerPrefs.GetString("NickName"));
			myCompatLabel.text = "战斗力: " + AdvancedManager.instance.GetPlayerCombatValue();
			myHonorSprite.spriteName = AdvancedManager.instance.spriteNames[(int)AdvancedManager.instance.playerRank];
			// Level 0 has no level badge, so the sprite is cleared and hidden. Otherwise
			// playerRankLevel is used directly as an index into LeveSpriteNames.
			if (AdvancedManager.instance.playerRankLevel == 0)
			{
				myHonorLeveSprite.spriteName = "";
				myHonorLeveSprite.gameObject.SetActive(false);
			}
			else
			{
				myHonorLeveSprite.gameObject.SetActive(true);
				myHonorLeveSprite.spriteName = AdvancedManager.instance.LeveSpriteNames[AdvancedManager.instance.playerRankLevel];

			}


			//对手信息
			enemyMath.SetActive(false);

			myName.text = "";
			myScore.text = "";
			enmeyName.text = "正在匹配对手";

			enemyScore.text = "";
			label1.gameObject.SetActive(true);
			label1.text = "正在匹配";

			stateSprite.gameObject.SetActive(false);
			myBackImage.spriteName = "2014428a3";
			enemyBackImage.spriteName = "2014428a3";

			label2.text = "获胜可得";
			label2.transform.localPosition = new Vector3(-231, -120, -130);

			label3.text = "即将开始游戏...";
			label3.transform.localPosition = new Vector3(-176, -230, -134);


			rewardSprite.gameObject.SetActive(true);
			rewardLabel.gameObject.SetActive(true);
			SetRewardSpriteAndNum();

			sureButton.SetActive(false);


			Debug.Log("myprotrait:------------------------:" + ChallengeManger.self.MyPortrait);
			Texture2D mytex = Resources.Load("Portrait/portrait" + ChallengeManger.self.MyPortrait.Substring(ChallengeManger.self.MyPortrait.Length - 1, 1), typeof(Texture2D)) as Texture2D;
			myIG.transform.FindChild("Image").GetComponent<ImageLoader>().ImageLoad(mytex);
	


			// Passes the numeric value of the sign type as a string, e.g. a member with value 2 is
			// sent as "2".
			ChallengeManger.self.PKSigleBaomin(((int)ChallengeManger.self.enterSignType).ToString());
		}
	}

	/// <summary>
	/// Result screen for a win. The player's score is shown beside the opponent's score from
	/// singleEnemyPKInfo, and the confirm button lets the player close the panel.
	/// </summary>
	private void SetWinState()
	{
		staticVS.SetActive(true);

		myName.text = WWW.UnEscapeURL(PlayerPrefs.GetString("NickName"));
		// The displayed score scales the raw game score by the experience level as a percentage
		// and by the fairy bonus, then floors it. For example, 1000 points at level 20 with
		// scoreAdd 0.5 gives 1000 * 1.2 * 1.5 = 1800.
		myScore.text = Mathf.FloorToInt(BearUIManager.getInstance().mInf.GetGameScore() * (1f + ExpManager.self.curLevel / 100f) * (1f + FairyManager.self.scoreAdd)).ToString();
		myScore.color = Color.yellow;
		enmeyName.text = ChallengeManger.self.singleEnemyPKInfo.nickName;

		enemyScore.text = ChallengeManger.self.singleEnemyPKInfo.score.ToString();
		enemyScore.color = new Color(121, 210, 246);
		label1.gameObject.SetActive(false);

		stateSprite.gameObject.SetActive(true);
		stateSprite.spriteName = "PKVictory";
		myBackImage.spriteName = "2014428a3";
		enemyBackImage.spriteName = "2014428a2";

		label2.text = "获得奖励";
		label2.transform.localPosition = new Vector3(-231, -120, -130);
		
		label3.text = "你赢了";
		label3.transform.localPosition = new Vector3(-176, -230, -134);
		
		
		rewardSprite.gameObject.SetActive(true);
		rewardLabel.gameObject.SetActive(true);
		SetRewardSpriteAndNum();
		
		sureButton.SetActive(true);


		//加载对方的胜利形象
		Texture2D enemytex = Resources.Load("Portrait/portraitl" + ChallengeManger.self.singleEnemyPKInfo.imageIndex, typeof(Texture2D)) as Texture2D;
		EnemyImage1.GetComponent<ImageLoader>().ImageLoad(enemytex);


		//让对方向左边倾斜
		StartCoroutine(TweenRotateAni(enemyIG, -30));
	}

	/// <summary>
	/// Result screen for a loss. It mirrors SetWinState, but the highlight colours and back images
	/// are swapped, the reward is hidden, and the player's own portrait is swapped and tilted.
	/// </summary>
	private void SetLoseState()
	{
		staticVS.SetActive(true);

		myName.text = WWW.UnEscapeURL(PlayerPrefs.GetString("NickName"));
		myScore.text = Mathf.FloorToInt(BearUIManager.getInstance().mInf.GetGameScore() * (1f + ExpManager.self.curLevel / 100f) * (1f + FairyManager.self.scoreAdd)).ToString();
		myScore.color = new Color(121, 210, 246);
		enmeyName.text = ChallengeManger.self.singleEnemyPKInfo.nickName;

		int rd = Mathf.FloorToInt(BearUIManager.getInstance().mInf.GetGameScore() * (1f + ExpManager.self.curLevel / 100f) * (1f + FairyManager.self.scoreAdd)) + UnityEngine.Random.Range(100, 3000);
		enemyScore.text = ChallengeManger.self.singleEnemyPKInfo.score.ToString();
		enemyScore.color = Color.yellow;
		label1.gameObject.SetActive(false);
		
		stateSprite.gameObject.SetActive(true);
		stateSprite.spriteName = "PKfailure";
		myBackImage.spriteName = "2014428a2";
		enemyBackImage.spriteName = "2014428a3";
		
		label2.text = "再来一次，胜利就属于你";
		label2.transform.localPosition = new Vector3(-231, -120, -130);
		
		label3.text = "再接再励！";
		label3.transform.localPosition = new Vector3(-176, -230, -134);
		
		
		rewardSprite.gameObject.SetActive(false);
		rewardLabel.gameObject.SetActive(false);
		

		sureButton.SetActive(true);

		//玩家输了，要更换为失败时的照片
		Texture2D mytex = Resources.Load("Portrait/portraitl" + ChallengeManger.self.MyPortrait.Substring(ChallengeManger.self.MyPortrait.Length - 1, 1), typeof(Texture2D)) as Texture2D;
		myIG.transform.FindChild("Image").GetComponent<ImageLoader>().ImageLoad(mytex);

		StartCoroutine(TweenRotateAni(myIG, 30));
		
	}

	/// <summary>
	/// Shown while the opponent's run has not finished. Only the player's score is known, so no
	/// result sprite or reward appears, and the confirm button lets the player leave.
	/// </summary>
	private void SetWaitState()
	{
		staticVS.SetActive(true);

		myName.text = WWW.UnEscapeURL(PlayerPrefs.GetString("NickName"));
		myScore.text = Mathf.FloorToInt(BearUIManager.getInstance().mInf.GetGameScore() * (1f + ExpManager.self.curLevel / 100f) * (1f + FairyManager.self.scoreAdd)).ToString();
		myScore.color = new Color(121, 210, 246);
		enmeyName.text = ChallengeManger.self.singleEnemyPKInfo.nickName;

		enemyScore.text = "仍在奔跑中...";
		enemyScore.color = new Color(121, 210, 246);
		label1.gameObject.SetActive(true);
		label1.text = "游戏中";

		stateSprite.gameObject.SetActive(false);
		myBackImage.spriteName = "2014428a3";
		enemyBackImage.spriteName = "2014428a3";
		
		label2.text = "您可以在等待结算时开始新一场游戏";
		label2.transform.localPosition = new Vector3(-231, -120, -130);
		
		label3.text = "等待结算中";
		label3.transform.localPosition = new Vector3(-176, -230, -134);
		
		rewardSprite.gameObject.SetActive(false);
		rewardLabel.gameObject.SetActive(false);
		
		sureButton.SetActive(true);
	}

	/// <summary>
	/// Rotations are reset before dispatching, because the win and lose screens tilt myIG or
	/// enemyIG. A state other than the four listed leaves the widgets as OnEnable set them.
	/// </summary>
	private void SetVSStateUI()
	{
		myIG.transform.localRotation = Quaternion.identity;
		enemyIG.transform.localRotation = Quaternion.identity;

		if (ChallengeManger.self.vsUIState == VSState.Match)
		{
			SetMatchState();
		}
		else if (ChallengeManger.self.vsUIState == VSState.Win)
		{
			SetWinState();
		}
		else if (ChallengeManger.self.vsUIState == VSState.Lose)
		{
			SetLoseState();
		}
		else if (ChallengeManger.self.vsUIState == VSState.Wait)
		{
			SetWaitState();
		}
	}

	/// <summary>
	/// Builds a date string from the short date. It expects at least three '/'-separated parts and
	/// puts the third first, e.g. "4/7/2014" becomes "2014.0407.". With fewer parts the index
	/// throws.
	/// </summary>
	private string GetNowTime()
	{
		string now = System.DateTime.Now.ToShortDateString();
		string[] ss = now.Split(new char[] { '/' });
		now = ss[2] + "." + (ss[0].Length == 1 ? "0" + ss[0] : ss[0]) + (ss[1].Length == 1 ? "0" + ss[1] : ss[1]) + ".";
		return now;
	}

	/// <summary>
	/// Picks the reward string for the current sign type and uses only its first comma-separated
	/// field. For example, "X,Y" gives the key "1_X" for getAwardSpriteName, whose result supplies
	/// the sprite name at index 0 and the count at index 1. Any other sign type leaves the sprite
	/// and label unchanged.
	/// </summary>
	private void SetRewardSpriteAndNum()
	{
		if (ChallengeManger.self.enterSignType == SignType.Single_Coin1)
		{
			string[] reward = ChallengeManger.self.singleCoin1Reward.Split(new char[] { ',' });
			if (reward.Length == 0)
				return;

			string[] ss = ChallengeManger.self.getAwardSpriteName("1_" + reward [0]);
			rewardSprite.spriteName = ss [0];
			rewardLabel.text = "x" + ss [1];
		}
		else if (ChallengeManger.self.enterSignType == SignType.Single_Coin2)
		{
			string[] reward = ChallengeManger.self.singleCoin2Reward.Split(new char[] { ',' });
			if (reward.Length == 0)
				return;

			string[] ss = ChallengeManger.self.getAwardSpriteName("1_" + reward [0]);
			rewardSprite.spriteName = ss [0];
			rewardLabel.text = "x" + ss [1];
		}
		else if (ChallengeManger.self.enterSignType == SignType.Single_Diamond1)
		{
			string[] reward = ChallengeManger.self.singleDiamond1Reward.Split(new char[] { ',' });
			if (reward.Length == 0)
				return;
			
			string[] ss = ChallengeManger.self.getAwardSpriteName("1_" + reward [0]);
			rewardSprite.spriteName = ss [0];
			rewardLabel.text = "x" + ss [1];

		}
		else if (ChallengeManger.self.enterSignType == SignType.Single_Diamond2)
		{
			string[] reward = ChallengeManger.self.singleDiamond2Reward.Split(new char[] { ',' });
			if (reward.Length == 0)
				return;
			
			string[] ss = ChallengeManger.self.getAwardSpriteName("1_" + reward [0]);
			rewardSprite.spriteName = ss [0];
			rewardLabel.text = "x" + ss [1];
		}
		else if (ChallengeManger.self.enterSignType == SignType.Single_revenge)
		{
			string[] reward = ChallengeManger.self.revengeReward.Split(new char[] { ',' });
			if (reward.Length == 0)
				return;
			
			string[] ss = ChallengeManger.self.getAwardSpriteName("1_" + reward [0]);
			rewardSprite.spriteName = ss [0];
			rewardLabel.text = "x" + ss [1];
		}
	}

	/// <summary>
	/// Scrolls random portraits upward like a slot reel, then slows down and lands on the opponent.
	/// With rotateCount 40: steps 0 to 35 alternate Image1 and Image2 every 3/36 s, for 3 s in
	/// total. Steps 36 to 38 take 0.2, 0.4 and 0.6 s. Step 39 starts at about 4.2 s and performs
	/// the reveal.
	/// </summary>
	IEnumerator RotateMatchImage()
	{
		for (int i = 0; i < rotateCount; i++)
		{
			// First step. Image1 starts in view and leaves upward while Image2 enters from below.
			if (i == 0)
			{
				//开始，让图片1移动到上面，然后重置图片2到下面
				//让图片1顶上去
				Texture2D tex = Resources.Load("Portrait/portrait" + UnityEngine.Random.Range(1, imageNum + 1), typeof(Texture2D)) as Texture2D;
				EnemyImage1.GetComponent<ImageLoader>().ImageLoad(tex);
				EnemyImage1.localPosition = new Vector3(0, 0, 0);
				TweenPosition.Begin(EnemyImage1.gameObject, 3 / (rotateCount - 4), new Vector3(0, gap, 0));

				ResetMatchImage(EnemyImage2);
				TweenPosition.Begin(EnemyImage2.gameObject, 3 / (rotateCount - 4), new Vector3(0, 0, 0));

			}
			else if (i == rotateCount - 1)
			{
				// The opponent's portrait goes into whichever of Image1 or Image2 was re-armed
				// below view on this step, so the landing alternates between them. With
				// rotateCount 40, i is 39 and is odd, so Image1 is used.
				int j = i % 2;
				if (j == 1)
				{
					//匹配到的图片从底下顶上来

					SetMatchImage3();
					// With i = 39 and rotateCount 40 this is (39 - 35) * 0.2 * 1.5 = 1.2 s. Image3
					// rises from -2 * gap to about -133 while the opponent stops about 67 above
					// centre, and ResetMatchImageBack then settles both.
					TweenPosition.Begin(EnemyImage3.gameObject, (i - (rotateCount - 5)) * 0.2f * 1.5f, new Vector3(0, gap / 3 - gap, 0));

					SetEnemyImage(EnemyImage1);
					TweenPosition.Begin(EnemyImage1.gameObject, (i - (rotateCount - 5)) * 0.2f * 1.5f, new Vector3(0, 0 + gap / 3, 0));

					StartCoroutine(ResetMatchImageBack(EnemyImage1, EnemyImage3));
					TweenPosition.Begin(EnemyImage2.gameObject, 2 * ((i - (rotateCount - 5)) / 10), new Vector3(0, 0 + gap, 0));

				}
				else
				{
					SetMatchImage3();
					TweenPosition.Begin(EnemyImage3.gameObject, (i - (rotateCount - 5)) * 0.2f * 1.5f , new Vector3(0, gap / 3 - gap, 0));
					
					SetEnemyImage(EnemyImage2);
					TweenPosition.Begin(EnemyImage2.gameObject, (i - (rotateCount - 5)) * 0.2f * 1.5f, new Vector3(0, 0 + gap / 3, 0));
					
					StartCoroutine(ResetMatchImageBack(EnemyImage2, EnemyImage3));
					TweenPosition.Begin(EnemyImage1.gameObject, 2 * ((i - (rotateCount - 5)) / 10), new Vector3(0, 0 + gap, 0));
				}
			}
			else if (i >= (rotateCount - 4))
			{
				int j = i % 2;
				if (j == 1)
				{
					//让图片1顶上去

					ResetMatchImage(EnemyImage1);
					TweenPosition.Begin(EnemyImage1.gameObject, (i - (rotateCount - 5)) * 0.2f, new Vector3(0, 0, 0));
					TweenPosition.Begin(EnemyImage2.gameObject, (i - (rotateCount - 5)) * 0.2f, new Vector3(0, gap, 0));
				}
				else
				{
					ResetMatchImage(EnemyImage2);
					TweenPosition.Begin(EnemyImage2.gameObject, (i - (rotateCount - 5)) * 0.2f, new Vector3(0, 0, 0));
					TweenPosition.Begin(EnemyImage1.gameObject, (i - (rotateCount - 5)) * 0.2f, new Vector3(0, gap, 0));
				}
			}
			else
			{
				int j = i % 2;
				if (j == 1)
				{
					//让图片1顶上去
					ResetMatchImage(EnemyImage1);
					TweenPosition.Begin(EnemyImage1.gameObject, 3 / (rotateCount - 4), new Vector3(0, 0, 0));
					TweenPosition.Begin(EnemyImage2.gameObject, 3 / (rotateCount - 4), new Vector3(0, gap, 0));
				}
				else
				{
					//让图片2顶上去
					ResetMatchImage(EnemyImage2);
					TweenPosition.Begin(EnemyImage2.gameObject, 3 / (rotateCount - 4), new Vector3(0, 0, 0));
					TweenPosition.Begin(EnemyImage1.gameObject, 3 / (rotateCount - 4), new Vector3(0, gap, 0));
				}
			}




			// The wait matches the tween duration of the branch above, so each tween finishes just
			// as the next step starts.
			if (i >= (rotateCount - 4))
				yield return new WaitForSeconds((i - (rotateCount - 5)) * 0.2f);
			else
				yield return new WaitForSeconds(3 / (rotateCount - 4));
		}
	}

	/// <summary>
	/// Puts a random portrait one slot below view, ready to scroll up into the centre.
	/// </summary>
	void ResetMatchImage(Transform tr)
	{
		Texture2D tex = Resources.Load("Portrait/portrait" + UnityEngine.Random.Range(1, imageNum + 1), typeof(Texture2D)) as Texture2D;
		tr.GetComponent<ImageLoader>().ImageLoad(tex);
		tr.localPosition = new Vector3(0, -gap, 0);
	}

	/// <summary>
	/// Puts the matched opponent's portrait one slot below view.
	/// </summary>
	void SetEnemyImage(Transform tr)
	{
		Texture2D tex = Resources.Load("Portrait/portrait" + ChallengeManger.self.singleEnemyPKInfo.imageIndex, typeof(Texture2D)) as Texture2D;
		tr.GetComponent<ImageLoader>().ImageLoad(tex);
		tr.localPosition = new Vector3(0, -gap, 0);
	}


	/// <summary>
	/// Puts a random filler portrait two slots below view, so it follows the opponent up during the
	/// reveal.
	/// </summary>
	void SetMatchImage3()
	{
		Texture2D tex = Resources.Load("Portrait/portrait" + UnityEngine.Random.Range(1, imageNum + 1), typeof(Texture2D)) as Texture2D;
		EnemyImage3.GetComponent<ImageLoader>().ImageLoad(tex);
		EnemyImage3.localPosition = new Vector3(0, -2 * gap, 0);
	}

	/// <summary>
	/// Runs after the reveal tweens finish at 1.2 s. It centres tr1 and drops tr2 to one slot below
	/// over 1 s, then turns on the VS visuals. With rotateCount 40 this happens about 6.4 s after
	/// refresh.
	/// </summary>
	IEnumerator ResetMatchImageBack(Transform tr1, Transform tr2)
	{
		yield return new WaitForSeconds(1.2f);

		TweenPosition.Begin(tr1.gameObject, 1, new Vector3(0, 0, 0));
		TweenPosition.Begin(tr2.gameObject, 1, new Vector3(0, -gap, 0));

		yield return new WaitForSeconds(1f);

		rotatePlane.SetActive(true);
		vs.SetActive(true);
		bgAniDown.SetActive(true);
		bgAniTop.SetActive(true);
	}

	/// <summary>
	/// Starts the portrait animation and the game-start countdown together. Setting isClosing first
	/// stops Update's 11-second timeout from hiding the panel during the 9-second sequence.
	/// </summary>
	public void refresh()
	{
		isClosing = true;
		StartCoroutine(RotateMatchImage());
		StartCoroutine(StartGame());
	}

	/// <summary>
	/// Timeout for a matching screen that nothing has followed up. For example, SetMatchState at
	/// Time.time 100 with no refresh starts CloseUI at 111, and the panel hides at about 114.
	/// </summary>
	void Update()
	{
		if (!isClosing && ChallengeManger.self.vsUIState == VSState.Match)
		{
			if (Time.time - restrictTime >= 11)
			{
				isClosing = true;
				StartCoroutine(CloseUI());
			}
		}
	}



	/// <summary>
	/// Hides the VS visuals and the panel after a 3-second delay.
	/// </summary>
	public IEnumerator CloseUI()
	{
		yield return new WaitForSeconds(3);

		vs.SetActive(false);
		rotatePlane.SetActive(false);
		bgAniDown.SetActive(false);
		bgAniTop.SetActive(false);

		UIManager.self.ShowPanel(gameObject, false);
	}

	/// <summary>
	/// Timed with RotateMatchImage from refresh. At 6 s it replaces the plain labels with both
	/// players' detail groups, and at 9 s it starts the game and closes both this panel and the
	/// challenge panel.
	/// </summary>
	IEnumerator StartGame()
	{
		yield return new WaitForSeconds(6);
		//前面是匹配成功后，去掉匹配UI，显示VS画面 6秒

		myName.gameObject.SetActive(false);
		myScore.gameObject.SetActive(false);
		enmeyName.gameObject.SetActive(false);
		enemyScore.gameObject.SetActive(false);

		myMath.SetActive(true);
		myNameLabel.text = WWW.UnEscapeURL(PlayerPrefs.GetString("NickName"));
		myCompatLabel.text = "战斗力: " + AdvancedManager.instance.GetPlayerCombatValue();
		myHonorSprite.spriteName = AdvancedManager.instance.spriteNames[(int)AdvancedManager.instance.playerRank];
		if (AdvancedManager.instance.playerRankLevel == 0)
		{
			myHonorLeveSprite.spriteName = "";
			myHonorLeveSprite.gameObject.SetActive(false);
		}
		else
		{
			myHonorLeveSprite.gameObject.SetActive(true);
			myHonorLeveSprite.spriteName = AdvancedManager.instance.LeveSpriteNames[AdvancedManager.instance.playerRankLevel];

		}

		enemyMath.SetActive(true);
		enemyNameLabel.text = ChallengeManger.self.singleEnemyPKInfo.nickName;
		// The opponent's combat value and honor rank come from ChallengeManger's GetVirtualCompat
		// and GetVirtualHonor, not from singleEnemyPKInfo.
		enemyCompatLabel.text = "战斗力:" + ChallengeManger.self.GetVirtualCompat();

		HonorRankData honorRank = ChallengeManger.self.GetVirtualHonor();
		enemyHonorSprite.spriteName = AdvancedManager.instance.spriteNames[(int)honorRank.rank];
		// Same rule as the player's badge. A level of 0 hides the level sprite, and any other
		// value indexes LeveSpriteNames.
		if (honorRank.rankLeve == 0)
		{
			enemyHornorLevelSprite.spriteName = "";
			enemyHornorLevelSprite.gameObject.SetActive(false);
		}
		else
		{
			enemyHornorLevelSprite.spriteName = AdvancedManager.instance.LeveSpriteNames[honorRank.rankLeve];
			enemyHornorLevelSprite.gameObject.SetActive(true);
		}

		myName.text = WWW.UnEscapeURL(PlayerPrefs.GetString("NickName"));
		myScore.text = "";
		enmeyName.text = ChallengeManger.self.singleEnemyPKInfo.nickName;

		enemyScore.text = "";


		yield return new WaitForSeconds(3);

		MainUI.self.StartGame();
		// Called with the sign type used for this match, after the game has started and before the
		// challenge panel is hidden.
		ChallengeManger.self.ReSetSingeSingType(ChallengeManger.self.enterSignType);
		UIManager.self.ShowPanel(UIManager.self.challengeNewUI, false);

		vs.SetActive(false);
		rotatePlane.SetActive(false);
		bgAniDown.SetActive(false);
		bgAniTop.SetActive(false);

		UIManager.self.ShowPanel(gameObject, false);
	}

	/// <summary>
	/// Closes a result or waiting screen, and first restores the child that OnEnable hid on
	/// DropPetEggPanel1 if that panel is still active.
	/// </summary>
	void OnSureClick()
	{
		if (UIManager.self.DropPetEggPanel1.activeSelf)
		{
			UIManager.self.DropPetEggPanel1.transform.FindChild("shengteng").gameObject.SetActive(true);
		}

		UIManager.self.ShowPanel(gameObject, false);
	}
}
