// Replacement for NGUI's TweenVolume: tweens the volume of the audio source on its object.
using UnityEngine;

public class TweenVolume : UITweener
{
	public float from = 1f;
	public float to = 1f;

	AudioSource mSource;

	float value
	{
		get
		{
			if (mSource == null) mSource = GetComponent<AudioSource>();
			return mSource != null ? mSource.volume : 0f;
		}
		set
		{
			if (mSource == null) mSource = GetComponent<AudioSource>();
			if (mSource != null) mSource.volume = value;
		}
	}

	protected override void OnUpdate(float _factor, bool _isFinished)
	{
		value = from * (1f - _factor) + to * _factor;
	}

	public static TweenVolume Begin(GameObject _go, float _duration, float _targetVolume)
	{
		TweenVolume tComp = Begin<TweenVolume>(_go, _duration);
		tComp.from = tComp.value;
		tComp.to = _targetVolume;
		return tComp;
	}
}
