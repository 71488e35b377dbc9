/*
 * Mailbox window with two tabs: tab 1 is friend mail and tab 2 is award mail. Each change of tab
 * rebuilds the tabs and list from cached data and asks the server for that tab, with the tab
 * number as the request code. Award mail adds per-mail collect (k4, code 3) and collect-all (k5,
 * code 4) buttons. UpdateMailTwo rebuilds while keeping the scroll position, and
 * BaoxiangOpenEffect shows a collected reward.
 */
using System.Collections.Generic;
using UnityEngine;

namespace mivitia.VeldeTor
{
	//邮箱: 1 好友邮件, 2 奖励邮件(k4 领取一封, k5 全部领取)
	public class UWinMail : UWin
	{
		public UMain mRt;
		public RgContainer mWinMail;
		private RgContainer mTabCont;
		private RgContainer mListCont;
		/// <summary>
		/// The award tab opens by default.
		/// </summary>
		private int mType = 2;

		public override void Init(UMain _uMain)
		{
			mRt = _uMain;
			AddStatic();
			UpdateMail();
			UtilUI.SetWinNewEffect2(mWinMail);
			// The list is drawn from cached data first and refreshed when the reply arrives.
			RgNetwork.SendHttp(mRt, "mail", "&a=" + mType, mType);
		}

		private void AddStatic()
		{
			mWinMail = RgCreator.CreateContainer(this, "mWinMail", 0, 0, 0);
			mWinMail.SetPanel(false).depth = 3;
			UtilUI.CreateCoverLayer(this, 0xFFFFFF01);

			RgTexture tBg = RgCreator.CreateTexture(mWinMail, "internalNGUI/Textures/panel_0", "panel_0", 0, -5, 0);
			tBg.SetStyle(UIBasicSprite.Type.Sliced, new Vector4(53, 35, 53, 125));
			tBg.SetWH(950, 627);
			tBg.GetCollider();
			RgCreator.CreateSprite(mWinMail, Cf.ATLAS_BASE, Cf.PANEL_NAME_BG, 0, 293, 1);
			RgCreator.CreateSprite(mWinMail, Cf.ATLAS_TEXT, "youxiang", 0, 296, 2);
			RgSprite tClose = RgCreator.CreateSprite(mWinMail, Cf.ATLAS_BASE, Cf.CLOSE_BTN, 420, 290, 2);
			tClose.GetEventLis(true, true).onClick += CloseWin;

			RgSprite tFrame = RgCreator.CreateSprite(mWinMail, Cf.ATLAS_BASE, Cf.PANEL_BG_2, 70, -40, 1);
			tFrame.SetStyle(UIBasicSprite.Type.Sliced);
			tFrame.SetWH(760, 480);
		}

		private RDMail CurMail()
		{
			// Tab 1 reads friend mail data and any other value reads award data.
			return mType == 1 ? Dt.inst.dMailFrd : Dt.inst.dMailAward;
		}

		//页签(带数量)与当前页的邮件
		public void UpdateMail()
		{
			RDMail tMail = CurMail();
			mTabCont = UtilG.Destory(mTabCont);
			mTabCont = RgCreator.CreateContainer(mWinMail, "mTabCont", 0, 0, 3);
			string[] tNames = { "haoyou", "youjian" };
			// Both badge counts are read from the current tab's mail object; with no data, both
			// are 0.
			int[] tNums = { tMail != null ? tMail.fn : 0, tMail != null ? tMail.gn : 0 };
			for (int i = 1; i <= 2; i++)
			{
				// Tabs are stacked down the left side, 90 apart.
				RgContainer tTabCont = RgCreator.CreateContainer(mTabCont, "tTab", -390, 180 - (i - 1) * 90, 0);
				RgSprite tTab = RgCreator.CreateSprite(tTabCont, Cf.ATLAS_BASE, i == mType ? Cf.PANEL_BTN_3 : Cf.PANEL_BTN_2, 0, 0, 1);
				tTab.go.name = "btnTab" + i;
				RgCreator.CreateSprite(tTabCont, Cf.ATLAS_TEXT, tNames[i - 1], 0, 0, 2);
				UtilUI.CornerInfo(tTabCont, tNums[i - 1]);
				UIEventListener tLis = tTab.GetEventLis(false, true);
				tLis.parameter = i;
				tLis.onClick += ClickTab;
			}

			mListCont = UtilG.Destory(mListCont);
			mListCont = UtilUI.CreateMask(mWinMail, new Vector3(70, -40, 0), new Vector4(0, 0, 740, 460), 4, 4);
			List<RDMail.Award> tList = tMail != null ? tMail.list : null;
			if (tList == null || tList.Count == 0)
			{
				return;
			}
			for (int i = 0; i < tList.Count; i++)
			{
				AddMail(tList[i], i + 1);
			}
			if (mType == 2)
			{
				RgSprite tAll = RgCreator.CreateSprite(mTabCont, Cf.ATLAS_BASE, Cf.BG_3, -390, -240, 1);
				tAll.go.name = "btnGetAll";
				RgCreator.CreateSprite(mTabCont, Cf.ATLAS_TEXT, "quanbulingqu", -390, -240, 2);
				tAll.GetEventLis(false, true).onClick += delegate (GameObject _go)
				{
					RgNetwork.SendHttp(mRt, "action", "&key=k5", 4);
				};
			}
		}

