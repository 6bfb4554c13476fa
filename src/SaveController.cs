using System.IO;
using UnityEngine;

/// <summary>
/// Keeps the SaveData as JsonUtility text in one file under Application.persistentDataPath.
/// </summary>
public class SaveController : MonoBehaviour
{
    private string SavePath
    {
        get { return Path.Combine(Application.persistentDataPath, "save.json"); }
    }

    /// <summary>
    /// Returns null when there is no save yet.
    /// </summary>
    public SaveData LoadGame()
    {
        if (!File.Exists(SavePath))
        {
            return null;
        }
        return JsonUtility.FromJson<SaveData>(File.ReadAllText(SavePath));
    }

    public void SaveGame(SaveData data)
    {
        File.WriteAllText(SavePath, JsonUtility.ToJson(data));
    }

    public void DeleteGame()
    {
        File.Delete(SavePath);
    }
}
