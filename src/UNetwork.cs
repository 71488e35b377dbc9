/*
 * Watches device reachability and drives several pieces of network UI: the offline prompt, a
 * delayed hourglass cover with a timeout alert for pending requests, server error handling and
 * reconnection polling. It also runs per-second countdowns for stamina, gold, gem and city timers.
 * Init starts a periodic UpdateNetworkState poll, which calls UpdateNetwork to build the offline
 * alert and animation and removes them once the device is reachable again. UpdateNetCover arms
 * DelayTime on every frame, and DelayTime escalates to UpdateTimeOut. The countdown methods change
 * shared Dt.inst data from callbacks hosted on the static mTimeDown and mCityTimeDown containers,
 * which Init and CityTimeDown recreate before registering new ones.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace mivitia.VeldeTor {
  public class UNetwork : RgContainer {
    public delegate void MCallback();

    /// <summary>
    /// Seconds before the pending-request cover becomes visible, used when UpdateNetCover is given
    /// no delay.
    /// </summary>
    private const float DEFAULT_DELAY_TIME = 2f;
    /// <summary>
    /// Elapsed seconds after which DelayTime shows the timeout alert; it is checked only once
    /// mDelayTime has also passed.
    /// </summary>
    private const float DEFAULT_TIME_OUT = 4f;
    private UMain mRt;
    public RgContainer mCont;

    private RgLabel mTipLabel;
    private RgContainer mNetworkCover;
    /// <summary>
    /// Seconds accumulated by DelayTime since the cover was last toggled; UpdateNetCover resets it
    /// to zero.
    /// </summary>
    private float mDeltaTime;
    private RgAnimation mDelayFlag;
    private RgSprite mDelayCover;
    private RgContainer mTimeOutCont;
    /// <summary>
    /// Offline alert; UpdateNetwork, UpdateNetworkState and NetworkReconnection test it for null so
    /// they do not stack a second alert.
    /// </summary>
    private RgContainer mChkConfirmCont;
    public RgContainer mSendResult;
    private float mDelayTime = DEFAULT_DELAY_TIME;
    /// <summary>
    /// Multicast callbacks collected by NetworkReconnection2 and fired once by ReconnTimedUpdate
    /// when the network returns.
    /// </summary>
    private MDele.MCallback mCallbackWhenAssetUpdate;
    private RgContainer mDuanwangCont;


    /// <summary>
    /// Shared host for the stamina, gold and gem countdown callbacks; because it is static, every
    /// instance's Init replaces the same container.
    /// </summary>
    public static RgContainer mTimeDown = null;

    public void Init(UMain _rt) {
      mRt = _rt;
      // Polls reachability with an interval argument of 3, so the offline prompt appears and
      // clears without any caller.
      RegisterTimedUpdate(UpdateNetworkState, 3f, false);
      mTimeDown = UtilG.Destory(mTimeDown);
      mTimeDown = RgCreator.CreateContainer(this, "mTimeDown");
    }
    //遠程取得的網絡消息
    public void UpdateNetwork(NetworkReachability _state, MDele.MCallback _callback) {
      // Any previous cover container is dropped first, so repeated calls keep a single cover
      // layer.
      RemoveCont();
      mCont = RgCreator.CreateContainer(this, "mCont");
      UtilUI.CreateCoverLayer(mCont, 51u);
      switch (_state) {
        case NetworkReachability.NotReachable:
          if (mChkConfirmCont == null) {
            // Confirming destroys the alert and re-enters with the same captured state, so while
            // offline the prompt is shown again rather than dismissed for good.
            mChkConfirmCont = UWinTool.ShowSubmitAlert(this, "断..断网了! 检查下网络哦~", 15, delegate {
              mChkConfirmCont = UtilG.Destory(mChkConfirmCont);
              UpdateNetwork(_state, _callback);
            });
          }
          if (mDuanwangCont == null) {
            mDuanwangCont = RgCreator.CreateContainer(this, "mDuanwangCont");
            // Placing the animation one depth and one sorting order above the alert makes it draw
            // over the alert; this relies on the alert having been created just above.
            mDuanwangCont.SetPanel(false).depth = mChkConfirmCont.SetPanel(false).depth + 1;
            mDuanwangCont.SetPanel(false).sortingOrder = mChkConfirmCont.SetPanel(false).sortingOrder + 1;
            RgAnimation mSpecialTitles = RgCreator.CreateAnimation(mDuanwangCont, "internalNGUI/Atlas/Anim/Duanwang/Duanwang", 0, 155, 10, UIWidget.Pivot.Center);
            mSpecialTitles.Play(-1, 15);
          }
          break;
        case NetworkReachability.ReachableViaLocalAreaNetwork:
        case NetworkReachability.ReachableViaCarrierDataNetwork:
          // Reachable states only remove the animation; the cover just created and any alert
          // remain until UpdateNetworkState sees the network back.
          mDuanwangCont = UtilG.Destory(mDuanwangCont);
          break;
        default:
          mDuanwangCont = UtilG.Destory(mDuanwangCont);
          break;
      }
    }

    public void TimeDownAll() {
      // Nothing starts unless at least one data object exists; the stamina timers need dCub and
      // the gold and gem timers need dCsb.
      if ((Dt.inst.dCub != null) || (Dt.inst.dCsb != null)) {
        if (mTimeDown == null) {
          mTimeDown = RgCreator.CreateContainer(this, "mTimeDown");
        } else {
          // An existing container is reused, and RemoveMono is called on it before the new
          // countdowns are registered.
          mTimeDown.RemoveMono();
        }
        if (Dt.inst.dCub != null) {
          PowerTimeDown();
          PkPowerTimeDown();
        }

        if (Dt.inst.dCsb != null) {
          GoldTimeDown();
          GemTimeDown();
        }
      }
    }

    private void GoldTimeDown() {
      // 金幣時間
      if (Dt.inst.dCsb.st > 0) {
        MDele.MCallback tTimeCall = null;
        tTimeCall = delegate {
          Dt.inst.dCsb.st = Dt.inst.dCsb.st - Time.deltaTime;
          // Gold grows by one each time st runs out while it is below the VIP cap; at or above the
          // cap the callback unregisters itself, which is why tTimeCall is declared before it is
          // assigned.
          if (Dt.inst.dCsb.s < RDVIP.GetVIPInfo(Dt.inst.dCub.v).goldMax) {
            if (Dt.inst.dCsb.st <= 0) {
              // The next interval is 1.8*(1+goldAddSpeed) seconds; for example, a goldAddSpeed of
              // 0.5 gives 2.7 seconds until the next point.
              Dt.inst.dCsb.s = Dt.inst.dCsb.s + 1;

              // 下次倒數計時
              Dt.inst.dCsb.st = 1.8f*(1.0f + RDVIP.GetVIPInfo(Dt.inst.dCub.v).goldAddSpeed);
            }
          } else {
            mTimeDown.UnRegisterUpdate(tTimeCall);
          }
        };
        mTimeDown.RegisterUpdate(tTimeCall);
      }
    }

    private void GemTimeDown() {
      // 十全十美時間
      if (Dt.inst.dCsb.gt > 0) {
        MDele.MCallback tTimeCall = null;
        tTimeCall = delegate {
          Dt.inst.dCsb.gt = Dt.inst.dCsb.gt - Time.deltaTime;

          if (Dt.inst.dCsb.g < RDVIP.GetVIPInfo(Dt.inst.dCub.v).gemMax) {
            if (Dt.inst.dCsb.gt <= 0) {
              // Follows the same scheme as gold with a 3600-second base: a gemAddSpeed of 0.2 sets
              // gt to 4320 seconds for the next point.
              Dt.inst.dCsb.g = Dt.inst.dCsb.g + 1;

              // 下次倒數計時
              Dt.inst.dCsb.gt = 3600.0f*(1.0f + RDVIP.GetVIPInfo(Dt.inst.dCub.v).gemAddSpeed);
            }
          } else {
            mTimeDown.UnRegisterUpdate(tTimeCall);
          }
        };
        mTimeDown.RegisterUpdate(tTimeCall);
      }
    }

    private void PowerTimeDown() {
      // p holds current/maximum stamina as text, so "3/10" parses to tPV 3 and tPM 10; text
      // without a slash, or with non-numbers, makes the parse throw.
      string[] tP = Dt.inst.dCub.p.Split('/');
      int tPV = int.Parse(tP[0]);
      int tPM = int.Parse(tP[1]);

      // 体力時間
      if (Dt.inst.dCub.t > 0) {
        MDele.MCallback tTimeCall = null;
        // tPV and tPM are captured by the closure, so increments made on earlier ticks persist
        // across calls.
        tTimeCall = delegate {
          Dt.inst.dCub.t--;
          // t is a count of whole seconds; after the zero padding below, 3725 formats as 01:02:05.
          TimeSpan a = new TimeSpan(0, 0, Dt.inst.dCub.t);

          string hh = a.Hours + string.Empty;
          string mm = a.Minutes + string.Empty;
          string ss = a.Seconds + string.Empty;
          if (a.Hours < 10) {
            hh = hh.Insert(0, "0");
          }
          if (a.Minutes < 10) {
            mm = mm.Insert(0, "0");
          }
          if (a.Seconds < 10) {
            ss = ss.Insert(0, "0");
          }
          string s = hh + ":" + mm + ":" + ss;

          // On reaching zero with room left, stamina gains one and the 300-second timer restarts,
          // turning "3/10" into "4/10"; at the maximum the timer unregisters.
          if (Dt.inst.dCub.t <= 0) {
            if (tPV < tPM) {
              Dt.inst.dCub.t = 300;
              tPV++;
              Dt.inst.dCub.p = tPV + "/" + tPM;
            } else {
              mTimeDown.UnRegisterTimedUpdate(tTimeCall);
            }
          }
        };
        mTimeDown.RegisterTimedUpdate(tTimeCall, 1f, false);
      }
    }

    private void PkPowerTimeDown() {
      // Works like PowerTimeDown but for PK stamina, where each point takes 1800 seconds.
      string[] tP = Dt.inst.dCub.pp.Split('/');
      int tPV = int.Parse(tP[0]);
      int tPM = int.Parse(tP[1]);

      // 体力時間
      if (Dt.inst.dCub.pt > 0) {
        MDele.MCallback tTimeCall = null;
        tTimeCall = delegate {
          Dt.inst.dCub.pt--;
          TimeSpan a = new TimeSpan(0, 0, Dt.inst.dCub.pt);

          string hh = a.Hours + string.Empty;
          string mm = a.Minutes + string.Empty;
          string ss = a.Seconds + string.Empty;
          if (a.Hours < 10) {
            hh = hh.Insert(0, "0");
          }
          if (a.Minutes < 10) {
            mm = mm.Insert(0, "0");
          }
          if (a.Seconds < 10) {
            ss = ss.Insert(0, "0");
          }
          string s = hh + ":" + mm + ":" + ss;

          if (Dt.inst.dCub.pt <= 0) {
            if (tPV < tPM) {
              Dt.inst.dCub.pt = 1800;
              tPV++;
              Dt.inst.dCub.pp = tPV + "/" + tPM;
            } else {
              mTimeDown.UnRegisterTimedUpdate(tTimeCall);
            }
          }
        };
        mTimeDown.RegisterTimedUpdate(tTimeCall, 1f, false);
      }
    }

    public static RgContainer mCityTimeDown;

    public void CityTimeDown() {
      // 城池時間
      mCityTimeDown = UtilG.Destory(mCityTimeDown);
      mCityTimeDown = RgCreator.CreateContainer(this, "mCityTimeDown");
      // Only the first entry of cityList is scanned, and only cities with time remaining get a
      // timer.
      foreach (KeyValuePair<int, RDMap.City> k in Dt.inst.dMapTest.cityList[0].cityDic) {
        if (k.Value.t > 0) {
          SingleTimeDown(mCityTimeDown, k.Key);
        }
      }
    }

    private void SingleTimeDown(RgContainer _parent, int _key) {
      if (Dt.inst.dMapTest.cityList[0].cityDic.ContainsKey(_key)) {
        MDele.MCallback tCall = null;
        tCall = delegate {
          // Decrements the city's remaining seconds on each tick and unregisters when it reaches
          // zero.
          Dt.inst.dMapTest.cityList[0].cityDic[_key].t--;
          if (Dt.inst.dMapTest.cityList[0].cityDic[_key].t <= 0) {
            _parent.UnRegisterTimedUpdate(tCall);
          }
        };
        _parent.RegisterTimedUpdate(tCall, 1f, true);
      }
    }

    public void RemoveCont() {
      mCont = UtilG.Destory(mCont);
    }

    private void UpdateNetworkState() {
      // Offline handling is skipped during a battle, but only after the asset database has
      // finished loading; before that the prompt is always allowed.
      if (Application.internetReachability == NetworkReachability.NotReachable) {
        bool _isJudgeCaseAble = true;
        if (RgAsset.dbLoadOver) {
          UtilG.Log("RgAsset.dbLoadOver = " + RgAsset.dbLoadOver);
          if (World.instance != null && World.instance.inBattle)
            _isJudgeCaseAble = false;
        }
        if (_isJudgeCaseAble) {
          // A new prompt is built only when none exists or its transform is gone.
          if (mChkConfirmCont == null || (mChkConfirmCont.tf == null)) {
            UpdateNetwork(NetworkReachability.NotReachable, null);
          }
        }
      } else {
        // Back online: the alert, the animation and the cover are all removed.
        if (mChkConfirmCont != null) {
          mChkConfirmCont = UtilG.Destory(mChkConfirmCont);
        }
        if (mDuanwangCont != null) {
          mDuanwangCont = UtilG.Destory(mDuanwangCont);
        }
        if (mCont != null) {
          RemoveCont();
        }
      }
    }

    /// <summary>
    /// mDelayTime is overwritten on every call, deactivation included.
    /// </summary>
    public void UpdateNetCover(bool _active, float delayTime = DEFAULT_DELAY_TIME) {
      mDelayTime = delayTime;
      // The cover, its faint layer and the hidden hourglass animation are built once and reused
      // afterwards.
      if (mNetworkCover == null) {
        mNetworkCover = RgCreator.CreateContainer(this, "mNetworkCover");
        mNetworkCover.Z = -800;
        mNetworkCover.SetPanel(false).depth = 500;
        mNetworkCover.SetPanel(false).sortingOrder = 200;

        mDelayCover = UtilUI.CreateCoverLayer(mNetworkCover, 1u);

        mDelayFlag = RgCreator.CreateAnimation(mNetworkCover, "internalNGUI/Atlas/Anim/Shalou/Shalou", 0, 0, 10,
                                               UIWidget.Pivot.Center);
        mDelayFlag.Play(-1, 30);
        mDelayFlag.active = false;
      }
      // Taking the next unused panel depth keeps the cover above panels opened since it was last
      // shown.
      if (_active) mNetworkCover.uiPanel.depth = UIPanel.nextUnusedDepth;
      mNetworkCover.active = _active;
      mDeltaTime = 0;
      UpdateTimeOut(false);

      if (_active) {
        // At alpha 0.01 the cover is nearly invisible until DelayTime escalates it.
        mDelayCover.SetAlpha(0.01f);
        mDelayFlag.active = false;
        // Unregistering first keeps a repeated activation from running DelayTime twice per frame.
        UnRegisterUpdate(DelayTime);
        RegisterUpdate(DelayTime);
      } else {
        UnRegisterUpdate(DelayTime);
      }
    }

    private void DelayTime() {
      mDeltaTime += Time.deltaTime;
      // With the defaults, the cover darkens to 0.3 and the hourglass appears after 2 seconds, and
      // the timeout alert shows at 4. Because the timeout test sits inside the delay test, a delay
      // of 5 shows both at 5 seconds.
      if (mDeltaTime >= mDelayTime) {
        if (!mDelayFlag.active) {
          mDelayCover.SetAlpha(0.3f);
          mDelayFlag.active = true;
        }
        if (mDeltaTime >= DEFAULT_TIME_OUT) {
          UpdateTimeOut(true);
          UnRegisterUpdate(DelayTime);
        }
      }
    }

    private void UpdateTimeOut(bool _show) {
      // The previous alert is always destroyed first, so UpdateTimeOut(false) simply clears it.
      mTimeOutCont = UtilG.Destory(mTimeOutCont);
      if (_show) {
        UtilG.Log("网络不给力~");
        mTimeOutCont = UWinTool.ShowSubmitAlert(mNetworkCover, "网络不给力~", 10,
                                                delegate {
                                                  mTimeOutCont = UtilG.Destory(mTimeOutCont);
                                                  // Confirming hides the cover and restores the
                                                  // default 2-second delay.
                                                  UpdateNetCover(false, 2.0f);
                                                });
      }
    }

    public void ProcessErrorCode(string _error) {
      // Empty or non-numeric errors are ignored, and only code 301 has a handler.
      if (String.IsNullOrEmpty(_error)) return;
      int _errorCode = 0;
      bool _success = int.TryParse(_error, out _errorCode);
      if (_success) {
        int switch_variable = _errorCode;
        switch (switch_variable) {
          case 301:
            UWinTool.ShowSubmitAlert(mRt, "哦, 網絡有點問題, 看來得重新登入才好~~",
                                     300,
                                     delegate {
                                       UtilG.Log("返回到账号页面.");
                                       // The logout path depends on the SDK type: RgSelf gets its
                                       // logout callback, and any other SDK goes through TheSDK.
                                       if (VeldeTor.instance.theSDK is RgSelf) {
                                         VeldeTor.instance.theSDK.LogoutCallback("重新登陆");
                                       } else {
                                         TheSDK.instance.Logout();
                                       }
                                     }, null, 1, false);
            break;
          default:
            break;
        }
      }
    }

    public void NetworkReconnection(MDele.MCallback _call = null, float _time = 3) {
      if (mSendResult == null) {
        mSendResult = RgCreator.CreateContainer(this, "mSendResult");
      }
      // Each call registers another anonymous poller on the same container.
      mSendResult.RegisterTimedUpdate(delegate {
        switch (Application.internetReachability) {
          case NetworkReachability.NotReachable:
            // When offline, the alert and the animation are parented to mSendResult rather than to
            // this container.
            if (mChkConfirmCont == null) {
              UtilUI.CreateCoverLayer(mSendResult, 51u);
              mChkConfirmCont = UWinTool.ShowSubmitAlert(mSendResult, "斷..斷網了! 檢查下網絡哦~", 15, delegate {});
            }
            if (mDuanwangCont == null) {
              mDuanwangCont = RgCreator.CreateContainer(mSendResult, "mDuanwangCont");
              mDuanwangCont.SetPanel(false).depth = mChkConfirmCont.SetPanel(false).depth + 1;
              mDuanwangCont.SetPanel(false).sortingOrder = mChkConfirmCont.SetPanel(false).sortingOrder + 1;
              RgAnimation mSpecialTitles = RgCreator.CreateAnimation(mDuanwangCont, "internalNGUI/Atlas/Anim/Duanwang/Duanwang", 0, 155, 10,
                                                                     UIWidget.Pivot.Center);
              mSpecialTitles.Play(-1, 15);
            }
            break;
          case NetworkReachability.ReachableViaLocalAreaNetwork:
          case NetworkReachability.ReachableViaCarrierDataNetwork:
            // Once reachable, the container is destroyed before the callback runs.
            mSendResult = UtilG.Destory(mSendResult);
            if (_call != null)
              _call();
            break;
        }
      }, _time, true);
    }

    public void NetworkReconnection2(MDele.MCallback _call = null, float _time = 3) {
      if (mSendResult == null) {
        mSendResult = RgCreator.CreateContainer(this, "mSendResult");
        // Pending callbacks are reset only when a fresh container is created; otherwise _call is
        // added to those already waiting.
        mCallbackWhenAssetUpdate = null;
      }
      mCallbackWhenAssetUpdate += _call;
      // Unregistering first keeps a single poller no matter how often this is called.
      mSendResult.UnRegisterTimedUpdate(ReconnTimedUpdate);
      mSendResult.RegisterTimedUpdate(ReconnTimedUpdate, _time, false);
    }

    private void ReconnTimedUpdate() {
      switch (Application.internetReachability) {
        case NetworkReachability.NotReachable:
          break;
        case NetworkReachability.ReachableViaLocalAreaNetwork:
        case NetworkReachability.ReachableViaCarrierDataNetwork:
          mSendResult.UnRegisterTimedUpdate(ReconnTimedUpdate);
          mSendResult = UtilG.Destory(mSendResult);
          // Every accumulated callback fires once and the list is then cleared; offline ticks do
          // nothing and polling continues.
          if (mCallbackWhenAssetUpdate != null)
            mCallbackWhenAssetUpdate();
          mCallbackWhenAssetUpdate = null;
          break;
      }
    }

    public void RemoveNetworkRegister() {
      // Drops any pending poller; mCallbackWhenAssetUpdate is left as is until
      // NetworkReconnection2 next creates a container.
      if (mSendResult != null) {
        mSendResult = UtilG.Destory(mSendResult);
      }
      mSendResult = null;
    }
  }
}
