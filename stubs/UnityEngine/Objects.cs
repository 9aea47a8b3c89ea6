// UnityEngine stand-in (part of stubs/, replacing the Unity engine which can't be had):
// Object, GameObject, Component, Behaviour, MonoBehaviour and the attributes the scripts use.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine;

public class Object
{
	static int nextId;
	[NonSerialized] internal int id = ++nextId;
	[NonSerialized] internal bool dead;
	[NonSerialized] string objName = "";

	public virtual string name { get => objName; set => objName = value ?? ""; }
	internal Object Copy() { var o = (Object)MemberwiseClone(); o.id = ++nextId; return o; }
	internal static bool IsNull(Object o) => ReferenceEquals(o, null) || o.dead;

	public static bool operator ==(Object a, Object b) { bool an = IsNull(a), bn = IsNull(b); return an || bn ? an && bn : ReferenceEquals(a, b); }
	public static bool operator !=(Object a, Object b) => !(a == b);
	public override bool Equals(object o) => o is Object u ? this == u : o == null && dead;
	public override int GetHashCode() => id;
	public override string ToString() => name + " (" + GetType().FullName + ")";

	// Destroyed at the end of the frame, or after t seconds.
	public static void Destroy(Object obj, float t = 0) { if (!IsNull(obj)) Engine.QueueDestroy(obj, t); }
	public static void DestroyImmediate(Object obj, bool allowDestroyingAssets = false) { if (!IsNull(obj)) Engine.DestroyNow(obj); }
	public static void DontDestroyOnLoad(Object target)
	{
		GameObject go = target as GameObject ?? (target as Component)?.gameObject;
		// This stub marks the root of the hierarchy as persistent, even when it is given a child
		// object. Unity only keeps root objects; for a non-root object it warns and does nothing.
		if (!IsNull(go)) go.transform.root.gameObject.persistent = true;
	}

	public static T Instantiate<T>(T original) where T : Object => (T)Engine.Clone(original, null, false, null, null);
	public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Engine.Clone(original, parent, false, null, null);

	public static T FindObjectOfType<T>() => FindObjectOfType<T>(false);
	public static T FindObjectOfType<T>(bool includeInactive) { foreach (object o in Engine.FindAll(typeof(T), includeInactive)) return (T)o; return default(T); }
}

public sealed class GameObject : Object
{
	internal readonly List<Component> comps = new();
	internal readonly RectTransform tr;
	internal bool persistent, dying;
	bool active = true;
	int objLayer;
	string objTag = "Untagged";

	public GameObject(string name)
	{
		this.name = name;
		tr = new RectTransform();
		Engine.Attach(tr, this);
		tr.awoken = true;
		Engine.objects.Add(this);
	}

	public Transform transform => tr;
	public GameObject gameObject => this;
	/// <summary>
	/// Any non-empty string is stored as the tag, and an empty or null value becomes "Untagged".
	/// Unity instead reports an error when the tag is not defined in its tag list.
	/// </summary>
	public string tag { get => objTag; set => objTag = string.IsNullOrEmpty(value) ? "Untagged" : value; }
	public int layer { get => objLayer; set => objLayer = value; }
	public bool activeSelf => active;
	public bool activeInHierarchy { get { for (Transform t = tr; t != null; t = t.par) if (!t.go.active) return false; return !dead; } }
	public bool CompareTag(string t) => objTag == t;

	public void SetActive(bool value)
	{
		if (active == value || dead) return;
		bool before = activeInHierarchy;
		active = value;
		if (before != activeInHierarchy) Engine.Propagate(this);
	}

	public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
	public Component AddComponent(Type type)
	{
		if (dead || dying) return null;
		if (type == null || type.IsAbstract || !typeof(Component).IsAssignableFrom(type)) { Debug.LogError("AddComponent: cannot add " + type); return null; }
		if (typeof(Transform).IsAssignableFrom(type)) return tr;
		foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
			if (rc.m_Type0 != null && !rc.m_Type0.IsAbstract && GetComponent(rc.m_Type0) == null) AddComponent(rc.m_Type0);
		var c = (Component)Activator.CreateInstance(type, true);
		Engine.Attach(c, this);
		Engine.Created(c);
		return c;
	}

