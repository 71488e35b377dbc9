// Replacement for NGUI's TweenScale: tweens the local scale of its object.
using UnityEngine;

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	Vector3 value
	{
		get { return transform.localScale; }
		set { transform.localScale = value; }
	}

	protected override void OnUpdate(float _factor, bool _isFinished)
	{
		value = from * (1f - _factor) + to * _factor;
	}

	public static TweenScale Begin(GameObject _go, float _duration, Vector3 _scale)
	{
		TweenScale tComp = Begin<TweenScale>(_go, _duration);
		tComp.from = tComp.value;
		tComp.to = _scale;
		return tComp;
	}
}
