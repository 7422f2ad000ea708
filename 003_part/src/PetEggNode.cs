/*
 * Builds one pet's record from an encoded JSON config string and from per-pet values saved in
 * PlayerPrefs. The constructor first fills the fixed stats (costs, times, bonuses, model ids) from
 * the config. It then reads progress state such as level, hatching stages, sex, star and used
 * resources, each stored through MD5Code under a key that ends in petId. The SDK's
 * is360RankPkModel flag picks which key family is read. For pets "5" and "6" it may first write a
 * hatched, max-level state into PlayerPrefs, so the reads that follow pick that state up.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
public class PetEggNode
{
    /// <summary>
    /// Suffix of every PlayerPrefs key this class reads or writes, and the tail of GetLogId, so two
    /// nodes with the same petId share saved state.
    /// </summary>
    public string petId;
    public string name;
    public string price;
    /// <summary>
    /// 每只宠物的需求
    /// </summary>
    public int hatchHoney;
    public int hatchHoneyUsed;///每只宠物已用孵化需求
    public int hatchTime;///每只宠物所需孵化时间
    public int upGradeApple;///每只宠物所需升级需求
    public int upGradeAppleUsed;///每只宠物已用升级需求
    public int upGradeTime;///每只宠物所需升级时间
    public int addHatchPrice;///每只宠物间隔时间花费金币

    public int addUpGradePrice;///每只宠物间隔时间花费金币

    /// <summary>
    /// These defaults are overwritten by the constructor, which sets each of them from the config.
    /// </summary>
    public string egg1ModelId = "";

    public string egg2ModelId = "";

    public string petModelId = "";

    public string collectCondition = "";

    public int petVersion = 1;



    /// <summary>
    /// Fields from here down, up to and including sex, star and isCollected, are filled from
    /// PlayerPrefs rather than from the config. They are 0/1 style ints, and sex and star default
    /// to -1 when nothing is stored.
    /// </summary>
    public int maxLevel;
    /// <summary>
    /// 每个阶段
    /// </summary>
    public int is1Hatching;
    public int is2Hatching;
    public int isUpgrading;

    public int is1HatchEnd;
    public int is2HatchEnd;
    public int is1Hatched;
    public int is2Hatched;
    public int level;
    //0代表小雌，1代表小雄
    public int sex;
    /// <summary>
    /// 星等：每只宠物的D.N.A随机决定，范围1到12，星等越高代表体力越好，狩猎效率越高
    /// </summary>
    public int star;
    public int isCollected;
    /// <summary>
    /// 物防
    /// </summary>
    public int defend;
    /// <summary>
    /// 狩猎加成(飞行);升级增加的狩猎时间 min_hour
    /// </summary>
    public int fly;
    /// <summary>
    /// 升级增加的狩猎时间 min_hour
    /// </summary>
    public int flyLevel;
    /// <summary>
    /// 狩猎爆率加成;升级增加邪神宝箱爆率 百分比
    /// </summary>
    public int boxdrop;
    /// <summary>
    /// 升级增加邪神宝箱爆率 百分比
    /// </summary>
    public int dropBoxLevel;
    /// <summary>
    /// 法力复活；升级增加的法力复活CD缩减
    /// </summary>
    public int revive;
    /// <summary>
    /// 狩猎金币加成,
    /// </summary>
    public int gold;
    /// <summary>
    /// 升级增加的金币加成百分比
    /// </summary>
    public int score;

    /// <summary>
    /// Concatenates text, not numbers: petId "3" gives "4093".
    /// </summary>
    public string GetLogId()
    {
        return "409" + petId;
    }

    public PetEggNode(string config)
    {
        // The config is first passed through ProjectUtil.self.uncode, and the result is parsed by
        // MiniJSON. If the JSON is not an object, the "as" cast yields null and the first lookup
        // below throws. A missing key throws KeyNotFoundException from the dictionary indexer.
        Dictionary<String, System.Object> college = MiniJSON.Json.Deserialize(ProjectUtil.self.uncode(config)) as Dictionary<String, System.Object>;

        // String.Format("{0}", ...) turns whatever object MiniJSON produced into text before it is
        // stored or passed to int.Parse. A null value becomes an empty string, which int.Parse
        // rejects.
        petId = String.Format("{0}", college["petId"]);
        name = String.Format("{0}", college["name"]);
        price = String.Format("{0}", college["price"]);
        hatchHoney = int.Parse(String.Format("{0}", college["hatchHoney"]));
        hatchTime = int.Parse(String.Format("{0}", college["hatchTime"]));
        upGradeApple = int.Parse(String.Format("{0}", college["upGradeApple"]));
        upGradeTime = int.Parse(String.Format("{0}", college["upGradeTime"]));
        addHatchPrice = int.Parse(String.Format("{0}", college["addHatchPrice"]));
        addUpGradePrice = int.Parse(String.Format("{0}", college["addUpGradePrice"]));
        maxLevel = int.Parse(String.Format("{0}", college["maxLevel"]));
        defend = int.Parse(String.Format("{0}", college["defend"]));
        // "fly" and "boxdrop" each hold two numbers joined by '_' ("_"[0] is that char). For
        // example "30_5" gives fly 30 and flyLevel 5. A value with no '_' leaves _value with one
        // element, so reading _value[1] throws.
        string[] _value = String.Format("{0}", college["fly"]).Split("_"[0]);
        fly = int.Parse(_value[0]);
        flyLevel = int.Parse(_value[1]);
        _value = String.Format("{0}", college["boxdrop"]).Split("_"[0]);
        boxdrop = int.Parse(_value[0]);
        dropBoxLevel = int.Parse(_value[1]);
        revive = int.Parse(String.Format("{0}", college["revive"]));
        gold = int.Parse(String.Format("{0}", college["gold"]));
        score = int.Parse(String.Format("{0}", college["score"]));

        egg1ModelId = String.Format("{0}", college["egg1ModelId"]);

        egg2ModelId = String.Format("{0}", college["egg2ModelId"]);


        petModelId = String.Format("{0}", college["petModelId"]);

        petVersion = int.Parse(String.Format("{0}", college["petVersion"]));

        collectCondition = String.Format("{0}", college["collectCondition"]);

        // A null PlatformSDKManager.instance falls through to the else branch. When the flag is
        // set, state is kept under separate keys prefixed "Rank360", so the two modes do not read
        // each other's progress.
        if (PlatformSDKManager.instance != null && PlatformSDKManager.instance.aldeniaSdk.is360RankPkModel)
        {
            level = int.Parse(MD5Code.Decode(PlayerPrefs.GetString("Rank360Level" + petId, MD5Code.Encode("0"))));
            is1Hatching = int.Parse(MD5Code.Decode(PlayerPrefs.GetString("Rank360Is1Hatching" + petId, MD5Code.Encode("0"))));
            is2Hatching = int.Parse(MD5Code.Decode(PlayerPrefs.GetString("Rank360Is2Hatching" + petId, MD5Code.Encode("0"))));
            is1Hatched = int.Parse(MD5Code.Decode(PlayerPrefs.GetString("Rank360Is1Hatched" + petId, MD5Code.Encode("0"))));
            is2Hatched = int.Parse(MD5Code.Decode(PlayerPrefs.GetString("Rank360Is2Hatched" + petId, MD5Code.Encode("0"))));
            is1HatchEnd = int.Parse(MD5Code.Decode(PlayerPrefs.GetString("Rank360Is1HatchEnd" + petId, MD5Code.Encode("0"))));
            is2HatchEnd = int.Parse(MD5Code.Decode(PlayerPrefs.GetString("Rank360Is2HatchEnd" + petId, MD5Code.Encode("0"))));
            isUpgrading = int.Parse(MD5Code.Decode(PlayerPrefs.GetString("Rank360IsUpgrading" + petId, MD5Code.Encode("0"))));
            // Sex and star default to the encoded "-1" rather than "0".
            sex = int.Parse(MD5Code.Decode(PlayerPrefs.GetString("Rank360Sex" + petId, MD5Code.Encode("-1"))));
            star = int.Parse(MD5Code.Decode(PlayerPrefs.GetString("Rank360Star" + petId, MD5Code.Encode("-1"))));
            isCollected = int.Parse(MD5Code.Decode(PlayerPrefs.GetString("Rank360IsCollected" + petId, MD5Code.Encode("0"))));
            hatchHoneyUsed = int.Parse(MD5Code.Decode(PlayerPrefs.GetString("Rank360HatchHoneyUsed" + petId, MD5Code.Encode("0"))));
            upGradeAppleUsed = int.Parse(MD5Code.Decode(PlayerPrefs.GetString("Rank360UpGradeAppleUsed" + petId, MD5Code.Encode("0"))));
        }
        else
        {
            //安卓1.4.5前老号安装新的1.4.5以后奖励进化后的5,6宠物
            if (petId == "5" || petId == "6")//动态解锁跳转
            {
                // The flag key is offset by 5, so pet "5" checks "petOwnReg_0" and pet "6" checks
                // "petOwnReg_1".
                if (PlayerPrefs.GetInt("petOwnReg_" + (int.Parse(petId) - 5), 0) == 1)
                {
                    // These writes come before the reads below, so the same constructor call loads
                    // the hatched, collected, max-level state it just stored. The first egg is
                    // marked as finished hatching and the second is not.
                    PlayerPrefs.SetString("Level" + petId, MD5Code.Encode(maxLevel + ""));
                    PlayerPrefs.SetString("Is1Hatching" + petId, MD5Code.Encode("1"));
                    PlayerPrefs.SetString("Is2Hatching" + petId, MD5Code.Encode("1"));
                    PlayerPrefs.SetString("Is1Hatched" + petId, MD5Code.Encode("1"));
                    PlayerPrefs.SetString("Is2Hatched" + petId, MD5Code.Encode("1"));

                    PlayerPrefs.SetString("Is1HatchEnd" + petId, MD5Code.Encode("1"));
                    PlayerPrefs.SetString("Is2HatchEnd" + petId, MD5Code.Encode("0"));

                    if (petId == "5")
                    {
                        PlayerPrefs.SetString("Sex" + petId, MD5Code.Encode("1"));
                    }
                    else
                    {
                        PlayerPrefs.SetString("Sex" + petId, MD5Code.Encode("0"));
                    }
                    // Random.Range with int arguments excludes the upper bound, so the star is 1
                    // to 12.
                    PlayerPrefs.SetString("Star" + petId, MD5Code.Encode(UnityEngine.Random.Range(1, 13) + ""));

                    PlayerPrefs.SetString("IsCollected" + petId, MD5Code.Encode("1"));
                }
            }
            // Each value is read as a string, passed through MD5Code.Decode and then int.Parse.
            // The default is the encoded form of "0" or "-1", so a pet with no saved state starts
            // at those values.
            level = int.Parse(MD5Code.Decode(PlayerPrefs.GetString("Level" + petId, MD5Code.Encode("0"))));
            is1Hatching = int.Parse(MD5Code.Decode(PlayerPrefs.GetString("Is1Hatching" + petId, MD5Code.Encode("0"))));
            is2Hatching = int.Parse(MD5Code.Decode(PlayerPrefs.GetString("Is2Hatching" + petId, MD5Code.Encode("0"))));
            is1Hatched = int.Parse(MD5Code.Decode(PlayerPrefs.GetString("Is1Hatched" + petId, MD5Code.Encode("0"))));
            is2Hatched = int.Parse(MD5Code.Decode(PlayerPrefs.GetString("Is2Hatched" + petId, MD5Code.Encode("0"))));
            is1HatchEnd = int.Parse(MD5Code.Decode(PlayerPrefs.GetString("Is1HatchEnd" + petId, MD5Code.Encode("0"))));
            is2HatchEnd = int.Parse(MD5Code.Decode(PlayerPrefs.GetString("Is2HatchEnd" + petId, MD5Code.Encode("0"))));
            isUpgrading = int.Parse(MD5Code.Decode(PlayerPrefs.GetString("IsUpgrading" + petId, MD5Code.Encode("0"))));
            sex = int.Parse(MD5Code.Decode(PlayerPrefs.GetString("Sex" + petId, MD5Code.Encode("-1"))));
            star = int.Parse(MD5Code.Decode(PlayerPrefs.GetString("Star" + petId, MD5Code.Encode("-1"))));
            isCollected = int.Parse(MD5Code.Decode(PlayerPrefs.GetString("IsCollected" + petId, MD5Code.Encode("0"))));
            hatchHoneyUsed = int.Parse(MD5Code.Decode(PlayerPrefs.GetString("HatchHoneyUsed" + petId, MD5Code.Encode("0"))));
            upGradeAppleUsed = int.Parse(MD5Code.Decode(PlayerPrefs.GetString("UpGradeAppleUsed" + petId, MD5Code.Encode("0"))));
        }
    }


}
