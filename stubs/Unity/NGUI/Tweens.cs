// Stand-ins for NGUI's tweeners (UITweener, TweenPosition, TweenRotation), UIPlayTween and
// UIPlayAnimation. A tweener jumps to its end state when played and fires onFinished at once.
using System.Collections.Generic;
using AnimationOrTween;
using UnityEngine;

public class UITweener : MonoBehaviour
{
	public static UITweener current;
	public float duration = 1f;
	public int tweenGroup;
	public AnimationCurve animationCurve;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	bool mForward = true;
	internal bool mPlaying;

	// Puts the target at this point of the tween (0 = from, 1 = to).
	protected virtual void OnUpdate(float factor) { }

	public void PlayForward() { Play(true); }
	public void PlayReverse() { Play(false); }

	// Ends at "to" going forward, at "from" in reverse; then the tweener is done and disabled.
	public void Play(bool forward)
	{
		mForward = forward;
		mPlaying = true;
		try
		{
			enabled = true;
			OnUpdate(forward ? 1f : 0f);
			UITweener prev = current;
			current = this;
			try { EventDelegate.Execute(onFinished); }
			finally { current = prev; }
			enabled = false;
		}
		finally { mPlaying = false; }
	}

	// Enabling a tweener plays it in its last direction, as NGUI does.
	protected virtual void OnEnable() { if (!mPlaying) Play(mForward); }
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;
	protected override void OnUpdate(float f) { transform.localPosition = Vector3.Lerp(from, to, f); }
}

public class TweenRotation : UITweener
{
	public Vector3 from;
	public Vector3 to;
	protected override void OnUpdate(float f) { transform.localRotation = Quaternion.Euler(Vector3.Lerp(from, to, f)); }
}

public class UIPlayTween : MonoBehaviour
{
	public static UIPlayTween current;
	public GameObject tweenTarget;
	public int tweenGroup;
	public bool includeChildren;
	// Stand-in defaults: a panel shows on Play(true) and hides on Play(false) unless the scene says otherwise.
	public EnableCondition ifDisabledOnPlay = EnableCondition.EnableThenPlay;
	public DisableCondition disableWhenFinished = DisableCondition.DisableAfterReverse;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	// Turns the target on, plays its tweeners of tweenGroup to their end, turns the target off
	// where disableWhenFinished says so and fires onFinished. A hidden target that would be turned
	// off at the end is not turned on in between.
	public void Play(bool forward)
	{
		GameObject go = tweenTarget != null ? tweenTarget : gameObject;
		bool disable = (forward && disableWhenFinished == DisableCondition.DisableAfterForward)
			|| (!forward && disableWhenFinished == DisableCondition.DisableAfterReverse);
		if (!go.activeInHierarchy && ifDisabledOnPlay != EnableCondition.EnableThenPlay) return;
		List<UITweener> tws = new List<UITweener>();
		foreach (UITweener tw in includeChildren ? go.GetComponentsInChildren<UITweener>(true) : go.GetComponents<UITweener>())
			if (tw.tweenGroup == tweenGroup) tws.Add(tw);
		if (!go.activeInHierarchy && !disable)
		{
			// The tweeners played below don't also play on being enabled.
			foreach (UITweener tw in tws) tw.mPlaying = true;
			try { go.SetActive(true); }
			finally { foreach (UITweener tw in tws) tw.mPlaying = false; }
		}
		foreach (UITweener tw in tws) tw.Play(forward);
		if (disable && go.activeSelf) go.SetActive(false);
		UIPlayTween prev = current;
		current = this;
		try { EventDelegate.Execute(onFinished); }
		finally { current = prev; }
	}
}

public class UIPlayAnimation : MonoBehaviour
{
	public static UIPlayAnimation current;
	public Animation target;
	public Animator animator;
	public string clipName;
	public EnableCondition ifDisabledOnPlay = EnableCondition.EnableThenPlay;
	public DisableCondition disableWhenFinished = DisableCondition.DoNotDisable;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	// Turns the animated object on; the clip counts as finished at once, so it is turned off where
	// disableWhenFinished says so and onFinished fires.
	public void Play(bool forward, bool onlyIfDifferent)
	{
		GameObject go = target != null ? target.gameObject : animator != null ? animator.gameObject : gameObject;
		if (!go.activeInHierarchy)
		{
			if (ifDisabledOnPlay != EnableCondition.EnableThenPlay) return;
			go.SetActive(true);
		}
		if ((forward && disableWhenFinished == DisableCondition.DisableAfterForward)
			|| (!forward && disableWhenFinished == DisableCondition.DisableAfterReverse)) go.SetActive(false);
		UIPlayAnimation prev = current;
		current = this;
		try { EventDelegate.Execute(onFinished); }
		finally { current = prev; }
	}
}
