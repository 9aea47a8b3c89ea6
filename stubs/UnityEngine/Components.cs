// UnityEngine stand-in (part of stubs/, replacing the Unity engine which can't be had):
// Camera, audio, renderers, canvas group and the physics (the 2D step, circle/sphere overlap tests).
using System;
using System.Collections.Generic;

namespace UnityEngine;

// Orthographic; screen pixels map to world units around the camera position (screen centre = camera).
public class Camera : Behaviour
{
	public bool orthographic = true;
	public float orthographicSize = 400;
	public static Camera main
	{
		get
		{
			Camera first = null;
			foreach (GameObject g in Engine.objects)
			{
				if (g.dead || !g.activeInHierarchy) continue;
				Camera c = g.GetComponent<Camera>();
				if (c == null || !c.enabled) continue;
				if (g.CompareTag("MainCamera")) return c;
				first = first ?? c;
			}
			return first;
		}
	}
	float Scale => orthographicSize * 2 / Screen.height;
	public Vector3 ScreenToWorldPoint(Vector3 p)
	{
		Vector3 c = transform.position;
		return new(c.x + (p.x - Screen.width / 2f) * Scale, c.y + (p.y - Screen.height / 2f) * Scale, c.z + p.z);
	}
	public Vector3 WorldToScreenPoint(Vector3 p)
	{
		Vector3 c = transform.position;
		return new((p.x - c.x) / Scale + Screen.width / 2f, (p.y - c.y) / Scale + Screen.height / 2f, p.z - c.z);
	}
}

// No sound device: Play does nothing.
public class AudioSource : Behaviour
{
	public void Play() { }
}

public class Renderer : Component { }

public sealed class CanvasGroup : Behaviour { public float alpha = 1; public bool interactable = true, ignoreParentGroups; }

// ---- physics: Physics2D.Step moves the 2D bodies; 3D keeps values ----

public sealed class Rigidbody2D : Component
{
	public Vector2 velocity;
	public float gravityScale = 1, mass = 1;
	public void AddForce(Vector2 force) { if (mass > 0) velocity += force / mass; }
}

public sealed class Rigidbody : Component { public bool isKinematic; }

public abstract class Collider : Behaviour
{
	public bool isTrigger;
	internal abstract Vector3 LocalCenter { get; }
	internal abstract float LocalRadius { get; }
	internal Vector3 WorldCenter => transform.TransformPoint(LocalCenter);
	internal float WorldRadius { get { Vector3 s = transform.lossyScale; return LocalRadius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); } }
}
public sealed class SphereCollider : Collider { public float radius = 0.5f; public Vector3 center; internal override Vector3 LocalCenter => center; internal override float LocalRadius => radius; }

public abstract class Collider2D : Behaviour
{
	public bool isTrigger;
	public Vector2 offset;
	internal abstract float LocalRadius { get; }
	internal Vector2 WorldCenter => transform.TransformPoint(offset);
	internal float WorldRadius { get { Vector3 s = transform.lossyScale; return LocalRadius * Math.Max(Math.Abs(s.x), Math.Abs(s.y)); } }
	public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>(true);
	public bool OverlapPoint(Vector2 point) => (point - WorldCenter).sqrMagnitude <= WorldRadius * WorldRadius;
}
public sealed class CircleCollider2D : Collider2D { public float radius = 0.5f; internal override float LocalRadius => radius; }
// A circle of half its diagonal to triggers and Raycast; a wall to Physics2D.Step.
public sealed class BoxCollider2D : Collider2D { public Vector2 size = Vector2.one; internal override float LocalRadius => size.magnitude / 2; }

public struct RaycastHit2D
{
	public Collider2D collider;
	public Vector2 point, normal;
	public Transform transform => collider != null ? collider.transform : null;
}


public static class Physics2D
{
	public static Vector2 gravity = new(0, -9.81f);
	static HashSet<long> touching = new();

	static bool Usable(Behaviour c) => !c.dead && c.enabled && c.go.activeInHierarchy;

