// Replacement for NGUI's UIEventListener: turns the OnClick/OnPress/OnDrag/OnDragEnd messages sent to its object into delegate calls.
using UnityEngine;

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);
	public delegate void BoolDelegate(GameObject go, bool state);
	public delegate void VectorDelegate(GameObject go, Vector2 delta);

	public object parameter;

	public VoidDelegate onClick;
	public BoolDelegate onPress;
	public VectorDelegate onDrag;
	public VoidDelegate onDragEnd;

	// Only an enabled listener on an object with an enabled collider answers.
	bool isListening
	{
		get
		{
			Collider tCol = GetComponent<Collider>();
			return enabled && tCol != null && tCol.enabled;
		}
	}

	void OnClick()
	{
		if (isListening && onClick != null) onClick(gameObject);
	}

	void OnPress(bool _isPressed)
	{
		if (isListening && onPress != null) onPress(gameObject, _isPressed);
	}

	void OnDrag(Vector2 _delta)
	{
		if (isListening && onDrag != null) onDrag(gameObject, _delta);
	}

	void OnDragEnd()
	{
		if (isListening && onDragEnd != null) onDragEnd(gameObject);
	}

	public static UIEventListener Get(GameObject _go)
	{
		UIEventListener tListener = _go.GetComponent<UIEventListener>();
		if (tListener == null) tListener = _go.AddComponent<UIEventListener>();
		return tListener;
	}
}
