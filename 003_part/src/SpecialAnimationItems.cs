/*
 * Runs a looping showcase of item groups. A group's items tween in one after another, and
 * OnFinishAnimation, given a finished item, starts the next one. After the last item, Update
 * slides the current group out to the right and the next in from the left, and that group's finish
 * callback advances mGroupIndex and plays its items. OnEnable and OnStartBtnClick reset everything
 * and start at group 0; OnDisable only resets.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpecialAnimationItems : MonoBehaviour
{
    public List<GameObject> mGroups;
    public List<Transform> mItemTrans;
    /// <summary>
    /// Maps a group index to that group's child objects in hierarchy order; a group with no
    /// children gets no key.
    /// </summary>
    public Dictionary<int, List<GameObject>> mItemsDic = new Dictionary<int, List<GameObject>>();
    private List<Vector3> mItemsPos = new List<Vector3>();
    int mGroupIndex = 0;

    private int mGroupCount;

    bool mIsOneGroupFinished = false;
    private TweenPosition mTPos;
    /// <summary>
    /// Horizontal distance of the off-screen slots: waiting groups sit at -480 and outgoing groups
    /// move to +480.
    /// </summary>
    float xOffSet = 480;

    // Use this for initialization
    public void Awake()
    {
        mGroupCount = mGroups.Count;
        InitData();
    }

    // Use this for initialization
    public void Start()
    {
    }

    public void OnEnable()
    {
        ReFreshData();
        StartFristAni();
    }

    void InitData()
    {
        for(int i = 0; i < mGroups.Count; i ++)
        {
            foreach(Transform t in mGroups[i].transform)
            {
                if(!mItemsDic.ContainsKey(i))
                {
                    mItemsDic.Add(i, new List<GameObject>());
                }
                mItemsDic[i].Add(t.gameObject);
            }
        }

        for(int j = 0; j < mItemTrans.Count; j ++)
        {
            Vector3 pos = new Vector3(mItemTrans[j].localPosition.x,mItemTrans[j].localPosition.y, mItemTrans[j].localPosition.z);
            mItemsPos.Add(pos);
        }
    }

    void StartFristAni()
    {
        
        GameObject obj = mItemsDic[0][0];
        TweenPosition p = obj.GetComponent<TweenPosition>();
        p.enabled = true;
        // The one-second delay holds the group still before its first item moves; later items
        // chain with no delay.
        p.delay = 1f;
        p.duration = 0.4f;

        p.ResetToBeginning();
        p.PlayForward();
    }



    void ReFreshData()
    {
        mGroupIndex = 0;

        if(mGroupCount == 1)
        {
            mGroups[0].transform.localPosition = new Vector3(0, 0, 0);
            mGroups[0].transform.localScale = new Vector3(1, 1, 1);
            mGroups[0].transform.localRotation = Quaternion.identity;
        }
        else if(mGroupCount >= 2)
        {
            mGroups[0].transform.localPosition = new Vector3(0, 0, 0);
            mGroups[0].transform.localScale = new Vector3(1, 1, 1);
            mGroups[0].transform.localRotation = Quaternion.identity;

            for (int g = 1; g < mGroupCount; g ++)
            {
                mGroups[g].transform.localScale = new Vector3(1, 1, 1);
                mGroups[g].transform.localRotation = Quaternion.identity;
                mGroups[g].transform.localPosition = new Vector3(-xOffSet, 0, 0);
            }
        }

        for (int i = 0; i < mGroups.Count; i ++)
        {
            mTPos = mGroups[i].GetComponent<TweenPosition>();
            // Clearing every group's finish callbacks keeps an earlier switch from advancing
            // mGroupIndex after a reset.
            mTPos.onFinished.Clear();
            
        }
        mIsOneGroupFinished = false;

    }
    // Update is called once per frame
   public void Update()
   {
        if(mIsOneGroupFinished)
        {
            mIsOneGroupFinished = false;
            // The item callback only sets the flag, so the group switch starts on the next Update.
            StartNextAni();
        }
    }

    void StartNextAni()
    {
        if(mGroupCount == 1)
        {
            // With a single group there is nothing to slide, so its items simply replay from the
            // first one.
            StartFristAni();
        }
        else
        {
            SwitchNexGroup();
        }
    }

    void SwitchNexGroup()
    {
        // Wraps round: with 3 groups and mGroupIndex 2 the incoming group is (2 + 1) % 3 = 0.
        int mCurGroupIndex = (mGroupIndex + 1) % mGroupCount;


        GameObject curObj = mGroups[mGroupIndex];
        GameObject nextObj = mGroups[mCurGroupIndex];
        TweenPosition p = curObj.GetComponent<TweenPosition>();
        p.enabled = true;
        p.duration = 0.4f;

        p.ResetToBeginning();

        p.from = new Vector3(0, 0, 0);
        p.to = new Vector3(xOffSet, 0, 0);
        p.PlayForward();

        p = nextObj.GetComponent<TweenPosition>();
        p.enabled = true;
        p.duration = 0.4f;

        p.ResetToBeginning();

        p.from = new Vector3(-xOffSet, 0, 0);
        p.to = new Vector3(0, 0, 0);
        mTPos = p;

        p.onFinished.Clear();

        // Only the incoming group's tween gets the callback, so one switch advances mGroupIndex
        // once.
        p.AddOnFinished(OnFinishSwithchNextGroup);
        Debug.Log(p.gameObject.name + "  onfinished add");
        
        p.PlayForward();
    }

    public void OnDisable()
    {
        ResetAllData();
        ReFreshData();
    }

    void ResetAllData ()
    {
        TweenPosition p;



        for(int i = 0; i < mGroupCount; i ++)
        {

            if (mItemsDic.ContainsKey(i))
            {
                for (int j = 0; j < mItemsDic[i].Count; j++)
                {
                    p = mItemsDic[i][j].GetComponent<TweenPosition>();
                    p.enabled = false;
                    // Positions come from mItemsPos by the item's index within its group, so item
                    // j of every group returns to the j-th saved position.
                    p.transform.localPosition = mItemsPos[j];
                }

            }
        }

        for (int i = 0; i < mGroups.Count; i ++)
        {
            p = mGroups[i].GetComponent<TweenPosition>();
            p.enabled = false;
        }
    }

    public void OnFinishSwithchNextGroup()
    {
        // For example, with 2 groups and mGroupIndex 0, the new current group is 1, and group 0,
        // which just moved to +480, is put back at -480 for the next switch.
        mGroupIndex = (mGroupIndex + 1) % mGroupCount;
        int mCurGroupIndex = (mGroupIndex + 1) % mGroupCount;

        GameObject nextObj = mGroups[mCurGroupIndex];

        nextObj.transform.localPosition = new Vector3(-xOffSet, 0, 0);
        nextObj.transform.localScale = new Vector3(1, 1, 1);
        nextObj.transform.localRotation = Quaternion.identity;


        for (int i = 0; i < mGroups.Count; i++)
        {
            mTPos = mGroups[i].GetComponent<TweenPosition>();
            mTPos.onFinished.Clear();
            Debug.Log(mTPos.name+"clear");
        }

        StartNextGroupAni();
       

    }

    void StartNextGroupAni()
    {
 
        GameObject obj = mItemsDic[mGroupIndex][0];
        TweenPosition p = obj.GetComponent<TweenPosition>();
        p.enabled = true;
        p.delay = 1f;
        p.duration = 0.4f;
        p.ResetToBeginning();
        p.PlayForward();
    }
    public void OnFinishAnimation(GameObject obj)
    {
        string name = obj.name;
        // Only the name's last character is parsed, so suffixes are single digits; that digit is
        // used directly as the list index of the item to play next, e.g. a finished object whose
        // name ends in 2 starts item [2].
        int curIndex = int.Parse(name.Substring(name.Length - 1));
        // A suffix equal to the group's item count means the last item has finished, so the group
        // switch is flagged instead.
        if (curIndex == mItemsDic[mGroupIndex].Count)
        {
            mIsOneGroupFinished = true;
            return;
        }

        GameObject curObj = mItemsDic[mGroupIndex][curIndex];
        GameObject bObj = curObj;
        if (bObj != null)
        {
            TweenPosition p = bObj.GetComponent<TweenPosition>();
            p.enabled = true;
            p.delay = 0;
            p.duration = 0.4f;
            p.ResetToBeginning();
            p.PlayForward();
        }
        else
        {
            return;
        }
    } 



    public void OnStartBtnClick()
    {
        ResetAllData();
        ReFreshData();
        StartFristAni();
    }
}
