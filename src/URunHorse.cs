/*
 * Runs the scrolling announcement ticker. Init requests announcement data over HTTP and builds the
 * ticker frame, then UpdateRunMess fills a masked label with system messages followed by GM
 * messages and scrolls it. A timed callback moves the text up and counts down
 * GetRunningDateSecond. When the count runs out, the ticker either rebuilds with the new messages
 * or requests more data and stops. SendRunningHttp and RemoveSendRunningHttp start and stop a
 * separate request poll with an interval of 30.
 */
using System.Collections.Generic;
using UnityEngine;

namespace mivitia.VeldeTor {
    public class URunHorse : UWin {
        public UMain mRt;

        public RgContainer mCont;
        public RgContainer mMask;
        public RgContainer mMesCont;
        private MDele.MCallback CallBack;
        private int tIdx;
        private int tWaitTime;
        private bool tHaveTween;
        public bool GetNewMes;
        private float MoveTime;
        /// <summary>
        /// Display-time budget: a version rt below 30 gives 60, otherwise rt itself is used.
        /// </summary>
        public float GetRunningDateSecond = Dt.inst.dVersion.rt < 30 ? 60 : Dt.inst.dVersion.rt;
        private Dictionary<int, RgLabel> tDic = new Dictionary<int, RgLabel>();
        private string AllStr = string.Empty;
        /// <summary>
        /// Vertical offset of the label; each scroll step adds 28.
        /// </summary>
        private float TextY = -20;
        public bool ShowRunHouse = true;

        public override void Init(UMain _uMain) {
            base.Init(_uMain);
            mRt = _uMain;



            // Without running data, the request sends -1 for both ids.
            int gid = -1;
            int sid = -1;

            if (Dt.inst.dRunning != null) {
                gid = Dt.inst.dRunning.gid;
                sid = Dt.inst.dRunning.sid;
            }
            RgNetwork.SendHttp(mRt, "running", "&a=" + gid + "&c=" + sid, 1);
            AddRunHorse();
        }

        public void AddRunHorse() {
            mCont = UtilG.Destory(mCont);
            mCont = RgCreator.CreateContainer(this, "mRunCont", 42, 800, 600);
            mCont.SetPanel(false).depth = 9;
            mCont.SetPanel(false).sortingOrder = 8;

        // The ticker frame is shown only when both display flags are true.
        if(Cf.IS_SHOWRUNHORSE_FORMAP==true&&Cf.IS_SHOWRUNHORSE_FORSUMMON==true)
            {
                 mCont.active = true;
            }
        else
        {
             mCont.active = false;
        }

            RgSprite tHone = RgCreator.CreateSprite(mCont, "internalNGUI/Atlas/Base/Base", "flag_3", 0, -4, 2);
            RgSprite tHone2 = RgCreator.CreateSprite(mCont, "internalNGUI/Atlas/Base/Base", "paomadeng_flag", -197, -4, 2);

            UtilUI.ContVerticalTweenEffect(mCont, 296, 0.5f);
            mCont.RegulateAdapter(UIWidget.Pivot.TopLeft);
        }

        public void RemoveBg() {
            mCont = UtilG.Destory(mCont);
        }

