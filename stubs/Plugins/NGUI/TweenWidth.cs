// Replacement for NGUI's TweenWidth: tweens the width of a widget.
using UnityEngine;

public class TweenWidth : UITweener
{
	public int from = 100;
	public int to = 100;

	UIWidget mWidget;

	/// <summary>
	/// No widget here reads 0 and writes nothing, where NGUI's TweenWidth throws.
	/// </summary>
	int value
	{
		get
		{
			if (mWidget == null) mWidget = GetComponent<UIWidget>();
			return mWidget != null ? mWidget.width : 0;
		}
		set
		{
			if (mWidget == null) mWidget = GetComponent<UIWidget>();
			if (mWidget != null) mWidget.width = value;
		}
	}

	protected override void OnUpdate(float _factor, bool _isFinished)
	{
		value = Mathf.RoundToInt(from * (1f - _factor) + to * _factor);
	}

	public static TweenWidth Begin(UIWidget _widget, float _duration, int _width)
	{
		TweenWidth tComp = Begin<TweenWidth>(_widget.gameObject, _duration);
		tComp.mWidget = _widget;
		tComp.from = _widget.width;
		tComp.to = _width;
		return tComp;
	}
}
