using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;

/// <summary>
/// Defines the <see cref="GameManager" />
/// </summary>
public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Gets or sets a value indicating whether firstLoad
    /// </summary>
    public static bool firstLoad = true;

    /// <summary>
    /// Gets or sets a value indicating whether backMenu
    /// </summary>
    public static bool backMenu = false;

    /// <summary>
    /// Gets or sets a value indicating whether restart
    /// </summary>
    public static bool restart = false;

    /// <summary>
    /// Gets or sets the self
    /// </summary>
    public static GameManager self;

    /// <summary>
    /// Gets or sets a value indicating whether isPause
    /// </summary>
    private bool isPause;

    /// <summary>
    /// Gets or sets the newReeurrectionTimes
    /// </summary>
    public int newReeurrectionTimes = 0;

    /// <summary>
    /// Gets or sets a value indicating whether isShowNewResurrectionUI
    /// </summary>
    public bool isShowNewResurrectionUI = true;

    /// <summary>
    /// Gets or sets a value indicating whether isNewResurrectionFailed
    /// </summary>
    public bool isNewResurrectionFailed = false;

    /// <summary>
    /// The Awake
    /// </summary>
    private void Awake()
    {
        UnityEngine.Debug.Log("gamemamager  Awake()--------------------");
        BearGameManager.getInstance().initialize(new BearGameInfimpl());
        GameManager.self = this;
    }

    /// <summary>
    /// The Start
    /// </summary>
    void Start()
    {
        Debug.Log("-------------gamemanager-----Start");
        VipManager.instance.Initialize(new VipImpl());
        JewelManager.instance.Initialize(new JewelImpl());
    }

    /// <summary>
    /// The OnApplicationPause
    /// </summary>
    void OnApplicationPause()
    {
        // The guide is never interrupted by pausing.
        if (PlayerData.self.isGuide)
        {
            return;
        }
        if (!UIManager.self.StartGameUI.activeSelf)
        {
            if (Master.gameState == GameState.Running)
            {
                // Pauses only during a running run with the run HUD up and the main menu hidden.
                if (UIManager.self.GameRunUI.activeSelf && !UIManager.self.MainUI.activeSelf)
                {
                    Master.gameState = GameState.Pause;
                    UIManager.self.ShowPanel(UIManager.self.GameRunUI, false);
                    UIManager.self.ShowPanel(UIManager.self.PauseUI, true);
                    MusicManager.self.PauseBackMusic();
                }
            }
        }

    }

    /// <summary>
    /// The StartGame
    /// </summary>
    public void StartGame()
    {

        Master.gameState = GameState.Prepare;
        Master.gameMode = GameMode.Show;

        // The first load or a return to menu shows the start screen; a restart resumes at once.
        if (firstLoad || backMenu)
        {
            firstLoad = false;
            backMenu = false;
            UIManager.self.StartGame();
        }
        else if (restart)
        {
            restart = false;
            // ResumeGame shows the run screen and restores the mode; RestartGame's first step
            // then holds play in Resume until its countdown sets Running.
            ResumeGame();
            StartCoroutine("RestartGame");
        }
    }

    /// <summary>
    /// The OnMenu
    /// </summary>
    public void OnMenu()
    {
        UIManager.self.House.SetActive(true);
        UIManager.self.ShowPanel(UIManager.self.MainUI, true);
        BearUIManager.getInstance().mInf.OnMenu();
        PropManager.self.DisableAll();
        PlayerData.self.Init();
        PuzzleManager.self.ClearData();
        BearUIManager.getInstance().mInf.EndBoss();
        MusicManager.self.PlayHouseMusic();
        Master.gameState = GameState.Prepare;
    }

    /// <summary>
    /// The OnRestart
    /// </summary>
    public void OnRestart()
    {
        // Resets the run before the countdown; map init comes after PlayerData init here.
        BearUIManager.getInstance().mInf.OnMenu();
        PropManager.self.DisableAll();
        PlayerData.self.Init();
        BearUIManager.getInstance().mInf.MapManagerInit();
        BearUIManager.getInstance().mInf.EndBoss();
        PuzzleManager.self.ClearData();
        StartCoroutine("RestartGame");
    }

    /// <summary>
    /// The Update
    /// </summary>
    void Update()
    {
    }

    /// <summary>
    /// The ResumeGame
    /// </summary>
    public void ResumeGame()
    {
        UIManager.self.ShowPanel(UIManager.self.GameRunUI,true);
        Master.gameState = GameState.Running;
        // The game mode is restored only when the earlier mode was TipsShow.
        if (Master.preGameMode == GameMode.TipsShow)
            Master.gameMode = Master.preGameMode;
        MusicManager.self.ContinueBackMusic();
    }

    /// <summary>
    /// The RestartGame
    /// </summary>
    /// <returns>The <see cref="IEnumerator"/></returns>
    IEnumerator RestartGame()
    {
        // Resume holds play through the 0.5 second delay and three second countdown.
        Master.gameState = GameState.Resume;
        UIManager.self.ShowPanel(UIManager.self.GameRunUI, true);

        yield return new WaitForSeconds(0.5f);
        GameRunUI.self.ShowCountTime();
        yield return new WaitForSeconds(3f);
        Master.gameState = GameState.Running;
        MusicManager.self.ContinueBackMusic();
    }

    /// <summary>
    /// The ResumeGameThread
    /// </summary>
    /// <returns>The <see cref="IEnumerator"/></returns>
    IEnumerator ResumeGameThread()
    {
        Master.gameState = GameState.Resume;
        UIManager.self.ShowPanel(UIManager.self.GameRunUI, true);

        yield return new WaitForSeconds(0.5f);
        GameRunUI.self.ShowCountTime();
        yield return new WaitForSeconds(3f);
        Master.gameState = GameState.Running;
        if (Master.preGameMode == GameMode.TipsShow)
            Master.gameMode = Master.preGameMode;

        MusicManager.self.ContinueBackMusic();
    }
}
