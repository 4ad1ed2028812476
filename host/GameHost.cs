using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Lormero.Host
{
    /// <summary>
    /// Plays the engine's part for the game: sets the data folder, calls the game's start, supplies
    /// the content of the scenes that are not written, runs frames and the typed commands.
    /// </summary>
    public class GameHost
    {
        /// <summary>
        /// Game seconds each step advances: 20 steps per simulated second, so Wait(1) runs about 20
        /// steps.
        /// </summary>
        public const float FrameTime = 0.05f;

        public bool Quit { get; private set; }
        public TextWriter Output { get; set; } = Console.Out;

        public static GameHost Start(string dataFolder)
        {
            PlayerLoop.Reset();
            Directory.CreateDirectory(dataFolder);
            // Set before the start methods run, so paths they build from it land here; a relative
            // folder resolves against the working directory.
            Application.persistentDataPath = Path.GetFullPath(dataFolder);
            SceneManager.SceneContentProvider = SceneContent.Supply;

            var host = new GameHost();
            foreach (var method in StartMethods())
            {
                // Called static with no arguments, so each start method must take no parameters;
                // one that throws stops Start.
                method.Invoke(null, null);
            }
            // Up to 120 game seconds (2400 steps); the host is returned even if the game never
            // initialized, which Main reports.
            host.RunUntil(() => GameContext.Current != null && GameContext.Current.Initialized, 120);
            return host;
        }

        private static IEnumerable<MethodInfo> StartMethods()
        {
            // Only the assembly holding GameSession is searched.
            return typeof(GameSession).Assembly.GetTypes()
                .SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                .Select(m => (method: m, attribute: m.GetCustomAttribute<RuntimeInitializeOnLoadMethodAttribute>()))
                .Where(x => x.attribute != null)
                .OrderBy(x => x.attribute.loadType == RuntimeInitializeLoadType.BeforeSceneLoad ? 0 : 1)
                .Select(x => x.method);
        }

        public void Wait(float seconds)
        {
            // Float time is summed, so a fraction rounds up to a whole step: Wait(0.01) runs one
            // step, zero or less runs none.
            for (float t = 0; t < seconds; t += FrameTime)
            {
                PlayerLoop.Step(FrameTime);
            }
        }

        public bool RunUntil(Func<bool> condition, float maxSeconds)
        {
            for (float t = 0; t < maxSeconds; t += FrameTime)
            {
                // Checked before each step, so a condition already true costs no step; after the
                // limit one last check gives the result.
                if (condition())
                {
                    return true;
                }
                PlayerLoop.Step(FrameTime);
                // Each step also takes at least 1 ms of real time, so 2400 steps last at least 2.4
                // s.
                System.Threading.Thread.Sleep(1);
            }
            return condition();
        }

        public string Execute(string line)
        {
            // At most two parts, the command and the rest, so an argument may hold spaces;
            // commands are case-sensitive.
            var parts = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0)
            {
                return null;
            }
            var argument = parts.Length > 1 ? parts[1].Trim() : null;
            switch (parts[0])
            {
                case "click":
                    return Click(argument);
                case "tap":
                    return Tap(argument);
                case "wait":
                    // Invariant culture reads "0.5" alike on every locale; a missing or
                    // non-numeric argument throws.
                    Wait(float.Parse(argument, System.Globalization.CultureInfo.InvariantCulture));
                    return null;
                case "pause":
                    // pause, resume and back each step one frame, so their handlers have run
                    // before the next command.
                    PlayerLoop.SendApplicationPause(true);
                    PlayerLoop.Step(FrameTime);
                    return null;
                case "resume":
                    PlayerLoop.SendApplicationPause(false);
                    PlayerLoop.Step(FrameTime);
                    return null;
                case "back":
                    Input.Press(KeyCode.Escape);
                    PlayerLoop.Step(FrameTime);
                    return null;
                case "show":
                    return Show(argument);
                case "quit":
                    PlayerLoop.SendApplicationQuit();
                    // 50 steps with 10 ms sleeps: 2.5 game seconds and at least 0.5 s of real time
                    // for quit handlers.
                    for (int i = 0; i < 50; i++)
                    {
                        PlayerLoop.Step(FrameTime);
                        System.Threading.Thread.Sleep(10);
                    }
                    Quit = true;
                    return null;
                default:
                    return $"unknown command: {parts[0]}";
            }
        }

        public string Click(string path)
        {
            var target = Find(path);
            if (target == null)
            {
                return $"not found: {path}";
            }
            // The first active Button under the target gets the click; a missing or
            // non-interactable one falls back to pointer-click handlers.
            var button = target.GetComponentsInChildren<Button>().FirstOrDefault(b => b.gameObject.activeInHierarchy);
            if (button != null && button.interactable)
            {
                button.onClick.Invoke();
            }
            else if (!ClickHandlers(target))
            {
                return $"nothing to click on {path}";
            }
            PlayerLoop.Step(FrameTime);
            return null;
        }

        public string Tap(string path)
        {
            var target = Find(path);
            if (target == null)
            {
                return $"not found: {path}";
            }
            if (!ClickHandlers(target))
            {
                return $"nothing to tap on {path}";
            }
            PlayerLoop.Step(FrameTime);
            return null;
        }

        private static bool ClickHandlers(GameObject target)
        {
            var handlers = target.GetComponentsInChildren<IPointerClickHandler>()
                .Where(h => ((Component)h).gameObject.activeInHierarchy).ToList();
            var eventData = new PointerEventData(EventSystem.current);
            // Only the first active handler is clicked, as one tap hits one object; the result is
            // true if any was found.
            foreach (var handler in handlers.Take(1))
            {
                handler.OnPointerClick(eventData);
            }
            return handlers.Count > 0;
        }

        /// <summary>
        /// The active object at the path, at a path ending so, or of that name; "PATH#n" picks the
        /// n-th (from 0) of several such objects, such as the entries of a list.
        /// </summary>
        public static GameObject Find(string path)
        {
            var active = AllObjects().Where(o => o.activeInHierarchy).ToList();
            var hash = path.LastIndexOf('#');
            // hash > 0 keeps a leading '#' as part of the name; a non-number after '#' makes the
            // whole text a plain path.
            if (hash > 0 && int.TryParse(path.Substring(hash + 1), out var n))
            {
                var name = path.Substring(0, hash);
                // With an index, exact, suffix and name matches are pooled in hierarchy order:
                // "List/Item#2" is the third.
                return active.Where(o => PathOf(o) == name || PathOf(o).EndsWith("/" + name) || o.name == name).ElementAtOrDefault(n);
            }
            // Each pass scans everything, so an exact path beats a suffix match, which beats a
            // bare name; "/" + path stops "Ok" matching "Panel/NotOk".
            return active.FirstOrDefault(o => PathOf(o) == path)
                ?? active.FirstOrDefault(o => PathOf(o).EndsWith("/" + path))
                ?? active.FirstOrDefault(o => o.name == path);
        }

        public static IEnumerable<GameObject> AllObjects()
        {
            // Includes inactive objects; walking down from each root lists every object once,
            // parents before children.
            return UnityEngine.Object.FindObjectsOfType<Transform>(true).Where(t => t.parent == null)
                .SelectMany(r => r.GetComponentsInChildren<Transform>(true)).Select(t => t.gameObject);
        }

        public static string PathOf(GameObject gameObject)
        {
            var names = new List<string>();
            for (var t = gameObject.transform; t != null; t = t.parent)
            {
                names.Insert(0, t.name);
            }
            return string.Join("/", names);
        }

        public string Show(string path)
        {
            var root = path == null ? null : Find(path);
            if (path != null && root == null)
            {
                return $"not found: {path}";
            }
            // With no path, all active objects; otherwise the target and its active descendants.
            var objects = root == null ? AllObjects() : root.GetComponentsInChildren<Transform>().Select(t => t.gameObject);
            var text = new StringBuilder();
            foreach (var o in objects.Where(o => o.activeInHierarchy))
            {
                var label = o.GetComponent<TMP_Text>();
                text.Append(PathOf(o));
                // Only objects with non-empty text get a quoted label.
                if (label != null && !string.IsNullOrEmpty(label.text))
                {
                    text.Append(" \"").Append(label.text).Append('"');
                }
                text.AppendLine();
            }
            return text.ToString().TrimEnd();
        }

        public void Run(TextReader input)
        {
            string line;
            // Stops at end of input or after quit; a null result prints nothing.
            while (!Quit && (line = input.ReadLine()) != null)
            {
                var result = Execute(line);
                if (result != null)
                {
                    Output.WriteLine(result);
                }
            }
        }
    }
}
