/*
 * Shows a dimming cover layer. ShowCover fades it in to 0.6 alpha, or fades it out and deactivates
 * it once the fade ends.
 */
using UnityEngine;

namespace mivitia.VeldeTor
{
	// 战斗场景与操作菜单之间的遮罩层, 显示时压暗场景并挡住对场景的点击
	public class UCover : RgContainer
	{
		public UMain mRt;
		RgSprite mCover;
		bool mShown;

		public void Init(UMain _uMain)
		{
			mRt = _uMain;

			mCover = UtilUI.CreateCoverLayer(this, 0x00000099);
			mCover.active = false;
		}

		public void ShowCover(bool _show)
		{
			mShown = _show;
			if (_show)
			{
				mCover.active = true;
				mCover.SetAlpha(0.01f);
				mCover.SetTweenTowardAlpha(0.6f, 0.3f, UITweener.Style.Once);
			}
			else if (mCover.active)
			{
				TweenColor tTween = mCover.SetTweenTowardAlpha(0.01f, 0.3f, UITweener.Style.Once);
				EventDelegate.Add(tTween.onFinished, delegate() {
					// mShown is read when the fade finishes, so a ShowCover(true) during the
					// fade-out keeps the cover active.
					mCover.active = mShown;
				}, true);
			}
		}
	}
}