	public T GetComponent<T>() { foreach (Component c in comps) if (!c.dead && c is T t) return t; return default(T); }
	public Component GetComponent(Type type) { foreach (Component c in comps) if (!c.dead && type.IsInstanceOfType(c)) return c; return null; }
	public T[] GetComponents<T>() { var l = new List<T>(); foreach (Component c in comps) if (!c.dead && c is T t) l.Add(t); return l.ToArray(); }
	public T GetComponentInChildren<T>(bool includeInactive = false) { var l = new List<T>(); Collect(this, includeInactive, l, true); return l.Count > 0 ? l[0] : default(T); }
	public T[] GetComponentsInChildren<T>(bool includeInactive = false) { var l = new List<T>(); Collect(this, includeInactive, l, false); return l.ToArray(); }
	public T GetComponentInParent<T>(bool includeInactive = false)
	{
		for (Transform t = tr; t != null; t = t.par)
			if (includeInactive || t.go.activeInHierarchy) { T c = t.go.GetComponent<T>(); if (c != null) return c; }
		return default(T);
	}
	static void Collect<T>(GameObject g, bool inactive, List<T> into, bool first)
	{
		if (!inactive && !g.activeInHierarchy) return;
		foreach (Component c in g.comps) if (!c.dead && c is T t) { into.Add(t); if (first) return; }
		foreach (Transform k in g.tr.kids) { Collect(k.go, inactive, into, first); if (first && into.Count > 0) return; }
	}

	/// <summary>
	/// In this stub, a tag that matches no object gives null, and an undefined tag is not treated
	/// differently. Unity throws when the tag is not defined.
	/// </summary>
	public static GameObject FindWithTag(string tag) { foreach (GameObject g in Engine.objects) if (!g.dead && g.objTag == tag && g.activeInHierarchy) return g; return null; }
}

public class Component : Object
{
	[NonSerialized] internal GameObject go;
	[NonSerialized] internal bool awoken, held;

	public GameObject gameObject => go;
	public Transform transform => go?.tr;
	public override string name { get => go != null ? go.name : base.name; set { if (go != null) go.name = value; else base.name = value; } }
	public string tag { get => go.tag; set => go.tag = value; }
	public bool CompareTag(string t) => go.CompareTag(t);
	public T GetComponent<T>() => go.GetComponent<T>();
	public T[] GetComponents<T>() => go.GetComponents<T>();
	public T GetComponentInChildren<T>(bool includeInactive = false) => go.GetComponentInChildren<T>(includeInactive);
	public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
	public T GetComponentInParent<T>(bool includeInactive = false) => go.GetComponentInParent<T>(includeInactive);
}

public class Behaviour : Component
{
	[NonSerialized] internal bool live;
	internal bool on = true;
	public bool enabled { get => on; set { if (on == value) return; on = value; Engine.Refresh(this); } }
	public bool isActiveAndEnabled => live;
}

public class MonoBehaviour : Behaviour
{
	[NonSerialized] internal bool started;
	[NonSerialized] internal List<Coroutine> routines;

	public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
	public void StopAllCoroutines() => Engine.StopCoroutines(this);

	public void Invoke(string methodName, float time) => Engine.AddInvoke(this, methodName, time, -1);
	public void CancelInvoke() => Engine.invokes.RemoveAll(i => i.owner == this);
}

public class YieldInstruction { }
public sealed class Coroutine : YieldInstruction
{
	internal MonoBehaviour owner;
	internal IEnumerator root;
	internal readonly Stack<IEnumerator> stack = new();
	internal bool done;
	internal object wait;
	internal int waitFrame;
	internal double until;
}
public sealed class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
public abstract class CustomYieldInstruction : IEnumerator
{
	public abstract bool keepWaiting { get; }
	public object Current => null;
	public bool MoveNext() => keepWaiting;
	public void Reset() { }
}

public enum Space { Self }

[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class PropertyAttribute : Attribute { }
public sealed class HeaderAttribute : PropertyAttribute { public HeaderAttribute(string header) { } }
public sealed class TooltipAttribute : PropertyAttribute { public TooltipAttribute(string tooltip) { } }
public sealed class RangeAttribute : PropertyAttribute { public RangeAttribute(float min, float max) { } }
[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
public sealed class RequireComponent : Attribute
{
	public Type m_Type0;
	public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
}
[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
