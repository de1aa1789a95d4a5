using System;
using LitJson;
using UnityEngine;

/// <summary>
/// Holds the parsed config (Resources/config/config.json); the Configuration parsers read their
/// section with Get.
/// </summary>
public class ConfigService
{
    private const string CONFIG_PATH = "config/config";

    private JsonData _config;

    public void LoadConfigFiles()
    {
        Debug.LogFormat("[ConfigService::LoadConfigFiles] Loading config from {0}", CONFIG_PATH);
        var json = Resources.Load<TextAsset>(CONFIG_PATH);
        if (json == null)
        {
            throw new Exception("Missing config file Resources/" + CONFIG_PATH);
        }
        _config = JsonMapper.ToObject(json.text);
    }

    public JsonData Get(string section)
    {
        return _config[section];
    }
}
