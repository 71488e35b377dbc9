// Replacement for NGUI's UIButtonColor: tints the target's widget while its object is pressed, then brings the colour back.
using UnityEngine;

public class UIButtonColor : UIWidgetContainer
{
	static readonly Color mPressedTint = new Color(0.72f, 0.64f, 0.48f);

	public GameObject tweenTarget;
	public float duration = 0.2f;

	Color mDefaultColor = Color.white;
	bool mPressed = false;

	void OnPress(bool _isPressed)
	{
		if (!enabled) return;
		if (tweenTarget == null) tweenTarget = gameObject;
		UIWidget tWidget = tweenTarget.GetComponent<UIWidget>();
		if (tWidget == null || _isPressed == mPressed) return;
		mPressed = _isPressed;
		if (_isPressed)
		{
			mDefaultColor = tWidget.color;
			Color tColor = mPressedTint;
			tColor.a = mDefaultColor.a;
			TweenColor.Begin(tweenTarget, duration, tColor);
		}
		else
		{
			TweenColor.Begin(tweenTarget, duration, mDefaultColor);
		}
	}
}
