// Stand-in for GoKit: Go.to tweens float or Vector3 properties/fields of a target (e.g. a
// Transform's position) over its duration in game time, ticked by the engine's frame loop, with
// onUpdate and onComplete. Transform.shake only logs.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Each enum holds one member, where GoKit's enums offer several; Cube is the only primitive kind
/// below, likewise.
/// </summary>
public enum GoEaseType { Linear }
public enum GoShakeType { Position }

public class GoTweenConfig
{
	internal class Prop { public string name; public object end; public bool relative; }
	internal List<Prop> props = new List<Prop>();
	internal float delay;
	internal Action<AbstractGoTween> onUpdateAction, onCompleteAction;

	GoTweenConfig Add(string name, object end, bool isRelative)
	{
		props.Add(new Prop { name = name, end = end, relative = isRelative });
		return this;
	}
	public GoTweenConfig position(Vector3 endValue, bool isRelative = false) { return Add("position", endValue, isRelative); }
	public GoTweenConfig floatProp(string propertyName, float endValue, bool isRelative = false) { return Add(propertyName, endValue, isRelative); }
	// Linear is the only ease the game asks for, and the one every tween here runs.
	public GoTweenConfig setEaseType(GoEaseType easeType) { return this; }
	public GoTweenConfig setDelay(float seconds) { delay = seconds; return this; }
	public GoTweenConfig onUpdate(Action<AbstractGoTween> action) { onUpdateAction = action; return this; }
	public GoTweenConfig onComplete(Action<AbstractGoTween> action) { onCompleteAction = action; return this; }
}

public abstract class AbstractGoTween
{
	internal bool destroyed;
	// Stops the tween where it is; no more callbacks.
	public void destroy() { destroyed = true; }
	internal abstract bool Tick(float dt);
}

public class GoTween : AbstractGoTween
{
	readonly object target;
	readonly float duration;
	readonly GoTweenConfig config;
	float elapsed;
	object[] starts;

	internal GoTween(object target, float duration, GoTweenConfig config)
	{
		this.target = target; this.duration = duration; this.config = config;
	}

	// Returns false once the tween is over (finished, destroyed, or its target destroyed).
	internal override bool Tick(float dt)
	{
		if (destroyed || (target is UnityEngine.Object o && o == null)) return false;
		elapsed += dt;
		if (elapsed < config.delay) return true;
		if (starts == null)
		{
			starts = new object[config.props.Count];
			for (int i = 0; i < starts.Length; i++) starts[i] = Get(config.props[i].name);
		}
		float t = duration <= 0 ? 1f : Mathf.Clamp01((elapsed - config.delay) / duration);
		for (int i = 0; i < starts.Length; i++)
		{
			GoTweenConfig.Prop p = config.props[i];
			if (starts[i] is float fs)
			{
				float e = (float)p.end + (p.relative ? fs : 0f);
				Set(p.name, fs + (e - fs) * t);
			}
			else if (starts[i] is Vector3 vs)
			{
				Vector3 e = (Vector3)p.end + (p.relative ? vs : Vector3.zero);
				Set(p.name, Vector3.Lerp(vs, e, t));
			}
		}
		if (config.onUpdateAction != null) config.onUpdateAction(this);
		if (t < 1f || destroyed) return !destroyed;
		destroyed = true;
		if (config.onCompleteAction != null) config.onCompleteAction(this);
		return false;
	}

	const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

	object Get(string name)
	{
		PropertyInfo pi = target.GetType().GetProperty(name, Flags);
		if (pi != null) return pi.GetValue(target, null);
		FieldInfo fi = target.GetType().GetField(name, Flags);
		if (fi != null) return fi.GetValue(target);
		throw new ArgumentException("GoTween: " + target.GetType().Name + " has no property " + name);
	}

	void Set(string name, object value)
	{
		PropertyInfo pi = target.GetType().GetProperty(name, Flags);
		if (pi != null) pi.SetValue(target, value, null);
		else target.GetType().GetField(name, Flags).SetValue(target, value);
	}
}

public static class Go
{
	static readonly List<AbstractGoTween> tweens = new List<AbstractGoTween>();

	public static GoTween to(object target, float duration, GoTweenConfig config)
	{
		GoTween tween = new GoTween(target, duration, config);
		tweens.Add(tween);
		// Subscribing this way keeps one hook, also after Host.Reset cleared the hooks.
		Host.OnUpdate -= Tick;
		Host.OnUpdate += Tick;
		return tween;
	}

	static void Tick()
	{
		foreach (AbstractGoTween tw in tweens.ToArray())
		{
			bool alive;
			try { alive = tw.Tick(Time.deltaTime); }
			catch (Exception e) { Debug.LogException(e); alive = false; }
			if (!alive) tweens.Remove(tw);
		}
	}
}

public static class GoKitTweenExtensions
{
	public static void shake(this Transform self, float duration, Vector3 shakeMagnitude, GoShakeType shakeType = GoShakeType.Position, int frameMod = 1, bool useLocalProperties = false)
	{
		Debug.Log("shake " + self.name + " " + shakeType + " " + shakeMagnitude + " for " + duration + "s");
	}
}
