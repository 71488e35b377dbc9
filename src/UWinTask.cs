/*
 * Task window with three tabs, whose lists come from the day, challenge and honor task data in
 * Dt.inst. Init draws the tabs with a claimable count on each and requests "task"; the list itself
 * is drawn by AddTaskBar. Switching tabs redraws from cached data and requests that tab's name
 * from TYPE_AC. Claiming stores the task in mGetTask and sends the claim action; AddSonWinGet
 * later turns that task's award string into a reward display and clears it.
 */
using System.Collections.Generic;
using UnityEngine;

namespace mivitia.VeldeTor
{
	//挑战任务: 1 每日, 2 挑战, 3 荣誉; 完成的任务用 k1/k2/k3 领奖
	public class UWinTask : UWin
	{
		/// <summary>
		/// Indexed by tab number minus one: TAB_NAMES holds the label sprites and TYPE_AC the
		/// request names sent on a tab switch.
		/// </summary>
		private static readonly string[] TAB_NAMES = { "meirirenwu", "tiaozhanrenwu", "rongyurenwu" };
		private static readonly string[] TYPE_AC = { "daily", "challenge", "honor" };

		public UMain mRt;
		public RgContainer mWinTask;
		/// <summary>
		/// Current tab, 1 to 3; it picks the data source, the highlighted tab and the request name.
		/// </summary>
		public int mTaskType = 1;
		private RgContainer mTabCont;
		private RgContainer mListCont;
		/// <summary>
		/// The task whose claim was last sent; AddSonWinGet reads it and clears it.
		/// </summary>
		private RDTask.RDTaskItem mGetTask;

		public override void Init(UMain _uMain)
		{
			mRt = _uMain;
			AddStatic();
			FinishNum();
			UtilUI.SetWinNewEffect2(mWinTask);
			RgNetwork.SendHttp(mRt, "task", string.Empty, 0);
			// At guide step Step_seventeen_three a forced guide runs on this window.
			if (Cf.IS_GUIDE && Cf.GUIDE_STEP == Cf.GuideStep.Step_seventeen_three)
			{
				GuideManager.DoCompulsionGuide(this, mRt);
			}
		}

		private void AddStatic()
		{
			mWinTask = RgCreator.CreateContainer(this, "mWinTask", 0, 0, 0);
			mWinTask.SetPanel(false).depth = 3;
			UtilUI.CreateCoverLayer(this, 0xFFFFFF01);

			RgTexture tBg = RgCreator.CreateTexture(mWinTask, "internalNGUI/Textures/panel_0", "panel_0", 0, -5, 0);
			tBg.SetStyle(UIBasicSprite.Type.Sliced, new Vector4(53, 35, 53, 125));
			tBg.SetWH(950, 627);
			tBg.GetCollider();
			RgCreator.CreateSprite(mWinTask, Cf.ATLAS_BASE, Cf.PANEL_NAME_BG, 0, 293, 1);
			RgCreator.CreateSprite(mWinTask, Cf.ATLAS_TEXT, "tiaozhanrenwu", 0, 296, 2);
			RgSprite tClose = RgCreator.CreateSprite(mWinTask, Cf.ATLAS_BASE, Cf.CLOSE_BTN, 419, 280, 2);
			tClose.GetEventLis(true, true).onClick += CloseWin;

			RgSprite tFrame = RgCreator.CreateSprite(mWinTask, Cf.ATLAS_BASE, Cf.PANEL_BG_2, 70, -40, 1);
			tFrame.SetStyle(UIBasicSprite.Type.Sliced);
			tFrame.SetWH(760, 480);
		}

		private static RDTask GetTask(int _type)
		{
			// 1 and 2 map to the day and challenge data; every other value, 3 included, maps to
			// the honor data.
			return _type == 1 ? Dt.inst.dDayTask : _type == 2 ? Dt.inst.dChallengeTask : Dt.inst.dHonorTask;
		}

		//页签与各页可领奖的任务数
		public void FinishNum()
		{
			mTabCont = UtilG.Destory(mTabCont);
			mTabCont = RgCreator.CreateContainer(mWinTask, "mTabCont", 0, 0, 3);
			for (int i = 1; i <= 3; i++)
			{
				RgContainer tTabCont = RgCreator.CreateContainer(mTabCont, "tTab", -390, 180 - (i - 1) * 90, 0);
				RgSprite tTab = RgCreator.CreateSprite(tTabCont, Cf.ATLAS_BASE, i == mTaskType ? Cf.PANEL_BTN_3 : Cf.PANEL_BTN_2, 0, 0, 1);
				tTab.go.name = "btnTab" + i;
				RgCreator.CreateSprite(tTabCont, Cf.ATLAS_TEXT, TAB_NAMES[i - 1], 0, 0, 2);
				int tNum = 0;
				RDTask tTask = GetTask(i);
				if (tTask != null && tTask.list != null)
				{
					// Counts tasks with flag 1, the same flag that gets a claim button in AddBar,
					// and shows the count as a corner badge.
					tNum = tTask.list.FindAll(delegate (RDTask.RDTaskItem _t) { return _t.flag == 1; }).Count;
				}
				UtilUI.CornerInfo(tTabCont, tNum);
				UIEventListener tLis = tTab.GetEventLis(false, true);
				tLis.parameter = i;
				tLis.onClick += ClickTab;
			}
		}

