// Stand-ins for NGUI's input controls: UIToggle (value, radio groups, onChange), UIInput (value,
// onChange, onSubmit), UIProgressBar and UISlider (value), and the scroll/drag pieces, which do nothing here.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : MonoBehaviour
{
	public static UIToggle current;
	public int group;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	public bool mStarted;
	bool mIsActive;

	// Before Start (or with mStarted cleared) the value is stored without notice. After that it
	// fires onChange and turns the rest of its group off; a grouped toggle is not turned off by
	// setting false.
	public bool value
	{
		get { return mIsActive; }
		set
		{
			if (!mStarted) mIsActive = value;
			else if (group == 0 || value) Set(value);
		}
	}

	void Start()
	{
		mStarted = true;
		if (mIsActive) { mIsActive = false; Set(true); }
	}

	// A tap switches it, as a click on the toggle does.
	void OnClick() { if (enabled) value = !value; }

	void Set(bool state)
	{
		if (state == mIsActive) return;
		if (state && group != 0)
			foreach (UIToggle t in Host.LiveObjects(typeof(UIToggle)))
				if (t != this && t.group == group && t.mIsActive && t.isActiveAndEnabled) t.Set(false);
		mIsActive = state;
		UIToggle prev = current;
		current = this;
		try { EventDelegate.Execute(onChange); }
		finally { current = prev; }
	}
}

public class UIInput : MonoBehaviour
{
	public static UIInput current;
	public int characterLimit;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	public List<EventDelegate> onSubmit = new List<EventDelegate>();
	string mValue = "";

	// Setting a different text fires onChange.
	public string value
	{
		get { return mValue; }
		set
		{
			if (value == null) value = "";
			if (value == mValue) return;
			mValue = value;
			UIInput prev = current;
			current = this;
			try { EventDelegate.Execute(onChange); }
			finally { current = prev; }
		}
	}
}

public class UIProgressBar : MonoBehaviour
{
	public UIWidget backgroundWidget;
	public UIWidget foregroundWidget;
	float mValue = 1f;
	public float value { get { return mValue; } set { mValue = Mathf.Clamp01(value); } }
}

public class UISlider : UIProgressBar { }

public class UIScrollView : MonoBehaviour
{
	public void ResetPosition() { }
}

public class UIDragScrollView : MonoBehaviour
{
	public UIScrollView scrollView;
}

public class UIDraggableCamera : MonoBehaviour { }

public class UIDragCamera : MonoBehaviour
{
	public UIDraggableCamera draggableCamera;
}

public class UICamera : MonoBehaviour
{
	// Input groups matter to touches only; here taps come from the player, so nothing to keep.
	public static void SetGoGroupIndex(GameObject go, int index) { }
}

public static class NGUITools
{
	public static AudioListener mListener;
}

public class UIPlaySound : MonoBehaviour
{
	// Audio is silent here.
	public void Play() { }
}
