// Stand-ins for NGUI's tweeners (UITweener, TweenPosition, TweenRotation), UIPlayTween and
// UIPlayAnimation. A tweener jumps to its end state when played.
using System.Collections.Generic;
using AnimationOrTween;
using UnityEngine;

public class UITweener : MonoBehaviour
{
	public float duration = 1f;
	public int tweenGroup;
	public AnimationCurve animationCurve;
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

public class TweenRotation : UITweener { }

public class UIPlayTween : MonoBehaviour
{
	public GameObject tweenTarget;
	public int tweenGroup;
	// Stand-in default: a panel hides on Play(false) unless the scene says otherwise.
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
		List<UITweener> tws = new List<UITweener>();
		foreach (UITweener tw in go.GetComponents<UITweener>())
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
		EventDelegate.Execute(onFinished);
	}
}

public class UIPlayAnimation : MonoBehaviour
{
	// The clip counts as finished at once, so playing only turns the animated object on.
	public void Play(bool forward, bool onlyIfDifferent) { gameObject.SetActive(true); }
}
