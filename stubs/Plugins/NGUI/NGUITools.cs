// Replacement for NGUI's NGUITools: only the collider helper.
using UnityEngine;

public static class NGUITools
{
	// Gives the object a box collider (if it has none) fitted to its widget, or to the widgets under it.
	public static void AddWidgetCollider(GameObject _go)
	{
		if (_go == null) return;
		Collider tCol = _go.GetComponent<Collider>();
		BoxCollider tBox = tCol as BoxCollider;
		UIWidget tWidget = _go.GetComponent<UIWidget>();
		if (tBox == null)
		{
			if (tCol != null) Object.Destroy(tCol);
			tBox = _go.AddComponent<BoxCollider>();
			if (tWidget != null) tWidget.autoResizeBoxCollider = true;
		}
		if (tWidget != null)
		{
			tWidget.ResizeCollider();
			return;
		}
		Bounds tBounds = NGUIMath.CalculateRelativeWidgetBounds(_go.transform, _go.transform);
		tBox.center = tBounds.center;
		tBox.size = new Vector3(tBounds.size.x, tBounds.size.y, 0f);
	}
}
