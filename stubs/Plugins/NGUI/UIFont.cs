// Replacement for NGUI's UIFont: a plain bitmap-font asset that labels refer to.
using UnityEngine;

public class UIFont : MonoBehaviour
{
}
