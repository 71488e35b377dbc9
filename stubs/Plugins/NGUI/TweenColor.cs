// Replacement for NGUI's TweenColor: tweens the colour of the widget on its object.
using UnityEngine;

public class TweenColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;

	UIWidget mWidget;

	Color value
	{
		// This stub tints only a UIWidget; NGUI's TweenColor also tints lights and renderer
		// materials.
		get
		{
			if (mWidget == null) mWidget = GetComponent<UIWidget>();
			return mWidget != null ? mWidget.color : Color.white;
		}
		set
		{
			if (mWidget == null) mWidget = GetComponent<UIWidget>();
			if (mWidget != null) mWidget.color = value;
		}
	}

	protected override void OnUpdate(float _factor, bool _isFinished)
	{
		value = Color.Lerp(from, to, _factor);
	}

	public static TweenColor Begin(GameObject _go, float _duration, Color _color)
	{
		TweenColor tComp = Begin<TweenColor>(_go, _duration);
		tComp.from = tComp.value;
		tComp.to = _color;
		return tComp;
	}
}
