/*
 * Developer test actions for a Unity scene, all public ones run from the component's inspector
 * context menu. Some read a gift manager's private configuration through reflection and log it,
 * some write sample config files, some reset player or UI state, and others log values or start
 * game features. The inspector fields are shared between actions: UITransform is both the set of
 * roots scanned for panel render queues and the pair toggled by the particle test, and time is
 * both the toggle delay and the score and distance value.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using GameUtil;
using BearCommon;

public class Testing : MonoBehaviour
{
    /// <summary>
    /// RenderQPrint scans the direct children of every entry, while delay uses indices 0 and 1, so
    /// that test needs at least two entries.
    /// </summary>
    public GameObject[] UITransform;//三个角色界面根节点缩放

    /// <summary>
    /// Seconds for each half of the toggle cycle in delay, and also the value TestMapBug writes as
    /// score and distance.
    /// </summary>
    public float time;//粒子消失的延迟

    /// <summary>
    /// Boss state handed to BossManager.self.StartBoss by TestGTQ.
    /// </summary>
    public BossState QTGstate;

    /// <summary>
    /// Searched by Createket for UITweener components; at least one must be found.
    /// </summary>
    public GameObject testObj;

    // Use this for initialization
    void Start()
    {
        // Logged at error level so the name of the object that carries this component stands out
        // in the console.
        Debug.LogError("Test脚本绑定在 " + this.name + " 物体上");
    }

    [ContextMenu("测试")]
    public void Test2()
    {
        // The first loaded assembly whose full name contains "DynamicGift" is used; if none
        // matches, giftAssembly stays null and the GetType call below throws.
        Assembly giftAssembly = null;
        foreach (Assembly tmp in AppDomain.CurrentDomain.GetAssemblies())
        {
            if (tmp.FullName.Contains("DynamicGift"))
            {
                giftAssembly = tmp;
                break;
            }
        }

        // Every type and member is reached by name through reflection, so this code compiles
        // without a reference to that assembly.
        Type dgmType = giftAssembly.GetType("DynamicGiftManager2");
        {
            PropertyInfo piInstance = dgmType.GetProperty("Instance");
            {
                // Instance is read as a static property, hence the null target.
                object instanceObj = piInstance.GetValue(null, null);
                //获取配置情况
                MethodInfo miGetAvaliablePGItem = dgmType.GetMethod("GetAvaliablePushGiftInfo");
                {
                    //然后我们得到dic，通过dic的方法，得到configMap
                    FieldInfo piConfigInfoMaps = dgmType.GetField("mConfigInfoMaps", BindingFlags.NonPublic | BindingFlags.Instance);
                    {
                        //拿到dic对象
                        object GiftDicObj = piConfigInfoMaps.GetValue(instanceObj);
                        {
                            // The dictionary's type is only known at run time, so Count and the
                            // indexer are reached through their accessor method names get_Count
                            // and get_Item.
                            MethodInfo miCount = GiftDicObj.GetType().GetMethod("get_Count");
                            MethodInfo miGetItem = GiftDicObj.GetType().GetMethod("get_Item");
                            {
                                int dicCount = (int)miCount.Invoke(GiftDicObj, null);

                                // The key collection is enumerated through a reflected
                                // GetEnumerator cast to the non-generic IEnumerator; each key is
                                // unboxed as int, so a dictionary with other key types makes the
                                // cast throw.
                                object dicKeys = GiftDicObj.GetType().GetMethod("get_Keys").Invoke(GiftDicObj, null);
                                {
                                    MethodInfo miDicEnumeratorMoveNext = dicKeys.GetType().GetMethod("GetEnumerator");
                                    {
                                        IEnumerator e = miDicEnumeratorMoveNext.Invoke(dicKeys, null) as IEnumerator;
                                        while (e.MoveNext())//遍历dic
                                        {
                                            // Each value is fetched by its key, and its public Id
                                            // and chargeId fields are logged as "Id==>chargeId".
                                            object dicItem = miGetItem.Invoke(GiftDicObj, new object[] { (int)e.Current });
                                            Type type = dicItem.GetType();
                                            FieldInfo info = type.GetField("Id");
                                            FieldInfo info2 = type.GetField("chargeId");
                                            object obj = info.GetValue(dicItem);
                                            object obj2 = info2.GetValue(dicItem);
                                            Debug.Log(obj + "==>" + obj2);
                                        }
                                        // Separates the config dump from the page dump that
                                        // follows.
                                        Debug.LogError("--------------");
                                        //然后我们得到dic，通过dic的方法，得到configMap
                                        FieldInfo piPageMaps = dgmType.GetField("mConfigPageMaps", BindingFlags.NonPublic | BindingFlags.Instance);
                                        {
                                            // Read from the same Instance object, so both dumps
                                            // describe one manager.
                                            object pageDicObj = piPageMaps.GetValue(instanceObj);
                                            {
                                                MethodInfo miCountt = pageDicObj.GetType().GetMethod("get_Count");
                                                MethodInfo miGetItemt = pageDicObj.GetType().GetMethod("get_Item");
                                                {
                                                    int dicCountt = (int)miCountt.Invoke(pageDicObj, null);

                                                    object dicKeyst = pageDicObj.GetType().GetMethod("get_Keys").Invoke(pageDicObj, null);
                                                    {
                                                        MethodInfo miDicEnumeratorMoveNextt = dicKeyst.GetType().GetMethod("GetEnumerator");
                                                        {
                                                            IEnumerator et = miDicEnumeratorMoveNextt.Invoke(dicKeyst, null) as IEnumerator;
                                                            while (et.MoveNext())//遍历dic
                                                            {
                                                                Debug.LogError("pageId = " + (int)et.Current);
                                                                object dicItem = miGetItemt.Invoke(pageDicObj, new object[] { (int)et.Current });
                                                                // Each page value is treated as an int-indexed list:
                                                                // it is walked from 0 to Count-1, logging configId
                                                                // and rate for every entry, so an empty list logs
                                                                // only its page id.
                                                                MethodInfo miCounttt = dicItem.GetType().GetMethod("get_Count");
                                                                MethodInfo miGetItemtt = dicItem.GetType().GetMethod("get_Item");
                                                                int li = (int)miCounttt.Invoke(dicItem, null);
                                                                for (int i = 0; i < li; i++)
                                                                {
                                                                    object obj = miGetItemtt.Invoke(dicItem, new object[] { i });
                                                                    {
                                                                        Type type = obj.GetType();
                                                                        FieldInfo info = type.GetField("configId");
                                                                        FieldInfo info2 = type.GetField("rate");
                                                                        object obj2 = info.GetValue(obj);
                                                                        object obj3 = info2.GetValue(obj);
                                                                        Debug.Log(obj2 + "==>" + obj3);
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    [ContextMenu("增加吸铁石")]
    public void AddMagnet()
    {
        PlayerData.self.AddItem(ItemType.magnet, 6);
    }

    [ContextMenu("查看RenderQ最高层")]
    public void RenderQPrint()
    {
        int maxRenderQ = 0;
        string name = string.Empty;
        // Only immediate children of each root are checked; children without a UIPanel are
        // skipped. Panels qualify only if their renderQueue is StartAt and their name is not
        // MaskUI. Because the test is a strict greater-than, the first of two equal queues is
        // kept.
        for (int i = 0; i < UITransform.Length; i++)
        {
            for (int j = 0; j < UITransform[i].transform.childCount; j++)
            {
                UIPanel panel = UITransform[i].transform.GetChild(j).GetComponent<UIPanel>();
                if (panel != null && panel.renderQueue == UIPanel.RenderQueue.StartAt && panel.startingRenderQueue > maxRenderQ && panel.name != "MaskUI")
                {
                    maxRenderQ = panel.startingRenderQueue;
                    name = panel.name;
                }
            }
        }
        // Logs e.g. "3200//SomePanel"; if no panel qualified it logs "0//" with an empty name.
        print(maxRenderQ + "//"  +  name);
    }

    [ContextMenu("生成鞋子配置表")]
    public void CreateXMLShoes()
    {
        // The same item object is added twice, so the two rows written under "ShoesConfig" are
        // identical.
        List<ShoesItem> list = new List<ShoesItem>();
        ShoesItem item = new ShoesItem()
        {
            name = "1",
            effectPath = "1",
            effectName = "2",
            qualityMax = 5,
            unlockDesc = string.Empty,
            desc = "desc",
            notice = "1122",
        };
        list.Add(item);
        list.Add(item);
        FileUtil.writeConfigToFile("ShoesConfig", list);

        // Upgrade rows are built the same way and written under "ShoesUpgradeConfig".
        List<ShoesItemUpgrade> list2 = new List<ShoesItemUpgrade>();
        ShoesItemUpgrade item2 = new ShoesItemUpgrade()
        {
            priceType = 6,
            price = 10000,
            quality = 1,
        };
        list2.Add(item2);
        list2.Add(item2);
        FileUtil.writeConfigToFile("ShoesUpgradeConfig", list2);
    }

    [ContextMenu("打印bool值")]
    public void TestBoolValue()
    {
        // Convert.ToBoolean on an int is true for any nonzero value, so this logs
        // 0=False,1=True,2=True.
        Debug.LogError("0=" + Convert.ToBoolean(0) + ",1=" + Convert.ToBoolean(1) + ",2=" + Convert.ToBoolean(2));
    }

    [ContextMenu("打印日期")]
    public void TimeNowLog()
    {
        Debug.LogError("当前时间=" + DateTime.Now);
        // d is three days ahead, so DateTime.Compare(d, DateTime.Now) is positive and isPast is
        // true; both results are logged.
        DateTime d = DateTime.Now.AddDays(3);
        bool isPast = (DateTime.Compare(d, DateTime.Now) > 0);

        Debug.LogError(DateTime.Compare(d, DateTime.Now));
        Debug.LogError(isPast);
    }

    [ContextMenu("重置鞋子可生成")]
    public void SetShoeNotShow()
    {
        // The key is the ShoesShowOnce prefix followed by the current role id, so only the current
        // role's flag is set back to 0.
        PlayerPrefs.SetInt(PlayerData.PlayerPrefs_ShoesShowOnce + RoleUI.self.curRoleId, 0);
    }

    [ContextMenu("重置鞋子提示购买框")]
    public void SetShoeBuyTip()
    {
        // Sets the current role's in-game shoe id to 0.
        RoleUI.self.getShoeInGameId = 0;
    }

    [ContextMenu("测试粒子效果")]
    public void TestPP()
    {
        // Every call starts another endless loop, and nothing in this class stops it.
        StartCoroutine(delay());
    }

    IEnumerator delay()
    {
        while (true)
        {
            // Shows entry 0 and hides entry 1 for time seconds, then reverses them for the same
            // time, and repeats.
            UITransform[1].SetActive(false);
            UITransform[0].SetActive(true);
            yield return new WaitForSeconds(time);
            UITransform[1].SetActive(true);
            UITransform[0].SetActive(false);
            yield return new WaitForSeconds(time);
        }
    }

    [ContextMenu("测试GiftPush")]
    public void TestGiftPush()
    {
        // Opens the gift box push UI as if a stage had just been completed.
        ShowGiftBoxPushUI.Show(ShowBoxGiftType.StageComplete);
    }

    [ContextMenu("测试Boss光头强")]
    public void TestGTQ()
    {
        // Starts the boss using the state chosen in the inspector.
        BossManager.self.StartBoss(QTGstate);
    }


    [ContextMenu("测试山脉地图的生成")]
    public void TestMapBug()
    {
        // Score and distance are both set to time, so one inspector value drives this map test.
        PlayerControl.self.Score = time;
        PlayerControl.self.Distance = time;
    }

    [ContextMenu("生成红包配置表")]
    public void CreateXMLRedPacket()
    {
        List<RedPacketItem> list = new List<RedPacketItem>();
        // As with the shoe config, one object is added twice, giving two identical rows under
        // "RedPacketConfig".
        RedPacketItem item = new RedPacketItem()
        {
            costLeft = string.Empty,
            costRight = string.Empty,
            randomLeft = string.Empty,
            randomRight = string.Empty,
            getNumLeft = 1,
            getNumRight = 1,
            pushId = string.Empty,
            notice = string.Empty,
        };
        list.Add(item);
        list.Add(item);
        FileUtil.writeConfigToFile("RedPacketConfig", list);

        // Reward rows follow the same pattern and are written under "RedPacketRewardConfig".
        List<RedPacketRewardItem> list2 = new List<RedPacketRewardItem>();
        RedPacketRewardItem item2 = new RedPacketRewardItem()
        {
            reward = string.Empty,
            notice = string.Empty,
        };
        list2.Add(item2);
        list2.Add(item2);
        FileUtil.writeConfigToFile("RedPacketRewardConfig", list2);
    }

    [ContextMenu("--------")]
    public void Createket()
    {
        // The search covers testObj and its active children; if no UITweener is found, the array
        // is empty and indexing it throws.
        UITweener[] array = testObj.GetComponentsInChildren<UITweener>();
        // Only the first tweener found has its start value set to the object's current value.
        array[0].SetStartToCurrentValue();
    }
}
