/*
 * Shows the server-launch day rewards and lets the player claim them, using UWinOnlineAward's
 * frame, row, claim button and icon helpers. Init sends "dayline", and ServerAwardContent rebuilds
 * all rows from Dt.inst.dDayline. Each claim sends action o5 with the day's server index.
 */
using System.Collections.Generic;
using UnityEngine;

namespace mivitia.VeldeTor
{
	// 开服奖励: dayline 取 Dt.dDayline (ts 每天 l 开服第几天, i 编号, f 0未达成 1可领 2已领, id 奖励"id,num;id,num"), o5 领取
	public class UWinServerAward : UWin
	{
		public UMain mRt;
		public RgContainer mWinCont;
		public List<object> mReceiveItemList = new List<object>();
		private RgContainer mContent;

		public override void Init(UMain _uMain)
		{
			mRt = _uMain;
			mWinCont = UWinOnlineAward.CreateFrame(this, "kaifujiangli", CloseWin);
			RgNetwork.SendHttp(mRt, "dayline", string.Empty, 0);
		}

		public void ServerAwardContent()
		{
			// The content is rebuilt from scratch on every call, and with no data only an empty
			// container is left.
			mContent = UtilG.Destory(mContent);
			mContent = RgCreator.CreateContainer(mWinCont, "mContent", 0, 0, 2);
			DNetLevelup tData = Dt.inst.dDayline;
			if (tData == null || tData.ts == null)
			{
				return;
			}
			RgContainer tMask = UtilUI.CreateMask(mContent, new Vector3(0, -30, 0), new Vector4(0, 0, 780, 470), 4, 0, false);
			for (int i = 0; i < tData.ts.Count; i++)
			{
				DNetLevelup.Ts tItem = tData.ts[i];
				RgContainer tRow = UWinOnlineAward.AddRow(tMask, i, tData.ts.Count);
				// The four-space run in Lang text 491 is replaced with the day number l, padded by
				// single spaces.
				RgCreator.CreateText(tRow, Lang.inst().Get(2, 491).Replace("    ", " " + tItem.l + " "), -360, 0, 3, 24, UIWidget.Pivot.Left, 0, 0xFAECBBFF);
				if (!string.IsNullOrEmpty(tItem.id))
				{
					// Rewards are parsed as "id,num" pairs split by ';'. A malformed pair is
					// skipped but still uses its x slot: in "1002,500;;20001,1" the third icon
					// sits at -150 + 2 * 90 = 30.
					string[] tAwards = tItem.id.Split(';');
					for (int j = 0; j < tAwards.Length; j++)
					{
						string[] tPair = tAwards[j].Split(',');
						if (tPair.Length > 1)
						{
							UWinOnlineAward.AwardIcon(tRow, UtilG.ConvertToInt32(tPair[0]), UtilG.ConvertToInt32(tPair[1]), -150 + j * 90, 0, 3);
						}
					}
				}
				// The server index is copied, so each button claims its own day.
				int tIdx = tItem.i;
				UWinOnlineAward.AddGetBtn(tRow, "btnGet" + tIdx, tItem.f, delegate()
				{
					RgNetwork.SendHttp(mRt, "action", "&key=o5&a=" + tIdx, 9);
				});
			}
		}

		public void ItemShow()
		{
			UWinTool.GetSpeacialAward(SpeacialAward.NewItem, mReceiveItemList, mWinCont, null, 0, 0, 20);
		}

		public override void CloseWin(GameObject _go)
		{
			base.CloseWin(_go);
			mRt.RemoveWinServerAward();
			// The window is removed before UpdateInitial(false) runs.
			mRt.UpdateInitial(false);
		}
	}
}
