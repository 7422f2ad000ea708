/*
 * Keeps a list of opponent settings (life count and minimum and maximum time limits), filled from
 * an XML config and read by index. loadOpponentCFG fills configs through FileUtil.loadConfig, and
 * CreateOpponentCFG writes the same list back out by name. creadOpponentCFG instead writes an
 * empty XML skeleton under Resources/data when no file exists there.
 */
using UnityEngine;
using System.Collections.Generic;
using BearCommon;
using System.Xml;
using GameUtil;
using System.IO;

public class OppnnentManager : MonoBehaviour
{
    public OppnnentManager self;
  

    void Awake()
    {
        self = this;
    }

    private void creadOpponentCFG()
    {
        string path = Application.dataPath + "/Resources/data/OpponnetConfig.xml";
        if (!File.Exists(path)) //如果不存在
        {
            XmlDocument doc = new XmlDocument();
            //创建根节点  
            XmlElement userlist = doc.CreateElement("ArrayofOpponent");

            ////创建第一个子节点  
            XmlElement OpponentLife = doc.CreateElement("OpponentLife");
            // The time elements are added as empty siblings of OpponentLife under the root
            // element.
            XmlElement LimitMinTime = doc.CreateElement("LimitMinTime");
            XmlElement LimitMaxTime = doc.CreateElement("LimitMaxTime");

            userlist.AppendChild(OpponentLife);
            userlist.AppendChild(LimitMinTime);
            userlist.AppendChild(LimitMaxTime);
            doc.AppendChild(userlist);

            doc.Save(path);                                 //保存  
        }
    }

    private void CreateOpponentCFG()
    {
      
        string PathName = "OpponnetConfig";
        FileUtil.writeConfigToFile(PathName, configs, false);
    }
    private void loadOpponentCFG()
    {
        string path = Application.dataPath + "/Resources/data/OpponnetConfig.xml";

        FileUtil.loadConfig(path, ref configs, null, false);
    }

    public int getCurOpponentLife(int index)
    {
         // index must be a valid position in configs, which stays empty until loadOpponentCFG
         // fills it.
         return configs[index].OpponentLife;
    }

    public float getCurLimitMinTime(int index)
    {
         return configs[index].limitMinTime; //最小时间
    }

    public float getCurLimitMaxTime(int index)
    {
        return configs[index].LimitMaxTime; 
    }

    public class OpponentInfo
    {
        /// <summary>
        /// Default values: one life and a time range of 20 to 30 seconds.
        /// </summary>
        public int OpponentLife = 1;
        public float limitMinTime = 20f;
        public float LimitMaxTime = 30f;
    }

    private List<OpponentInfo> configs = new List<OpponentInfo>();
    private OpponentInfo opponentiffo = new OpponentInfo();
}
