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
	internal void Finish() => done = true;
}

public class WWWForm
{
	readonly List<KeyValuePair<string, string>> fields = new();
	public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value ?? ""));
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
	public string error => done ? err : null;
	public string text => done ? TextAsset.Decode(result) : "";
	public override bool keepWaiting => !done;
	public void Dispose() { }
}

// Not Android: calls do nothing and return defaults (an inert object where a Java object is asked for).
public class AndroidJavaObject
{
	public AndroidJavaObject(string className, params object[] args) { }
	static T Default<T>() => typeof(AndroidJavaObject).IsAssignableFrom(typeof(T)) ? (T)(object)new AndroidJavaObject("") : default(T);
	public T Call<T>(string methodName, params object[] args) => Default<T>();
	public void CallStatic(string methodName, params object[] args) { }
	public T GetStatic<T>(string fieldName) => Default<T>();
}
public class AndroidJavaClass : AndroidJavaObject { public AndroidJavaClass(string className) : base(className) { } }
public class AndroidJavaProxy
{
	public readonly string javaInterface;
	public AndroidJavaProxy(string javaInterface) { this.javaInterface = javaInterface; }
}

// IMGUI: OnGUI runs once a frame after LateUpdate; the texts of the labels it draws are kept for the host
// (EngineHost.GuiLabels). A button is pressed in the OnGUI after the host clicked its label (EngineHost.ClickGuiButton).
public class GUIStyleState { public Texture2D background; }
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
	public static void Label(Rect position, string text, GUIStyle style) { if (!string.IsNullOrEmpty(text)) labels.Add(text); }
	public static bool Button(Rect position, string text) { buttons.Add(text); return text == pressed; }
}

public enum KeyCode { None = 0, C = 99, E = 101, G = 103, J = 106, K = 107, P = 112, S = 115 }
