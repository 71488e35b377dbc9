// Replacement for NGUI's NGUIMath: colour from 0xRRGGBBAA, screen to UI coordinates, bounds of widgets.
using UnityEngine;

public static class NGUIMath
{
	public static Color HexToColor(uint _val)
	{
		return new Color(((_val >> 24) & 0xFF) / 255f, ((_val >> 16) & 0xFF) / 255f, ((_val >> 8) & 0xFF) / 255f, (_val & 0xFF) / 255f);
	}

	// A screen position in the local space of _relativeTo, through the camera that draws its layer.
	public static Vector2 ScreenToPixels(Vector2 _pos, Transform _relativeTo)
	{
		Camera tCam = FindCameraForLayer(_relativeTo.gameObject.layer);
		if (tCam == null) return _pos;
		Vector3 tWorld = tCam.ScreenToWorldPoint(new Vector3(_pos.x, _pos.y, 0f));
		return _relativeTo.InverseTransformPoint(tWorld);
	}

	// The active widgets under _content (itself included), in the space of _relativeTo.
	internal static Bounds CalculateRelativeWidgetBounds(Transform _relativeTo, Transform _content)
	{
		UIWidget[] tWidgets = _content.GetComponentsInChildren<UIWidget>();
		Bounds tBounds = new Bounds(Vector3.zero, Vector3.zero);
		bool tFound = false;
		for (int i = 0; i < tWidgets.Length; ++i)
		{
			if (!tWidgets[i].enabled) continue;
			Vector3[] tCorners = tWidgets[i].localCorners;
			for (int j = 0; j < tCorners.Length; ++j)
			{
				Vector3 tPoint = _relativeTo.InverseTransformPoint(tWidgets[i].transform.TransformPoint(tCorners[j]));
				if (tFound) tBounds.Encapsulate(tPoint);
				else tBounds = new Bounds(tPoint, Vector3.zero);
				tFound = true;
			}
		}
		return tBounds;
	}

	// The camera with a UICamera that draws the layer, else any camera that does.
	static Camera FindCameraForLayer(int _layer)
	{
		Camera tFound = null;
		foreach (Camera tCam in Camera.allCameras)
		{
			if ((tCam.cullingMask & (1 << _layer)) == 0) continue;
			if (tCam.GetComponent<UICamera>() != null) return tCam;
			if (tFound == null) tFound = tCam;
		}
		return tFound;
	}
}
