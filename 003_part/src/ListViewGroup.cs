/*
 * A draggable vertical ranking list. refresh destroys the old rows and builds up to maxItems new
 * ones from the SDK's rank data. Dragging moves a target height, and Update eases toward that
 * target and clamps it every frame.
 */
using UnityEngine; 
/// <summary>
/// 实例化排行列表中的数据
/// </summary>
public class ListViewGroup : MonoBehaviour {
   
    public float maxHeight = 2000; 
    public int maxItems = 20; 
    private bool isFixed = false; 

    private Transform _trans; 
    private Vector3 targetPos = Vector3.zero; 
    public GameObject itemPrefab; 
    ListViewItem[] items; 


    public void refresh()
    {
        targetPos = Vector3.zero;
        _trans.localPosition = Vector3.zero;
        if (items != null && items.Length > 0)
        {
            foreach (ListViewItem item in items)
            {
                if (item != null)
                    Destroy(item.gameObject);
            }
            items = null;
        }
        if (PlatformSDKManager.instance.aldeniaSdk.rankUsersInfo != null)
        {
            AldeniaUserInfo[] wallUsers = PlatformSDKManager.instance.aldeniaSdk.rankUsersInfo;
            if (wallUsers == null || wallUsers.Length == 0)
            {
                return;
            }

            // Example: 35 users with maxItems 20 build 20 rows, and the slots for null users stay
            // null in items.
            var len = Mathf.Min(wallUsers.Length, maxItems);
            items = new ListViewItem[len];

            //列表中的断层是因为wallusers中的userid有的不存在
            for (int i = 0; i < len; i++)
            {

                if (wallUsers[i] == null)
                {
                    continue;
                }
                ListViewItem item = ((GameObject)Instantiate(itemPrefab)).GetComponent<ListViewItem>();
                item.gameObject.transform.parent = _trans;
                item.gameObject.transform.localScale = Vector3.one;
                item.gameObject.name = "item_" + (i + 1);
                //竖排显示
                item.gameObject.transform.localPosition = new Vector3(0, -50 * i, 0);
                items[i] = item;
               
                items[i].refesh(wallUsers[i]);
            }
        }
    }

    void Awake() {
        _trans = transform; 
    }

    void OnPress(bool isPressed) {
        if (!isPressed) {
            // Clamping checks the current position, not the target. With maxHeight 2000 the range
            // is 0 to 1675, so a drag past either end springs back once the content crosses that
            // end.
            if (_trans.localPosition.y < 0) {
                targetPos.y = 0;
            } else if (_trans.localPosition.y > maxHeight - 325) {
                targetPos.y = maxHeight - 325; 
            }
        }
    }

    void Update() {
        // Each frame closes a tenth of the remaining gap: from y 0 toward a target of 100, the
        // next frames give 10, 19 and 27.1.
        _trans.localPosition += (targetPos - _trans.localPosition) * 0.1f; 
        OnPress(false); 
    }

    void OnDrag(Vector2 delta) {
        targetPos.y += delta.y; 
    }
}
