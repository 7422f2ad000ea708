/*
 * Shows the sign-in reward panel. OnEnable hides the main UI, reloads the reward list into
 * SignInManager from newSignInRewardsConfig, and draws progress: the count and day markers below 7
 * days, otherwise the second background with markers cleared. DrawBtn signs in through
 * SignInManager and updates the view, switchBtn picks the claim or claimed button from
 * DateManager, and Close reverses OnEnable.
 */
using UnityEngine;
using System.Collections.Generic;

public class newSignInUI : MonoBehaviour
{

    public GameObject bk1;
    public GameObject bk2;
    public GameObject CloseBrn;
    public UILabel SignInDays;

    public GameObject[] sprite_days;

    public GameObject btnDraw;
    public GameObject btnDrawed;

    public GameObject lightGlowPartical;

    public void Close()
    {
        lightGlowPartical.SetActive(false);
        UIManager.self.ShowPanel(UIManager.self.NewSignInPanel, false);
        UIManager.self.ShowPanel(UIManager.self.MainUI, true);
    }

    // 点击 "立即领取"
    public void DrawBtn()
    {
        // After SignInBtn, a count of 3 shows "3" and lights sprite_days[2]; the length check
        // stops the index from running past the array.
        SignInManager.Instance.SignInBtn();

        if (SignInManager.Instance.SignInCount <= 7)
        {
            SignInDays.text = SignInManager.Instance.SignInCount.ToString();
        }

        if (SignInManager.Instance.SignInCount <= sprite_days.Length)
        {
            sprite_days[SignInManager.Instance.SignInCount - 1].SetActive(true);
        }

        switchBtn();
    }

    void switchBtn()
    {
        if (!DateManager.Instance.isTodayTaken())
        {
            btnDraw.SetActive(true);
            btnDrawed.SetActive(false);

        }
        else
        {

            btnDraw.SetActive(false);
            btnDrawed.SetActive(true);
        }
    }

    void OnEnable()
    {
        lightGlowPartical.SetActive(true);
        UIManager.self.ShowPanel(UIManager.self.MainUI, false);

        // The list is cleared before loadConfig fills it by ref, so each enable reloads the
        // rewards.
        SignInManager.Instance.newsigninrewardConfig.Clear();
        FileUtil.loadConfig<List<newSignInRewards>>("newSignInRewardsConfig", ref SignInManager.Instance.newsigninrewardConfig);

        if (SignInManager.Instance.SignInCount < 7)
        {
            SignInDays.text = SignInManager.Instance.SignInCount.ToString();
            bk1.SetActive(true);
            bk2.SetActive(false);
            // Needs sprite_days to hold at least SignInCount entries, which is up to 6 in this
            // branch.
            for (int i = 0; i < SignInManager.Instance.SignInCount; i++)
            {
                sprite_days[i].SetActive(true);
            }



        }
        else
        {
            for (int e = 0; e < sprite_days.Length; e++)
            {
                sprite_days[e].SetActive(false);
            }
            SignInDays.text = "";
            bk1.SetActive(false);
            bk2.SetActive(true);
        }
        switchBtn();
    }
    void Update() { }
    void AnotherEnterance() { }
}

/// <summary>
/// Entry type of the list that OnEnable loads from newSignInRewardsConfig.
/// </summary>
public class newSignInRewards
{
    public int SignInDay = 1;
    public string reward = "2_500";
}
