// UnityEngine stand-in (part of stubs/, replacing the Unity engine which can't be had):
// the frame loop, messages, coroutines, invokes, destroy, instantiate and scene loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.SceneManagement;

namespace UnityEngine;

internal sealed class InvokeEntry { public MonoBehaviour owner; public string method; public double at; public float rate; }

internal static class Engine
{
	public const float Step = 0.02f;
	const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
	public static readonly List<GameObject> objects = new();
	public static readonly List<MonoBehaviour> monos = new();
	public static readonly List<Component> colliders = new();
	public static readonly List<Coroutine> routines = new();
	public static readonly List<InvokeEntry> invokes = new();
	static readonly List<KeyValuePair<Object, double>> destroys = new();
	static readonly List<Action> loads = new();
	static readonly List<Component> heldBack = new();
	public static readonly Dictionary<string, Action> scenes = new(StringComparer.OrdinalIgnoreCase);
	public static string activeScene = "";
	static int loading;

	// ---- lifecycle ----
	public static void Attach(Component c, GameObject go)
	{
		c.go = go; go.comps.Add(c);
		if (c is MonoBehaviour m) monos.Add(m);
		if (c is Collider2D || c is Collider) colliders.Add(c);
	}

	// While a scene builder runs, Awake/OnEnable wait until it returns.
	public static void Created(Component c)
	{
		if (loading > 0) { c.held = true; heldBack.Add(c); } else Wake(c);
	}

	// Awake once the object is active in hierarchy, then OnEnable/OnDisable as the state requires.
	public static void Wake(Component c)
	{
		if (c.dead || c.held) return;
		if (!c.awoken && c.go.activeInHierarchy) { c.awoken = true; if (c is MonoBehaviour m) Send(m, "Awake"); }
		if (c is Behaviour b) Refresh(b);
		if (c is MonoBehaviour mb && !c.go.activeInHierarchy) StopCoroutines(mb);
	}

	public static void Refresh(Behaviour b)
	{
		bool should = !b.dead && b.awoken && !b.held && b.on && b.go.activeInHierarchy;
		if (should == b.live) return;
		b.live = should;
		if (b is MonoBehaviour m) Send(m, should ? "OnEnable" : "OnDisable");
	}

	public static void Propagate(GameObject go)
	{
		foreach (Component c in go.comps.ToArray()) Wake(c);
		foreach (Transform k in go.tr.kids.ToArray()) if (k.go.activeSelf) Propagate(k.go);
	}

	// ---- messages (found by reflection, any access level, also in base classes) ----
	static readonly Dictionary<(Type, string, int), MethodInfo> methodCache = new();

	public static MethodInfo FindMethod(Type type, string name, int argCount)
	{
		if (methodCache.TryGetValue((type, name, argCount), out MethodInfo found)) return found;
		for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
			foreach (MethodInfo mi in t.GetMethods(All))
				if (mi.Name == name && !mi.IsGenericMethodDefinition && mi.GetParameters().Length == argCount) { found = mi; break; }
		return methodCache[(type, name, argCount)] = found;
	}

	// Calls the message if the script has it; exceptions are logged. An IEnumerator result runs as a coroutine.
	public static void Send(MonoBehaviour m, string msg, params object[] args)
	{
		MethodInfo mi = FindMethod(m.GetType(), msg, args.Length);
		if (mi != null && Call(m, mi, args) is IEnumerator e && m.go.activeInHierarchy) StartCoroutine(m, e);
	}

