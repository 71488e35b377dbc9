// Replacement for NGUI's RealTime: the frame time that ignores Time.timeScale.
using UnityEngine;

public class RealTime : MonoBehaviour
{
	public static float deltaTime
	{
		get { return Time.unscaledDeltaTime; }
	}
}
