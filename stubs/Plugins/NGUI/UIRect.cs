// Replacement for NGUI's UIRect: the common base of widgets and panels.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
}
