using UnityEngine;

/// <summary>
/// What the running core asks of the rest of the game: props, menus, the guide, roles, pets,
/// shoes and competitions. BearGameInfimpl answers it; BearGameManager.getInstance().mInf holds it.
/// </summary>
public interface BearGameInf
{
	void DefeatBoss();
	bool InitFairy(LoadModelCallback _callback);
	bool PauseUIActiveSelf();
	bool IsHelmet();
	bool IsFairyHelmet();
	void GuideUIHide();
	void GuideUIShow(Gesture gesture);
	void GuideUISetData(int type, int targetPath);
	bool IsGuide();
	bool IsDoubleCoin();
	bool IsPlaytimeDoubleCoin();
	bool IsMagnet();
	float GetPropTime();
	void StartDoubleCoin();
	void StartFlyer();
	void CollectProp(PropType propType);
	void PlayScoreAni();
	void AddLotteryNum(int num);
	void AttackObstacle(ItemType itemType);
	void KickAnimal();
	void PlayBoxAni();
	void AddSlideObstacle();
	void DestroyHelmet();
	void LoadSceneAsset();
	void ShowMainUI();
	void ScenePassed(int themeId);
	GameObject CreateRole();
	int GetRoleId();
	void ShowGameRunUI();
	void InitGameRunUIData();
	bool IsMonkeyKing();
	int GetCurLife();
	void AddCurRoleLife();
	void playPathTween(Transform trans);
	int GetCurLevel();
	void SetAwardDis(int awardDis);
	void SetSingleSurvivalCount(int singleSurvivalCount);
	void LevelInit();
	void ResetPlayInfo();
	void DisableAll();
	void AddDeadNum();
	bool IsSurrection();
	void OnSusuivalSuccuss();
	void ShowPreDieUI(bool isShowCount=false);
	void ShowDieUI(bool isShowCount=false);
	void ResumeGame();
	void AddSusuivalCount();
	void StartMagnet();
	void OnHurt();
	void SetIsGuideValue(bool isGuide);
	void ShowPanelGuideUI();
	void ShowStartGameUI();
	bool IsDropBox();
	GameObject GetSkill(string _skillTag);
	bool IsCreatePuzzle();
	void GetProp(PropType type);
	bool IsChangeBody();
	void SetGameDistances();
	void showLimitTime(float time);
	bool isJoinCompetition();
	void activtyActivity();
	DeathRelayData getDeathRelayData();
	void ShowMagnetHint();
	void ShowHelmetHint();
	void StopHelmetHint();
	void UseHelmetProp();
	void GetHighScoreItem(int type);
	void AddPlayerRedEnvelope(int count);
	bool IsCompetitionMode();

	// Shoes: the current role's shoe, its effect and the one-time pickup on the road.
	bool IsShoesUnlock();
	void SetShoesShowAndHide(GameObject role, bool isShow);
	GameObject GenerateShoeEffect();
	void GetShoesShowTip();
	void SetShoesInGameId();
	bool IsCurShoesCanShowOnce();
	bool IsCompetitionMode2();
}