		//邮件多于一屏时: 刷新后停在原来看的位置
		public void UpdateMailTwo()
		{
			// If there is no list yet there is nothing to keep, so a plain rebuild is done.
			if (mListCont == null)
			{
				UpdateMail();
				return;
			}
			// The scroll panel's position and clip offset are saved before the rebuild, which
			// recreates the mask, and put back afterwards.
			Vector3 tPos = mListCont.parent.tf.localPosition;
			Vector2 tOffset = mListCont.parent.uiPanel.clipOffset;
			UpdateMail();
			mListCont.parent.tf.localPosition = tPos;
			mListCont.parent.uiPanel.clipOffset = tOffset;
		}

		private void AddMail(RDMail.Award _mail, int _idx)
		{
			// Row y is 280 - idx*100, so the first row sits at 180.
			RgContainer tRow = RgCreator.CreateContainer(mListCont, "tMail", 0, 280 - _idx * 100, 0);
			RgSprite tBg = RgCreator.CreateSprite(tRow, Cf.ATLAS_BASE, "panel_bg_9", 0, 0, 1);
			tBg.SetStyle(UIBasicSprite.Type.Sliced);
			tBg.SetWH(720, 92);
			tBg.SetDragScroll(mListCont.parent.tf, UIScrollView.Movement.Vertical);

			KeyValuePair<string, string> tHead = UtilItem.GetMailHeadInfo(_mail.headid);
			RgCreator.CreateSprite(tRow, Cf.ATLAS_BASE, Cf.HEAD_FRAME, -310, 0, 3);
			RgCreator.CreateSprite(tRow, tHead.Value, tHead.Key, -310, 0, 2).SetWH(80, 80);
			// Flag 1 marks the mail as new.
			if (_mail.flag == 1)
			{
				RgCreator.CreateSprite(tRow, Cf.ATLAS_BASE, "new_icon", -340, 30, 4);
			}
			RgCreator.CreateText(tRow, _mail.title, -250, 16, 3, 22, UIWidget.Pivot.Left, 0, 0xFAECBBFF).SetMaxWidth(420);
			RgCreator.CreateText(tRow, _mail.day, -250, -20, 3, 18, UIWidget.Pivot.Left, 0, 0xF9E6A2FF);
			// A positive cid shows a unit icon; otherwise a positive num shows a count; otherwise
			// neither is shown.
			if (_mail.cid > 0)
			{
				UtilIcon.GetUnitIconImage(RDUnit.GetBaseByKindId(_mail.cid), tRow, 150, 0, 2, 0.8f, 0, null, null, false);
			}
			else if (_mail.num > 0)
			{
				RgCreator.CreateText(tRow, Cf.NUM_NUM, "x" + _mail.num, 180, 0, 3, 22, UIWidget.Pivot.Right, 0, 0xFAECBBFF);
			}
			if (mType == 2)
			{
				RgSprite tGet = RgCreator.CreateSprite(tRow, Cf.ATLAS_BASE, Cf.BG_3, 270, 0, 2);
				tGet.go.name = "btnGet" + _idx;
				RgCreator.CreateSprite(tRow, Cf.ATLAS_TEXT, "lingqu", 270, 0, 3);
				UIEventListener tLis = tGet.GetEventLis(false, true);
				// The mail id is kept on the listener and read back when the button is clicked.
				tLis.parameter = _mail.id;
				tLis.onClick += delegate (GameObject _go)
				{
					RgNetwork.SendHttp(mRt, "action", "&key=k4&a=" + (int)RgView.GetListener(_go).parameter, 3);
				};
			}
		}

		private void ClickTab(GameObject _go)
		{
			int tType = (int)RgView.GetListener(_go).parameter;
			// Clicking the current tab does nothing, which avoids a rebuild and a second request.
			if (tType == mType)
			{
				return;
			}
			mType = tType;
			UpdateMail();
			RgNetwork.SendHttp(mRt, "mail", "&a=" + mType, mType);
		}

		//领取附件后打开宝箱显示得到的东西
		public void BaoxiangOpenEffect(object _reward, int _actionCode)
		{
			Sound.instance.Play("internalSound/Effect/main_box_open");
			UWinTool.GetSpeacialAward(SpeacialAward.NewItem, new List<object> { _reward }, this);
		}

		public override void CloseWin(GameObject _go)
		{
			base.CloseWin(_go);
			mRt.RemoveWinMail();
			mRt.RemoveUBg();
			mRt.UpdateInitial(false);
		}
	}
}
