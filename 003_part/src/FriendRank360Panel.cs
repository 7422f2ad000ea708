/*
 * Keeps a fixed set of list-item components found under listGroup, hides them every time the panel
 * is enabled, and in Start gives each one its one-based position. Awake has to run first, because
 * both OnEnable and Start read the items array that it fills.
 */
using UnityEngine;

public class FriendRank360Panel : MonoBehaviour
{
    public Transform listGroup;
    ListView360Item[] items;

    public void Awake()
    {
        int numChild = listGroup.childCount;
        items = new ListView360Item[numChild];
        for (int i = 0; i < numChild; i++)
        {
            // Children are looked up by name, item_1 up to item_N where N is the child count, not
            // by sibling index. The numbering must therefore match the child count exactly.
            Transform tf = listGroup.FindChild("item_" + (i + 1));
            items[i] = tf.GetComponent<ListView360Item>();
        }
    }

    public void inviteFriend()
    {
    }

    public void refresh()
    {
    }

    public void OnClose()
    {
    }

    void OnEnable()
    {
        for (int i = 0, n = items.Length; i < n; i++)
        {
            items[i].gameObject.SetActive(false);
        }
    }
    // Use this for initialization
    void Start()
    {
        for (int i = 0; i < items.Length; i++)
        {
            // A child with no ListView360Item leaves a null slot, and that slot is skipped here.
            // The slot at index 0 is given 1.
            if (items[i] != null)
                items[i].init(i + 1);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
