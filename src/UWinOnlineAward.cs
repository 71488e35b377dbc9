/*
 * Shows the online-reward tiers and lets the player claim the ones that are ready. Init builds the
 * shared frame and sends the "online" request, and OnlineAwardContent rebuilds every row from
 * Dt.inst.dOnline. Each claim sends action o2 with the tier's server index. The first tier not yet
 * reached gets a countdown, and when it runs out the countdown requests "online" again. The static
 * helpers in the region (frame, row, claim button, reward icon) are also used by the server-reward
 * window.
 */
using System.Collections.Generic;
using UnityEngine;

namespace mivitia.VeldeTor
{
	// 在线奖励: online 取 Dt.dOnline (time 距下一档可领的秒数; ts 每档 i 编号, f 0未达成 1可领 2已领, id/num 奖励, des 说明), o2 领取
	public class UWinOnlineAward : UWin
	{
		public UMain mRt;
		public RgContainer mWinCont;
		public List<object> mReceiveItemList = new List<object>();
		private RgContainer mContent;

		public override void Init(UMain _uMain)
		{
			mRt = _uMain;
			mWinCont = CreateFrame(this, "zaixianjiangli", CloseWin);
			RgNetwork.SendHttp(mRt, "online", string.Empty, 0);
		}

		public void OnlineAwardContent()
		{
			// The content container is destroyed and recreated on every call, so a refresh
			// replaces all rows. Without data the window keeps only an empty container.
			mContent = UtilG.Destory(mContent);
			mContent = RgCreator.CreateContainer(mWinCont, "mContent", 0, 0, 2);
			RDOnline tData = Dt.inst.dOnline;
			if (tData == null || tData.ts == null)
			{
				return;
			}
			RgContainer tMask = UtilUI.CreateMask(mContent, new Vector3(0, -30, 0), new Vector4(0, 0, 780, 470), 4, 0, false);
			bool tTiming = false;
			for (int i = 0; i < tData.ts.Count; i++)
			{
				RDOnline.Ts tItem = tData.ts[i];
				RgContainer tRow = AddRow(tMask, i, tData.ts.Count);
				RgCreator.CreateText(tRow, tItem.des, -360, 0, 3, 22, UIWidget.Pivot.Left, 0, 0xFAECBBFF);
				AwardIcon(tRow, tItem.id, tItem.num, 40, 0, 3);
				// The server index i is copied into a local, so the click sends this tier's own
				// index and not its position in the list.
				int tIdx = tItem.i;
				AddGetBtn(tRow, "btnGet" + tIdx, tItem.f, delegate()
				{
					RgNetwork.SendHttp(mRt, "action", "&key=o2&a=" + tIdx, 9);
				});
				//第一档未达成的显示倒计时, 到时刷新
				if (tItem.f == 0 && !tTiming && tData.time > 0)
				{
					tTiming = true;
					// tTiming makes sure only the first unreached tier shows a timer, even when
					// several have f 0. No timer appears when time is 0 or less.
					RgLabel tTime = RgCreator.CreateText(tRow, "NGUI/Font/num", string.Empty, 265, -38, 6, 20, UIWidget.Pivot.Center, 0, 0xFAECBBFF);
					// The countdown is attached to mContent, so the next rebuild takes it away
					// together with the old rows.
					UtilUI.CountDown(mContent, tData.time, tTime, delegate()
					{
						RgNetwork.SendHttp(mRt, "online", string.Empty, 0);
					});
				}
			}
		}

		public void ItemShow()
		{
			// Shows whatever mReceiveItemList holds in the shared new-item award popup.
			UWinTool.GetSpeacialAward(SpeacialAward.NewItem, mReceiveItemList, mWinCont, null, 0, 0, 20);
		}

		public override void CloseWin(GameObject _go)
		{
			base.CloseWin(_go);
			mRt.RemoveWinOnlineAward();
			// The window is removed before UpdateInitial(false) runs for the main UI.
			mRt.UpdateInitial(false);
		}

		#region 奖励界面共用(开服奖励也用)
		//遮罩底板、标题图、关闭按钮
		public static RgContainer CreateFrame(RgContainer _parent, string _title, UIEventListener.VoidDelegate _close)
		{
			RgContainer tCont = RgCreator.CreateContainer(_parent, "mWinCont", 0, 0, 0);
			// The frame gets its own panel at depth 3, and the returned container is what callers
			// add their content under.
			tCont.SetPanel(false).depth = 3;
			UtilUI.CreateCoverLayerBg(tCont, 1f);
			RgTexture tBg = RgCreator.CreateTexture(tCont, Cf.Path_Textures + "panel_0", "panel_0", 0, -20, 1);
			tBg.SetStyle(UIBasicSprite.Type.Sliced, new Vector4(53, 35, 53, 125));
			tBg.SetWH(860, 580);
			tBg.GetCollider();
			RgCreator.CreateSprite(tCont, Cf.Path_Atlas_Base + "Base", "panel_name_bg", 0, 255, 2);
			RgCreator.CreateSprite(tCont, Cf.Path_Atlas_Text + "Text", _title, 0, 257, 3);
			RgSprite tClose = RgCreator.CreateSprite(tCont, Cf.Path_Atlas_Base + "Base", "close_btn", 400, 250, 10);
			// The close callback is supplied by the caller, so each window using this frame runs
			// its own CloseWin.
			tClose.GetEventLis(false, true).onClick += _close;
			UtilUI.SetWinScaleEffect(tCont, null);
			return tCont;
		}

