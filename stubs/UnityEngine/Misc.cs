// UnityEngine stand-in (part of stubs/, replacing the Unity engine which can't be had):
// WWW/WWWForm (real HTTP in the background), AsyncOperation, Android bridge no-ops, IMGUI (labels kept, buttons clicked by the host), KeyCode.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine;

public class AsyncOperation : YieldInstruction
{
	volatile bool done;
	public bool isDone => done;
	public float progress => done ? 1 : 0;
	internal void Finish() => done = true;
}

public class WWWForm
{
	readonly List<KeyValuePair<string, string>> fields = new();
	public Dictionary<string, string> headers => new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } };
	public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value ?? ""));
	public void AddField(string fieldName, int i) => AddField(fieldName, i.ToString(System.Globalization.CultureInfo.InvariantCulture));
	public byte[] data
	{
		get
		{
			var sb = new StringBuilder();
			foreach (var f in fields) sb.Append(sb.Length > 0 ? "&" : "").Append(Uri.EscapeDataString(f.Key)).Append('=').Append(Uri.EscapeDataString(f.Value));
			return Encoding.UTF8.GetBytes(sb.ToString());
		}
	}
}

// GET, or form POST, done with HttpClient on a worker; file:// URLs read the file. While one is in flight a frame
// takes at least its 0.02 s of real time (as Unity's frames do) unless a download ends first, so waits counted
// in game time are real waits; otherwise frames run at full speed.
public class WWW : CustomYieldInstruction, IDisposable
{
	static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(60) };
	static readonly List<Task> inFlight = new();
	volatile bool done;
	byte[] result = new byte[0];
	string err;
	public string url { get; }
	public WWW(string url) : this(url, (byte[])null) { }
	public WWW(string url, WWWForm form) : this(url, form?.data ?? new byte[0]) { }
	public WWW(string url, byte[] postData)
	{
		this.url = url;
		Task task = null;
		lock (inFlight) inFlight.Add(task = Task.Run(async () =>
		{
			try
			{
				if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase)) result = File.ReadAllBytes(new Uri(url).LocalPath);
				else
				{
					HttpResponseMessage r;
					if (postData == null) r = await client.GetAsync(url);
					else
					{
						var content = new ByteArrayContent(postData);
						content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
						r = await client.PostAsync(url, content);
					}
					result = await r.Content.ReadAsByteArrayAsync();
					if (!r.IsSuccessStatusCode) err = (int)r.StatusCode + " " + r.ReasonPhrase;
				}
			}
			catch (Exception e) { err = e.InnerException?.Message ?? e.Message; }
			done = true;
		}));
		task.ContinueWith(t => { lock (inFlight) inFlight.Remove(t); });
	}
	static readonly System.Diagnostics.Stopwatch frameClock = System.Diagnostics.Stopwatch.StartNew();
	internal static void Pace()
	{
		while (frameClock.Elapsed.TotalSeconds < Engine.Step && InFlight) System.Threading.Thread.Sleep(1);
		frameClock.Restart();
	}
	static bool InFlight { get { lock (inFlight) return inFlight.Count > 0; } }
	public bool isDone => done;
	public float progress => done ? 1 : 0;
	public string error => done ? err : null;
	public byte[] bytes => done ? result : new byte[0];
	public string text => done ? TextAsset.Decode(result) : "";
	public override bool keepWaiting => !done;
	public void Dispose() { }
}

// Not Android: calls do nothing and return defaults (an inert object where a Java object is asked for).
public class AndroidJavaObject
{
	public AndroidJavaObject(string className, params object[] args) { }
	static T Default<T>() => typeof(AndroidJavaObject).IsAssignableFrom(typeof(T)) ? (T)(object)new AndroidJavaObject("") : default(T);
	public void Call(string methodName, params object[] args) { }
	public T Call<T>(string methodName, params object[] args) => Default<T>();
	public void CallStatic(string methodName, params object[] args) { }
	public T GetStatic<T>(string fieldName) => Default<T>();
}
public class AndroidJavaClass : AndroidJavaObject { public AndroidJavaClass(string className) : base(className) { } }
public class AndroidJavaProxy
{
	public readonly string javaInterface;
	public AndroidJavaProxy(string javaInterface) { this.javaInterface = javaInterface; }
	public virtual AndroidJavaObject Invoke(string methodName, object[] args) => null;
}

// IMGUI: OnGUI runs once a frame after LateUpdate; the texts of the labels it draws are kept for the host
// (EngineHost.GuiLabels). A button is pressed in the OnGUI after the host clicked its label (EngineHost.ClickGuiButton).
public class GUIStyleState { public Texture2D background; public Color textColor = Color.white; }
public class GUIStyle
{
	public GUIStyleState normal = new();
	public int fontSize;
	public GUIStyle() { }
}
public static class GUI
{
	internal static readonly List<string> labels = new(), buttons = new();
	internal static string pressed;
	public static void Label(Rect position, string text) { if (!string.IsNullOrEmpty(text)) labels.Add(text); }
	public static void Label(Rect position, string text, GUIStyle style) => Label(position, text);
	public static bool Button(Rect position, string text) { buttons.Add(text); return text == pressed; }
}
public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

public enum KeyCode
{
	None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
	Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
	A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, Delete = 127,
	Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9, KeypadEnter = 271,
	UpArrow = 273, DownArrow, RightArrow, LeftArrow, Insert, Home, End, PageUp, PageDown,
	F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12, Menu = 319,
	RightShift = 303, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
	Mouse0 = 323, Mouse1, Mouse2
}
