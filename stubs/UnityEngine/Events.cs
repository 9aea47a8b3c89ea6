// UnityEngine stand-in (part of stubs/, replacing the Unity engine which can't be had):
// UnityEngine.Events: UnityAction and UnityEvent.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events;

public delegate void UnityAction();
public delegate void UnityAction<T0>(T0 arg0);
public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

// Listeners run in the order added; a clone's listeners on objects inside the cloned hierarchy point at the clones.
[Serializable]
public abstract class UnityEventBase
{
	internal List<Delegate> calls = new();
	protected void Add(Delegate d) { if (d != null) calls.Add(d); }
	protected Delegate[] Snapshot() => calls.ToArray();
	internal UnityEventBase CloneFor(Dictionary<Object, Object> map)
	{
		var n = (UnityEventBase)MemberwiseClone();
		n.calls = new List<Delegate>();
		foreach (Delegate d in calls)
			n.calls.Add(d.Target is Object o && map.TryGetValue(o, out Object m) ? Delegate.CreateDelegate(d.GetType(), m, d.Method) : d);
		return n;
	}
}
[Serializable] public class UnityEvent : UnityEventBase
{
	public void AddListener(UnityAction call) => Add(call);
	public void Invoke() { foreach (UnityAction a in Snapshot()) a(); }
}
[Serializable] public class UnityEvent<T0> : UnityEventBase
{
	public void AddListener(UnityAction<T0> call) => Add(call);
	public void Invoke(T0 a0) { foreach (UnityAction<T0> a in Snapshot()) a(a0); }
}
