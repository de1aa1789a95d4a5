// Stand-in for the Unity engine's player (not the engine's code): it loads the game's first scene, runs frames and
// turns the lines typed on standard input into what a user does: taps, the back key, waiting, contacts.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Player
{
    public static class Program
    {
        public const float FRAME = 1f / 60f;

        public static int Main()
        {
            Start();
            Console.WriteLine("Ready. Commands: tap OBJECT METHOD [ARG], back, wait SECONDS, contact OBJECT OBJECT, scenes, show, quit");
            string line;
            while (!Engine.quitRequested && (line = Console.ReadLine()) != null)
            {
                Console.WriteLine("> " + line);
                if (!Run(line))
                {
                    break;
                }
            }
            PlayerPrefs.Save();
            return 0;
        }

        /// <summary>Starts the game as the engine does: a clean engine, the scene builders, 01_Init, a first frame.</summary>
        public static void Start()
        {
            Engine.Reset();
            Scenes.Register();
            SceneManager.LoadScene(SceneNames.Init);
            Engine.RunFrame(FRAME);
        }

        public static void Wait(float seconds)
        {
            for (float t = 0f; t < seconds - FRAME / 2f; t += FRAME)
            {
                Engine.RunFrame(FRAME);
            }
        }

        /// <summary>Runs one command line; false for quit.</summary>
        public static bool Run(string line)
        {
            var words = line.Split(new[] { ' ' }, 4, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                return true;
            }
            try
            {
                switch (words[0])
                {
                    case "tap":
                        Tap(words[1], words[2], words.Length > 3 ? words[3] : null);
                        Engine.RunFrame(FRAME);
                        break;
                    case "back":
                        Engine.PressKey(KeyCode.Escape);
                        Engine.RunFrame(FRAME);
                        break;
                    case "wait":
                        Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
                        break;
                    case "contact":
                        Engine.ReportContact(Find(words[1]), Find(words[2]));
                        Engine.RunFrame(FRAME);
                        break;
                    case "scenes":
                        Console.WriteLine("Scenes: " + string.Join(", ", Engine.loadedScenes));
                        break;
                    case "show":
                        Show();
                        break;
                    case "quit":
                        return false;
                    default:
                        Console.WriteLine("Unknown command: " + words[0]);
                        break;
                }
            }
            catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException || e is MissingMethodException)
            {
                Console.WriteLine("Cannot do that: " + e.Message);
            }
            return true;
        }

        public static GameObject Find(string name)
        {
            return Engine.AllObjects.FirstOrDefault(o => o.name == name && o.activeInHierarchy)
                ?? throw new ArgumentException("no active object named " + name);
        }

        /// <summary>Calls a public method of the named object's behaviours, as a UI button or trigger would.</summary>
        public static void Tap(string objectName, string method, string argument = null)
        {
            var go = Find(objectName);
            var targets = go.GetComponents<MonoBehaviour>().Concat(go.GetComponents<EventTrigger>().Select(t => t.target)).ToList();
            foreach (var target in targets)
            {
                var m = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
                    .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == (argument == null ? 0 : 1));
                if (m != null)
                {
                    var args = argument == null ? new object[0] : new[] { Convert(argument, m.GetParameters()[0].ParameterType) };
                    m.Invoke(target, args);
                    return;
                }
            }
            throw new MissingMethodException(objectName + " has no method " + method);
        }

        private static object Convert(string value, Type type)
        {
            return type.IsEnum ? Enum.Parse(type, value, true) : System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }

        /// <summary>Prints what is on screen: every active text and toggle of the loaded scenes.</summary>
        public static void Show()
        {
            foreach (var go in Engine.AllObjects.Where(o => o.activeInHierarchy))
            {
                var text = go.GetComponent<Text>();
                if (text != null && text.text != string.Empty)
                {
                    Console.WriteLine("  {0}: {1}", go.name, text.text);
                }
                var toggle = go.GetComponent<Toggle>();
                if (toggle != null)
                {
                    Console.WriteLine("  {0}: [{1}]", go.name, toggle.isOn ? "x" : " ");
                }
            }
        }
    }

    /// <summary>Stand-in for the engine's event trigger: a touch on this object goes to the target behaviour.</summary>
    public class EventTrigger : MonoBehaviour
    {
        public MonoBehaviour target;
    }
}
