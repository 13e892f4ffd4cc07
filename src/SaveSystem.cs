/*
 * Keeps three save-slot strings and a volume string mirrored between PlayerPrefs and a JSON file
 * inside a folder chosen per platform. SaveHelper picks the folder in Awake and stays alive across
 * scene loads. In Start it loads the file into PlayerPrefs and sets AudioListener.volume, and in
 * OnDestroy it copies the four PlayerPrefs values back to the file. SaveManager does the file
 * reads and writes through JsonUtility.
 */
using System;
using System.IO;
using UnityEngine;

[Serializable]
public class SteamCloudFile
{
    public string save1 = "";
    public string save2 = "";
    public string save3 = "";

    public string vol = "";
}
public class SaveHelper : MonoBehaviour
{
    /// <summary>
    /// Holds the file's contents after Start and the values written back in OnDestroy; all four
    /// fields start out empty.
    /// </summary>
    SteamCloudFile SteamStorage = new SteamCloudFile();
    private string path;

    private void Awake()
    {
        DontDestroyOnLoad(this.gameObject);

        // Windows and macOS have their own folders; elsewhere the engine's data folder is used.
        if (Application.platform == RuntimePlatform.WindowsPlayer ||
            Application.platform == RuntimePlatform.WindowsEditor)
        {
            path = Application.persistentDataPath;
        }
        else if (Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.OSXEditor)
        {
            path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + "/Documents";
        }
        else
        {
            path = Application.persistentDataPath;
        }
    }

    void Start()
    {
        // With Pub.g_basedOnCloud set, a readable file overwrites all four PlayerPrefs keys, and
        // the volume is applied even when no file exists.
        if (Pub.g_basedOnCloud)
        {
            Debug.Log("g_basedOnCloud存储路径path为" + path);
            // A missing or unparsable file gives null, which leaves PlayerPrefs as they are.
            if (SaveManager.Load(path) != null)
            {
                SteamStorage = SaveManager.Load(path);
                Debug.Log("读取数据" + SteamStorage.save1 + "/" + SteamStorage.save2 + "/" + SteamStorage.save3 + "/" + SteamStorage.vol);
                PlayerPrefs.SetString("data_save_1", SteamStorage.save1);
                PlayerPrefs.SetString("data_save_2", SteamStorage.save2);
                PlayerPrefs.SetString("data_save_3", SteamStorage.save3);
                PlayerPrefs.SetString("data_volume", SteamStorage.vol);
            }
            var volume = PlayerPrefs.GetString("data_volume");
            // An absent or empty volume key is stored as "1" and full volume is used. Any other
            // stored string must parse as a float, because float.Parse throws otherwise.
            if (volume == null || volume == "")
            {
                PlayerPrefs.SetString("data_volume", 1.ToString());
                AudioListener.volume = 1;
            }
            else
            {
                AudioListener.volume = float.Parse(volume);
            }
        }
        else
        {
            Debug.Log("存储路径path为" + path);
            // Without the flag, file values only fill PlayerPrefs keys that are empty, so local
            // values win, and the volume is applied only when the file was read.
            if (SaveManager.Load(path) != null)
            {
                SteamStorage = SaveManager.Load(path);
                Debug.Log("读取数据" + SteamStorage.save1 + "/" + SteamStorage.save2 + "/" + SteamStorage.save3 + "/" + SteamStorage.vol);
                string save_1Str = PlayerPrefs.GetString("data_save_1");
                string save_2Str = PlayerPrefs.GetString("data_save_2");
                string save_3Str = PlayerPrefs.GetString("data_save_3");
                string volStr = PlayerPrefs.GetString("data_volume");
                if (save_1Str == null || save_1Str == "")
                {
                    PlayerPrefs.SetString("data_save_1", SteamStorage.save1);
                }

                if (save_2Str == null || save_2Str == "")
                {
                    PlayerPrefs.SetString("data_save_2", SteamStorage.save2);
                }

                if (save_3Str == null || save_3Str == "")
                {
                    PlayerPrefs.SetString("data_save_3", SteamStorage.save3);
                }

                if (volStr == null|| volStr == "")
                {
                    PlayerPrefs.SetString("data_volume", SteamStorage.vol);
                }
                
                var volume = PlayerPrefs.GetString("data_volume");
                if (volume == null || volume == "")
                {
                    PlayerPrefs.SetString("data_volume", 1.ToString());
                    AudioListener.volume = 1;
                }
                else
                {
                    AudioListener.volume = float.Parse(volume);
                }
            }
        }
    }

    /// <summary>
    /// Writes back whatever PlayerPrefs hold, empty strings included, and replaces the file at path
    /// + FILENAME.
    /// </summary>
    private void OnDestroy()
    {
        SteamStorage.save1 = PlayerPrefs.GetString("data_save_1");
        SteamStorage.save2 = PlayerPrefs.GetString("data_save_2");
        SteamStorage.save3 = PlayerPrefs.GetString("data_save_3");
        SteamStorage.vol = PlayerPrefs.GetString("data_volume");
        
        SaveManager.Save(SteamStorage, path);
    }
    
}
public static class SaveManager
{
    /// <summary>
    /// The leading slash lets plain string concatenation join this name to the folder path.
    /// </summary>
    const string FILENAME = "/steam_cloud_mess_adventures.save";
    public static void Save(SteamCloudFile steamCloudPrefs, string path)
    {
        File.WriteAllText(path + FILENAME, JsonUtility.ToJson(steamCloudPrefs));
    }

    public static SteamCloudFile Load(string path)
    {
        if (File.Exists(path + FILENAME))
        {
            try
            {
                // Only ArgumentException from parsing is caught; other read errors reach the
                // caller.
                return JsonUtility.FromJson<SteamCloudFile>(File.ReadAllText(path + FILENAME));
            }
            catch (ArgumentException)
            {
                return null;
            }
        }
        else
        {
            Debug.LogError("File not found.");
            return null;
        }
    }
}
