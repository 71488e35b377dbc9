// Replacement for NGUI's UIScrollBar: a slider whose bar size is the shown part of a scroll view.
using UnityEngine;

public class UIScrollBar : UISlider
{
	float mSize = 1f;

	internal float barSize
	{
		get { return mSize; }
		set { mSize = Mathf.Clamp01(value); }
	}
}
