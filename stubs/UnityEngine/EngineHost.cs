// UnityEngine stand-in (part of stubs/, replacing the Unity engine which can't be had):
// EngineHost is not Unity API: it is how the example player and the tests drive the stand-in.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace UnityEngine;

public static class EngineHost
{
	// Folder Resources.Load reads text assets from.
	public static string ResourcesFolder;
	// File PlayerPrefs.Save writes and PlayerPrefs reads on first use.
	public static string PrefsFile;
	// Also write Debug.Log lines to the console.
	public static bool EchoLog;
	// Every Debug line: "[Log] ...", "[Warning] ...", "[Error] ...", "[Exception] ...".
	public static readonly List<string> Log = new();
	// Errors, failed asserts and exceptions only.
	public static readonly List<string> Errors = new();

	// Destroys every object (persistent ones too), clears pending work, input and time, reseeds Random with 1,
	// drops the PlayerPrefs cache and the logs. Scene registrations stay.
	public static void Reset()
	{
		Engine.ResetAll();
		Time.ResetState();
		Input.ResetState();
		Random.InitState(1);
		PlayerPrefs.DropCache();
		Resources.ClearCache();
		lock (Log) { Log.Clear(); Errors.Clear(); }
	}

	public static void RegisterScene(string name, Action build) => Engine.scenes[name] = build;
	// Loads now (Single mode): drops the scene's objects, runs the builder, then the held Awake/OnEnable.
	public static void LoadScene(string name) => Engine.LoadNow(name, LoadSceneMode.Single, null);
	public static string ActiveScene => Engine.activeScene;

	// One frame of 0.02 s.
	public static void Step() => Engine.Frame();
	// ceil(seconds / 0.02) frames.
	public static void Run(float seconds)
	{
		int n = (int)Math.Ceiling(Math.Round(seconds / Engine.Step, 4));
		for (int i = 0; i < n; i++) Engine.Frame();
	}

	// Key down (and held) in the next frame only.
	public static void PressKey(KeyCode key) => Input.PressKey(key);
	public static void SetAcceleration(Vector3 acceleration) => Input.acceleration = acceleration;
	public static void SetGyroGravity(Vector3 gravity) => Input.gyro.gravity = gravity;
	// Next frame: mouse over the object (main camera), button 0 down, OnMouseDown to its scripts if it is active,
	// and OnPointerDown to the first pointer-down handler from it up its parents.
	public static void Tap(GameObject go) => Input.Tap(go);

	// Invokes b.onClick if b is enabled, interactable and active in hierarchy; exceptions are logged.
	public static bool ClickButton(Button b)
	{
		if (b == null || !b.enabled || !b.gameObject.activeInHierarchy || !b.IsInteractable()) return false;
		try { b.onClick.Invoke(); }
		catch (Exception e) { Debug.LogException(e); }
		return true;
	}

	// Presses the GUI.Button so labelled at the next OnGUI, if the last one drew it.
	public static bool ClickGuiButton(string text)
	{
		if (!GUI.buttons.Contains(text)) return false;
		GUI.pressed = text;
		return true;
	}

	// The texts GUI.Label drew in the last frame's OnGUI, in drawing order.
	public static IReadOnlyList<string> GuiLabels => GUI.labels;

	// Root objects in creation order, persistent ones included.
	public static IEnumerable<GameObject> Roots => Engine.Roots();
}
