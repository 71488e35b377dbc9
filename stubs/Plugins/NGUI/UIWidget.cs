// Replacement for NGUI's UIWidget: keeps colour, size, pivot and depth of a UI element; draws nothing.
using UnityEngine;

public class UIWidget : UIRect
{
	public enum Pivot
	{
		TopLeft,
		Top,
		TopRight,
		Left,
		Center,
		Right,
		BottomLeft,
		Bottom,
		BottomRight,
	}

	public bool autoResizeBoxCollider = false;

	Color mColor = Color.white;
	Pivot mPivot = Pivot.Center;
	protected int mWidth = 100;
	protected int mHeight = 100;
	int mDepth = 0;

	public Color color
	{
		get { return mColor; }
		set { mColor = value; }
	}

	public Pivot pivot
	{
		get { return mPivot; }
		set
		{
			mPivot = value;
			if (autoResizeBoxCollider) ResizeCollider();
		}
	}

	public int width
	{
		get { return mWidth; }
		set { SetSize(value, mHeight); }
	}

	public int height
	{
		get { return mHeight; }
		set { SetSize(mWidth, value); }
	}

	public int depth
	{
		get { return mDepth; }
		set { mDepth = value; }
	}

	// The pivot as a fraction of the size: (0,0) bottom-left, (1,1) top-right.
	internal Vector2 pivotOffset
	{
		get
		{
			float tX = (mPivot == Pivot.TopLeft || mPivot == Pivot.Left || mPivot == Pivot.BottomLeft) ? 0f :
				(mPivot == Pivot.TopRight || mPivot == Pivot.Right || mPivot == Pivot.BottomRight) ? 1f : 0.5f;
			float tY = (mPivot == Pivot.BottomLeft || mPivot == Pivot.Bottom || mPivot == Pivot.BottomRight) ? 0f :
				(mPivot == Pivot.TopLeft || mPivot == Pivot.Top || mPivot == Pivot.TopRight) ? 1f : 0.5f;
			return new Vector2(tX, tY);
		}
	}

	// Bottom-left, top-left, top-right, bottom-right, in the widget's own space.
	internal Vector3[] localCorners
	{
		get
		{
			Vector2 tOffset = pivotOffset;
			float tX0 = -tOffset.x * mWidth;
			float tY0 = -tOffset.y * mHeight;
			float tX1 = tX0 + mWidth;
			float tY1 = tY0 + mHeight;
			return new Vector3[] { new Vector3(tX0, tY0, 0f), new Vector3(tX0, tY1, 0f), new Vector3(tX1, tY1, 0f), new Vector3(tX1, tY0, 0f) };
		}
	}

	protected virtual void SetSize(int _width, int _height)
	{
		mWidth = Mathf.Max(_width, 2);
		mHeight = Mathf.Max(_height, 2);
		if (autoResizeBoxCollider) ResizeCollider();
	}

	// Fits the box collider of the object to the widget's rectangle.
	public void ResizeCollider()
	{
		BoxCollider tBox = GetComponent<BoxCollider>();
		if (tBox == null) return;
		Vector2 tOffset = pivotOffset;
		tBox.center = new Vector3((0.5f - tOffset.x) * mWidth, (0.5f - tOffset.y) * mHeight, 0f);
		tBox.size = new Vector3(mWidth, mHeight, 0f);
	}

	// Puts the widget on whole pixels.
	public virtual void MakePixelPerfect()
	{
		Vector3 tPos = transform.localPosition;
		tPos.x = Mathf.Round(tPos.x);
		tPos.y = Mathf.Round(tPos.y);
		transform.localPosition = tPos;
	}
}
