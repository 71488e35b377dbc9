// Replacement for NGUI's TweenHeight: tweens the height of a widget.
using UnityEngine;

/// <summary>
/// No widget here reads 0 and writes nothing, where NGUI's TweenHeight throws.
/// </summary>
public class TweenHeight : UITweener
{
	public int from = 100;
	public int to = 100;

	UIWidget mWidget;

	int value
	{
		get
		{
			if (mWidget == null) mWidget = GetComponent<UIWidget>();
			return mWidget != null ? mWidget.height : 0;
		}
		set
		{
			if (mWidget == null) mWidget = GetComponent<UIWidget>();
			if (mWidget != null) mWidget.height = value;
		}
	}

	protected override void OnUpdate(float _factor, bool _isFinished)
	{
		value = Mathf.RoundToInt(from * (1f - _factor) + to * _factor);
	}

	public static TweenHeight Begin(UIWidget _widget, float _duration, int _height)
	{
		TweenHeight tComp = Begin<TweenHeight>(_widget.gameObject, _duration);
		tComp.mWidget = _widget;
		tComp.from = _widget.height;
		tComp.to = _height;
		return tComp;
	}
}
