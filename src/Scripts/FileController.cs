/*
 * Reads and writes the whole save data as one JSON file in the persistent data folder. load
 * returns null when no file exists yet.
 */
using System.IO;
using Newtonsoft.Json;
using UnityEngine;

//*********************************
// セーブデータをデータフォルダのファイルに読み書きする
//*********************************
public class FileController
{
    const string FILE_NAME = "save_data.json";

    //配列は初期値に追加せず、ファイルの内容で置き換える
    static readonly JsonSerializerSettings settings = new JsonSerializerSettings
    {
        ObjectCreationHandling = ObjectCreationHandling.Replace,
        DateTimeZoneHandling = DateTimeZoneHandling.RoundtripKind,
    };

    static string getPath()
    {
        return Path.Combine(Application.persistentDataPath, FILE_NAME);
    }

    //セーブがまだ無いときは null
    public static SaveData load()
    {
        string path = getPath();
        if (!File.Exists(path))
        {
            return null;
        }
        return JsonConvert.DeserializeObject<SaveData>(File.ReadAllText(path), settings);
    }

    public static void save(SaveData save_data)
    {
        // Creating the folder first lets the first save succeed; a folder that already exists is
        // left as it is.
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllText(getPath(), JsonConvert.SerializeObject(save_data, settings));
    }
}
