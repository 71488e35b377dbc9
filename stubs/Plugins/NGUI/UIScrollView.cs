// Replacement for NGUI's UIScrollView: moves its content under the clip area of its panel when dragged or when its scroll bars change.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	public enum Movement
	{
		Horizontal,
		Vertical,
		Unrestricted,
	}

	public enum DragEffect
	{
		None,
		Momentum,
		MomentumAndSpring,
	}

	public enum ShowCondition
	{
		Always,
		OnlyIfNeeded,
		WhenDragging,
	}

	public Movement movement = Movement.Horizontal;
	public DragEffect dragEffect = DragEffect.MomentumAndSpring;
	public bool iOSDragEmulation = true;
	public float momentumAmount = 35f;
	public bool disableDragIfFits = false;
	public ShowCondition showScrollBars = ShowCondition.OnlyIfNeeded;
	public UIProgressBar horizontalScrollBar;
	public UIProgressBar verticalScrollBar;

	UIPanel mPanel;
	bool mIgnoreCallbacks = false;

	UIPanel panel
	{
		get
		{
			if (mPanel == null) mPanel = GetComponent<UIPanel>();
			return mPanel;
		}
	}

	bool canMoveHorizontally { get { return movement != Movement.Vertical; } }
	bool canMoveVertically { get { return movement != Movement.Horizontal; } }

	// The content's widgets, in the scroll view's space.
	Bounds bounds
	{
		get { return NGUIMath.CalculateRelativeWidgetBounds(transform, transform); }
	}

	// True when the content is larger than the clip area along a direction it may move in.
	bool shouldMove
	{
		get
		{
			if (panel == null) return false;
			Vector4 tClip = panel.finalClipRegion;
			Vector3 tSize = bounds.size;
			return (canMoveHorizontally && tSize.x > tClip.z + 0.001f) || (canMoveVertically && tSize.y > tClip.w + 0.001f);
		}
	}

	// Moves the content; the clip area stays where it is.
	void MoveRelative(Vector3 _relative)
	{
		transform.localPosition += _relative;
		if (panel != null) panel.clipOffset -= new Vector2(_relative.x, _relative.y);
		UpdateScrollbars();
	}

	// Brings the content back within the clip area; true if it had to move.
	public bool RestrictWithinBounds(bool _instant)
	{
		if (panel == null) return false;
		Bounds tBounds = bounds;
		Vector3 tOffset = panel.CalculateConstrainOffset(tBounds.min, tBounds.max);
		if (!canMoveHorizontally) tOffset.x = 0f;
		if (!canMoveVertically) tOffset.y = 0f;
		if (tOffset.sqrMagnitude < 0.01f) return false;
		MoveRelative(tOffset);
		return true;
	}

	// Callback for the scroll bars' onChange: scrolls to where they point.
	public void OnScrollBar()
	{
		if (mIgnoreCallbacks) return;
		SetDragAmount(horizontalScrollBar != null ? horizontalScrollBar.value : 0f, verticalScrollBar != null ? verticalScrollBar.value : 0f);
	}

	// _x: 0 shows the left end, 1 the right end; _y: 0 shows the top, 1 the bottom.
	void SetDragAmount(float _x, float _y)
	{
		if (panel == null) return;
		Bounds tBounds = bounds;
		Vector4 tClip = panel.finalClipRegion;
		Vector3 tRelative = Vector3.zero;
		float tOverX = tBounds.size.x - tClip.z;
		float tOverY = tBounds.size.y - tClip.w;
		if (canMoveHorizontally && tOverX > 0f) tRelative.x = (tClip.x - tClip.z * 0.5f - _x * tOverX) - tBounds.min.x;
		if (canMoveVertically && tOverY > 0f) tRelative.y = (tClip.y + tClip.w * 0.5f + _y * tOverY) - tBounds.max.y;
		MoveRelative(tRelative);
	}

	void UpdateScrollbars()
	{
		if (panel == null || (horizontalScrollBar == null && verticalScrollBar == null)) return;
		Bounds tBounds = bounds;
		Vector4 tClip = panel.finalClipRegion;
		mIgnoreCallbacks = true;
		if (horizontalScrollBar != null)
		{
			float tOver = tBounds.size.x - tClip.z;
			horizontalScrollBar.value = tOver > 0f ? (tClip.x - tClip.z * 0.5f - tBounds.min.x) / tOver : 0f;
			UIScrollBar tBar = horizontalScrollBar as UIScrollBar;
			if (tBar != null) tBar.barSize = tBounds.size.x > 0f ? tClip.z / tBounds.size.x : 1f;
		}
		if (verticalScrollBar != null)
		{
			float tOver = tBounds.size.y - tClip.w;
			verticalScrollBar.value = tOver > 0f ? (tBounds.max.y - tClip.y - tClip.w * 0.5f) / tOver : 0f;
			UIScrollBar tBar = verticalScrollBar as UIScrollBar;
			if (tBar != null) tBar.barSize = tBounds.size.y > 0f ? tClip.w / tBounds.size.y : 1f;
		}
		mIgnoreCallbacks = false;
	}

	// From UIDragScrollView: the content settles within the clip area when let go.
	internal void Press(bool _pressed)
	{
		if (!_pressed) RestrictWithinBounds(false);
	}

	// From UIDragScrollView: a drag by _delta screen pixels.
	internal void Drag(Vector2 _delta)
	{
		if (disableDragIfFits && !shouldMove) return;
		Transform tSpace = transform.parent != null ? transform.parent : transform;
		Vector2 tMove = NGUIMath.ScreenToPixels(_delta, tSpace) - NGUIMath.ScreenToPixels(Vector2.zero, tSpace);
		MoveRelative(new Vector3(canMoveHorizontally ? tMove.x : 0f, canMoveVertically ? tMove.y : 0f, 0f));
		if (dragEffect != DragEffect.MomentumAndSpring) RestrictWithinBounds(true);
	}
}
