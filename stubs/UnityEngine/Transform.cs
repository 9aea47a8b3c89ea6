// UnityEngine stand-in (part of stubs/, replacing the Unity engine which can't be had):
// Transform (full TRS hierarchy) and RectTransform (every GameObject's transform is one).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine;

public class Transform : Component, IEnumerable
{
	internal Vector3 lp, ls = Vector3.one;
	internal Quaternion lr = Quaternion.identity;
	[NonSerialized] internal Transform par;
	[NonSerialized] internal readonly List<Transform> kids = new();

	public Vector3 localPosition { get => lp; set => lp = value; }
	public Quaternion localRotation { get => lr; set => lr = value.normalized; }
	public Vector3 localScale { get => ls; set => ls = value; }
	public Vector3 position
	{
		get => par == null ? lp : par.TransformPoint(lp);
		set => lp = par == null ? value : par.InverseTransformPoint(value);
	}
	public Quaternion rotation
	{
		get => par == null ? lr : par.rotation * lr;
		set => lr = (par == null ? value : Quaternion.Inverse(par.rotation) * value).normalized;
	}
	public Vector3 lossyScale => par == null ? ls : Vector3.Scale(par.lossyScale, ls);
	public Vector3 forward { get => rotation * Vector3.forward; set => rotation = Quaternion.LookRotation(value); }
	public Vector3 right { get => rotation * Vector3.right; set => rotation = Quaternion.FromToRotation(Vector3.right, value); }

	public Vector3 TransformPoint(Vector3 p) { Vector3 r = lp + lr * Vector3.Scale(ls, p); return par == null ? r : par.TransformPoint(r); }
	public Vector3 InverseTransformPoint(Vector3 p)
	{
		Vector3 l = par == null ? p : par.InverseTransformPoint(p);
		return Div(Quaternion.Inverse(lr) * (l - lp), ls);
	}
	static Vector3 Div(Vector3 a, Vector3 b) => new(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);

	public Transform parent { get => par; set => SetParent(value, true); }
	public void SetParent(Transform p) => SetParent(p, true);
	public void SetParent(Transform p, bool worldPositionStays)
	{
		if (IsNull(p)) p = null;
		if (p == par) return;
		for (Transform t = p; t != null; t = t.par) if (t == this) { Debug.LogError("SetParent: a transform cannot become its own child"); return; }
		bool wasActive = go.activeInHierarchy;
		Vector3 wp = position, ws = lossyScale; Quaternion wr = rotation;
		par?.kids.Remove(this);
		par = p;
		par?.kids.Add(this);
		if (worldPositionStays) { position = wp; rotation = wr; ls = par == null ? ws : Div(ws, par.lossyScale); }
		if (wasActive != go.activeInHierarchy) Engine.Propagate(go);
	}
	public Transform root { get { Transform t = this; while (t.par != null) t = t.par; return t; } }
	public int childCount => kids.Count;
	public Transform GetChild(int index) => kids[index];
	// Child by name, or by path "a/b" below this transform; inactive children too.
	public Transform Find(string n)
	{
		Transform cur = this;
		foreach (string part in n.Split('/'))
		{
			Transform next = null;
			foreach (Transform k in cur.kids) if (k.go.name == part) { next = k; break; }
			if (next == null) return null;
			cur = next;
		}
		return cur;
	}
	public int GetSiblingIndex() => par == null ? Engine.Roots().IndexOf(go) : par.kids.IndexOf(this);
	public void SetSiblingIndex(int index)
	{
		// On a root transform this does nothing. Unity reorders the root objects in the scene.
		if (par == null) return;
		par.kids.Remove(this);
		par.kids.Insert(Math.Max(0, Math.Min(index, par.kids.Count)), this);
	}
	public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);

	/// <summary>
	/// The rotation is always applied in local space, and relativeTo is ignored. Unity also
	/// supports rotating in world space.
	/// </summary>
	public void Rotate(float x, float y, float z, Space relativeTo = Space.Self) => localRotation = lr * Quaternion.Euler(x, y, z);
	public void LookAt(Transform target) => LookAt(target.position, Vector3.up);
	public void LookAt(Vector3 worldPosition, Vector3 worldUp) { Vector3 d = worldPosition - position; if (d.sqrMagnitude > 1e-10f) rotation = Quaternion.LookRotation(d, worldUp); }

	public IEnumerator GetEnumerator() => kids.ToArray().GetEnumerator();
}

// UI transform; here every GameObject's transform.
public sealed class RectTransform : Transform
{
	public Vector2 sizeDelta = new(100, 100);
	public Vector2 anchorMin = new(0.5f, 0.5f), anchorMax = new Vector2(0.5f, 0.5f), pivot = new Vector2(0.5f, 0.5f);
}
