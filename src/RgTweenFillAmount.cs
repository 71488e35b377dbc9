/*
 * Animates a sprite's fill amount through NGUI's UITweener. Begin takes the sprite's current fill
 * as the start value, so a new tween continues from where the bar is now. A zero or negative
 * duration jumps straight to the end value and disables the tween.
 */
using UnityEngine;

namespace mivitia.VeldeTor
{
	// 填充量渐变(进度条, 冷却遮罩), 作用在 RgSprite 的 UISprite 上
	public class RgTweenFillAmount : UITweener
	{
		public float from = 1f;
		public float to = 1f;

		RgSprite mRgSprite;
		UIBasicSprite mSprite;

		/// <summary>
		/// Linear in the eased factor: from 1 to 0 at factor 0.25 gives 0.75.
		/// </summary>
		protected override void OnUpdate(float _factor, bool _isFinished)
		{
			mSprite.fillAmount = Mathf.Lerp(from, to, _factor);
		}

		public static RgTweenFillAmount Begin(RgSprite _rgSprite, float _duration, float _to)
		{
			RgTweenFillAmount tComp = Begin<RgTweenFillAmount>(_rgSprite.go, _duration);
			tComp.mRgSprite = _rgSprite;
			// The GameObject must carry a UIBasicSprite, since OnUpdate writes to it on every
			// frame.
			tComp.mSprite = _rgSprite.go.GetComponent<UIBasicSprite>();
			tComp.from = tComp.mSprite.fillAmount;
			tComp.to = _to;
			if (_duration <= 0f)
			{
				// Applies the final value now so the sprite is correct without waiting a frame.
				tComp.Sample(1f, true);
				tComp.enabled = false;
			}
			return tComp;
		}

		//渐变所在的图
		public static implicit operator RgSprite(RgTweenFillAmount _tween)
		{
			// A null tween converts to a null sprite instead of throwing.
			return _tween != null ? _tween.mRgSprite : null;
		}
	}
}
