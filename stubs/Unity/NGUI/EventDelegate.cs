// Stand-in for NGUI's EventDelegate (a callback or a target + method name, run in lists), the
// AnimationOrTween enums and RealTime (unscaled frame time).
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class EventDelegate
{
	public delegate void Callback();

	public MonoBehaviour target;
	public string methodName;
	Callback mCallback;

	public EventDelegate() { }
	public EventDelegate(Callback call) { mCallback = call; }
	public EventDelegate(MonoBehaviour target, string methodName) { this.target = target; this.methodName = methodName; }

	// Calls the callback, or the named parameterless method (public or not) on the target.
	public void Execute()
	{
		if (mCallback != null) { mCallback(); return; }
		if (target == null || string.IsNullOrEmpty(methodName)) return;
		MethodInfo m = null;
		for (System.Type t = target.GetType(); m == null && t != null; t = t.BaseType)
			m = t.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, System.Type.EmptyTypes, null);
		if (m == null) { Debug.LogError("EventDelegate: " + target.GetType().Name + " has no method " + methodName); return; }
		try { m.Invoke(target, null); }
		catch (TargetInvocationException e) { throw e.InnerException; }
	}

	bool Same(Callback call) { return mCallback != null && mCallback.Equals(call); }

	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		foreach (EventDelegate d in list.ToArray()) if (d != null) d.Execute();
	}

	public static EventDelegate Add(List<EventDelegate> list, Callback callback)
	{
		foreach (EventDelegate d in list) if (d.Same(callback)) return d;
		EventDelegate ed = new EventDelegate(callback);
		list.Add(ed);
		return ed;
	}
}

namespace AnimationOrTween
{
	public enum EnableCondition { DoNothing, EnableThenPlay, IgnoreDisabledState }
	public enum DisableCondition { DisableAfterReverse = -1, DoNotDisable = 0, DisableAfterForward = 1 }
}

public static class RealTime
{
	// One frame of unscaled time, as the host advances realtimeSinceStartup.
	public static float deltaTime { get { return Host.FrameTime; } }
}
