/*
 * Static helpers for text files under Application.dataPath and for Resources text assets.
 * AddTxtTextByFileStream is the writer that TrackRecord.SaveTrack uses; it overwrites
 * Resources/GameData/<name>.txt with UTF-8 text. ReadTxtFirst loads GameData/<name> back through
 * Resources.Load. The remaining read methods read a fixed file and keep nothing.
 */
using UnityEngine;
using System;
using System.IO;
using System.Text;

public class TxtWriteAndRead
{
    /// <summary>
    /// Holds the asset from the latest ReadTxtFirst call; each call replaces it.
    /// </summary>
    public static TextAsset m_Txt;

    /// <summary>
    /// 方式三：使用FileStream存储和读取txt文件
    /// </summary>
    public static void AddTxtTextByFileStream(string txtText, string fileName)
    {
        // FileMode.Create truncates an existing file or makes a new one; the Resources/GameData
        // folder must already exist, or the constructor throws DirectoryNotFoundException.
        FileStream fsWriter = new FileStream(Application.dataPath + "/Resources/GameData/" + fileName + ".txt", FileMode.Create);
        byte[] byt = System.Text.Encoding.UTF8.GetBytes(txtText);
        fsWriter.Write(byt, 0, byt.Length);
        if (fsWriter != null)
        {
            fsWriter.Flush();
            fsWriter.Close();
            fsWriter.Dispose();
        }
    }

    public static void ReWriteMyTxtByFileStreamTxt()
    {
        //数据路径
        string path = Application.dataPath + "/GameData/MyTxtByFileStream.txt";
        //写入文本
        string[] t = { "123", "321", "234" };
        // Replaces the whole file with three fixed lines.
        File.WriteAllLines(path, t);
    }

    /// <summary>
    /// 方式三：使用FileInfo存储txt文件
    /// </summary>
    public static void AddTxtTextByFileInfo(string txtText)
    {
        StreamWriter wr;
        string path = Application.dataPath + "/MyInfo.txt";
        FileInfo t = new FileInfo(path);
        // Creates the file on the first call and appends afterwards, so each call adds one line.
        if (!File.Exists(path))
        {
            wr = t.CreateText();
        }
        else
        {
            wr = t.AppendText();
        }
        wr.WriteLine(txtText);
        wr.Close();
        wr.Dispose();
    }

    /// <summary>
    /// 方式一：Resources.Load读取
    /// </summary>
    public static string ReadTxtFirst(string fileName)
    {
        // The Resources path has no Resources prefix and no extension; this matches the folder and
        // .txt name that AddTxtTextByFileStream writes.
        string path = "GameData/" + fileName;
        m_Txt = Resources.Load(path, typeof(TextAsset)) as TextAsset;

        if (null == m_Txt) { Debug.LogError(path + " is nil"); }

        return m_Txt.text.ToString();
    }


    public static void ReadTxtSecond()
    {
        //数据读取的方法很多，目前仅整理了读取每行数据的方法
        string[] lines = File.ReadAllLines(Application.dataPath + "/Json/MyTxtByFileInfo.txt");
        foreach (var line in lines)
        {
        }
    }

    public static void ReadTxtThird()
    {
        //读取文本内容为string（文本内容字符串）
        string r = File.ReadAllText(Application.dataPath + "/Json/MyTxtByFileInfo.txt", Encoding.UTF8);
    }

    public static void ReadTxtForth()
    {
        //这是一个StreamReader，其中ReadToEnd是一个很方便的方法
        String r;
        using (StreamReader sr = new StreamReader(Application.dataPath + "/Json/MyTxtByFileInfo.txt")) r = sr.ReadToEnd();
    }


    public static void ReadTxtFifth()
    {
        FileStream fsReader = new FileStream(Application.dataPath + "/Json/MyTxtByFileInfo.txt", FileMode.Open, FileAccess.Read);
        // Reads the whole file in one call into a buffer of its length, then decodes the bytes as
        // UTF-8.
        byte[] buffer = new byte[fsReader.Length];
        fsReader.Read(buffer, 0, buffer.Length);
        fsReader.Close();
        String res = Encoding.UTF8.GetString(buffer);
    }
}
