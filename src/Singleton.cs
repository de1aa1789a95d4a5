using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One shared instance a type. A MonoBehaviour goes on its own GameObject that survives scene
/// loads, and is made again when it was destroyed.
/// </summary>
public static class Singleton
{
    private static Dictionary<Type, object> _instances = new Dictionary<Type, object>();

    public static T Get<T>() where T : new()
    {
        object instance;
        // A destroyed UnityEngine.Object is false, so it is made again below.
        if (_instances.TryGetValue(typeof(T), out instance) && (!(instance is UnityEngine.Object) || (UnityEngine.Object)instance))
        {
            return (T)instance;
        }

        if (typeof(MonoBehaviour).IsAssignableFrom(typeof(T)))
        {
            var gameObject = new GameObject(typeof(T).Name);
            UnityEngine.Object.DontDestroyOnLoad(gameObject);
            instance = gameObject.AddComponent(typeof(T));
        }
        else
        {
            instance = new T();
        }

        _instances[typeof(T)] = instance;
        return (T)instance;
    }
}
