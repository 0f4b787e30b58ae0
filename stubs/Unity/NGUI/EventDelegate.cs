// Stand-in for NGUI's EventDelegate (a callback run in lists), the AnimationOrTween enum and RealTime
// (unscaled frame time).
using System.Collections.Generic;
using UnityEngine;

public class EventDelegate
{
	public delegate void Callback();

	readonly Callback mCallback;

	public EventDelegate(Callback call) { mCallback = call; }

	public static void Execute(List<EventDelegate> list)
	{
		foreach (EventDelegate d in list.ToArray()) d.mCallback();
	}

	public static EventDelegate Add(List<EventDelegate> list, Callback callback)
	{
		foreach (EventDelegate d in list) if (d.mCallback.Equals(callback)) return d;
		EventDelegate ed = new EventDelegate(callback);
		list.Add(ed);
		return ed;
	}
}

namespace AnimationOrTween
{
	public enum DisableCondition { DisableAfterReverse = -1, DoNotDisable = 0, DisableAfterForward = 1 }
}

public static class RealTime
{
	// One frame of unscaled time, as the host advances realtimeSinceStartup.
	public static float deltaTime { get { return Host.FrameTime; } }
}
