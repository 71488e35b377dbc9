// Replacement for NGUI's TweenPosition: tweens the local position of its object.
using UnityEngine;

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	/// <summary>
	/// This always tweens local position; NGUI's worldSpace option is absent here.
	/// </summary>
	Vector3 value
	{
		get { return transform.localPosition; }
		set { transform.localPosition = value; }
	}

	protected override void OnUpdate(float _factor, bool _isFinished)
	{
		value = from * (1f - _factor) + to * _factor;
	}

	public static TweenPosition Begin(GameObject _go, float _duration, Vector3 _pos)
	{
		TweenPosition tComp = Begin<TweenPosition>(_go, _duration);
		tComp.from = tComp.value;
		tComp.to = _pos;
		return tComp;
	}
}