	// A point test: the first enabled 2D collider whose circle holds origin and whose layer is in the mask.
	public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = -1)
	{
		foreach (Component c in Engine.colliders.ToArray())
			if (c is Collider2D col && Usable(col) && (layerMask & (1 << col.go.layer)) != 0 && col.OverlapPoint(origin))
				return new RaycastHit2D { collider = col, point = origin, normal = -direction.normalized };
		return new();
	}

	// After the FixedUpdates: the bodies' circles fall (gravity times gravityScale) and move by their velocity, push
	// each other apart and meet the walls (body-less boxes, solid across their thinner side, axis a) a few times over;
	// the move made becomes the velocity. Triggers are not solid.
	internal static void Step(float dt)
	{
		var circles = new List<CircleCollider2D>();
		var bodies = new List<Rigidbody2D>();
		var walls = new List<(int a, float lo, float hi)>();
		foreach (Component c in Engine.colliders)
			if (c is Collider2D col && Usable(col) && !col.isTrigger)
			{
				Rigidbody2D body = col.attachedRigidbody;
				if (body == null && col is BoxCollider2D box)
				{
					int a = box.size.x < box.size.y ? 0 : 1;
					walls.Add((a, box.WorldCenter[a] - box.size[a] / 2, box.WorldCenter[a] + box.size[a] / 2));
				}
				else if (col is CircleCollider2D circle && body != null) { circles.Add(circle); bodies.Add(body); }
			}
		int n = circles.Count;
		Vector2[] o = new Vector2[n], p = new Vector2[n];
		var r = new float[n];
		for (int i = 0; i < n; i++)
		{
			o[i] = circles[i].transform.position;
			r[i] = circles[i].WorldRadius;
			p[i] = o[i] + (bodies[i].velocity + gravity * bodies[i].gravityScale * dt) * dt;
		}
		for (int it = 0; it < 6; it++)
		{
			for (int i = 0; i < n; i++)
				for (int j = i + 1; j < n; j++)
				{
					Vector2 d = p[j] - p[i];
					float min = r[i] + r[j], dd = d.sqrMagnitude, dist = (float)Math.Sqrt(dd);
					if (dd >= min * min) continue;
					Vector2 push = (dist > 0.001f ? d / dist : Vector2.right) * ((min - dist) * 0.5f);
					p[i] -= push;
					p[j] += push;
					Roll(i, j, min - dist);
				}
			for (int i = 0; i < n; i++)
				foreach (var w in walls)
				{
					float s = o[i][w.a] < (w.lo + w.hi) / 2 ? -1 : 1, face = s < 0 ? w.lo : w.hi;
					if ((p[i][w.a] - face) * s < r[i]) p[i][w.a] = face + s * r[i];
				}
		}
		for (int i = 0; i < n; i++)
		{
			bodies[i].velocity = Vector2.ClampMagnitude((p[i] - o[i]) / dt * 0.98f, 1200f);
			circles[i].transform.position = p[i];
		}

		// Two circles pressed on a wall across an axis of the gravity, rolling along it: the rear one climbs the one
		// ahead by part of their overlap, the more the gravity leans.
		void Roll(int i, int j, float lift)
		{
			lift *= Math.Min(Math.Abs(gravity.x), Math.Abs(gravity.y)) / Math.Max(gravity.magnitude, 0.001f);
			for (int a = 1; a >= 0 && lift > 0; a--)
			{
				float s = Mathf.Sign(gravity[a]);
				bool On(int k) { float q = p[k][a] + s * (r[k] + 1); return walls.Exists(w => w.a == a && q >= w.lo && q <= w.hi); }
				if (On(i) && On(j)) p[(p[j][1 - a] - p[i][1 - a]) * gravity[1 - a] < 0 ? j : i][a] -= s * lift;
			}
		}
	}

	// Sends OnTriggerEnter2D / OnTriggerEnter when a pair with a trigger starts to overlap.
	internal static void CheckTriggers()
	{
		var now = new HashSet<long>();
		var list = Engine.colliders.FindAll(c => Usable((Behaviour)c));
		var enters = new List<KeyValuePair<Component, Component>>();
		for (int i = 0; i < list.Count; i++)
			for (int j = i + 1; j < list.Count; j++)
			{
				Component a = list[i], b = list[j];
				if (a.go == b.go || !Overlap(a, b)) continue;
				Component body = Body(a);
				if (body != null && body == Body(b)) continue;   // colliders of one body never meet
				long key = a.id < b.id ? ((long)a.id << 32) | (uint)b.id : ((long)b.id << 32) | (uint)a.id;
				now.Add(key);
				if (!touching.Contains(key)) enters.Add(new KeyValuePair<Component, Component>(a, b));
			}
		touching = now;
		foreach (var p in enters)
		{
			string msg = p.Key is Collider2D ? "OnTriggerEnter2D" : "OnTriggerEnter";
			if (!p.Key.dead && !p.Value.dead) Engine.SendToObject(p.Key.go, msg, p.Value);
			if (!p.Key.dead && !p.Value.dead) Engine.SendToObject(p.Value.go, msg, p.Key);
		}
	}

	static Component Body(Component c) => c is Collider2D ? c.GetComponentInParent<Rigidbody2D>(true) : c.GetComponentInParent<Rigidbody>(true);

	static bool Overlap(Component a, Component b)
	{
		if (a is Collider2D a2 && b is Collider2D b2)
		{
			if (!a2.isTrigger && !b2.isTrigger) return false;
			float r = a2.WorldRadius + b2.WorldRadius;
			return (a2.WorldCenter - b2.WorldCenter).sqrMagnitude <= r * r;
		}
		if (a is Collider a3 && b is Collider b3)
		{
			if (!a3.isTrigger && !b3.isTrigger) return false;
			float r = a3.WorldRadius + b3.WorldRadius;
			return (a3.WorldCenter - b3.WorldCenter).sqrMagnitude <= r * r;
		}
		return false;
	}

	internal static void ResetState() { touching.Clear(); gravity = new Vector2(0, -9.81f); }
}
