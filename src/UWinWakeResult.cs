/*
 * Shows an awakening result: the unit before and after side by side, three of their stats, and any
 * skills the new unit gained. A confirm button returns to the pet window. Init builds the frame
 * and the button; UpdateCont then fills mCont from the two units and can be called again to
 * redraw.
 */
using UnityEngine;

namespace mivitia.VeldeTor
{
	// 觉醒结果: 觉醒前后的式神、能力值对比与觉醒后获得的技能, 确认后回到式神界面
	public class UWinWakeResult : UWin
	{
		public UMain mRt;
		public RgContainer mWinCont;
		private RgContainer mCont;

		public override void Init(UMain _uMain)
		{
			mRt = _uMain;
			UtilUI.CreateColorCoverLayer(this);
			mWinCont = RgCreator.CreateContainer(this, "mWinCont", 0, 0, 0);
			mWinCont.SetPanel(false).depth = 3;

			RgSprite tBg = RgCreator.CreateSprite(mWinCont, Cf.Path_Atlas_Base + "Base", "panel_bg_7", 0, 0, 1);
			tBg.SetStyle(UIBasicSprite.Type.Sliced);
			tBg.SetWH(700, 520);
			tBg.GetCollider();
			RgCreator.CreateSprite(mWinCont, Cf.Path_Atlas_Base + "Base", "panel_name_bg", 0, 250, 2);
			RgCreator.CreateSprite(mWinCont, Cf.Path_Atlas_Text + "Text", "juexing", 0, 252, 4);

			RgSprite tBtn = RgCreator.CreateSprite(mWinCont, Cf.Path_Atlas_Base + "Base", "bg_3", 0, -210, 9);
			RgCreator.CreateSprite(mWinCont, Cf.Path_Atlas_Text + "Text", "queren", 0, -210, 10);
			tBtn.GetEventLis(false).onClick += CloseWin;

			UtilUI.SetWinScaleEffect(mWinCont, null);
		}

		//_before 觉醒前, _after 觉醒后
		public void UpdateCont(RDUnit _before, RDUnit _after)
		{
			// The previous content is cleared first; if either unit is null, the body stays empty.
			mCont = UtilG.Destory(mCont);
			mCont = RgCreator.CreateContainer(mWinCont, "mCont", 0, 0, 3);
			if (_before == null || _after == null)
			{
				return;
			}
			AddUnit(_before, -180);
			AddUnit(_after, 180);
			RgSprite tArrow = RgCreator.CreateSprite(mCont, Cf.Path_Atlas_Base + "Base", "flag_1", 0, 130, 2);
			tArrow.tf.localEulerAngles = new Vector3(0, 0, 180);

			// Val prefers the current stat and falls back to the base one, so hp 0 with hpBase
			// 1200 shows 1200.
			float[] tOld = { Val(_before.hp, _before.hpBase), Val(_before.atk, _before.atkBase), Val(_before.def, _before.defBase) };
			float[] tNew = { Val(_after.hp, _after.hpBase), Val(_after.atk, _after.atkBase), Val(_after.def, _after.defBase) };
			for (int i = 0; i < tOld.Length; i++)
			{
				// Three rows 34 apart, starting at y 20; the label text id is 11 plus the row
				// index, and the new value is wrapped in a color tag.
				string tText = Lang.inst().Get(1, 11 + i) + "  " + (int)tOld[i] + "  →  [00ff00]" + (int)tNew[i] + "[-]";
				RgCreator.CreateText(mCont, tText, 0, 20 - i * 34, 2, 22, UIWidget.Pivot.Center, 0, 0xFAECBBFF);
			}

			//觉醒后新增的技能
			float tY = -90;
			foreach (RDSkill tSkill in _after.skillList)
			{
				// Only skills whose id is missing from the before unit are listed, each 34 below
				// the last, starting at y -90.
				if (_before.skillList.Exists(_s => _s.id == tSkill.id))
				{
					continue;
				}
				RgCreator.CreateText(mCont, Lang.inst().Get(2, 359) + "：[" + tSkill.name + "]", 0, tY, 2, 22, UIWidget.Pivot.Center, 0, 0xFAECBBFF);
				tY -= 34;
			}
		}

		private void AddUnit(RDUnit _unit, float _x)
		{
			UtilIcon.GetUnitIconImage(_unit, mCont, _x, 140, 2, 1.2f, 0, null, null, false);
			UWinTool.GetUnitStar(_unit, mCont, _x - 34, 176, 6, 0, 22, false);
			RgCreator.CreateText(mCont, _unit.name, _x, 70, 2, 22, UIWidget.Pivot.Center, 0, 0xFAECBBFF);
		}

		private static float Val(float _value, float _base)
		{
			return _value > 0 ? _value : _base;
		}

		public override void CloseWin(GameObject _go)
		{
			base.CloseWin(_go);
			mRt.RemoveWinWakeResult();
			mRt.UpdateWinPet();
		}
	}
}
