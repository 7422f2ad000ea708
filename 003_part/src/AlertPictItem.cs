/*
 * Shows a picture alert for a reward string such as "1_3_5,9_2". Each entry becomes an icon with a
 * count inside a grid. AnalysisData turns the entries into icon ids and counts, and CreateItem
 * creates one prefab per entry using the spriteNames table. The coroutine then slides and fades
 * the panel in, holds it for t seconds, fades it out and destroys it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AlertPictItem : MonoBehaviour {

    public GameObject itemPrefab;
    public UIGrid mGrid;
    public int showItemCount;
    public UISprite mSprite;

    public int[] ids;
    public int[] counts;

    private Dictionary<int, string> spriteNames=new Dictionary<int,string>();
    /// <summary>
    /// Maps icon ids to sprite names. CreateItem looks every parsed id up here, so an id missing
    /// from this table throws KeyNotFoundException.
    /// </summary>
    public AlertPictItem()
    {
        spriteNames.Add(2, "2_2");
        spriteNames.Add(3, "3_2");
        spriteNames.Add(9, "pingguo");
        spriteNames.Add(10, "fengmiguan");
        spriteNames.Add(12, "sjhd_7");
        spriteNames.Add(18, "18_2");
        spriteNames.Add(19, "19_2");
        spriteNames.Add(20, "20_2");
        spriteNames.Add(31, "pet_fyh");
        spriteNames.Add(32, "pet_jxxm");
        spriteNames.Add(33, "pet_fyl");
        spriteNames.Add(34, "pet_fth");
        spriteNames.Add(35, "pet_xts");
        spriteNames.Add(36, "pet_xem");
        spriteNames.Add(37, "pet_jytm");
        spriteNames.Add(38, "pet_rzm");
        spriteNames.Add(39, "pet_sdl");
        spriteNames.Add(44, "toux_xm");
        spriteNames.Add(47, "toux_hd");
        spriteNames.Add(48, "toux_gtq");
        spriteNames.Add(49, "toux_dgx");
        spriteNames.Add(50, "toux_xnxd");
        spriteNames.Add(51, "toux_xnx2");
        spriteNames.Add(61, "61_2");
        spriteNames.Add(62, "62_2");
        spriteNames.Add(63, "63_2");
        spriteNames.Add(64, "64_2");
    }

	// Use this for initialization
    public void Awake()
    {
    }

    public void ShowTipWithPic(string str,float t)
    {

        AnalysisData(str);

        CreateItem();

       StartCoroutine(startAnim(t));
          

    }

    IEnumerator startAnim(float t)
    {
              transform.localPosition = new Vector3(0, -50, -500);
              TweenPosition.Begin(gameObject, 0.3f, new Vector3(0, 0, -500));
              TweenAlpha.Begin(gameObject, 0.3f, 1);
              yield return new WaitForSeconds(t);
              TweenPosition.Begin(gameObject, 0.3f, new Vector3(0, 50, -500));
              TweenAlpha.Begin(gameObject, 0.3f, 0);
              yield return new WaitForSeconds(0.3f);
              Destroy(gameObject);
    }

    /// <summary>
    /// A leading "1" means id = value + 60 with the count in the third field, so "1_3_5" becomes id
    /// 63 with count 5. "4" and "8" add 40 and 30 and always have count 1. Any other entry is read
    /// as "id_count".
    /// </summary>
    public void AnalysisData(string str)
    {
        string[] strArr = str.Split(',');
        showItemCount = strArr.Length;
        ids = new int[showItemCount];
        counts = new int[showItemCount];
        string[] items;
        for (int i = 0; i < showItemCount; i++)
        {
            items = strArr[i].Split('_');
            if (items[0] == "1")
            {
                ids[i] = int.Parse(items[1]) + 60;
                counts[i] = int.Parse(items[2]);
            }
            else if (items[0] == "4")
            {
                ids[i] = int.Parse(items[1]) + 40;
                counts[i] = 1;
            }
            else if (items[0] == "8")
            {
                ids[i] = int.Parse(items[1]) + 30;
                counts[i] = 1;
            }
            else
            {
                ids[i] = int.Parse(items[0]);
                counts[i] = int.Parse(items[1]);
            }
        }
    }

    public void CreateItem()
    {

        for (int i = 0; i < showItemCount ; i++)
        {
            GameObject item =  Instantiate(itemPrefab)as GameObject;
            item.transform.parent = mGrid.transform;
            item.transform.localPosition = Vector3.zero;
            item.transform.localScale = new Vector3(1, 1, 1);
            item.name = "RewardItem" + i;
            item.GetComponent<UISprite>().spriteName = spriteNames[ids[i]];
            item.transform.Find("countLabel").GetComponent<UILabel>().text = "X" + counts[i];

        }
        // repositionNow makes the grid lay out the new children. The background grows 60 per icon,
        // so 3 icons give a height of 210.
        mGrid.repositionNow = true;
        mSprite.height = 30 + showItemCount * 60;
    }
}
