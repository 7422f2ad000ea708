using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// Brings the charge, buy and shop configs up to the version the server announces (configVerV2,
/// kept in GameDataManager). Each config is fetched from updateUrl + name + ".xml" and written with
/// FileUtil.writeConfigToFile as the player's updated copy, which tells the screens that load it.
/// The version reached is saved in PlayerPrefs "configVerV2", so each new version is fetched once;
/// a failed fetch leaves it to the next announcement.
/// </summary>
public class ConfigUpdateManager : MonoBehaviour
{
    public static ConfigUpdateManager instance;

    // Set in the scene: the address the config server serves the configs from.
    public string updateUrl = "";

    private bool isUpdating = false;

    void Awake()
    {
        instance = this;
    }

    public void Initialize()
    {
        int serverVer = GameDataManager.getVal(G_DataType.CONFIG_VER_V2);
        int localVer = PlayerPrefs.GetInt("configVerV2", 0);
        Debug.Log("ConfigUpdateManager: local " + localVer + " server " + serverVer);
        if (serverVer <= localVer || isUpdating)
            return;
        if (string.IsNullOrEmpty(updateUrl))
        {
            Debug.Log("ConfigUpdateManager: no config server set");
            return;
        }
        StartCoroutine(UpdateConfigs(serverVer));
    }

    private IEnumerator UpdateConfigs(int version)
    {
        isUpdating = true;
        List<bool> results = new List<bool>();
        yield return Fetch<List<ChargeItem>>("ChargeConfig", results);
        yield return Fetch<List<BuyItem>>("BuyConfig", results);
        yield return Fetch<List<ShopItem>>("ShopConfig", results);
        if (!results.Contains(false))
        {
            PlayerPrefs.SetInt("configVerV2", version);
            PlayerPrefs.Save();
        }
        isUpdating = false;
    }

    private IEnumerator Fetch<T>(string cfgName, List<bool> results)
    {
        WWW www = new WWW(updateUrl + cfgName + ".xml");
        yield return www;
        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.Log("ConfigUpdateManager: " + cfgName + " failed: " + www.error);
            results.Add(false);
            yield break;
        }
        T data;
        using (StringReader reader = new StringReader(www.text))
        {
            data = (T)new XmlSerializer(typeof(T)).Deserialize(reader);
        }
        FileUtil.writeConfigToFile<T>(cfgName, data, true);
        results.Add(true);
    }
}
