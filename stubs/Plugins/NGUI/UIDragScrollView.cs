// Replacement for NGUI's UIDragScrollView: hands the presses and drags its object receives on to a scroll view.
using UnityEngine;

public class UIDragScrollView : MonoBehaviour
{
	public UIScrollView scrollView;

	void OnPress(bool _pressed)
	{
		if (enabled && scrollView != null) scrollView.Press(_pressed);
	}

	void OnDrag(Vector2 _delta)
	{
		if (enabled && scrollView != null) scrollView.Drag(_delta);
	}
}
