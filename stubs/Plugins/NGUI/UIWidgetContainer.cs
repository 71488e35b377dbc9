// Replacement for NGUI's UIWidgetContainer: the base of controls made of widgets.
using UnityEngine;

public abstract class UIWidgetContainer : MonoBehaviour
{
}
