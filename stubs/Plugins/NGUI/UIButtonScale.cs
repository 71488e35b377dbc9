// Replacement for NGUI's UIButtonScale: scales the target while its object is pressed or hovered.
using UnityEngine;

public class UIButtonScale : MonoBehaviour
{
	public Transform tweenTarget;
	public Vector3 hover = new Vector3(1.1f, 1.1f, 1.1f);
	public Vector3 pressed = new Vector3(1.05f, 1.05f, 1.05f);
	public float duration = 0.2f;

	Vector3 mScale;
	bool mStarted = false;

	void Start()
	{
		if (tweenTarget == null) tweenTarget = transform;
		mScale = tweenTarget.localScale;
		mStarted = true;
	}

	/// <summary>
	/// On release this gives the base scale even while hovered; NGUI gives the hover scale.
	/// </summary>
	void OnPress(bool _isPressed)
	{
		if (enabled && mStarted) TweenScale.Begin(tweenTarget.gameObject, duration, _isPressed ? Vector3.Scale(mScale, pressed) : mScale);
	}

	void OnHover(bool _isOver)
	{
		if (enabled && mStarted) TweenScale.Begin(tweenTarget.gameObject, duration, _isOver ? Vector3.Scale(mScale, hover) : mScale);
	}
}
