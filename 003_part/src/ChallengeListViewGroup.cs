/*
 * Shows the challenge leaderboard as a list that can be dragged vertically. OnEnable and refresh
 * rebuild the rows from ChallengeManger's data, one row per frame through the createItems
 * coroutine. Dragging moves targetPos, and Update eases the list toward it each frame and clamps
 * it between 0 and maxHeight. Update also refreshes the settle-time label once the first second
 * has passed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ChallengeListViewGroup : MonoBehaviour
{
    public static ChallengeListViewGroup self;

    private Transform  _trans;
    public GameObject itemPrefab;
    public GameObject labelTipPreb;
    private GameObject labelTip;
    public UILabel loadingTipLabel;

    /// <summary>
    /// Upper scroll limit. createItems recomputes it from the number of entries.
    /// </summary>
    float maxHeight = 1900;
    int maxCount = 20;
    ChallengeItem[] items = null;
    bool isFixed = false;

    Vector3 targetPos = Vector3.zero;

    float waitTime = 1f;
    float interval = 0;

    void Awake()
    {
        self = this;
        _trans = this.transform;
    }

    // Use this for initialization
    void Start()
    {

    }

    void OnEnable()
    {
        _trans.localPosition = Vector3.zero;
        targetPos = Vector3.zero;
        // The loading label shows only before rows have ever been built, and refresh hides it once
        // data exists.
        loadingTipLabel.gameObject.SetActive(items == null);
        refresh();
    }

    /// <summary>
    /// 更新
    /// </summary>
    public void refresh()
    {
        if (ChallengeManger.self.rankChallengeUsersInfo == null) return;
        if (ChallengeManger.self.rankChallengeUsersInfo == null) return;
        if (ChallengeManger.self.rankChallengeUsersInfo.Length == 0) return;

        loadingTipLabel.gameObject.SetActive(false);

        if (items != null)
        {
            for (int i = 0; i < items.Length; i++)
            {
                if (items[i] == null) continue;
                if (items[i].gameObject == null) continue;
                Destroy(items[i].gameObject);
            }
        }

        if (labelTip != null)
        {
            Destroy(labelTip);
        }

        ChallengeManger.self.SaveTime();
        ChallengeManger.self.refresh();

        ResurrectionUI.compareRank = 0;

        // Stops any build still in progress before starting a new one, so rows from two runs do
        // not mix. The coroutine is started by name.
        StopAllCoroutines();
        StartCoroutine("createItems");
    }

    IEnumerator createItems()
    {
        ChallengeUserInfo loadInfo = ChallengeManger.self.mChallengeUserInfo;
        ChallengeUserInfo[] challengeInfos = ChallengeManger.self.rankChallengeUsersInfo;

        items = new ChallengeItem[challengeInfos.Length];

        // Integer division happens before the multiply. For example, 20 entries give 19/4 = 4, and
        // 4 × 475 = 1900.
        maxHeight = (challengeInfos.Length - 1) / 4 * 475;

        GameObject newItem;
        ChallengeItem item = null;
        for (int i = 0; i < challengeInfos.Length; i++)
        {
            if (challengeInfos[i] == null) continue;
            newItem = Instantiate(itemPrefab) as GameObject;
            item = newItem.GetComponent<ChallengeItem>();
            item.gameObject.transform.parent = _trans;
            item.gameObject.transform.localScale = Vector3.one;
            item.gameObject.name = "item_" + (i + 1);
            // Rows are stacked 120 units apart from the top. A null entry is skipped, which leaves
            // a gap and a null slot in items.
            item.gameObject.transform.localPosition = new Vector3(0, -120 * i, 0);
            items[i] = item;
            items[i].refresh(challengeInfos[i], loadInfo);
            yield return 1;
        }

        // With fewer than 20 entries, a tip label is placed in the slot after the last row.
        if (challengeInfos.Length < 20)
        {
            labelTip = Instantiate(labelTipPreb) as GameObject;
            labelTip.transform.parent = _trans;
            labelTip.transform.localPosition = new Vector3(0, -120 * challengeInfos.Length, 0);
            labelTip.transform.localScale = new Vector3(1f, 1f, 1f);
        }

    }

    void OnPress(bool isPressed)
    {
        if (!isPressed)
        {
            // On release, a target above the top or past maxHeight snaps back to that bound.
            // Update calls this every frame, so the clamp is always in effect.
            if (_trans.localPosition.y < 0f)
            {
                targetPos.y = 0;
            }
            else if (_trans.localPosition.y > maxHeight)
            {
                targetPos.y = maxHeight;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Moves 10% of the remaining distance each frame, so the list eases toward the target
        // instead of jumping.
        _trans.localPosition += (targetPos - _trans.localPosition) * 0.1f;
        OnPress(false);


        // interval is never reset, so after the first waitTime the label is refreshed every frame.
        if (interval < waitTime)
        {
            interval += Time.deltaTime;
            return;
        }
        ChallengeUI.self.settleTimeLabel.text = "距离本次结算还剩  " + ChallengeManger.self.GetOverTime();

    }

    void OnDrag(Vector2 delta)
    {
        Vector3 target = targetPos;
        // Only vertical drag is applied, and it moves the target rather than the list directly.
        target.y += delta.y;
        targetPos = target;
    }
}
