/*
 * Base for building info windows. Init creates mWinCont and then calls the subclass's AddStatic,
 * which fills the window through AddInfo and AddBtn. Every exit goes through Leave: it slides the
 * portrait out, plays the window's exit effect, calls the subclass's RemoveSelf and then runs the
 * continuation. CloseWin is the continuation that restores the main screen.
 */
using UnityEngine;

namespace mivitia.VeldeTor
{
	// 建筑信息界面的共同样子: 立绘、名称、建筑图、说明与关闭; 按钮先退场再去对应界面
	public abstract class UWinBuildMes : UWin
	{
		public UMain mRt;
		public RgContainer mWinCont;
		protected RgContainer mBgCont;

		public override void Init(UMain _uMain)
		{
			mRt = _uMain;
			UtilUI.CreateColorCoverLayer(this);
			mWinCont = RgCreator.CreateContainer(this, "mWinCont", 0, 0, 0);
			mWinCont.SetPanel(false).depth = 3;
			// AddStatic runs after mWinCont exists, because AddInfo and AddBtn place their sprites
			// in it.
			AddStatic();
			UtilUI.SetWinNewEffect2(mWinCont, null);
		}

		protected abstract void AddStatic();

		protected abstract void RemoveSelf();

		//_painted 立绘序号(0 用面板底图), _title 名称图, _tex 建筑图, _build 取说明的建筑
		protected void AddInfo(int _painted, string _title, string _tex, Cf.BuildEnum _build)
		{
			RgSprite tBg = RgCreator.CreateSprite(mWinCont, Cf.Path_Atlas_Base + "Base", "panel_bg_7", 242, -6, 1);
			tBg.SetStyle(UIBasicSprite.Type.Sliced);
			tBg.SetWH(458, 626);

			// A positive _painted picks a pet portrait, otherwise a plain panel. Either starts
			// off-screen at x -1000 and slides in to -323.
			mBgCont = _painted > 0 ? UWinTool.CreatPetPainted(this, -1000, -86, 5, _painted, 1, true, 2) : UtilIcon.CreatePanelBg(this, -1000, -86, 2);
			UtilUI.ContLeftShowEffect(mBgCont, -323, 0.35f);

			RgSprite tClose = RgCreator.CreateSprite(mWinCont, Cf.Path_Atlas_Base + "Base", "close_btn", 418, 284, 5);
			tClose.GetEventLis().onClick += CloseWin;

			RgCreator.CreateSprite(mWinCont, Cf.Path_Atlas_Base + "Base", "panel_name_bg", 248, 290, 2);
			RgCreator.CreateSprite(mWinCont, Cf.Path_Atlas_Text + "Text", _title, 248, 292, 4);
			RgCreator.CreateTexture(mWinCont, Cf.Path_ExternalTextures + _tex, _tex, 242, 113, 2);

			UtilIcon.GetResourceIcon(mWinCont, -57.5f, 233, 3, Cf.ItemKindEnum.Gem);
			UtilIcon.GetResourceIcon(mWinCont, -57.5f, 273, 3, Cf.ItemKindEnum.Gold);

			RgSprite tDescBg = RgCreator.CreateSprite(mWinCont, Cf.Path_Atlas_Base + "Base", "panel_bg_1", 242, -131, 2);
			tDescBg.SetStyle(UIBasicSprite.Type.Sliced);
			tDescBg.SetWH(426, 188);
			// The description comes from the building record for _build and wraps at 404 width.
			RgLabel tDesc = RgCreator.CreateText(mWinCont, RDBuild.GetById(_build).desc, 40, -49, 10, 18, UIWidget.Pivot.TopLeft).SetMaxWidth(404);
			tDesc.SetSpacling(1, 5);
			tDesc.SetShadow(Color.black);
		}

		//底部按钮: _text 文字图; 点下先退场再 _then, _then 为 null 则同关闭
		protected RgSprite AddBtn(string _text, float _x, int _width, MDele.MCallback _then)
		{
			RgSprite tBtn = RgCreator.CreateSprite(mWinCont, Cf.Path_Atlas_Base + "Base", "bg_3", _x, -266, 9);
			tBtn.SetStyle(UIBasicSprite.Type.Sliced);
			tBtn.SetWH(_width, 66);
			RgCreator.CreateSprite(mWinCont, Cf.Path_Atlas_Text + "Text", _text, _x, -266, 10);
			RgSprite tPress = UtilUI.AddPressEffect(mWinCont, "bg_3", _x, -266, 9);
			tPress.SetStyle(UIBasicSprite.Type.Sliced);
			tPress.SetWH(_width, 66);
			// The pressed overlay stays hidden except while the button is held.
			tPress.active = false;
			UIEventListener tLis = tBtn.GetEventLis(false);
			tLis.onPress += (GameObject _go, bool _press) => { tPress.active = _press; };
			tLis.onClick += (GameObject _go) =>
			{
				// A null continuation falls back to the full close path, so the main screen is
				// still restored.
				if (_then == null) CloseWin(_go);
				else Leave(_then);
			};
			return tBtn;
		}

		protected void Leave(MDele.MCallback _then)
		{
			UtilUI.ContLeftOutEffect(mBgCont, -1000, 0.35f);
			// RemoveSelf runs only after the exit effect ends, and before the continuation opens
			// the next window.
			UtilUI.SetWinNewEffect3(mWinCont, () =>
			{
				RemoveSelf();
				_then();
			});
		}

		public override void CloseWin(GameObject _go)
		{
			// Closing is a Leave whose continuation removes the background and restores the main
			// screen.
			Leave(() =>
			{
				mRt.RemoveUBg();
				mRt.UpdateInitial(false);
			});
		}
	}
}
