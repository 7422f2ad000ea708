/*
 * Saves and loads a UserData record as XML text in a file under Application.dataPath, with save
 * and load buttons drawn in OnGUI. FirstSave writes one record only if the file is missing. Save
 * deletes the file and writes the same record on ten lines, and Load reads up to ten lines,
 * deserializing each line into myData. Each record passes through XmlSerializer and a UTF-8 byte
 * conversion in both directions.
 */
using UnityEngine;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Text;

#region 数据结构定义
/// <summary>
/// Plain record with public fields, which XmlSerializer writes as child elements.
/// </summary>
public class CeshiData
{
    public string Ceshi1;
    public string Ceshi2;
    public float Ceshi3;
    public int Ceshi4;
}

/// <summary>
/// Root type for serializing and deserializing; _iUser is created up front so its fields can be
/// assigned directly.
/// </summary>
public class UserData
{
    public CeshiData _iUser = new CeshiData();

    void _UserData()
    {
    }
}
#endregion

public class XmlOperator : MonoBehaviour
{
	string c1 ; //测试1
    string c2 ;//测试2
    float c3;//测试3
    int c4;//测试4
    string _FileLocation;//文件我路径
    /// <summary>
    /// Joined to _FileLocation with a slash on every read and write.
    /// </summary>
    string _FileName ="CeshiData.xml";//xml文件名字
    string _data;//单个数据存储
    /// <summary>
    /// Receives records from Load, one per line, up to ten; slots stay null until loaded.
    /// </summary>
    UserData[] myData = new UserData[10];//不用管
    /// <summary>
    /// Shared record that FirstSave and Save fill before serializing.
    /// </summary>
    UserData tempData = new UserData();//不然管
    /// <summary>
    /// Loop counter shared by Save and Load; after Load it holds the number of lines read.
    /// </summary>
    int i = 0; //不用管
    int ShowData=0;//不用管
    GUISkin GUISkin1;
	
    /// <summary>
    /// Set in Awake so the path is ready before Start runs FirstSave.
    /// </summary>
    void Awake()
    {
        //初始化文件路径
        _FileLocation = Application.dataPath;
    }

    void Start()
    {
        //第一次初始保存
        FirstSave();
    }
    void FirstSave()
    {
        //初始化各个数据
        tempData._iUser.Ceshi1 = "中文测试";
        tempData._iUser.Ceshi2 = "?";
        tempData._iUser.Ceshi3 = 0;
        tempData._iUser.Ceshi4 = 0;
        StreamWriter sw;
        //读取文档
        FileInfo fileInfo = new FileInfo(_FileLocation + "/" + _FileName);
        // An existing file is left as it is, so a previously saved record survives a restart.
        if (!fileInfo.Exists)
        {
            sw = fileInfo.CreateText();
            _data = SerializeObject(tempData);
            sw.WriteLine(_data);
            sw.Close();
        }
    }

    void Save(string sc1,string sc2,float sc3,int sc4)
    {
        tempData._iUser.Ceshi1 = sc1;
        tempData._iUser.Ceshi2 = sc2;
        tempData._iUser.Ceshi3 = sc3;
        tempData._iUser.Ceshi4 = sc4;

        StreamWriter sw;
        //读取文档
        FileInfo fileInfo = new FileInfo(_FileLocation + "/" + _FileName);
        // FileInfo.Delete does nothing when the file is absent, so Save also works before any file
        // exists.
        fileInfo.Delete();
        sw = fileInfo.CreateText();
        _data = SerializeObject(tempData);
        // Writes the same serialized line ten times, matching the ten slots in myData.
        for (i=0;i<10;i++)
        {
            sw.WriteLine(_data);
        }
        sw.Close();
    }

    void Load()
    {
        StreamReader s2 = File.OpenText(_FileLocation + "/" + _FileName);
        i = 0;
        // Stops at ten records or at the end of the file, whichever comes first; each line must
        // hold one complete XML document.
        while (i < myData.Length && (_data = s2.ReadLine()) != null)
        {
            myData[i] = (UserData)DeserializeObject(_data);
            i++;
        }
        s2.Close();
    }

    void OnGUI()
    {
        GUI.skin = GUISkin1;
        // Save always writes fixed sample values.
        if(GUI.Button(new Rect(0,0,100,40),"save"))
        {
            Save("ceshi1","测试2",1.23f,50);
        }
        if (GUI.Button(new Rect(200, 0, 100, 40), "load"))
        {
            Load();
            ShowData = 1;
        }

        if (ShowData == 1)
        {
            // Shows only slot 0, which is filled whenever the file has at least one line.
            GUI.Label(new Rect(170,170,100,50),myData[0]._iUser.Ceshi1);
            GUI.Label(new Rect(270, 170, 100, 50), myData[0]._iUser.Ceshi2);
            GUI.Label(new Rect(370, 170, 100, 50), "" + myData[0]._iUser.Ceshi3);
            GUI.Label(new Rect(470, 170, 100, 50), "" + myData[0]._iUser.Ceshi4);
        }

    }

    /// <summary>
    /// Byte[]转化为XML文本
    /// </summary>
    string UTF8ByteArrayToString(byte[] characters)
    {
        
        // A default UTF8Encoding does not throw on invalid bytes; it decodes them as replacement
        // characters.
        UTF8Encoding encoding = new UTF8Encoding();
        string constructedString = encoding.GetString(characters);
        return (constructedString);
    }
    /// <summary>
    /// XML文本转为Byte[]
    /// </summary>
    byte[] StringToUTF8ByteArray(string pXmlString)
    {
        UTF8Encoding encoding = new UTF8Encoding();
        byte[] byteArray = encoding.GetBytes(pXmlString);
        return byteArray;
    }
    /// <summary>
    /// 将对象序例化为字符串
    /// </summary>
    string SerializeObject(object pObject)
    {
        string XmlizedString = null;
        //创建内存流对象
        MemoryStream memoryStream = new MemoryStream();
        //序例化类型指定
        XmlSerializer xs = new XmlSerializer(typeof(UserData));
        //指定流和XML文本编码
        XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, Encoding.UTF8);
        // Serializes through an XmlTextWriter over the MemoryStream with UTF-8 encoding; those
        // bytes are then decoded back into one string.
        xs.Serialize(xmlTextWriter, pObject);
        //执行后，将流赋值
        memoryStream = (MemoryStream)xmlTextWriter.BaseStream;
        //功流转为字符串
        XmlizedString = UTF8ByteArrayToString(memoryStream.ToArray());
        
        return XmlizedString;
    }
    /// <summary>
    /// 将字符串序例化为对象
    /// </summary>
    object DeserializeObject(string pXmlizedString)
    {
        //序例化类指定
        XmlSerializer xs = new XmlSerializer(typeof(UserData));
        //内存流
        MemoryStream mys = new MemoryStream(StringToUTF8ByteArray(pXmlizedString));
        //编码指定
        XmlTextWriter xw = new XmlTextWriter(mys, Encoding.UTF8);
        // Reads the UTF-8 bytes of the string back into a UserData, which the caller casts from
        // object.
        return xs.Deserialize(mys);
    }
}
