// Replacement for NGUI's UIPanel: keeps its depth, sorting order and clipping (region, offset, softness).
using System.Collections.Generic;
using UnityEngine;

public class UIPanel : UIRect
{
	static List<UIPanel> mList = new List<UIPanel>();

	public bool widgetsAreStatic = false;

	public int depth { get; set; }
	public int sortingOrder { get; set; }
	public UIDrawCall.Clipping clipping { get; set; }
	public Vector4 baseClipRegion { get; set; } = new Vector4(0f, 0f, 300f, 200f);
	public Vector2 clipOffset { get; set; }
	public Vector2 clipSoftness { get; set; } = new Vector2(4f, 4f);

	// One more than the highest depth of the enabled panels.
	public static int nextUnusedDepth
	{
		get
		{
			int tDepth = int.MinValue;
			for (int i = 0; i < mList.Count; ++i)
			{
				tDepth = Mathf.Max(tDepth, mList[i].depth);
			}
			return tDepth == int.MinValue ? 0 : tDepth + 1;
		}
	}

	// The clipped area in the panel's space: centre x, y and size z, w.
	internal Vector4 finalClipRegion
	{
		get
		{
			Vector4 tRegion = baseClipRegion;
			return new Vector4(tRegion.x + clipOffset.x, tRegion.y + clipOffset.y, tRegion.z, tRegion.w);
		}
	}

	void OnEnable()
	{
		mList.Add(this);
	}

	void OnDisable()
	{
		mList.Remove(this);
	}

	// The move that brings a rectangle (in the panel's space) within the clipped area, or makes it cover the area when larger.
	internal Vector3 CalculateConstrainOffset(Vector2 _min, Vector2 _max)
	{
		if (clipping == UIDrawCall.Clipping.None) return Vector3.zero;
		Vector4 tClip = finalClipRegion;
		float tX = ConstrainAxis(_min.x, _max.x, tClip.x - tClip.z * 0.5f, tClip.x + tClip.z * 0.5f);
		float tY = ConstrainAxis(_min.y, _max.y, tClip.y - tClip.w * 0.5f, tClip.y + tClip.w * 0.5f);
		return new Vector3(tX, tY, 0f);
	}

	static float ConstrainAxis(float _min, float _max, float _areaMin, float _areaMax)
	{
		bool tLarger = _max - _min > _areaMax - _areaMin;
		if (tLarger ? _min > _areaMin : _min < _areaMin) return _areaMin - _min;
		if (tLarger ? _max < _areaMax : _max > _areaMax) return _areaMax - _max;
		return 0f;
	}
}
