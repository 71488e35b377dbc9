/*
 * Shows or hides a right-anchored "go" sprite. When shown it fades in (unless shown at once) and
 * bobs sideways. When hidden it either switches off at once or fades out and then deactivates.
 */
using UnityEngine;

namespace mivitia.VeldeTor
{
	// 战斗界面: 清完一波敌人后, 右侧提示队伍向前推进的 "GO GO GO"
	public class UFight : RgContainer
	{
		/// <summary>
		/// X offset from the right anchor; the sprite bobs between this and 30 units further right.
		/// </summary>
		const float GO_X = -150;

		public UMain mRt;
		RgContainer mGoCont;
		RgSprite mGoSprite;
		bool mShown;

		public void Init(UMain _uMain)
		{
			mRt = _uMain;

			mGoCont = RgCreator.CreateContainer(this, "mGoCont");
			mGoCont.RegulateAdapter(UIWidget.Pivot.Right);
			mGoSprite = RgCreator.CreateSprite(mGoCont, "internalNGUI/Atlas/Fight/Fight", "fight_go", GO_X, 0, 1);
			mGoCont.active = false;
		}

		//_show 显示或隐藏, _immediately 不做渐变
		public void GoGoGoMotion(bool _show, bool _immediately)
		{
			mShown = _show;
			if (_show)
			{
				mGoCont.active = true;
				mGoSprite.SetAlpha(_immediately ? 1f : 0.01f);
				if (!_immediately)
				{
					mGoSprite.SetTweenTowardAlpha(1f, 0.3f, UITweener.Style.Once);
				}
				mGoSprite.X = GO_X;
				// Resetting X first makes every ping-pong start from GO_X.
				mGoSprite.SetTweenTowardPos(GO_X + 30, 0, 0.4f, UITweener.Style.PingPong);
			}
			else if (_immediately || !mGoCont.active)
			{
				// Hides without a fade when asked to, or when the sprite is already inactive and a
				// fade would be pointless.
				mGoCont.active = false;
			}
			else
			{
				TweenColor tTween = mGoSprite.SetTweenTowardAlpha(0.01f, 0.3f, UITweener.Style.Once);
				EventDelegate.Add(tTween.onFinished, delegate() {
					// mShown is checked at fade end, so a show request made during the fade-out
					// wins.
					mGoCont.active = mShown;
				}, true);
			}
		}
	}
}
