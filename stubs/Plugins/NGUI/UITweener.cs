// Replacement for NGUI's UITweener: base of the tweens, moves a factor 0..1 over duration (after delay) and fires onFinished.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Method
	{
		Linear,
		EaseIn,
		EaseOut,
		EaseInOut,
		BounceIn,
	}

	public enum Style
	{
		Once,
		Loop,
		PingPong,
	}

	public Method method = Method.Linear;
	public Style style = Style.Once;
	public bool ignoreTimeScale = true;
	public float delay = 0f;
	public float duration = 1f;
	public int tweenGroup = 0;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	bool mStarted = false;
	float mDelayLeft = 0f;
	float mAmountPerDelta = 1000f;
	float mFactor = 0f;

	// The factor's change per second; its sign is the direction of play.
	float amountPerDelta
	{
		get
		{
			float tAmount = duration > 0f ? 1f / duration : 1000f;
			mAmountPerDelta = mAmountPerDelta < 0f ? -tAmount : tAmount;
			return mAmountPerDelta;
		}
	}

	void Update()
	{
		float tDelta = ignoreTimeScale ? RealTime.deltaTime : Time.deltaTime;
		if (!mStarted)
		{
			mStarted = true;
			mDelayLeft = delay;
			tDelta = 0f;
		}
		if (mDelayLeft > 0f)
		{
			mDelayLeft -= tDelta;
			if (mDelayLeft > 0f) return;
			tDelta = -mDelayLeft;
			mDelayLeft = 0f;
		}

		float tAmount = amountPerDelta;
		mFactor += tAmount * tDelta;

		if (style == Style.Loop)
		{
			if (mFactor > 1f || mFactor < 0f) mFactor -= Mathf.Floor(mFactor);
		}
		else if (style == Style.PingPong)
		{
			if (mFactor > 1f)
			{
				mFactor = 1f - (mFactor - Mathf.Floor(mFactor));
				mAmountPerDelta = -tAmount;
			}
			else if (mFactor < 0f)
			{
				mFactor = -mFactor;
				mFactor -= Mathf.Floor(mFactor);
				mAmountPerDelta = -tAmount;
			}
		}

		if (style == Style.Once && (duration <= 0f || mFactor > 1f || mFactor < 0f))
		{
			mFactor = duration <= 0f ? (tAmount > 0f ? 1f : 0f) : Mathf.Clamp01(mFactor);
			Sample(mFactor, true);
			enabled = false;
			Finish();
		}
		else
		{
			Sample(mFactor, false);
		}
	}

	// Callbacks added while finishing go to a fresh list; the old ones that are not oneShot stay.
	void Finish()
	{
		List<EventDelegate> tList = onFinished;
		onFinished = new List<EventDelegate>();
		EventDelegate.Execute(tList);
		for (int i = 0; i < tList.Count; ++i)
		{
			if (tList[i] != null && !tList[i].oneShot && !onFinished.Contains(tList[i])) onFinished.Add(tList[i]);
		}
	}

	public void Sample(float _factor, bool _isFinished)
	{
		float tVal = Mathf.Clamp01(_factor);
		switch (method)
		{
			case Method.EaseIn:
				tVal = 1f - Mathf.Sin(0.5f * Mathf.PI * (1f - tVal));
				break;
			case Method.EaseOut:
				tVal = Mathf.Sin(0.5f * Mathf.PI * tVal);
				break;
			case Method.EaseInOut:
				// Ease-in-out here is a half cosine (0.25 gives about 0.146), while NGUI uses the
				// factor minus sin(2π·factor)/2π (0.25 gives about 0.091), so mid-curve values
				// differ.
				tVal = 0.5f - 0.5f * Mathf.Cos(Mathf.PI * tVal);
				break;
			case Method.BounceIn:
				tVal = 1f - Bounce(1f - tVal);
				break;
		}
		// No animation curve is applied after the easing, unlike NGUI, which passes the value
		// through animationCurve.
		OnUpdate(tVal, _isFinished);
	}

	static float Bounce(float _val)
	{
		if (_val < 1f / 2.75f) return 7.5625f * _val * _val;
		if (_val < 2f / 2.75f) { _val -= 1.5f / 2.75f; return 7.5625f * _val * _val + 0.75f; }
		if (_val < 2.5f / 2.75f) { _val -= 2.25f / 2.75f; return 7.5625f * _val * _val + 0.9375f; }
		_val -= 2.625f / 2.75f;
		return 7.5625f * _val * _val + 0.984375f;
	}

	public void PlayForward() { Play(true); }

	public void PlayReverse() { Play(false); }

	/// <summary>
	/// Only sets the direction and enables; NGUI's Play also runs Update at once and restarts the
	/// delay when the tween was disabled.
	/// </summary>
	public void Play(bool _forward)
	{
		mAmountPerDelta = Mathf.Abs(amountPerDelta);
		if (!_forward) mAmountPerDelta = -mAmountPerDelta;
		enabled = true;
	}

	public void Toggle()
	{
		if (mFactor > 0f) mAmountPerDelta = -amountPerDelta;
		else mAmountPerDelta = Mathf.Abs(amountPerDelta);
		enabled = true;
	}

	public void ResetToBeginning()
	{
		mStarted = false;
		mFactor = amountPerDelta < 0f ? 1f : 0f;
		Sample(mFactor, false);
	}

	protected abstract void OnUpdate(float _factor, bool _isFinished);

	// Restarts the tween of group 0 of type T on the object (adds one if there is none), forward, style Once.
	public static T Begin<T>(GameObject _go, float _duration) where T : UITweener
	{
		T tComp = null;
		T[] tComps = _go.GetComponents<T>();
		for (int i = 0; i < tComps.Length; ++i)
		{
			if (tComps[i].tweenGroup == 0)
			{
				tComp = tComps[i];
				break;
			}
		}
		if (tComp == null) tComp = _go.AddComponent<T>();
		tComp.mStarted = false;
		tComp.duration = _duration;
		tComp.mFactor = 0f;
		tComp.mAmountPerDelta = Mathf.Abs(tComp.amountPerDelta);
		tComp.style = Style.Once;
		tComp.enabled = true;
		return tComp;
	}
}