	static object Call(object target, MethodInfo mi, object[] args)
	{
		try { return mi.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null); }
		catch (Exception e) { Debug.LogException(e); return null; }
	}

	// Sends to every awoken script of an active object, enabled or not (as Unity does for triggers and mouse).
	public static void SendToObject(GameObject go, string msg, params object[] args)
	{
		foreach (Component c in go.comps.ToArray())
			if (c is MonoBehaviour m && !m.dead && m.awoken && go.activeInHierarchy) Send(m, msg, args);
	}

	// As the EventSystem does on a press: OnPointerDown to the enabled handlers of the first object, from the
	// tapped one up its parents, that has any.
	static void PointerDown(GameObject go)
	{
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			bool found = false;
			foreach (Component c in t.gameObject.comps.ToArray())
			{
				if (!(c is EventSystems.IPointerDownHandler h) || !(c is Behaviour b) || !b.isActiveAndEnabled) continue;
				found = true;
				try { h.OnPointerDown(new EventSystems.PointerEventData(null) { position = Input.mousePosition }); }
				catch (Exception e) { Debug.LogException(e); }
			}
			if (found) return;
		}
	}

	static void ForEachLive(string msg)
	{
		foreach (MonoBehaviour m in monos.ToArray())
			if (m.live && m.started && FindMethod(m.GetType(), msg, 0) != null) Send(m, msg);
	}

	static void RunStarts()
	{
		for (bool any = true; any;)
		{
			any = false;
			foreach (MonoBehaviour m in monos.ToArray())
				if (m.live && !m.started) { m.started = any = true; Send(m, "Start"); }
		}
	}

	// ---- coroutines ----
	public static Coroutine StartCoroutine(MonoBehaviour m, IEnumerator e)
	{
		if (e == null) return null;
		if (m.dead || !m.go.activeInHierarchy) { Debug.LogError("Coroutine couldn't be started because the game object '" + m.name + "' is inactive!"); return null; }
		var co = new Coroutine { owner = m, root = e };
		co.stack.Push(e);
		(m.routines ??= new List<Coroutine>()).Add(co);
		routines.Add(co);
		Advance(co);
		return co;
	}

	static void Advance(Coroutine co)
	{
		while (!co.done)
		{
			IEnumerator top = co.stack.Peek();
			bool more;
			try { more = top.MoveNext(); }
			catch (Exception e) { Debug.LogException(e); EndCoroutine(co); return; }
			if (co.done) return;
			if (!more)
			{
				co.stack.Pop();
				if (co.stack.Count > 0) continue;
				EndCoroutine(co);   // whoever waits on it resumes now
				foreach (Coroutine r in routines.ToArray()) if (r.wait == co && !r.done) Advance(r);
				return;
			}
			object y = top.Current;
			if (y is IEnumerator nested && !(y is CustomYieldInstruction)) { co.stack.Push(nested); continue; }
			co.wait = y;
			co.waitFrame = Time.frames;
			if (y is WaitForSeconds w) co.until = Time.now + w.seconds;
			return;
		}
	}

	static bool Ready(Coroutine co)
	{
		if (Time.frames <= co.waitFrame) return false;
		switch (co.wait)
		{
			case WaitForSeconds _: return Time.now >= co.until - 1e-6;
			case Coroutine c: return c.done;
			case CustomYieldInstruction c: return !c.keepWaiting;
			case AsyncOperation a: return a.isDone;
			// Any yielded value not matched above resumes in the next frame's coroutine pass,
			// after Update, and this includes WaitForEndOfFrame and WaitForFixedUpdate if scripts
			// yield them. Unity instead resumes WaitForEndOfFrame at the end of the same frame and
			// WaitForFixedUpdate after the next physics step.
			default: return true;
		}
	}

	static void RunCoroutines()
	{
		foreach (Coroutine co in routines.ToArray())
		{
			if (co.done) continue;
			bool ready;
			try { ready = Ready(co); }
			catch (Exception e) { Debug.LogException(e); EndCoroutine(co); continue; }
			if (ready) Advance(co);
		}
	}

	public static void EndCoroutine(Coroutine co) { co.done = true; routines.Remove(co); co.owner.routines?.Remove(co); }

	public static void StopCoroutines(MonoBehaviour m)
	{
		if (m.routines != null) foreach (Coroutine c in m.routines.ToArray()) EndCoroutine(c);
	}

	// ---- invokes (by name; a method taking parameters is not called) ----
	public static void AddInvoke(MonoBehaviour m, string name, float t, float rate)
	{
		if (!m.dead) invokes.Add(new InvokeEntry { owner = m, method = name, at = Time.now + Math.Max(0, t), rate = rate });
	}

	static void RunInvokes()
	{
		foreach (InvokeEntry e in invokes.ToArray())
		{
			if (!invokes.Contains(e) || Time.now < e.at - 1e-6) continue;
			if (e.rate >= 0) e.at = Math.Max(e.at + e.rate, Time.now + 1e-4); else invokes.Remove(e);
			MethodInfo mi = FindMethod(e.owner.GetType(), e.method, 0);
			if (mi != null) Call(e.owner, mi, new object[0]);
			else Debug.LogError("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.method + " couldn't be called.");
		}
	}

	// ---- destroy ----
	public static void QueueDestroy(Object o, float t) => destroys.Add(new KeyValuePair<Object, double>(o, Time.now + t));

	static void RunDestroys()
	{
		foreach (var d in destroys.ToArray())
			if (Time.now >= d.Value - 1e-6) { destroys.Remove(d); if (!Object.IsNull(d.Key)) DestroyNow(d.Key); }
	}

	// OnDisable on the live scripts, OnDestroy on the awoken ones, then the objects are gone (== null).
	public static void DestroyNow(Object o)
	{
		if (o is GameObject go)
		{
			if (go.dying) return;
			var all = new List<GameObject>();
			Gather(go, all);
			var comps = new List<Component>();
			foreach (GameObject g in all) { g.dying = true; comps.AddRange(g.comps); }
			foreach (Component c in comps) Disable(c);
			foreach (Component c in comps) if (c is MonoBehaviour m && m.awoken) Send(m, "OnDestroy");
			foreach (GameObject g in all) { foreach (Component c in g.comps) Forget(c); g.dead = true; objects.Remove(g); }
			go.tr.par?.kids.Remove(go.tr);
		}
		else if (o is Transform) Debug.LogError("Can't destroy Transform component of '" + o.name + "'.");
		else if (o is Component c)
		{
			Disable(c);
			if (c is MonoBehaviour m && m.awoken) Send(m, "OnDestroy");
			Forget(c);
			c.go.comps.Remove(c);
		}
		else if (o != null) o.dead = true;
	}

	static void Disable(Component c) { if (c is Behaviour b && b.live) { b.live = false; if (b is MonoBehaviour m) Send(m, "OnDisable"); } }
	static void Gather(GameObject g, List<GameObject> into) { into.Add(g); foreach (Transform k in g.tr.kids) Gather(k.go, into); }

	static void Forget(Component c)
	{
		c.dead = true;
		if (c is MonoBehaviour m) { StopCoroutines(m); invokes.RemoveAll(i => i.owner == m); monos.Remove(m); }
		colliders.Remove(c);
		heldBack.Remove(c);
	}

	// ---- queries ----
	public static List<GameObject> Roots() => objects.FindAll(g => !g.dead && g.tr.par == null);

	public static IEnumerable<object> FindAll(Type type, bool includeInactive)
	{
		foreach (GameObject g in objects.ToArray())
		{
			if (g.dead || (!includeInactive && !g.activeInHierarchy)) continue;
			if (type.IsInstanceOfType(g)) yield return g;
			foreach (Component c in g.comps.ToArray()) if (!c.dead && type.IsInstanceOfType(c)) yield return c;
		}
	}

	// ---- scenes ----
	public static bool HasScene(string name) => name != null && scenes.ContainsKey(name);
	public static void QueueLoad(string name, LoadSceneMode mode, AsyncOperation op) => loads.Add(() => LoadNow(name, mode, op));

	// Single drops every root not kept by DontDestroyOnLoad; the builder runs; then the held Awake/OnEnable in creation order.
	public static void LoadNow(string name, LoadSceneMode mode, AsyncOperation op)
	{
		if (!scenes.TryGetValue(name ?? "", out Action build))
		{
			Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been registered.");
			op?.Finish();
			return;
		}
		if (mode == LoadSceneMode.Single)
		{
			foreach (GameObject r in Roots()) if (!r.persistent) DestroyNow(r);
			foreach (string k in scenes.Keys) if (string.Equals(k, name, StringComparison.OrdinalIgnoreCase)) activeScene = k;
		}
		loading++;
		try { build?.Invoke(); }
		catch (Exception e) { Debug.LogException(e); }
		finally { loading--; }
		if (loading == 0)
		{
			Component[] list = heldBack.ToArray();
			heldBack.Clear();
			foreach (Component c in list) c.held = false;
			foreach (Component c in list) Wake(c);
		}
		op?.Finish();
	}

	// ---- the frame ----
	public static void Frame()
	{
		WWW.Pace();
		Input.BeginFrame();
		RunStarts();
		// FixedUpdate and one physics step run exactly once per frame, before the taps and Update.
		// In Unity, the number of fixed steps in a frame follows the elapsed time and can be zero
		// or several.
		ForEachLive("FixedUpdate");
		Physics2D.Step(Time.fixedDeltaTime);
		Physics2D.CheckTriggers();
		foreach (GameObject g in Input.taps) if (!Object.IsNull(g) && g.activeInHierarchy) { SendToObject(g, "OnMouseDown"); PointerDown(g); }
		Input.taps.Clear();
		ForEachLive("Update");
		RunInvokes();
		RunCoroutines();
		ForEachLive("LateUpdate");
		GUI.labels.Clear(); GUI.buttons.Clear();
		ForEachLive("OnGUI");
		GUI.pressed = null;
		RunDestroys();
		Action[] now = loads.ToArray();
		loads.Clear();
		foreach (Action a in now) a();
		Input.EndFrame();
		Time.Advance();
	}

	public static void ResetAll()
	{
		foreach (GameObject r in Roots()) DestroyNow(r);
		objects.Clear(); monos.Clear(); colliders.Clear(); routines.Clear(); invokes.Clear();
		destroys.Clear(); loads.Clear(); heldBack.Clear();
		loading = 0; activeScene = ""; GUI.labels.Clear(); GUI.buttons.Clear();
		Physics2D.ResetState();
	}

	// ---- instantiate ----
	public static Object Clone(Object original, Transform parent, bool worldSpace, Vector3? pos, Quaternion? rot)
	{
		if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
		GameObject src = original as GameObject ?? (original as Component)?.gameObject;
		if (src == null) { Object copy = original.Copy(); copy.name = original.name + "(Clone)"; return copy; }
		var map = new Dictionary<Object, Object>();
		var pairs = new List<KeyValuePair<Component, Component>>();
		GameObject root = CloneTree(src, map, pairs);
		root.name = src.name + "(Clone)";
		foreach (var p in pairs) CopyFields(p.Key, p.Value, map, 0);
		if (parent != null) root.tr.SetParent(parent, worldSpace);
		if (pos.HasValue) { root.tr.position = pos.Value; root.tr.rotation = rot.Value; }
		foreach (var p in pairs) Created(p.Value);
		return map[original];
	}

	static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
	{
		var g = new GameObject(src.name) { tag = src.tag, layer = src.layer };
		if (!src.activeSelf) g.SetActive(false);
		map[src] = g; map[src.tr] = g.tr;
		RectTransform a = src.tr, b = g.tr;
		b.lp = a.lp; b.lr = a.lr; b.ls = a.ls; b.sizeDelta = a.sizeDelta; b.anchorMin = a.anchorMin; b.anchorMax = a.anchorMax; b.pivot = a.pivot;
		foreach (Component c in src.comps)
		{
			if (c is Transform || c.dead) continue;
			var n = (Component)Activator.CreateInstance(c.GetType(), true);
			Attach(n, g);
			map[c] = n;
			pairs.Add(new KeyValuePair<Component, Component>(c, n));
		}
		foreach (Transform k in src.tr.kids) { GameObject kc = CloneTree(k.go, map, pairs); kc.tr.par = g.tr; g.tr.kids.Add(kc.tr); }
		return g;
	}

	// Copies what Unity serializes (public and [SerializeField] fields; every engine field), pointing references into the clone.
	static void CopyFields(object from, object to, Dictionary<Object, Object> map, int depth)
	{
		for (Type t = from.GetType(); t != null && t != typeof(object); t = t.BaseType)
		{
			bool engine = t.Assembly == typeof(Object).Assembly;
			foreach (FieldInfo f in t.GetFields(All))
			{
				if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
				if (!engine && !f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
				if (TryCopy(f.GetValue(from), engine, map, depth, out object v)) f.SetValue(to, v);
			}
		}
	}

	// False when Unity would not serialize the value (the clone keeps its initial value); any = engine field, copy anyway.
	static bool TryCopy(object v, bool any, Dictionary<Object, Object> map, int depth, out object result)
	{
		result = v;
		if (v == null) return true;
		if (v is Object o) { if (map.TryGetValue(o, out Object m)) result = m; return true; }
		Type t = v.GetType();
		if (t.IsValueType || v is string) return true;
		if (v is Delegate || depth > 8) return any;
		if (v is Events.UnityEventBase ue) { result = ue.CloneFor(map); return true; }
		if (v is Array arr)
		{
			var na = Array.CreateInstance(t.GetElementType(), arr.Length);
			for (int i = 0; i < arr.Length; i++) { if (!TryCopy(arr.GetValue(i), any, map, depth + 1, out object e)) return any; na.SetValue(e, i); }
			result = na; return true;
		}
		if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
		{
			var nl = (IList)Activator.CreateInstance(t);
			foreach (object item in (IList)v) { if (!TryCopy(item, any, map, depth + 1, out object e)) return any; nl.Add(e); }
			result = nl; return true;
		}
		if (!t.IsDefined(typeof(SerializableAttribute), false) || (t.Namespace ?? "").StartsWith("System")) return any;
		object n = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
			? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
		CopyFields(v, n, map, depth + 1);
		result = n;
		return true;
	}
}