		//列表中的第 _i 行
		public static RgContainer AddRow(RgContainer _mask, int _i, int _count)
		{
			// Rows step down 120 from y 185. Row 0 sits at 185 and row 3 at -175, so four rows
			// fill the 470-high mask.
			RgContainer tRow = RgCreator.CreateContainer(_mask, "tRow", 0, 185 - _i * 120, 1);
			RgSprite tBg = RgCreator.CreateSprite(tRow, Cf.Path_Atlas_Base + "Base", "panel_bg_7", 0, 0, 0);
			tBg.SetStyle(UIBasicSprite.Type.Sliced);
			tBg.SetWH(760, 112);
			// Drag scrolling is attached only when there are more than four rows. With four or
			// fewer the list cannot scroll.
			if (_count > 4)
			{
				tBg.SetDragScroll(_mask.parent.tf, UIScrollView.Movement.Vertical, 100, UIScrollView.DragEffect.MomentumAndSpring);
			}
			return tRow;
		}

		//领取按钮: _flag 0未达成(置灰) 1可领 2已领
		public static void AddGetBtn(RgContainer _row, string _name, int _flag, MDele.MCallback _get)
		{
			// Flag 2 shows only the claimed text, with no button and no click handler.
			if (_flag == 2)
			{
				RgCreator.CreateSprite(_row, Cf.Path_Atlas_Text + "Text", "yilingqu", 265, 0, 4);
				return;
			}
			RgSprite tBtn = RgCreator.CreateSprite(_row, Cf.Path_Atlas_Base + "Base", "bg_3", 265, 0, 2);
			tBtn.go.name = _name;
			RgCreator.CreateSprite(_row, Cf.Path_Atlas_Text + "Text", "lingqu_1", 265, 0, 4);
			if (_flag == 1)
			{
				// Only flag 1 attaches the claim callback.
				tBtn.GetEventLis(false).onClick += delegate(GameObject _go) { _get(); };
			}
			else
			{
				// Any other flag, including 0, gets a dark overlay at depth 5 with its own
				// collider above the button, and no handler is attached.
				RgSprite tGray = RgCreator.CreateSprite(_row, Cf.Path_Atlas_Base + "Base", "bg_3", 265, 0, 5);
				tGray.SetColor(0x00000060);
				tGray.GetCollider();
			}
		}

		//奖励图标: id 1001-1005 资源, 10000-89999 道具, 90000-99999 御守(num 为品质), 100000 起式神
		public static RgContainer AwardIcon(RgContainer _parent, int _id, int _num, float _x, float _y, int _depth)
		{
			RgContainer tCont = RgCreator.CreateContainer(_parent, "tAwardIcon", _x, _y, _depth);
			// A rune id carries its slot and set: 90305 gives runeIdx 305 % 100 = 5 and runeSet
			// 903 % 100 = 3. The count becomes the quality. This branch returns early, so runes
			// get no count label.
			if (_id >= 90000 && _id <= 99999)
			{
				RDRune tRune = new RDRune();
				tRune.runeIdx = (RDRune.RuneIdx)(_id % 100);
				tRune.runeSet = (RDRune.RuneSet)(_id / 100 % 100);
				tRune.quality = (RDRune.RuneQuality)_num;
				UtilIcon.GetRuneItem2(tCont, tRune, 0, 0, 1);
				return tCont;
			}
			// Ids of 100000 and up are units, and ids from 10000 up are items. The rune range was
			// already taken out above.
			if (_id >= 100000)
			{
				UtilIcon.GetUnitIcon(RDUnit.GetBaseByKindId(_id), tCont, 0, 0, 1, 1, 0, null, false, false);
			}
			else if (_id >= 10000)
			{
				RDItem tItem = new RDItem();
				tItem.id = _id;
				UtilIcon.GetItemIcon(tCont, tItem, 0, 0, 1);
			}
			else
			{
				string[] tIcons = { "physical_icon", "gold_icon", "gem_icon", "pvp_icon", "flag_21" };
				RgCreator.CreateSprite(tCont, Cf.Path_Atlas_Base + "Base", "head_frame", 0, 0, 1);
				// Resource ids map to the sprite array by id - 1001: 1003 gives index 2,
				// "gem_icon". Ids below 1001 clamp to index 0, and ids from 1006 to 9999 clamp to
				// index 4.
				int tIdx = Mathf.Clamp(_id - 1001, 0, tIcons.Length - 1);
				RgCreator.CreateSprite(tCont, Cf.Path_Atlas_Base + "Base", tIcons[tIdx], 0, 0, 2).SetScale(0.8f);
			}
			RgCreator.CreateText(tCont, "NGUI/Font/num", "x" + _num, 35, -25, 3, 20, UIWidget.Pivot.Right, 0, 0xFAECBBFF);
			return tCont;
		}
		#endregion
	}
}
