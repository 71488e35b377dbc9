/*
 * Lucky cat window. Init builds the frame and the resource labels and requests "plutus"; the cat
 * and the info panel appear only when AddCat and AddMes are called. Tapping the cat checks the use
 * count and the dCub.g balance, then asks for confirmation and sends o1. AddMes stores dCub.s in
 * mGold, and ShowText reports the change against that stored value, so ShowText must run before
 * AddMes refreshes it.
 */
using UnityEngine;

namespace mivitia.VeldeTor
{
	// 招财猫: plutus 取 Dt.dZhaocaimao (n 今日已摇/可摇次数"a/b", b 每次消耗幻神石, l 每次获得铜币), 点猫 o1 摇取, rs 为倍数
	public class UWinZhaocaimao : UWin
	{
		public UMain mRt;
		public RgContainer mWinCont;
		/// <summary>
		/// Above 1, AddEffect uses the bigger 1.3 pop instead of 1.1.
		/// </summary>
		public float hitCount = 1f;
		private RgContainer mMesCont;
		private RgSprite mCat;
		private RgLabel mGemLabel;
		private RgLabel mGoldLabel;
		private int mGold;			//上次显示的铜币, 摇取后与新值之差为所得

		public override void Init(UMain _uMain)
		{
			mRt = _uMain;
			mWinCont = UWinOnlineAward.CreateFrame(this, "zhaocaimao", CloseWin);
			mGemLabel = UtilIcon.GetResourceIcon(mWinCont, -383, 250, 5, Cf.ItemKindEnum.Gem);
			mGoldLabel = UtilIcon.GetResourceIcon(mWinCont, -183, 250, 5, Cf.ItemKindEnum.Gold);
			RgCreator.CreateText(mWinCont, Lang.inst().Get(2, 241), -150, -220, 5, 22, UIWidget.Pivot.Center, 0, 0xFAECBBFF);
			RgNetwork.SendHttp(mRt, "plutus", string.Empty, 0);
		}

		public void AddCat()
		{
			// The earlier cat is passed to Destory before a new sprite is made, so repeated calls
			// redraw it.
			mCat = UtilG.Destory(mCat);
			mCat = RgCreator.CreateSprite(mWinCont, Cf.Path_Atlas_Base + "Base", "zhaocaimao_cat", -150, -20, 4);
			mCat.GetEventLis(false, false).onClick += ClickCat;
		}

		//次数、消耗与获得
		public void AddMes()
		{
			// The labels update even when no data has arrived; only the panel below needs the
			// data.
			mGemLabel.Text = Dt.inst.dCub.g.ToString();
			mGold = Dt.inst.dCub.s;
			mGoldLabel.Text = mGold.ToString();
			mMesCont = UtilG.Destory(mMesCont);
			mMesCont = RgCreator.CreateContainer(mWinCont, "mMesCont", 200, 0, 4);
			DNetZhaocaimao tData = Dt.inst.dZhaocaimao;
			if (tData == null)
			{
				return;
			}
			RgSprite tBg = RgCreator.CreateSprite(mMesCont, Cf.Path_Atlas_Base + "Base", "panel_bg_1", 0, 0, 0);
			tBg.SetStyle(UIBasicSprite.Type.Sliced);
			tBg.SetWH(340, 300);
			RgCreator.CreateText(mMesCont, tData.n + Lang.inst().Get(2, 97), 0, 90, 2, 26, UIWidget.Pivot.Center, 0, 0xFAECBBFF);
			RgCreator.CreateSprite(mMesCont, Cf.Path_Atlas_Base + "Base", "gem_icon", -60, 10, 2).SetScale(0.6f);
			RgCreator.CreateText(mMesCont, "NGUI/Font/num", "-" + tData.b, -30, 10, 2, 24, UIWidget.Pivot.Left);
			RgCreator.CreateSprite(mMesCont, Cf.Path_Atlas_Base + "Base", "gold_icon", -60, -60, 2).SetScale(0.6f);
			RgCreator.CreateText(mMesCont, "NGUI/Font/num", "+" + tData.l, -30, -60, 2, 24, UIWidget.Pivot.Left);
		}

		//摇取: 次数用完、幻神石不足时提示, 否则确认后发 o1
		private void ClickCat(GameObject _go)
		{
			DNetZhaocaimao tData = Dt.inst.dZhaocaimao;
			if (tData == null)
			{
				return;
			}
			string[] tNum = (tData.n ?? string.Empty).Split('/');
			// "5/5" or "6/5" counts as used up. With a null n, or no "/", the split has one part
			// and this check is skipped.
			if (tNum.Length > 1 && UtilG.Int(tNum[0]) >= UtilG.Int(tNum[1]))
			{
				UWinTool.ShowSubmitAlert(mWinCont, Lang.inst().Get(2, 242) + "\n" + Lang.inst().Get(2, 243), 10);
			}
			else if (Dt.inst.dCub.g < tData.b)
			{
				UWinTool.ShowTextPrompt(mWinCont, Lang.inst().Get(2, 164), 10);
			}
			else
			{
				UWinTool.ShowSubmitAlert(mWinCont, Lang.inst().Get(2, 244, tData.b), 10, delegate()
				{
					RgNetwork.SendHttp(mRt, "action", "&key=o1", 1);
				});
			}
		}

		public void AddEffect()
		{
			Sound.instance.Play("internalSound/Effect/main_golden_collect");
			if (mCat != null)
			{
				mCat.SetScale(1f);
				// Pops the cat from 1 over 0.15s; the delayed tween, timed to the end of the pop,
				// brings it back to 1 in 0.1s.
				mCat.SetTweenTowardScale(hitCount > 1 ? 1.3f : 1.1f, 0.15f, UITweener.Style.Once);
				mWinCont.RegisterDelay(delegate() { mCat.SetTweenTowardScale(1f, 0.1f, UITweener.Style.Once); }, 0.15f);
			}
		}

		//获得铜币飘字, 倍数大于 1 时显示暴击倍数
		public void ShowText(float _rate)
		{
			// The gain is dCub.s minus the value saved by AddMes, so 1000 saved and 1500 now shows
			// +500.
			string tText = Lang.inst().Get(1, 2) + " +" + (Dt.inst.dCub.s - mGold);
			if (_rate > 1)
			{
				// A rate of 2 adds an "x2" prefix; a rate of 1 or less adds nothing.
				tText = "x" + _rate + "  " + tText;
			}
			UWinTool.ShowTextPrompt(mWinCont, tText, 20);
		}

		public override void CloseWin(GameObject _go)
		{
			base.CloseWin(_go);
			mRt.RemoveWinZhaocaimao();
			mRt.UpdateInitial(false);
		}
	}
}
