// Stand-in player: takes typed commands in place of a person's mouse and screen, and shows the
// scene as text. It is not the engine; see README.md for the commands.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace StandIn
{
    public class Player
    {
        readonly TextWriter output;

        public Player(TextWriter output)
        {
            this.output = output;
        }

        public void Run(TextReader input)
        {
            string line;
            while ((line = input.ReadLine()) != null)
            {
                Execute(line);
            }
        }

        public void Execute(string line)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#"))
            {
                return;
            }
            int space = line.IndexOf(' ');
            string command = space < 0 ? line : line.Substring(0, space);
            string rest = space < 0 ? "" : line.Substring(space + 1).Trim();
            try
            {
                switch (command)
                {
                    case "wait":
                        Engine.Run(double.Parse(rest, CultureInfo.InvariantCulture));
                        break;
                    case "click":
                        Click(Find(rest, typeof(Button), typeof(Toggle), typeof(Collider)));
                        break;
                    case "hover":
                        var target = rest.Length == 0 ? null : Find(rest, typeof(Collider)).GetComponent<Collider>();
                        Engine.Frame(() => MovePointer(target));
                        break;
                    case "select":
                        int cut = rest.LastIndexOf(' ');
                        Find(rest.Substring(0, cut), typeof(TMP_Dropdown)).GetComponent<TMP_Dropdown>().value = int.Parse(rest.Substring(cut + 1));
                        break;
                    case "call":
                        Call(rest.Split(' ', StringSplitOptions.RemoveEmptyEntries));
                        break;
                    case "set":
                        string[] words = rest.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
                        var component = FindComponent(words[0]);
                        var field = component.GetType().GetField(words[1]) ?? throw new ArgumentException($"{words[0]} has no field {words[1]}");
                        field.SetValue(component, Value(field.FieldType, words[2]));
                        break;
                    case "show":
                        Show();
                        break;
                    default:
                        throw new ArgumentException($"unknown command {command}");
                }
            }
            catch (TargetInvocationException e)
            {
                Engine.LogException(e.InnerException);
            }
            catch (Exception e)
            {
                output.WriteLine($"error: {line}: {e.Message}");
            }
        }

        static GameObject Find(string name, params Type[] kinds)
        {
            return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy && kinds.Any(k => o.components.Any(k.IsInstanceOfType)))
                ?? throw new ArgumentException($"no active {name} that takes this");
        }

        static Component FindComponent(string typeName)
        {
            return UnityEngine.Object.FindObjectsOfType<Component>().FirstOrDefault(c => c.GetType().Name == typeName)
                ?? throw new ArgumentException($"no active {typeName}");
        }

        static void Click(GameObject target)
        {
            Engine.Frame(() =>
            {
                if (target.GetComponent<Button>() is Button button)
                {
                    // The button's listeners run at once, with no check that the button is
                    // interactable. A Unity Button makes that check before it invokes onClick.
                    button.onClick.Invoke();
                }
                else if (target.GetComponent<Toggle>() is Toggle toggle)
                {
                    // A click here always sets the toggle on. A Unity Toggle clicked by the
                    // pointer flips its state instead, turning an on toggle off unless its group
                    // forbids switching them all off.
                    toggle.isOn = true;
                }
                else
                {
                    MovePointer(target.GetComponent<Collider>());
                    Engine.SendMouse(target, "OnMouseDown");
                    Input.buttonDown = true;
                }
            });
            Input.buttonDown = false;
        }

        static void MovePointer(Collider target)
        {
            if (target == Input.pointer)
            {
                return;
            }
            if (Input.pointer)
            {
                Engine.SendMouse(Input.pointer.gameObject, "OnMouseExit");
            }
            Input.pointer = target;
            if (target)
            {
                Engine.SendMouse(target.gameObject, "OnMouseEnter");
            }
        }

        /// <summary>
        /// Calls a public method as an event wired in the editor would; left-out optional
        /// parameters take their defaults.
        /// </summary>
        static void Call(string[] words)
        {
            var component = FindComponent(words[0]);
            int given = words.Length - 2;
            var method = component.GetType().GetMethods().FirstOrDefault(m => m.Name == words[1]
                && m.GetParameters().Length >= given && m.GetParameters().Count(p => !p.IsOptional) <= given)
                ?? throw new ArgumentException($"{words[0]} has no method {words[1]} taking {given} arguments");
            var arguments = method.GetParameters()
                .Select((p, i) => i < given ? Value(p.ParameterType, words[i + 2]) : p.DefaultValue).ToArray();
            method.Invoke(component, arguments);
        }

        /// <summary>
        /// An asset parameter gets a blank placeholder of that name.
        /// </summary>
        static object Value(Type type, string text)
        {
            if (type == typeof(AudioClip))
            {
                return new AudioClip { name = text };
            }
            return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }

        void Show()
        {
            var scene = SceneManager.GetActiveScene();
            output.WriteLine($"scene {scene.buildIndex} {scene.name}");
            foreach (var root in Engine.objects.Where(o => o.transform.parent == null))
            {
                Show(root, "");
            }
        }

        void Show(GameObject gameObject, string indent)
        {
            if (!gameObject.activeSelf)
            {
                return;
            }
            output.WriteLine(indent + gameObject.name + string.Concat(gameObject.components.Select(Describe)));
            foreach (Transform child in gameObject.transform)
            {
                Show(child.gameObject, indent + "  ");
            }
        }

        static string Describe(Component component)
        {
            switch (component)
            {
                case TextMeshProUGUI text:
                    return $" [text \"{text.text}\"]";
                case Image image:
                    return $" [alpha {Number(image.color.a)}]";
                case Outline outline:
                    return $" [outline {Number(outline.OutlineWidth)}]";
                case Toggle toggle:
                    return toggle.isOn ? " [on]" : " [off]";
                case TMP_Dropdown dropdown:
                    return dropdown.options.Count > 0 ? $" [option \"{dropdown.options[dropdown.value]}\"]" : "";
                case Camera camera:
                    return $" [camera {camera.transform.position} {camera.transform.eulerAngles}]";
                case AudioSource audio:
                    string clip = audio.clip ? $"\"{audio.clip.name}\"" : "none";
                    string oneShots = string.Concat(audio.oneShots.Select(s => $" one-shot \"{s.name}\""));
                    return $" [audio {clip}{(audio.loop ? " loop" : "")} {(audio.playing ? "playing" : "stopped")} volume {Number(audio.volume)}{oneShots}]";
                default:
                    return "";
            }
        }

        static string Number(float value)
        {
            return value.ToString("F2", CultureInfo.InvariantCulture);
        }
    }
}