		private void ClickTab(GameObject _go)
		{
			int tType = (int)RgView.GetListener(_go).parameter;
			// Clicking the current tab does nothing, so no duplicate request is sent.
			if (tType == mTaskType)
			{
				return;
			}
			mTaskType = tType;
			FinishNum();
			// The list is redrawn at once from cached data; the request that follows asks for
			// fresh data for the new tab.
			AddTaskBar();
			RgNetwork.SendHttp(mRt, TYPE_AC[mTaskType - 1], string.Empty, mTaskType);
		}

		//当前页的任务条: 可领奖的在前, 已领奖的在后
		public void AddTaskBar()
		{
			mListCont = UtilG.Destory(mListCont);
			mListCont = UtilUI.CreateMask(mWinTask, new Vector3(70, -40, 0), new Vector4(0, 0, 740, 460), 4, 4);
			RDTask tTask = GetTask(mTaskType);
			if (tTask == null || tTask.list == null)
			{
				return;
			}
			// Sorting a copy leaves the stored task list in its own order.
			List<RDTask.RDTaskItem> tList = new List<RDTask.RDTaskItem>(tTask.list);
			tList.Sort(delegate (RDTask.RDTaskItem _a, RDTask.RDTaskItem _b)
			{
				// Rank: flag 1 first, flag 0 next, any other flag last, with ties by ascending id.
				// Flags 2, 0 and 1 with ids 5, 3 and 9 come out as ids 9, 3, 5.
				int tA = _a.flag == 1 ? 0 : _a.flag == 0 ? 1 : 2;
				int tB = _b.flag == 1 ? 0 : _b.flag == 0 ? 1 : 2;
				return tA != tB ? tA.CompareTo(tB) : _a.id.CompareTo(_b.id);
			});
			for (int i = 0; i < tList.Count; i++)
			{
				AddBar(tList[i], i + 1);
			}
		}

		private void AddBar(RDTask.RDTaskItem _task, int _idx)
		{
			// Row 1 is at y 180, and each following row is 100 lower.
			RgContainer tRow = RgCreator.CreateContainer(mListCont, "tTask", 0, 280 - _idx * 100, 0);
			RgSprite tBg = RgCreator.CreateSprite(tRow, Cf.ATLAS_BASE, "panel_bg_9", 0, 0, 1);
			tBg.SetStyle(UIBasicSprite.Type.Sliced);
			tBg.SetWH(720, 92);
			tBg.SetDragScroll(mListCont.parent.tf, UIScrollView.Movement.Vertical);

			RgCreator.CreateText(tRow, _task.name, -340, 20, 3, 22, UIWidget.Pivot.Left, 0, 0xFAECBBFF).SetOutline(0x41322DFF, 1, 1);
			RgCreator.CreateText(tRow, _task.desc, -340, -16, 3, 18, UIWidget.Pivot.Left, 0, 0xF9E6A2FF).SetMaxWidth(380);
			// Progress is capped at max, so num 7 with max 5 shows "5/5".
			RgCreator.CreateText(tRow, Cf.NUM_NUM, Mathf.Min(_task.num, _task.max) + "/" + _task.max, 120, 0, 3, 20, UIWidget.Pivot.Center, 0, 0xFAECBBFF);

			// Flag 1 gets a claim button carrying the task, and flag 2 gets a claimed mark; any
			// other flag gets neither.
			if (_task.flag == 1)
			{
				RgSprite tGet = RgCreator.CreateSprite(tRow, Cf.ATLAS_BASE, Cf.BG_3, 270, 0, 2);
				tGet.go.name = "btnGet" + _idx;
				RgCreator.CreateSprite(tRow, Cf.ATLAS_TEXT, "lingqu", 270, 0, 3);
				UIEventListener tLis = tGet.GetEventLis(false, true);
				tLis.parameter = _task;
				tLis.onClick += GetClick;
			}
			else if (_task.flag == 2)
			{
				RgCreator.CreateSprite(tRow, Cf.ATLAS_TEXT, "yilingqu", 270, 0, 3);
			}
		}

		private void GetClick(GameObject _go)
		{
			mGetTask = (RDTask.RDTaskItem)RgView.GetListener(_go).parameter;
			// The key uses the tab active at click time, plus the task id.
			RgNetwork.SendHttp(mRt, "action", "&key=k" + mTaskType + "&a=" + mGetTask.id, 6);
		}

		//领奖后显示该任务的奖励, 奖励串 "id,数量;id,数量"
		public void AddSonWinGet()
		{
			if (mGetTask == null || string.IsNullOrEmpty(mGetTask.award))
			{
				return;
			}
			List<object> tList = new List<object>();
			// "101,5;102,1" gives item 101 x5 and item 102 x1; a part with no comma, such as an
			// empty trailing one, is skipped.
			string[] tItems = mGetTask.award.Split(';');
			for (int i = 0; i < tItems.Length; i++)
			{
				string[] tPart = tItems[i].Split(',');
				if (tPart.Length > 1)
				{
					tList.Add(new RDItem { id = UtilG.Int(tPart[0]), count = UtilG.Int(tPart[1]) });
				}
			}
			// Cleared before the display, so a second call without a new claim shows nothing.
			mGetTask = null;
			UWinTool.GetSpeacialAward(SpeacialAward.NewItem, tList, this);
		}

		public override void CloseWin(GameObject _go)
		{
			base.CloseWin(_go);
			mRt.RemoveWinTask();
			mRt.RemoveUBg();
			mRt.UpdateInitial(false);
		}
	}
}
