// UnityEngine stand-in (part of stubs/, replacing the Unity engine which can't be had):
// Time, Input, Screen, Application, SystemInfo, Debug, PlayerPrefs, Resources and the asset placeholders.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine;

// Fixed frame step: every frame lasts 0.02 s (times timeScale); FixedUpdate runs once per frame.
public static class Time
{
	internal static double now;
	internal static int frames;
	/// <summary>
	/// The frame time is fixed at Engine.Step times timeScale, so it never reflects real elapsed
	/// time. In Unity, deltaTime follows the actual frame duration.
	/// </summary>
	public static float deltaTime => Engine.Step * timeScale;
	public static float fixedDeltaTime { get; set; } = Engine.Step;
	public static float time => (float)now;
	public static float timeScale { get; set; } = 1;
	/// <summary>
	/// The game clock advances by Engine.Step times timeScale and ignores fixedDeltaTime. Setting
	/// fixedDeltaTime does not change how fast time moves here, unlike Unity.
	/// </summary>
	internal static void Advance() { now += Engine.Step * timeScale; frames++; }
	internal static void ResetState() { now = 0; frames = 0; timeScale = 1; fixedDeltaTime = Engine.Step; }
}

public class Gyroscope
{
	public bool enabled;
	public Vector3 gravity = new(0, -1, 0), rotationRateUnbiased;
	public Quaternion attitude = Quaternion.identity;
}

// Input as the host sets it (EngineHost.PressKey, Tap, SetAcceleration...).
public static class Input
{
	static HashSet<KeyCode> queued = new(), down = new();
	static bool clickQueued, mDown;
	internal static readonly List<GameObject> pendingTaps = new(), taps = new();
	public static Vector3 mousePosition { get; internal set; }
	public static Vector3 acceleration { get; internal set; } = new Vector3(0, -1, 0);
	public static int touchCount { get; internal set; }
	public static Gyroscope gyro { get; private set; } = new Gyroscope();
	public static bool GetKeyDown(KeyCode key) => down.Contains(key);
	public static bool GetMouseButtonDown(int button) => button == 0 && mDown;

	internal static void PressKey(KeyCode k) => queued.Add(k);
	internal static void Tap(GameObject g) { pendingTaps.Add(g); clickQueued = true; }
	internal static void BeginFrame()
	{
		down = new HashSet<KeyCode>(queued); queued.Clear();
		mDown = clickQueued; clickQueued = false;
		foreach (GameObject g in pendingTaps)
		{
			if (Object.IsNull(g)) continue;
			Camera cam = Camera.main;
			mousePosition = cam != null ? cam.WorldToScreenPoint(g.transform.position) : g.transform.position;
			taps.Add(g);
		}
		pendingTaps.Clear();
	}
	internal static void EndFrame() { down.Clear(); mDown = false; }
	internal static void ResetState()
	{
		queued.Clear(); down.Clear(); pendingTaps.Clear(); taps.Clear();
		clickQueued = mDown = false;
		mousePosition = Vector3.zero; acceleration = new Vector3(0, -1, 0); touchCount = 0;
		gyro = new Gyroscope();
	}
}

public static class Screen
{
	/// <summary>
	/// The screen size is fixed at 480 by 800, whatever the real display is. Unity reports the
	/// actual resolution.
	/// </summary>
	public static int width => 480;
	public static int height => 800;
}

public enum RuntimePlatform { OSXEditor, LinuxPlayer }

public static class Application
{
	public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
	public static string identifier => "com.dap.bubble";
	public static string productName => "DAP";
	public static string version => "1.0";
	public static int targetFrameRate { get; set; } = -1;
	public static string persistentDataPath => Path.GetDirectoryName(Path.GetFullPath(EngineHost.PrefsFile ?? "prefs.txt"));
}

public static class SystemInfo
{
	/// <summary>
	/// This always returns true, even without a gyroscope. Unity reports whether the device really
	/// has one.
	/// </summary>
	public static bool supportsGyroscope => true;
}

public static class Debug
{
	static void Add(string kind, object message, bool error)
	{
		string line = "[" + kind + "] " + (message?.ToString() ?? "Null");
		lock (EngineHost.Log) { EngineHost.Log.Add(line); if (error) EngineHost.Errors.Add(line); }
		if (EngineHost.EchoLog) Console.WriteLine(line);
	}
	public static void Log(object message, Object context = null) => Add("Log", message, false);
	public static void LogError(object message, Object context = null) => Add("Error", message, true);
	public static void LogException(Exception exception, Object context = null) => Add("Exception", exception, true);
}

