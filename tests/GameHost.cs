using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using strange.extensions.context.impl;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game through the player as a user would, with preferences in a file of the test's own.</summary>
public static class GameHost
{
    public static readonly List<string> errors = new List<string>();
    private static StringWriter _output = new StringWriter();

    /// <summary>What the game printed since the last start.</summary>
    public static string Output { get { return _output.ToString(); } }

    static GameHost()
    {
        Application.logMessageReceived += (text, stack, type) =>
        {
            if (type == LogType.Error || type == LogType.Exception) errors.Add(text);
        };
    }

    /// <summary>A first start: no saved preferences.</summary>
    public static void FirstStart(string culture = "en-US")
    {
        PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid() + ".json");
        Restart(culture);
    }

    /// <summary>Quits and starts again with the preferences saved so far, as a new process would.</summary>
    public static void Restart(string culture = "en-US")
    {
        CultureInfo.CurrentUICulture = new CultureInfo(culture);
        typeof(Singleton).GetField("_instances", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, new Dictionary<Type, object>());
        errors.Clear();
        _output = new StringWriter();
        Console.SetOut(_output);
        Player.Program.Start();
    }

    public static void Do(params string[] lines)
    {
        foreach (var line in lines) Player.Program.Run(line);
    }

    public static T Get<T>() where T : Component
    {
        return Engine.AllObjects.Select(o => o.GetComponent<T>()).First(c => c != null);
    }

    /// <summary>Reads a model or service from the game's context, as the game's commands get them.</summary>
    public static T Model<T>()
    {
        return Context.injectionBinder.GetInstance<T>();
    }

    /// <summary>Dispatches an event on the game's context, as the game's views and commands do.</summary>
    public static void Dispatch(object evt, object data = null)
    {
        Context.dispatcher.Dispatch(evt, data);
    }

    private static MVCSContext Context { get { return (MVCSContext)Get<GameRoot>().context; } }

    public static string Text(string objectName)
    {
        return Player.Program.Find(objectName).GetComponent<UnityEngine.UI.Text>().text;
    }

    /// <summary>Whether a loop or clip of that id (any, without one) is playing, as the audio service holds them.</summary>
    public static bool Playing(AudioId? id = null)
    {
        return Model<AudioService>().GetComponentsInChildren<AudioSource>()
            .Any(s => s.isPlaying && (id == null || s.clip.name == id.ToString()));
    }

    /// <summary>Makes an object as a scene would hold it: the fields an editor sets are in place before it wakes.</summary>
    public static T Make<T>(Action<T> setUp = null) where T : MonoBehaviour
    {
        var go = new GameObject(typeof(T).Name);
        go.SetActive(false);
        var part = go.AddComponent<T>();
        setUp?.Invoke(part);
        go.SetActive(true);
        return part;
    }

    public static bool Active(string objectName)
    {
        return Engine.AllObjects.Any(o => o.name == objectName && o.activeInHierarchy);
    }
}
