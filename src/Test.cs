/*
 * On Start, serializes a default UserData to UTF-8 XML in memory and logs the text at error level.
 */
using UnityEngine;

using System.IO;
using System.Xml.Serialization;
using System.Xml;

using System.Text;

public class Test : MonoBehaviour {

	// Use this for initialization
	void Start () {
        UserData userData = new UserData();


        SerializeObject(userData);
    }

    /// <summary>
    /// The XmlSerializer here is built for UserData, so obj must be a UserData or Serialize throws.
    /// </summary>
    void SerializeObject(object obj)
    {
        string str = null;
        //实例化一个内存流，用于存放XML序列化的数据
        MemoryStream memoryStream = new MemoryStream();

        //定义序列化对象
        XmlSerializer xmlFormatter = new XmlSerializer(typeof(UserData));

        //创建XmlTextWriter对象，该对象可以将XML序列化的数据经过UTF-8的编码形式写入内存流中
        XmlTextWriter xmlWriter = new XmlTextWriter(memoryStream, Encoding.UTF8);

        //进行XML序列化
        xmlFormatter.Serialize(xmlWriter, obj);

        //将XML文档写入内存，这样便可以通过Byte流的方式读出XML序列化的数据
        memoryStream = xmlWriter.BaseStream as MemoryStream;

        //实例化UTF-8编码器
        UTF8Encoding encoding = new UTF8Encoding();

        //以UTF-8的编码形式将内存中的XML文本数据保存到string对象中
        str = encoding.GetString(memoryStream.ToArray());

        // With Encoding.UTF8 the writer emits a byte order mark, and GetString keeps it, so the
        // logged text starts with a U+FEFF character.
        Debug.LogError(str);
    }
}

public class DemoData
{
    public float x;
    public float y;
    public string name;
}

/// <summary>
/// Public fields and a parameterless constructor let XmlSerializer write and rebuild this type. The
/// constructor fills in pUser.name and pTest.
/// </summary>
public    class UserData
{
    public DemoData pUser = new DemoData();
    public DemoData[] pDemoDatas;

    public string pTest;

    public UserData()
    {
        pUser.name = "Sample";
        pTest = "10000";
    }
}
