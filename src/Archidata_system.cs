/*
 * Static helpers that use JsonUtility to turn an object into JSON and back, and that write, read,
 * delete or check for a file of the given name under Application.persistentDataPath. Errors are
 * swallowed: Save and DeleteSaveFile fail silently, and Load returns default(T), which is null for
 * a class.
 */
using System;
using System.IO;
using UnityEngine;

public class Archidata_system : MonoBehaviour
{
    //存储功能 传入存档文件名与数据对象，存于持久化数据目录
    public static void Save(string saveFileName, object data)
    {
        //转换数据为字符式，便于存储
        string fileText = JsonUtility.ToJson(data);

        //创建存储文件路劲
        string saveFilePath = Path.Combine(Application.persistentDataPath, saveFileName);

        //创建文件并存储数据
        try
        {
            // Replaces the whole file if it already exists.
            File.WriteAllText(saveFilePath, fileText);
        }
        catch(Exception ex)
        {
        }
    }

    public static T Load<T>(string saveFileName)
    {
        string saveFilePath= Path.Combine(Application.persistentDataPath, saveFileName);
        try
        {
            string fileText = File.ReadAllText(saveFilePath);
            // A missing or unreadable file, or malformed JSON, ends in the catch below.
            return JsonUtility.FromJson<T>(fileText);
        }
        catch (Exception ex)
        {
            return default(T);
        }
    }

    public static void DeleteSaveFile(string saveFileName)
    {
        string saveFilePath = Path.Combine(Application.persistentDataPath , saveFileName);
        try
        {
            // File.Delete does not throw when the file does not exist.
            File.Delete(saveFilePath);

        }
        catch (Exception ex)
        {

        }
    }

    public static bool SaveFileExists(string saveFileName)
    {
        string saveFilePath = Path.Combine(Application.persistentDataPath, saveFileName);
        return System.IO.File.Exists(saveFilePath);
    }
}
