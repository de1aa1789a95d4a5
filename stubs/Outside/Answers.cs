// Stand-in for the Fabric Answers analytics call (not its code): prints the event and its attributes.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Fabric.Answers
{
    public static class Answers
    {
        public static void LogCustom(string eventName, Dictionary<string, object> customAttributes = null)
        {
            var attributes = customAttributes == null ? "" : string.Join(", ", customAttributes.Select(a => a.Key + "=" + a.Value));
            Debug.LogFormat("[Answers] {0} {1}", eventName, attributes);
        }
    }
}
