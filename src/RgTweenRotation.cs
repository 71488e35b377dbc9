/*
 * Turns an object through a fixed Euler-angle offset from its current local rotation. The angles
 * are interpolated linearly, not as quaternions, so an offset of 720 on z gives two full turns.
 * With _positive set, each negative offset is replaced by the matching angle in 0 to 360, so every
 * axis turns forward.
 */
using UnityEngine;

namespace mivitia.VeldeTor
{
	// 按欧拉角转动一个偏移量(可转过 360 度, 如旋转的光效), _positive 时各轴都按正方向转
	public class RgTweenRotation : UITweener
	{
		public Vector3 from;
		public Vector3 to;

		protected override void OnUpdate(float _factor, bool _isFinished)
		{
			transform.localEulerAngles = from * (1f - _factor) + to * _factor;
		}

		public static RgTweenRotation Begin(GameObject _go, float _duration, Vector3 _offset, bool _positive)
		{
			RgTweenRotation tComp = Begin<RgTweenRotation>(_go, _duration);
			if (_positive)
			{
				_offset = new Vector3(Positive(_offset.x), Positive(_offset.y), Positive(_offset.z));
			}
			tComp.from = _go.transform.localEulerAngles;
			tComp.to = tComp.from + _offset;
			// With zero duration, the final angle is applied at once and the tweener is disabled.
			if (_duration <= 0f)
			{
				tComp.Sample(1f, true);
				tComp.enabled = false;
			}
			return tComp;
		}

		static float Positive(float _angle)
		{
			// Example: -90 gives -90 - floor(-0.25)*360 = -90 + 360 = 270, and -450 gives -450 +
			// 720 = 270.
			return _angle >= 0f ? _angle : _angle - Mathf.Floor(_angle / 360f) * 360f;
		}
	}
}