        public void UpdateRunMess() {
            if (mCont == null) {
                return;
            }
            if (mMask != null) {
                // The mask's parent, if it has one, is destroyed along with the mask before a new
                // mask is built.
                if (mMask.parent != null)
                {
                    UtilG.Destory(mMask.parent);
                }
                mMask = UtilG.Destory(mMask);
            }
            mMask = UtilUI.CreateMask(mCont, new Vector3(22, -4, 0), new Vector4(0, 0, 400, 30), 5, 9,false,new Vector2());
            // Stops the previous scrolling callback so that only one runs.
            UnRegisterTimedUpdate(CallBack);
            tWaitTime = 0;
            // Each message is budgeted 7 seconds; when that total reaches rt, the budget becomes
            // the total plus 30. For example, 3 GM and 2 system messages with rt 30 give 35 and a
            // budget of 65; otherwise rt is used.
            if (Dt.inst.dRunning != null && (Dt.inst.dRunning.gs.Count * 7+Dt.inst.dRunning.ss.Count*7 >= Dt.inst.dVersion.rt)) {
                
                GetRunningDateSecond = Dt.inst.dRunning.gs.Count*7+Dt.inst.dRunning.ss.Count*7 + 30;
            } else {
                GetRunningDateSecond = Dt.inst.dVersion.rt;

            }
            TextY = -20;
            RgLabel tText = RgCreator.CreateText(mMask, AllStr, -200, TextY, 6, 18, UIWidget.Pivot.TopLeft, 0, 0xFAECBBFF);
            tText.SetMaxWidth(380);
            tText.SpacingY = 10;
            tText.SetColor(Color.white);

            // 顺序，系统推送->普通GM推送
            for (int i = 0; i < Dt.inst.dRunning.ss.Count; i++) {
                AllStr += "[AE76DB]" + Dt.inst.dRunning.ss[i].c + "[-]\n";
            }
           
            for (int i = 0; i < Dt.inst.dRunning.gs.Count; i++) {
                AllStr += "[FFFFF4]" + Dt.inst.dRunning.gs[i].c + "[-]\n";
            }

            tText.Text = AllStr;
            // The first step moves the label from -20 to 8.
            TextY += 28;
            TweenPosition tTween = tText.SetTweenTowardPos(-200, TextY, 2, UITweener.Style.Once);
            CallBack = () => {
                // tWaitTime counts from 0 to 4, so the text moves up 28 on every fifth tick.
                if (tWaitTime >= 4) {
                    tWaitTime = 0;
                    TextY += 28;
                    tTween = tText.SetTweenTowardPos(-200, TextY, 2, UITweener.Style.Once);

                } else {
                    tWaitTime++;
                }

                if (GetRunningDateSecond > 0) {
                    GetRunningDateSecond--;
                } else {
                    AllStr = string.Empty;
                    Object.Destroy(tTween);
                    UtilG.Log("该去请求新的跑马数据了！！！！！！！！！");

                    // With GetNewMes set, the flag is cleared and the ticker rebuilds only once
                    // TextY exceeds the label height plus 20. Otherwise the next tick, with the
                    // budget still at zero, takes the request path.
                    if (GetNewMes) {
                        GetNewMes = false;
                        if (TextY > tText.Height + 20) {
                            UpdateRunMess();
                        }
                    } else {
                        int gid = 0;
                        int sid = 0;

                        if (Dt.inst.dRunning != null) {
                            gid = Dt.inst.dRunning.gid;
                            sid = Dt.inst.dRunning.sid;
                        }
                        // Requests fresh data and stops this callback; scrolling resumes only when
                        // UpdateRunMess is called again.
                        RgNetwork.SendHttp(mRt, "running", "&a=" + gid + "&c=" + sid, 2);
                        UnRegisterTimedUpdate(CallBack);
                    }

                }
            };
            RegisterTimedUpdate(CallBack, 1, true);
        }

        //30秒發起一次 公告Http請求
        public void SendRunningHttp() {
            UtilG.Log("如果没有公告 " + GetRunningDateSecond + "秒请求一次 公告数据");
            // Unregistering first avoids running two polls; the interval is 30 whatever
            // GetRunningDateSecond the log shows.
            UnRegisterTimedUpdate(RunCall);
            RegisterTimedUpdate(RunCall, 30, false);
            
        }

        public void RunCall() {
            int gid = 0;
            int sid = 0;

            if (Dt.inst.dRunning != null) {
                gid = Dt.inst.dRunning.gid;
                sid = Dt.inst.dRunning.sid;
            }

            RgNetwork.SendHttp(mRt, "running", "&a=" + gid + "&c=" + sid, 2);
        }

        public void RemoveSendRunningHttp() {
            UtilG.Log("删除了  如果没有公告 " + GetRunningDateSecond + "秒请求一次 公告数据");
            UnRegisterTimedUpdate(RunCall);
            
        }

        public override void CloseWin(GameObject _go) {
            base.CloseWin(_go);
        }
    }
}
