/*
 * Drives the pause panel: OnEnable replays the child position tweens and fills score, coin and
 * distance from BearUIManager, and Update keeps the score current. Going to the menu exits at once
 * in normal play, but in single PK mode first opens a confirmation panel answered by YesClick or
 * NoClick. Resuming hides the pause panel, shows the run panel and resumes the game; each Buy
 * handler adds one prop and refreshes its counter.
 */
using UnityEngine;

public class PauseUI : MonoBehaviour {

    public UILabel score;
    public UILabel coin;
    public UILabel distance;
    
    public UILabel level;
    public UISprite exp;

    public UILabel helmetNum;
    public UILabel playtimeDoubleCoinNum;
    public UILabel startFlyerNum;
    public UILabel rescusiveNum;

    void OnMenu()
    {
        // In single PK mode quitting needs confirmation; YesClick then performs the same exit
        // steps as the else branch.
        if(ChallengeManger.self.IsSinglePK())
        {
            Debug.Log("showTipPause");            
            UIManager.self.ShowPanel(UIManager.self.SinglePKPauseTipUI, true);
        }
        else
        {
            UIManager.self.ShowPanel(UIManager.self.PauseUI, false);
            UIManager.self.ShowPanel(UIManager.self.GameRunUI, false);
            GameManager.self.OnMenu();
            if (PlayerData.self.isGuide) GuideUI.self.Hide();
        }
    }

    void YesClick()
    {
        UIManager.self.ShowPanel(UIManager.self.SinglePKPauseTipUI, false);
        UIManager.self.ShowPanel(UIManager.self.PauseUI, false);
        UIManager.self.ShowPanel(UIManager.self.GameRunUI, false);
        GameManager.self.OnMenu();
        if (PlayerData.self.isGuide) GuideUI.self.Hide();
    }
    void NoClick()
    {
        UIManager.self.ShowPanel(UIManager.self.SinglePKPauseTipUI, false);
    }
    void OnEnable()
    {
        
        TweenPosition[] tweens = this.GetComponentsInChildren<TweenPosition>();
        foreach (TweenPosition tween in tweens)
        {
            // Resetting before enabling makes each tween play from its start every time the panel
            // opens.
            tween.ResetToBeginning();
            tween.enabled = true;
        }

        score.text = Mathf.FloorToInt(BearUIManager.getInstance().mInf.GetGameScore()).ToString();
        coin.text = BearUIManager.getInstance().mInf.GetPlayCoin().ToString();
        // Distance is floored and suffixed with "M", e.g. 123.7 becomes "123M".
        distance.text = Mathf.FloorToInt(BearUIManager.getInstance().mInf.GetGameDistance()).ToString() + "M";
    }

    void OnResume()
    {
        UIManager.self.ShowPanel(UIManager.self.PauseUI, false);
        UIManager.self.ShowPanel(UIManager.self.GameRunUI, true);
        GameManager.self.ResumeGame();
    }

    public void SetGameResume()
    {
        OnResume();
    }

    void OnClose()
    {
        OnResume();
    }

    void Update()
    {
        score.text = Mathf.FloorToInt(BearUIManager.getInstance().mInf.GetGameScore()).ToString();
    }
    void BuyDoublecoin()
    {
        PropManager.self.AddPropNum(PropType.playtimeDoubleCoin, 1);
        // This label reads PropManager's static count, while the rescusive label reads an instance
        // field.
        playtimeDoubleCoinNum.text = PropManager.PlaytimeDoubleCoinNum.ToString();
    }

    void BuyStartFlyer()
    {
        PropManager.self.AddPropNum(PropType.startFlyer, 1);
        startFlyerNum.text = PropManager.StartFlyerNum.ToString();
    }

    void BuyRescusive()
    {
        PropManager.self.AddPropNum(PropType.rescusive, 1);
        rescusiveNum.text = PropManager.self.rescusiveNum.ToString();
    }

    void BuyHelmet()
    {
        PropManager.self.AddPropNum(PropType.helmet, 1);
        helmetNum.text = PropManager.HelmetNum.ToString();
    }
 }