// Kept in memory; Save() writes EngineHost.PrefsFile as lines "key=i|s:value", key and value URL-escaped.
public static class PlayerPrefs
{
	static Dictionary<string, object> data;
	static Dictionary<string, object> D
	{
		get
		{
			if (data != null) return data;
			data = new Dictionary<string, object>();
			string file = EngineHost.PrefsFile;
			if (string.IsNullOrEmpty(file) || !File.Exists(file)) return data;
			foreach (string line in File.ReadAllLines(file, Encoding.UTF8))
			{
				int eq = line.IndexOf('=');
				if (eq < 0 || line.Length < eq + 3 || line[eq + 2] != ':') continue;
				string key = Unescape(line.Substring(0, eq)), v = Unescape(line.Substring(eq + 3));
				char t = line[eq + 1];
				if (t == 'i' && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i)) data[key] = i;
				else if (t == 's') data[key] = v;
			}
			return data;
		}
	}
	static string Escape(string s) => Uri.EscapeDataString(s);
	static string Unescape(string s) => Uri.UnescapeDataString(s);
	public static void SetInt(string key, int value) => D[key] = value;
	public static void SetString(string key, string value) => D[key] = value ?? "";
	public static int GetInt(string key, int defaultValue = 0) => D.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
	public static string GetString(string key, string defaultValue = "") => D.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
	public static void DeleteAll() => D.Clear();
	/// <summary>
	/// Values are written to the file named by EngineHost.PrefsFile, and nothing is saved when that
	/// name is empty. Unity stores prefs in the platform's own store instead.
	/// </summary>
	public static void Save()
	{
		string file = EngineHost.PrefsFile;
		if (string.IsNullOrEmpty(file)) return;
		var sb = new StringBuilder();
		foreach (var kv in D)
		{
			string t = kv.Value is int ? "i" : "s";
			string v = Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
			sb.Append(Escape(kv.Key)).Append('=').Append(t).Append(':').Append(Escape(v)).Append('\n');
		}
		Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file)));
		File.WriteAllText(file, sb.ToString(), new UTF8Encoding(false));
	}
	internal static void DropCache() => data = null;
}

// Text assets come from EngineHost.ResourcesFolder; sprites are blank placeholders.
public static class Resources
{
	static readonly string[] exts = { ".txt", ".csv", ".bytes", ".json", ".xml", ".ini", "" };
	static readonly Dictionary<string, Object> cache = new();
	public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
	public static Object Load(string path, Type systemTypeInstance)
	{
		if (path == null) return null;
		Type t = systemTypeInstance ?? typeof(Object);
		string key = t.Name + ":" + path;
		if (cache.TryGetValue(key, out Object hit) && hit != null) return hit;
		string file = FindFile(path);
		string name = path.Substring(path.LastIndexOf('/') + 1);
		Object r = null;
		// Any path asked for as a Sprite gives a new blank Sprite, even when no file exists. Unity
		// returns null for a missing resource.
		if (t == typeof(Sprite)) r = new Sprite { name = name };
		else if (file != null && t.IsAssignableFrom(typeof(TextAsset))) r = new TextAsset(File.ReadAllBytes(file)) { name = name };
		if (r != null) cache[key] = r;
		return r;
	}
	static string FindFile(string path)
	{
		string folder = EngineHost.ResourcesFolder;
		if (string.IsNullOrEmpty(folder)) return null;
		foreach (string e in exts) { string f = Path.Combine(folder, path + e); if (File.Exists(f)) return f; }
		string dir = Path.GetDirectoryName(Path.Combine(folder, path));
		if (!Directory.Exists(dir)) return null;
		foreach (string f in Directory.GetFiles(dir, Path.GetFileName(path) + ".*")) return f;
		return null;
	}
	internal static void ClearCache() => cache.Clear();
}

public class TextAsset : Object
{
	readonly byte[] data;
	internal TextAsset(byte[] bytes) { data = bytes; }
	public string text => Decode(data);
	internal static string Decode(byte[] b) { int skip = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0; return Encoding.UTF8.GetString(b, skip, b.Length - skip); }
	public override string ToString() => text;
}
public class Texture2D : Object { }
public class Sprite : Object { }
