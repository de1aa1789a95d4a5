/*
 * Keeps strings in PlayerPrefs by key. Load returns null for a key that was never saved, and Save
 * writes to disk at once.
 */
using UnityEngine;

public class StorageService
{
    public string Load(string key)
    {
        string data = null;
        if (PlayerPrefs.HasKey(key))
        {
            Debug.LogFormat("[StorageService::Load] Loading data for key = {0}", key);
            data = PlayerPrefs.GetString(key);
        }
        return data;
    }

    public void Save(string key, string data)
    {
        Debug.LogFormat("[StorageService::Save] Saving data with key = {0}", key);
        PlayerPrefs.SetString(key, data);
        PlayerPrefs.Save();
    }
}
