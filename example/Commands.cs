// The typed commands of the start (tap, press, type, wait, screen, seeds, load, key, drag, quit), as the device's input would arrive; the tests
// drive the game through the same class.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Host
{
    public class Commands
    {
        /// <summary>Registers the scenes, loads the loader and runs its first frame, then loads the first scene and runs its first frame.</summary>
        public string Start(string firstScene = Scenes.First)
        {
            EngineHost.Reset();
            Scenes.Register();
            EngineHost.LoadSceneNow("Loader"); // the scene the device opens first; what it keeps lives on
            EngineHost.Step(); // its scripts start (MasterAdListener keeps itself on load there)
            EngineHost.LoadSceneNow(firstScene);
            EngineHost.Step();
            return "started: " + SceneManager.GetActiveScene().name;
        }

        /// <summary>Runs one typed command and returns what it printed.</summary>
        public string Run(string line)
        {
            var words = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return "";
            int before = EngineHost.Exceptions.Count;
            string answer;
            try
            {
                switch (words[0])
                {
                    case "tap": answer = Tap(words[1], words.Skip(2).ToArray()); break;
                    case "wait":
                        EngineHost.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                        answer = "waited " + words[1] + " s";
                        break;
                    case "screen": answer = Screen(); break;
                    case "seeds": // the player taps or closes Seeds' in-app message
                        answer = (words[1] == "tap" ? Seeds.ClickMessage() : Seeds.DismissMessage()) ? "seeds " + words[1] : "no Seeds message";
                        EngineHost.Step();
                        break;
                    case "load":
                        SceneManager.LoadScene(words[1]);
                        EngineHost.Step();
                        answer = "loaded " + SceneManager.GetActiveScene().name;
                        break;
                    case "key":
                        var key = (KeyCode)Enum.Parse(typeof(KeyCode), words[1], true);
                        UnityEngine.Input.SetKey(key, true);
                        EngineHost.Step();
                        UnityEngine.Input.SetKey(key, false);
                        EngineHost.Step();
                        answer = "pressed " + key;
                        break;
                    case "press": answer = Press(string.Join(" ", words.Skip(1))); break;
                    case "type": answer = Type(words[1], string.Join(" ", words.Skip(2))); break;
                    case "drag": answer = Drag(float.Parse(words[1], CultureInfo.InvariantCulture)); break;
                    default: answer = "unknown command: " + words[0]; break;
                }
            }
            catch (Exception e) { answer = "error: " + (e.InnerException ?? e).Message; }
            var thrown = EngineHost.Exceptions.Skip(before).Select(e => "exception: " + e.GetType().Name + ": " + e.Message);
            return string.Join(Environment.NewLine, new[] { answer }.Concat(thrown));
        }

        /// <summary>What a wired button does: calls the public method on the scene's active component of that type (on the
        /// object of that name, when the target starts with one: Object.Type.Method).</summary>
        string Tap(string target, string[] args)
        {
            var dot = target.LastIndexOf('.');
            string typeName = target.Substring(0, dot), methodName = target.Substring(dot + 1), objectName = null;
            if (typeName.Contains('.')) (objectName, typeName) = (typeName.Substring(0, typeName.IndexOf('.')), typeName.Substring(typeName.IndexOf('.') + 1));
            var component = UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().FirstOrDefault(c => c.GetType().Name == typeName && (objectName == null || c.name == objectName));
            if (component == null) return "no active " + typeName + " in " + SceneManager.GetActiveScene().name;
            var method = component.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == args.Length);
            if (method == null) return typeName + " has no public " + methodName + " taking " + args.Length + " values";
            var values = method.GetParameters().Select((p, i) => Convert(args[i], p.ParameterType)).ToArray();
            Messages.Call(component, methodName, values);
            EngineHost.Step();
            return "tapped " + target + (args.Length > 0 ? " " + string.Join(" ", args) : "");
        }

        /// <summary>A finger taps the active, interactable button of that name (or "parent/name").</summary>
        static string Press(string name)
        {
            var button = Find<UnityEngine.UI.Button>(name);
            if (button == null || !button.IsInteractable()) return "no active button " + name;
            button.onClick.Invoke();
            EngineHost.Step();
            return "pressed " + name;
        }

        /// <summary>The player focuses the active input field of that name (or "parent/name"), types the text and is done.</summary>
        static string Type(string name, string text)
        {
            var field = Find<UnityEngine.UI.InputField>(name);
            if (field == null || !field.IsInteractable()) return "no active input " + name;
            field.OnSelect(null);
            field.text = text;
            field.OnDeselect(null);
            EngineHost.Step();
            return "typed " + text + " in " + name;
        }

        static T Find<T>(string name) where T : Component =>
            UnityEngine.Object.FindObjectsOfType<T>().FirstOrDefault(c => c.name == name || (c.transform.parent != null && c.transform.parent.name + "/" + c.name == name));

        /// <summary>A finger lands mid-screen, moves dx pixels sideways in one frame and lifts.</summary>
        static string Drag(float dx)
        {
            var touch = new Touch { position = new Vector2(UnityEngine.Screen.width / 2f, UnityEngine.Screen.height / 2f), phase = TouchPhase.Began };
            foreach (var phase in new[] { TouchPhase.Began, TouchPhase.Moved, TouchPhase.Ended })
            {
                touch.phase = phase;
                touch.deltaPosition = phase == TouchPhase.Moved ? new Vector2(dx, 0f) : Vector2.zero;
                UnityEngine.Input.SetTouches(touch);
                EngineHost.Step();
            }
            return "dragged " + dx.ToString(CultureInfo.InvariantCulture);
        }

        static object Convert(string value, Type type) =>
            type.IsEnum ? Enum.Parse(type, value, true) : System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);

        /// <summary>The scene's name, the in-app message Seeds shows and every active text, as the player would read the screen.</summary>
        public static string Screen()
        {
            var text = new StringBuilder("scene: " + SceneManager.GetActiveScene().name);
            if (Seeds.Instance.Showing != null) text.Append(Environment.NewLine).Append("  Seeds message: ").Append(Seeds.Instance.Showing);
            foreach (var line in Texts()) text.Append(Environment.NewLine).Append("  ").Append(line);
            return text.ToString();
        }

        /// <summary>Each active text on screen as "object: text".</summary>
        public static List<string> Texts()
        {
            var lines = new List<string>();
            foreach (var c in UnityEngine.Object.FindObjectsOfType<Component>())
            {
                if (c is Behaviour b && !b.enabled) continue;
                var property = c.GetType().GetProperty("text", typeof(string));
                if (property == null || c.GetType().Name.Contains("Input")) continue;
                var value = property.GetValue(c) as string;
                if (!string.IsNullOrWhiteSpace(value)) lines.Add(c.name + ": " + value.Replace("\n", " "));
            }
            return lines;
        }
    }
}
