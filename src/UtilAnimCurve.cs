/*
 * Holds one Inspector-edited AnimationCurve for other components to read.
 */
using UnityEngine;

[AddComponentMenu("Rg/UtilAnimCurve")]
public class UtilAnimCurve : MonoBehaviour
{
	public AnimationCurve animationCurve;
}
