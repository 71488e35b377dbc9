// Replacement for NGUI's UICamera: keeps the event settings of a camera; taps reach objects as messages (OnClick...).
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public enum EventType
	{
		World_3D,
		UI_3D,
	}

	public EventType eventType = EventType.UI_3D;
	public LayerMask eventReceiverMask = -1;
	public bool eventsGoToColliders = false;
	public bool allowMultiTouch = true;
	public float mouseClickThreshold = 10f;
	public float touchClickThreshold = 40f;
	public float touchDragThreshold = 40f;
}
