// Replacement for NGUI's SpringPosition: eases its object's local position to a target, then turns itself off.
using UnityEngine;

public class SpringPosition : MonoBehaviour
{
	public Vector3 target = Vector3.zero;
	public float strength = 10f;

	void Update()
	{
		Vector3 tPos = transform.localPosition;
		tPos = Vector3.Lerp(tPos, target, Mathf.Clamp01(strength * RealTime.deltaTime));
		if ((target - tPos).sqrMagnitude < 0.01f)
		{
			tPos = target;
			enabled = false;
		}
		transform.localPosition = tPos;
	}

	internal static SpringPosition Begin(GameObject _go, Vector3 _pos, float _strength)
	{
		SpringPosition tSpring = _go.GetComponent<SpringPosition>();
		if (tSpring == null) tSpring = _go.AddComponent<SpringPosition>();
		tSpring.target = _pos;
		tSpring.strength = _strength;
		tSpring.enabled = true;
		return tSpring;
	}
}
