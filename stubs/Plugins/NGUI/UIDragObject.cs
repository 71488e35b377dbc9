// Replacement for NGUI's UIDragObject: drags a target along dragMovement, with momentum, kept within its panel if asked.
using UnityEngine;

/// <summary>
/// There is no scroll-wheel handling here, unlike NGUI's UIDragObject, which moves the target on
/// OnScroll by scrollMomentum.
/// </summary>
public class UIDragObject : MonoBehaviour
{
	public enum DragEffect
	{
		None,
		Momentum,
		MomentumAndSpring,
	}

	public Transform target;
	public float momentumAmount = 35f;
	public bool restrictWithinPanel = false;
	public DragEffect dragEffect = DragEffect.MomentumAndSpring;

	Vector3 mDragMovement = Vector3.one;
	Vector3 mMomentum = Vector3.zero;
	bool mPressed = false;

	public Vector3 dragMovement
	{
		get { return mDragMovement; }
		set { mDragMovement = value; }
	}

	public void CancelMovement()
	{
		mMomentum = Vector3.zero;
		mPressed = false;
	}

	void OnPress(bool _pressed)
	{
		if (!enabled || target == null) return;
		mPressed = _pressed;
		if (_pressed)
		{
			mMomentum = Vector3.zero;
			SpringPosition tSpring = target.GetComponent<SpringPosition>();
			if (tSpring != null) tSpring.enabled = false;
		}
		else if (dragEffect == DragEffect.None || mMomentum.sqrMagnitude < 0.01f)
		{
			Restrict();
		}
	}

	/// <summary>
	/// The screen delta is mapped with NGUIMath.ScreenToPixels in the parent's space; NGUI's
	/// UIDragObject instead projects the touch ray onto a plane through the target.
	/// </summary>
	void OnDrag(Vector2 _delta)
	{
		if (!enabled || target == null) return;
		Transform tSpace = target.parent != null ? target.parent : target;
		Vector3 tMove = NGUIMath.ScreenToPixels(_delta, tSpace) - NGUIMath.ScreenToPixels(Vector2.zero, tSpace);
		tMove = Vector3.Scale(tMove, mDragMovement);
		target.localPosition += tMove;
		mMomentum = Vector3.Lerp(mMomentum, tMove * (momentumAmount * 0.02f), 0.5f);
		if (restrictWithinPanel && dragEffect != DragEffect.MomentumAndSpring) Restrict();
	}

	void Update()
	{
		if (mPressed || target == null || dragEffect == DragEffect.None || mMomentum.sqrMagnitude < 0.01f) return;
		float tDelta = RealTime.deltaTime;
		target.localPosition += mMomentum * Mathf.Clamp01(tDelta * 10f);
		mMomentum *= Mathf.Clamp01(1f - tDelta * 9f);
		if (mMomentum.sqrMagnitude < 0.01f)
		{
			mMomentum = Vector3.zero;
			Restrict();
		}
	}

	// Keeps the target's widgets within the clip area of the panel above it.
	void Restrict()
	{
		if (!restrictWithinPanel || target == null) return;
		UIPanel tPanel = null;
		for (Transform tTf = target.parent; tTf != null && tPanel == null; tTf = tTf.parent) tPanel = tTf.GetComponent<UIPanel>();
		if (tPanel == null) return;
		Bounds tBounds = NGUIMath.CalculateRelativeWidgetBounds(tPanel.transform, target);
		Vector3 tOffset = Vector3.Scale(tPanel.CalculateConstrainOffset(tBounds.min, tBounds.max), mDragMovement);
		if (tOffset.sqrMagnitude < 0.01f) return;
		Vector3 tWorld = tPanel.transform.TransformPoint(tOffset) - tPanel.transform.TransformPoint(Vector3.zero);
		Vector3 tPos = target.localPosition + target.parent.InverseTransformPoint(target.parent.position + tWorld);
		if (dragEffect == DragEffect.MomentumAndSpring) SpringPosition.Begin(target.gameObject, tPos, 13f);
		else target.localPosition = tPos;
	}
}
