using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    /// <summary>
    /// Runs the game as a player plays it: starts a scene, then carries out the input script's lines
    /// and prints the screen. The tests drive the game through this too.
    /// </summary>
    public static class Game
    {
        public static TextWriter Out = TextWriter.Null;
        public static Settings Current;
        public static int ErrorCount;
        static int sSeenErrors;

        public static void Start(string _scene, Settings _settings, TextWriter _out)
        {
            Out = _out ?? TextWriter.Null;
            Current = _settings;
            EngineHost.Reset();
            // The project's 2D gravity (its physics settings), the value BDInput and the tutorial reset
            // to: the challenge, where nothing sets it, plays under it.
            Physics2D.gravity = Vector2.down * 980;
            EngineHost.ResourcesFolder = _settings.DataFolder;
            EngineHost.PrefsFile = _settings.PrefsFile;
            Scenes.Register();
            ErrorCount = 0;
            sSeenErrors = 0;
            if (string.Equals(_scene, "sc_Challenge", StringComparison.OrdinalIgnoreCase))
            {
                // Straight into a challenge: the game data first, with the challenge chosen as the
                // menu's picker would.
                EngineHost.LoadScene("GameData");
                NBGameDataController data = NBGameDataController.Instance;
                data.challengInfo.SetChallengeData(data.challengData[_settings.Challenge - 1]);
            }
            EngineHost.LoadScene(_scene);
            Report();
        }

        /// <summary>
        /// One line of the input script.
        /// </summary>
        public static void Exec(string _line)
        {
            string line = _line.Trim();
            if (line.Length == 0 || line.StartsWith("#"))
                return;
            Out.WriteLine("> " + line);
            string[] w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            string rest = line.Substring(w[0].Length).Trim();
            switch (w[0])
            {
                case "wait":
                    EngineHost.Run(Number(w[1]));
                    break;
                case "click":
                    Click(rest);
                    EngineHost.Step();
                    break;
                case "tap":
                    GameObject target = w.Length == 3 && w[1] == "bubble" ? BubbleObject(int.Parse(w[2])) : Find(rest);
                    if (target == null)
                        Fail("nothing to tap: " + rest);
                    else
                        EngineHost.Tap(target);
                    EngineHost.Step();
                    break;
                case "key":
                    EngineHost.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true));
                    EngineHost.Step();
                    break;
                case "tilt":
                    EngineHost.SetGyroGravity(new Vector3(Number(w[1]), Number(w[2]), Number(w[3])));
                    break;
                case "shake":
                    Vector3 rest0 = Input.acceleration;
                    EngineHost.SetAcceleration(rest0 + new Vector3(0, 2f, 0));
                    EngineHost.Step();
                    EngineHost.SetAcceleration(rest0);
                    EngineHost.Step();
                    break;
                case "show":
                    Out.Write(Screen());
                    break;
                case "prefs":
                    Out.Write(Prefs());
                    break;
                case "log":
                    Out.Write(AdLog());
                    break;
                default:
                    Fail("unknown line: " + line);
                    break;
            }
            Report();
        }

        static float Number(string _s)
        {
            return float.Parse(_s, CultureInfo.InvariantCulture);
        }

        static void Fail(string _why)
        {
            ErrorCount++;
            Out.WriteLine("! " + _why);
        }

        /// <summary>
        /// Prints the errors and exceptions the game logged since the last line.
        /// </summary>
        static void Report()
        {
            for (; sSeenErrors < EngineHost.Errors.Count; sSeenErrors++)
            {
                Fail(EngineHost.Errors[sSeenErrors]);
            }
        }

        /// <summary>
        /// The active button (or tab toggle) on the object so named; a toggle turns on and its
        /// siblings' toggles off, as a toggle group does. Else the GUI button so labelled.
        /// </summary>
        public static void Click(string _name)
        {
            foreach (GameObject go in All().Where(g => g.name == _name && g.activeInHierarchy))
            {
                Button button = go.GetComponent<Button>();
                if (button != null && EngineHost.ClickButton(button))
                    return;
                Toggle toggle = go.GetComponent<Toggle>();
                if (toggle != null && toggle.enabled && toggle.interactable)
                {
                    foreach (Toggle other in go.transform.parent.GetComponentsInChildren<Toggle>())
                    {
                        if (other != toggle)
                            other.isOn = false;
                    }
                    toggle.isOn = true;
                    return;
                }
            }
            if (!EngineHost.ClickGuiButton(_name))
                Fail("no active button " + _name);
        }

        public static GameObject Find(string _name)
        {
            return All().FirstOrDefault(g => g.name == _name && g.activeInHierarchy);
        }

        static GameObject BubbleObject(int _index)
        {
            BubbleManager board = BubbleManager.Instance;
            if (board == null || _index < 0 || _index >= board.bubbleList.Count)
                return null;
            return board.bubbleList[_index].gameObject;
        }

        /// <summary>
        /// Every object, parents before children, in the scene's order.
        /// </summary>
        public static IEnumerable<GameObject> All()
        {
            Stack<Transform> stack = new Stack<Transform>();
            foreach (GameObject root in EngineHost.Roots.Reverse())
                stack.Push(root.transform);
            while (stack.Count > 0)
            {
                Transform t = stack.Pop();
                if (t == null)
                    continue;
                yield return t.gameObject;
                for (int i = t.childCount - 1; i >= 0; i--)
                    stack.Push(t.GetChild(i));
            }
        }

        /// <summary>
        /// The screen as text: the active texts, the buttons, the board, the walls and the music.
        /// </summary>
        public static string Screen()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat(CultureInfo.InvariantCulture, "-- {0}  t={1:0.00}s\n", EngineHost.ActiveScene, Time.time);
            List<string> buttons = new List<string>();
            foreach (GameObject go in All().Where(g => g.activeInHierarchy))
            {
                Text text = go.GetComponent<Text>();
                if (text != null && text.enabled && !string.IsNullOrEmpty(text.text))
                    sb.AppendFormat("  {0}/{1}: {2}\n", go.transform.parent == null ? "" : go.transform.parent.name, go.name, text.text.Replace("\n", " | "));
                Button button = go.GetComponent<Button>();
                if ((button != null && button.enabled && button.IsInteractable()) || go.GetComponent<Toggle>() != null)
                    buttons.Add(go.name);
            }
            if (buttons.Count > 0)
                sb.AppendLine("  buttons: " + string.Join(", ", buttons));
            Board(sb);
            ContectEdge edge = UnityEngine.Object.FindObjectOfType<ContectEdge>();
            if (edge != null && Camera.main != null)
            {
                Vector3 low = Camera.main.ScreenToWorldPoint(Vector3.zero), high = Camera.main.ScreenToWorldPoint(new Vector3(UnityEngine.Screen.width, UnityEngine.Screen.height, 0));
                sb.AppendFormat(CultureInfo.InvariantCulture, "  walls: left x {0:0}, right x {1:0}, top y {2:0}, bottom y {3:0} (screen x {4:0}..{5:0}, y {6:0}..{7:0})\n",
                    edge.leftWall.position.x, edge.rightWall.position.x, edge.topWall.position.y, edge.bottomWall.position.y, low.x, high.x, low.y, high.y);
            }
            if (AudioController.CurrentMusic != null)
                sb.AppendFormat(CultureInfo.InvariantCulture, "  music: {0} {1} pitch {2}\n", AudioController.CurrentMusic.clipName,
                    AudioController.CurrentMusic.IsPaused ? "paused" : "playing", AudioController.CurrentMusic.pitch);
            return sb.ToString();
        }

        /// <summary>
        /// The bubbles on a 12 x 20 grid of the screen, from the highest row down (the bubble's type, S a stone, * a special),
        /// the gravity, and the groups that a tap would clear, with one bubble's index each.
        /// </summary>
        static void Board(StringBuilder _sb)
        {
            BubbleManager board = BubbleManager.Instance;
            if (board == null)
                return;
            List<BubbleUnit> list = board.bubbleList;
            _sb.AppendFormat(CultureInfo.InvariantCulture, "  board: {0} bubbles, gravity ({1:0}, {2:0})\n", list.Count, Physics2D.gravity.x, Physics2D.gravity.y);
            if (list.Count == 0)
                return;
            char[,] grid = new char[20, 12];
            for (int r = 0; r < 20; r++)
                for (int c = 0; c < 12; c++)
                    grid[r, c] = '.';
            foreach (BubbleUnit b in list)
            {
                int c = Mathf.Clamp((int)((b.transform.position.x + 240) / 40), 0, 11);
                int r = Mathf.Clamp((int)((400 - b.transform.position.y) / 40), 0, 19);
                grid[r, c] = b is StoneBubbleUnit ? 'S' : b is SpecialBubbleUnit ? '*' : (char)('0' + b.ID % 10);
            }
            bool top = true;
            for (int r = 0; r < 20; r++)
            {
                StringBuilder row = new StringBuilder();
                for (int c = 0; c < 12; c++)
                    row.Append(grid[r, c]);
                top = top && row.ToString().Trim('.').Length == 0;
                if (!top)
                    _sb.AppendLine("   |" + row + "|");
            }
            List<string> groups = new List<string>();
            HashSet<BubbleUnit> seen = new HashSet<BubbleUnit>();
            for (int i = 0; i < list.Count; i++)
            {
                if (seen.Contains(list[i]))
                    continue;
                List<BubbleUnit> links = board.GetLinkBubble(list[i]);
                links.ForEach(b => seen.Add(b));
                if (links.Count >= BBubble.CleanLinks)
                    groups.Add(string.Format("{0}x{1} (bubble {2})", list[i].ID % 10, links.Count, i));
            }
            _sb.AppendLine("  groups: " + (groups.Count == 0 ? "none" : string.Join(", ", groups)));
            // A mask over the board (the tutorial's) leaves lit only the bubbles drawn after it.
            Transform mask = null;
            foreach (Transform child in board.transform)
            {
                if (child.gameObject.activeSelf && child.name.EndsWith("Mask"))
                    mask = child;
            }
            if (mask != null)
            {
                IEnumerable<int> lit = Enumerable.Range(0, list.Count).Where(i => list[i].transform.GetSiblingIndex() > mask.GetSiblingIndex());
                _sb.AppendLine("  lit above the mask: " + (lit.Any() ? "bubbles " + string.Join(", ", lit) : "none"));
            }
        }

        /// <summary>
        /// The log panels the game draws with OnGUI (the ads' DAPLog), a line each, without the colour tags.
        /// </summary>
        public static string AdLog()
        {
            StringBuilder sb = new StringBuilder();
            foreach (string line in string.Join("\n", EngineHost.GuiLabels).Split('\n'))
            {
                string text = line.Replace("</color>", "").Replace("\t", " ").Trim();
                if (text.StartsWith("<color="))
                    text = text.Substring(text.IndexOf('>') + 1);
                if (text.Length > 0)
                    sb.AppendLine("  " + text);
            }
            return sb.ToString();
        }

        /// <summary>
        /// The PlayerPrefs as saved in the prefs file.
        /// </summary>
        public static string Prefs()
        {
            if (!File.Exists(EngineHost.PrefsFile))
                return "  (no prefs saved)\n";
            StringBuilder sb = new StringBuilder();
            foreach (string line in File.ReadAllLines(EngineHost.PrefsFile).OrderBy(l => l, StringComparer.Ordinal))
                sb.AppendLine("  " + line);
            return sb.ToString();
        }
    }
}
