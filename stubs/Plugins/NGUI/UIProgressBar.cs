// Replacement for NGUI's UIProgressBar: keeps a value 0..1 and runs onChange when it changes.
using System.Collections.Generic;
using UnityEngine;

public class UIProgressBar : UIWidgetContainer
{
	public List<EventDelegate> onChange = new List<EventDelegate>();

	float mValue = 1f;

	public float value
	{
		get { return mValue; }
		set
		{
			float tValue = Mathf.Clamp01(value);
			if (tValue == mValue) return;
			mValue = tValue;
			EventDelegate.Execute(onChange);
		}
	}
}
