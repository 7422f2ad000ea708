/*
 * Implements BearGameInf without keeping any state: each method either does nothing or returns a
 * fixed answer, such as a constant bool, 1, 5, null, or a freshly created GameObject. Because no
 * fields are shared and nothing is remembered between calls, the methods can be called in any
 * order and any number of times, and setters such as SetIsGuideValue have no effect on later
 * getters such as IsGuide.
 */
using UnityEngine;

public class BearGameInfimplTest : BearGameInf
{
    #region 龙斗士,勇士斗恶龙

    public void DefeatBoss()
    {
    }

	public bool InitFairy(LoadModelCallback _callback)
	{

		return true;
	}

	public bool PauseUIActiveSelf()
	{
		return true;
	}
	#region theme7

	/// <summary>
	/// Reports that a helmet is active while IsFairyHelmet reports false, so callers that branch on
	/// both take the plain-helmet path.
	/// </summary>
	public bool IsHelmet()
	{

		return true;
	}

	public bool IsFairyHelmet()
	{

		return false;
	}

	public void GuideUIHide()
	{
	}

	public void GuideUIShow(Gesture gesture)
	{
	}

	public void GuideUISetData(int type, int targetPath)
	{
	}

	public bool IsGuide()
	{

		return false;

	}

	/// <summary>
	/// Double coins is reported as active here, but IsPlaytimeDoubleCoin below returns false.
	/// </summary>
	public bool IsDoubleCoin()
	{

		return true;

	}

	public bool IsPlaytimeDoubleCoin()
	{

		return false;

	}

	public bool IsMagnet()
	{

		return true;

	}

	/// <summary>
	/// The value 5 is returned as a float whatever prop is in play, because no prop type is passed
	/// in.
	/// </summary>
	public float GetPropTime()
	{

		return 5;

	}

	public void StartDoubleCoin()
	{
        
	}

	public void StartFlyer()
	{
	}

	public void CollectProp(PropType propType)
	{
	}

	public void PlayScoreAni()
	{
	}

	public void AddLotteryNum(int num)
	{
	}

	public void AttackObstacle(ItemType itemType)
	{

	}

	public void KickAnimal()
	{

	}

	public void PlayBoxAni()
	{

	}

	public void AddSlideObstacle()
	{

	}

	public void DestroyHelmet()
	{
	}

	public void LoadSceneAsset()
	{

	}

	public void ShowMainUI()
	{

	}



	public void ScenePassed(int themeId)
	{

	}


	public GameObject CreateRole()
	{
		// Every call builds a new empty GameObject named "obj" in the active scene, so repeated
		// calls leave more objects behind unless the caller destroys them.
		return new GameObject("obj");
	}

	public int GetRoleId()
	{

		return 1;
	}

	public void ShowGameRunUI()
	{
	}

	public void InitGameRunUIData()
	{

	}

	public bool IsMonkeyKing()
	{

		return true;

	}

	/// <summary>
	/// The life count stays at 1, since AddCurRoleLife does not change it.
	/// </summary>
	public int GetCurLife()
	{
		return 1;
	}

	public void AddCurRoleLife()
	{
	}

	public void playPathTween(Transform trans)
	{
	}

	public int GetCurLevel()
	{
		return 1;
	}

	public void SetAwardDis(int awardDis)
	{
	}

	public void SetSingleSurvivalCount(int singleSurvivalCount)
	{
	}

	public void LevelInit()
	{

	}

	public void ResetPlayInfo()
	{
	}

	public void DisableAll()
	{

	}

	public void AddDeadNum()
	{

	}

	public bool IsSurrection()
	{

		return true;
	}

	public void OnSusuivalSuccuss()
	{
	}

	public void ShowPreDieUI(bool isShowCount = false)
	{
	}

	public void ShowDieUI(bool isShowCount = false)
	{
	}

	public void ResumeGame()
	{

	}

	public void AddSusuivalCount()
	{

	}

	public void StartMagnet()
	{
	}

	public void OnHurt()
	{
	}

	public void SetIsGuideValue(bool isGuide)
	{
	}

	public void ShowPanelGuideUI()
	{
	}

	public void ShowStartGameUI()
	{
	}

	public bool IsDropBox()
	{

		return true;
	}

	public GameObject GetSkill(string _skillTag)
	{
		// The skill tag is ignored, and each call creates a new empty object named "obj".
		return new GameObject("obj");
	}

	public bool IsCreatePuzzle()
	{
		return true;
	}

	public void GetProp(PropType type)
	{
	}

	public bool IsChangeBody()
	{

		return true;
	}

	public void SetGameDistances()
	{
	}

	public void showLimitTime(float time)
	{

	}

	public bool isJoinCompetition()
	{
		return false;
	}

	public void activtyActivity()
	{

	}

	public DeathRelayData getDeathRelayData()
	{
		// Callers get null here, so any code that reads death relay data must handle a null
		// result.
		return null;
	}

	public void ShowMagnetHint()
	{
	}

	public void ShowHelmetHint()
	{
	}

	public void StopHelmetHint()
	{
	}

	public void UseHelmetProp()
	{
	}

	public void GetHighScoreItem(int type)
	{
	}

	public void AddPlayerRedEnvelope(int count)
	{
	}

	public bool IsCompetitionMode()
	{
		return false;
	}

	public bool IsShoesUnlock()
	{
		return false;
	}

	public void SetShoesShowAndHide(GameObject role, bool isShow)
	{
	}

	/// <summary>
	/// A blank object, since PlayerControl parents the effect to the player.
	/// </summary>
	public GameObject GenerateShoeEffect()
	{
		return new GameObject("ShoeEffect");
	}

	public void GetShoesShowTip()
	{
	}

	public void SetShoesInGameId()
	{
	}

	public bool IsCurShoesCanShowOnce()
	{
		return false;
	}

	public bool IsCompetitionMode2()
	{
		return false;
	}

	#endregion

	#endregion
}
