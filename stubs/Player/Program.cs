// Stand-in for the engine player: boots the game's first scene object and runs frames on console commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Ixberex;
using SydaTia.Game;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static class Program
    {
        private const float FRAME_TIME = 1f / 60f;

        public static int Main(string[] args)
        {
            string dataDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "SydaTia");
            for (int i = 0; i + 1 < args.Length; ++i)
            {
                if (args[i] == "--data")
                {
                    dataDir = args[i + 1];
                }
            }

            Boot(dataDir);
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                Run(line.Trim());
            }

            Engine.SendQuit();
            return 0;
        }

        /// <summary>
        /// Does what the engine does with the boot scene: one object carrying AppLoader, then a frame.
        /// </summary>
        public static void Boot(string dataDir)
        {
            Engine.SetDataPath(dataDir);
            new GameObject("AppLoader").AddComponent<AppLoader>();
            Engine.Step(FRAME_TIME);
        }

        public static void Wait(float seconds)
        {
            // Each step advances a fixed 1/60 s, unlike a Unity player, whose frame times follow
            // the real clock. For example, 0.5 s rounds to 30 frames, and anything under half a
            // frame rounds to 0 and runs no frame.
            for (int frames = (int)Math.Round(seconds / FRAME_TIME); frames > 0; --frames)
            {
                Engine.Step(FRAME_TIME);
            }
        }

        public static void Run(string line)
        {
            string[] words = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                return;
            }

            string arg = words.Length > 1 ? words[1] : string.Empty;
            switch (words[0])
            {
                case "wait":
                    Wait(float.Parse(arg, CultureInfo.InvariantCulture));
                    break;
                case "touch":
                    Engine.SetPointer(true, new Vector2(float.Parse(arg, CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture)));
                    Engine.Step(FRAME_TIME);
                    break;
                case "release":
                    Engine.SetPointer(false, Input.mousePosition);
                    Engine.Step(FRAME_TIME);
                    break;
                case "click":
                    Button button = Find<Button>(arg);
                    if (button != null && button.interactable)
                    {
                        // UnityEvent.Invoke calls the listeners at once with no frame step and
                        // does not check interactable, so the check above is the only one.
                        button.onClick.Invoke();
                    }
                    else
                    {
                        Console.WriteLine("no button to click: " + arg);
                    }
                    break;
                case "toggle":
                    Toggle toggle = Find<Toggle>(arg);
                    if (toggle != null)
                    {
                        toggle.isOn = words[2] == "on";
                    }
                    break;
                case "type":
                    InputField field = Find<InputField>(arg);
                    if (field != null)
                    {
                        field.text = words.Length > 2 ? words[2] : string.Empty;
                        // In Unity, setting InputField.text raises onValueChanged but not
                        // onEndEdit, so the end of the edit is raised here.
                        field.onEndEdit.Invoke(field.text);
                    }
                    break;
                case "key":
                    Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), arg));
                    Engine.Step(FRAME_TIME);
                    break;
                case "focus":
                    Engine.SendFocus(bool.Parse(arg));
                    break;
                case "screen":
                    PrintScreen();
                    break;
                case "export":
                    LevelInfoHelper.ExportLevels();
                    break;
                default:
                    Console.WriteLine("unknown command: " + line);
                    break;
            }
        }

        /// <summary>
        /// NAME or NAME#N: the N-th active, enabled component on an object of that name, in hierarchy order.
        /// </summary>
        public static T Find<T>(string nameAndIndex) where T : Behaviour
        {
            string[] parts = nameAndIndex.Split('#');
            int index = parts.Length > 1 ? int.Parse(parts[1]) : 1;
            foreach (T item in ActiveInHierarchyOrder<T>())
            {
                if (item.gameObject.name == parts[0] && --index == 0)
                {
                    return item;
                }
            }

            Console.WriteLine("not found: " + nameAndIndex);
            return null;
        }

        public static List<T> ActiveInHierarchyOrder<T>() where T : Behaviour
        {
            List<T> result = new List<T>();
            foreach (GameObject root in Engine.rootObjects)
            {
                Collect(root.transform, result);
            }
            return result;
        }

        private static void Collect<T>(Transform node, List<T> result) where T : Behaviour
        {
            if (!node.gameObject.activeSelf)
            {
                return;
            }

            T item = node.GetComponent<T>();
            if (item != null && item.enabled)
            {
                result.Add(item);
            }

            for (int i = 0; i < node.childCount; ++i)
            {
                Collect(node.GetChild(i), result);
            }
        }

        public static void PrintScreen()
        {
            List<string> panels = new List<string>();
            foreach (AbstractPanel panel in TMonoSingleton<UIMgr>.S.openPanels)
            {
                panels.Add(panel.GetType().Name);
            }
            Console.WriteLine("panels: " + string.Join(", ", panels));

            foreach (Text text in ActiveInHierarchyOrder<Text>())
            {
                Vector3 pos = text.transform.position;
                Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "  {0} \"{1}\" ({2:0},{3:0})", text.gameObject.name, text.text, pos.x, pos.y));
            }

            foreach (Button button in ActiveInHierarchyOrder<Button>())
            {
                Console.WriteLine("  [" + button.gameObject.name + "]" + (button.interactable ? string.Empty : " (grey)"));
            }
        }
    }
}
