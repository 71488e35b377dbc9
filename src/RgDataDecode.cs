/*
 * Checks a raw HTTP response dictionary for a transport error or a missing "v=" data prefix, and
 * stops with a UWinTool alert when either is found. Otherwise the payload is stripped of its
 * prefix, URL-unescaped, logged in 8192-character pieces and parsed into an RgModel. Values from
 * the model (usk or rgusk, t, at, map, guide lists) are written into Dt.inst and Cf. Control then
 * runs a common pre-process step and one RgDataGet handler chosen by the "ac" field, or by the
 * model's key when ac is "action". A fixed series of follow-up steps then handles level, map,
 * error, guide and running data.
 */
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

namespace mivitia.VeldeTor {

    /// <summary>
    /// 游戏数据逻辑功能接口返回的结果与状态处理和转发集成类
    /// </summary>
    public class RgDataDecode {

        /// <summary>
        /// 响应前缀
        /// </summary>
        private const string RESPONSE_PREF = "v=";

        /// <summary>
        /// The UMain passed to the constructor; every RgDataGet call and the uNetwork timer calls
        /// in DecodeHttp go through it.
        /// </summary>
        private UMain mContext;

        /// <summary>
        /// All work happens in the constructor, so creating the object decodes and dispatches the
        /// response at once. It returns early, without decoding, when a non-empty "error" value is
        /// present or the data lacks the prefix.
        /// </summary>
        public RgDataDecode(UMain _uMain, Dictionary<object, object> _response) {
            mContext = _uMain;

            // An "error" key with an empty or null value passes straight to decoding; the prefix
            // check sits only in the else branch, so it is not applied in that case.
            if (_response.ContainsKey("error")) {
                string tError = (string)_response ["error"];
                if (!string.IsNullOrEmpty(tError)) { //http请求本身错误i.e.error==="Timeout"
                    UtilG.LogError("通讯异常: tError = " + tError);
                    // With no UMain only the log entry is written; this alert takes its context
                    // from uNetwork.mCont, while the prefix alert below passes the UMain itself.
                    if (_uMain != null) {
                        UWinTool.ShowSubmitAlert(_uMain.uNetwork.mCont, Lang.inst().Get(2, 542) + tError,
                            2000, null);
                    }
                    return;
                }
            } else {
                // ToString is applied to the raw value, so non-string data is checked by its text
                // form.
                string tData = _response ["data"].ToString();
                // An empty char array makes TrimStart remove leading white space, so spaces or
                // line breaks before the prefix do not fail the check.
                tData = tData.TrimStart(new char[]{ });
                if (!tData.StartsWith(RESPONSE_PREF)) { //与服务器约定的返回数据前缀出错
                    UtilG.LogError("返值异常: tData = " + tData);
                    if (_uMain != null) {
                        UWinTool.ShowSubmitAlert(_uMain, Lang.inst().Get(2, 541) + tData,
                            2000, null);
                    }
                    return;
                }
            }
            DecodeHttp(_response);
        }

        /// <summary>
        /// Http的主体返回数据解码处理入口
        /// </summary>
        /// <param name="_response">返回JSON对象</param>
        /// <returns></returns>
        public static RgDataDecode DecodeHttp(UMain _uMain, Dictionary<object, object> _response) {
            // Entry point for callers; the constructor has already decoded and dispatched the
            // response by the time the object is returned, and the object keeps only the context.
            return new RgDataDecode(_uMain, _response);
        }

        /// <summary>
        /// Expects "ac", "data" and "actionCode" keys in the response.
        /// </summary>
        private void DecodeHttp(Dictionary<object, object> _response) {
            string tAc = _response ["ac"].ToString();
            string tData = _response ["data"].ToString();
            // Convert.ToInt32 accepts either a boxed number or a numeric string here.
            int actionCode = Convert.ToInt32(_response ["actionCode"]);

            tData = tData.TrimStart(new char[]{ });
            //2015-1-11需求增加redis缓存，采用服务器给的url进行encode处理了，故此处处理
            tData = WWW.UnEscapeURL(tData.Substring(RESPONSE_PREF.Length));
            int tLength = tData.Length;
            int unitLen = 8192;
            // Long payloads are logged in pieces. For 20000 characters, cnt = ceil(20000 / 8192.0)
            // = 3, logging characters 0–8191, 8192–16383 and 16384–19999; the last piece is 20000
            // − 16384 = 3616 long. The float divisor keeps the division from truncating before
            // CeilToInt.
            if (tLength > unitLen) {
                int cnt = Mathf.CeilToInt(tData.Length / (unitLen * 1.0f));
                for (int i = 0; i < cnt; i++) {
                    UtilG.Log("响应片段" + i + ":" + tData.Substring(i * unitLen, Mathf.Min(unitLen, tLength - i * unitLen)));
                }
            } else {
                UtilG.Log("响应:" + tData);
            }
            // Every later step reads this model; fields the JSON omits are left at their defaults.
            RgModel jObj = JsonMapper.ToObject<RgModel>(tData);
            // usk wins over rgusk when both are present; when neither is, dSgUsk keeps its earlier
            // value. The t and at checks below follow the same rule, so empty values never
            // overwrite stored ones.
            if (!string.IsNullOrEmpty(jObj.usk)) {
                Dt.inst.dSgUsk = jObj.usk;
            } else if (!string.IsNullOrEmpty(jObj.rgusk)) {
                Dt.inst.dSgUsk = jObj.rgusk;
            }
            if (!string.IsNullOrEmpty(jObj.t)) {
                Dt.inst.dt = jObj.t;
            }

            if (!string.IsNullOrEmpty(jObj.at)) {
                Dt.inst.dAt = jObj.at;
            }

            // The pre-process step runs before the specific handler. For ac "action", the keys h3,
            // b1 and b2 skip it, and b1 and b2 instead stop all uNetwork timers through
            // TimeDownAll. A null key, any other key or any other ac runs it.
            if (tAc.Equals("action")) {
                if (jObj.key != null) {
                    if (!jObj.key.Equals("h3") && !jObj.key.Equals("b1") && !jObj.key.Equals("b2")) {
                        RgDataGet.SetPreProcess(mContext, jObj, actionCode);
                    }
                    if (jObj.key.Equals("b1") || jObj.key.Equals("b2")) {
                        if (mContext.uNetwork != null) {
                            mContext.uNetwork.TimeDownAll();
                        }
                    }
                } else {
                    RgDataGet.SetPreProcess(mContext, jObj, actionCode);
                }
            } else {
                RgDataGet.SetPreProcess(mContext, jObj, actionCode);
            }

            // Routes by ac. Unknown values fall to default and do nothing, but the common steps
            // after the switch still run.
            switch (tAc) {
                case "server":
                    RgDataGet.SetServerList(mContext, jObj, actionCode);
                    break;
                case "getName":
                    RgDataGet.SetReName(mContext, jObj, actionCode);
                    break;
                case "login":
                    RgDataGet.SetLogin(mContext, jObj, actionCode);
                    break;
                case "home":
                    RgDataGet.SetHome(mContext, jObj, actionCode);
                    break;
                // The only handler in this switch called without actionCode.
                case "build":
                    RgDataGet.SetBuild(mContext, jObj);
                    break;
                case "payratio":
                    RgDataGet.SetPayratio(mContext, jObj, actionCode);
                    break;
                case "map":
                    RgDataGet.SetMap(mContext, jObj, actionCode);
                    break;
                case "summon":
                    RgDataGet.SetSummon(mContext, jObj, actionCode);
                    break;
                case "essence":
                    RgDataGet.SetCompound(mContext, jObj, actionCode);
                    break;
                case "pub":
                    RgDataGet.SetTavern(mContext, jObj, actionCode);
                    break;
                case "mail":
                    RgDataGet.SetMail(mContext, jObj, actionCode);
                    break;
                // daily, challenge and honor all share SetTask, while task goes to SetAllTask.
                case "daily":
                    RgDataGet.SetTask(mContext, jObj, actionCode);
                    break;
                case "pvp":
                    RgDataGet.SetPVP(mContext, jObj, actionCode);
                    break;
                case "challenge":
                    RgDataGet.SetTask(mContext, jObj, actionCode);
                    break;
                case "honor":
                    RgDataGet.SetTask(mContext, jObj, actionCode);
                    break;
                case "task":
                    RgDataGet.SetAllTask(mContext, jObj, actionCode);
                    break;
                case "honorshop":
                    RgDataGet.SetHonorShop(mContext, jObj, actionCode);
                    break;
                case "magicshop":
                    RgDataGet.SetMagicshop(mContext, jObj, actionCode);
                    break;
                case "pvpsys":
                    RgDataGet.SetPVPSys(mContext, jObj, actionCode);
                    break;
                //signin
                case "signin":
                    RgDataGet.SetSignin(mContext, jObj, actionCode);
                    break;
                case "online":
                    RgDataGet.SetOnline(mContext, jObj, actionCode);
                    break;
                case "timing":
                    RgDataGet.SetTiming(mContext, jObj, actionCode);
                    break;
                case "levelup":
                    RgDataGet.SetActLevelup(mContext, jObj, actionCode);
                    break;
                case "dayline":
                    RgDataGet.SetActLiBao(mContext, jObj, actionCode);
                    break;
                case "plutus":
                    RgDataGet.SetZhaocaimao(mContext, jObj, actionCode);
                    break;
                case "convert":
                    RgDataGet.SetPetResolve(mContext, jObj, actionCode);
                    break;
                case "petfuse":
                    RgDataGet.SetPetFuse(mContext, jObj, actionCode);
                    break;
                // Five ac values share SetShilianta; the action keys q1 and q2 below reach it too.
                case "stageaward":
                case "towerank":
                case "matchaward":
                case "tower":
                case "towertips":
                    RgDataGet.SetShilianta(mContext, jObj, actionCode);
                    break;
                case "friendadd":
                    RgDataGet.SetFriendadd(mContext, jObj, actionCode);
                    break;
                case "friendinvite":
                    RgDataGet.SetFriendinvite(mContext, jObj, actionCode);
                    break;
                case "friendlist":
                    RgDataGet.SetFriendlist(mContext, jObj, actionCode);
                    break;
                case "friendpet":
                    RgDataGet.SetFriendpet(mContext, jObj, actionCode);
                    break;
                //scroll
                case "scroll":
                    RgDataGet.SetScroll(mContext, jObj, actionCode);
                    break;
                case "guide":
                    RgDataGet.SetGuide(mContext, jObj, actionCode);
                    break;
                case "fdefence":
                    RgDataGet.SetFriendDef(mContext, jObj, actionCode);
                    break;
                case "fhome":
                    RgDataGet.SetFriendHome(mContext, jObj, actionCode);
                    break;
                case "image":
                    RgDataGet.SetImage(mContext, jObj, actionCode);
                    break;
                case "activitynews":
                    RgDataGet.SetActivityNotice(mContext, jObj, actionCode);
                    break;
                case "saleact":
                    RgDataGet.SetSaleact(mContext, jObj, actionCode);
                    break;
                case "dailypay":
                    RgDataGet.SetDailypay(mContext, jObj, actionCode);
                    break;
                case "growth":
                    RgDataGet.SetActivityGrowth(mContext, jObj, actionCode);
                    break;
                case "firstpaybag":
                    RgDataGet.SetFirstPayBag(mContext, jObj, actionCode);
                    break;
                case "paycard":
                    RgDataGet.SetPayCard(mContext, jObj, actionCode);
                    break;
                case "share":
                    RgDataGet.SetShare(mContext, jObj, actionCode);
                    break;
                // For ac "action" the model's key picks the handler. Several keys reuse the
                // handler of a matching ac; for example, h1 goes where "essence" goes and o1 where
                // "plutus" goes. A null key matches no case label, so no handler runs.
                case "action":
                    switch (jObj.key) {
                        // a1 and a2 share the handler used for ac "getName".
                        case "a1":
                        case "a2":
                            RgDataGet.SetReName(mContext, jObj, actionCode);
                            break;
                        // For b1 and b2 the pre-process step was skipped and the timers were
                        // already stopped earlier in this method.
                        case "b1":
                            RgDataGet.SetActionB1(mContext, jObj, actionCode);
                            break;
                        case "b2":
                            RgDataGet.SetActionB2(mContext, jObj, actionCode);
                            break;
                        case "b3":
                            RgDataGet.SetLvUpResult(mContext, jObj, actionCode);
                            break;
                        case "b4":
                            RgDataGet.SetBuyPetBoxSuc(mContext, jObj, actionCode);
                            break;
                        case "d1":
                            RgDataGet.SetActionD1(mContext, jObj, actionCode);
                            break;
                        case "d2":
                            RgDataGet.SetActionD2(mContext, jObj, actionCode);
                            break;
                        case "f3":
                            RgDataGet.SetActionF3(mContext, jObj, actionCode);
                            break;
                        case "f4":
                            RgDataGet.SetActionF4(mContext, jObj, actionCode);
                            break;
                        // c1 and c2 reuse the ac "summon" handler.
                        case "c1":
                        case "c2":
                            RgDataGet.SetSummon(mContext, jObj, actionCode);
                            break;
                        case "d3":
                            RgDataGet.SetActionD3(mContext, jObj, actionCode);
                            break;
                        case "g6":
                            RgDataGet.SetActionG6(mContext, jObj, actionCode);
                            break;
                        case "g7":
                            RgDataGet.SetActionG7(mContext, jObj, actionCode);
                            break;
                        // Three keys share SetActionG8.
                        case "g8":
                        case "g9":
                        case "g10":
                            RgDataGet.SetActionG8(mContext, jObj, actionCode);
                            break;
                        case "h1":
                            RgDataGet.SetCompound(mContext, jObj, actionCode);
                            break;
                        case "h2":
                            RgDataGet.SetTavern(mContext, jObj, actionCode);
                            break;
                        // j1 to j3 reuse the ac "magicshop" handler; k1 to k3 go to the task
                        // handler and k4 and k5 to the mail handler.
                        case "j1":
                        case "j2":
                        case "j3":
                            RgDataGet.SetMagicshop(mContext, jObj, actionCode);
                            break;
                        case "j4":
                            RgDataGet.SetActionJ4(mContext, jObj, actionCode);
                            break;
                        case "j5":
                            RgDataGet.SetActionJ5(mContext, jObj, actionCode);
                            break;
                        case "j6":
                            RgDataGet.SetActionJ6(mContext, jObj, actionCode);
                            break;
                        case "k1":
                        case "k2":
                        case "k3":
                            RgDataGet.SetTask(mContext, jObj, actionCode);
                            break;
                        case "k4":
                        case "k5":
                            RgDataGet.SetMail(mContext, jObj, actionCode);
                            break;
                        // Six keys from the f and g groups share SetFightResult.
                        case "f1":
                        case "f2":
                        case "g1":
                        case "g4":
                        case "g5":
                        case "f6":
                            RgDataGet.SetFightResult(mContext, jObj, actionCode);
                            break;
                        case "f5":
                            RgDataGet.SetSelectLevesOrCity(mContext, jObj, actionCode);
                            break;
                        //行为1 符文镶嵌
                        case "i1":
                            RgDataGet.SetRuneSet(mContext, jObj, actionCode);
                            break;
                        //行为2 符文移除
                        case "i2":
                            RgDataGet.SetRuneRemove(mContext, jObj, actionCode);
                            break;
                        //行为3 符文升级
                        case "i3":
                            RgDataGet.SetRuneStrength(mContext, jObj, actionCode);
                            break;
                        //行为4 符文出售
                        case "i4":
                            RgDataGet.SetRuneSale(mContext, jObj, actionCode);
                            break;
                        // 行为 e1 宠物强化
                        case "e1":
                            RgDataGet.SetPetStrength(mContext, jObj, actionCode);
                            break;
                        //行为 e2 宠物升级
                        case "e2":
                            RgDataGet.SetPetEvolve(mContext, jObj, actionCode);
                            break;
                        //行为 g2 更新pvp对手信息
                        case "g2":
                            RgDataGet.SetUpdatePVPUser(mContext, jObj, actionCode);
                            break;
                        //行为 g3更新pvp对手排名信息
                        case "g3":
                            RgDataGet.SetUpdatePVPRank(mContext, jObj, actionCode);
                            break;
                        // 行为 h3 更换头像
                        case "h3":
                            // h3 is one of the keys that bypassed the pre-process step, so only
                            // this handler acts on it.
                            RgDataGet.SetReplaceHead(mContext, jObj, actionCode);
                            break;
                        //h4 聊天
                        case "h4":
                            RgDataGet.SetSetChat(mContext, jObj, actionCode);
                            break;
                        // 行为 h5 成就领奖
                        case "h5":
                            RgDataGet.SetTaskCompletAward(mContext, jObj, actionCode);
                            break;
                        //行为 h6  兑换
                        case "h6":
                            RgDataGet.SetExchangeAward(mContext, jObj, actionCode);
                            break;
                        case "h8"://登陆奖励 新数据
                            RgDataGet.SetActionH8(mContext, jObj, actionCode);
                            break;
                        //l 好友
                        case "l1":
                            RgDataGet.SetActionL1(mContext, jObj, actionCode);
                            break;
                        case "l2":
                            RgDataGet.SetActionL2(mContext, jObj, actionCode);
                            break;
                        case "l3":
                            RgDataGet.SetActionL3(mContext, jObj, actionCode);
                            break;
                        case "l4":
                            RgDataGet.SetActionL4(mContext, jObj, actionCode);
                            break;
                        case "l5":
                            RgDataGet.SetActionL5(mContext, jObj, actionCode);
                            break;
                        case "l6":
                            RgDataGet.SetActionL6(mContext, jObj, actionCode);
                            break;
                        case "l7":
                            RgDataGet.SetActionL7(mContext, jObj, actionCode);
                            break;
                        //n1
                        case "n1":
                            RgDataGet.SetActionN1(mContext, jObj, actionCode);
                            break;
                        // The o keys map onto the handlers of the activity ac values: o1 plutus,
                        // o2 online, o3 timing, o4 levelup, o5 dayline, o6 payratio, o10 and o11
                        // growth, o12 firstpaybag, o16 share, o17 dailypay. o8 and o13 to o15 have
                        // their own handlers.
                        case "o1":
                            RgDataGet.SetZhaocaimao(mContext, jObj, actionCode);
                            break;
                        case "o2":
                            RgDataGet.SetOnline(mContext, jObj, actionCode);
                            break;
                        case "o3":
                            RgDataGet.SetTiming(mContext, jObj, actionCode);
                            break;
                        case "o4":
                            RgDataGet.SetActLevelup(mContext, jObj, actionCode);
                            break;
                        case "o5":
                            RgDataGet.SetActLiBao(mContext, jObj, actionCode);
                            break;
                        case "o6":
                            RgDataGet.SetPayratio(mContext, jObj, actionCode);
                            break;
                        case "o8":
                            RgDataGet.SetActionO8(mContext, jObj, actionCode);
                            break;
                        case "o10":
                        case "o11":
                            RgDataGet.SetActivityGrowth(mContext, jObj, actionCode);
                            break;
                        case "o12":
                            RgDataGet.SetFirstPayBag(mContext, jObj, actionCode);
                            break;
                        case "o13":
                            RgDataGet.SetActionO13(mContext, jObj, actionCode);
                            break;
                        case "o14":
                            RgDataGet.SetActionO14(mContext, jObj, actionCode);
                            break;
                        case "o15":
                            RgDataGet.SetActionO15(mContext, jObj, actionCode);
                            break;
                        case "o16":
                            RgDataGet.SetShare(mContext, jObj, actionCode);
                            break;
                        case "o17":
                            RgDataGet.SetDailypay(mContext, jObj, actionCode);
                            break;
                        case "q1"://挑战、扫荡
                        case "q2":
                            RgDataGet.SetShilianta(mContext, jObj, actionCode);
                            break;
                        // r2 to r4 reuse the ac "convert" handler, and r1 the "petfuse" one.
                        case "r2":
                        case "r3":
                        case "r4":
                            RgDataGet.SetPetResolve(mContext, jObj, actionCode);
                            break;
                        case "r1":
                            RgDataGet.SetPetFuse(mContext, jObj, actionCode);
                            break;
                        // p1 and p2 use SetPayratio, while p3, p4 and p6 go to
                        // SetPayratioForAndroid instead.
                        case "p1":
                        case "p2":
                            RgDataGet.SetPayratio(mContext, jObj, actionCode);
                            break;
                        case "p3":
                        case "p4":
                        case "p6":
                            RgDataGet.SetPayratioForAndroid(mContext, jObj, actionCode);
                            break;
                    }
                    break;

                // Unmatched ac values leave dispatch empty; the follow-up steps below still run on
                // the model.
                default:
                    break;

            }
            // The stat text is URL-unescaped only for logging and is not stored.
            if (!string.IsNullOrEmpty(jObj.stat)) {
                UtilG.Log("阿明悄悄的说:" + WWW.UnEscapeURL(jObj.stat));
            }
            // v2+新增：等级变化的情形处理
            if (jObj.lv > 0) {
                // Any positive lv triggers SetLvUp after the main handler, whatever the ac value
                // was.
                RgDataGet.SetLvUp(mContext, jObj, actionCode, null);
            }

            //处理底层数据
            if (jObj.map != null && !tAc.Equals("home")) {
                // A map in any response except ac "home" replaces dMapTest. CityTimeDown then runs
                // when uNetwork exists; home responses skip this whole block.
                Dt.inst.dMapTest = RD.Create<RDNMap>(jObj.map);
                if (mContext.uNetwork != null) {
                    mContext.uNetwork.CityTimeDown();
                }
            }

            if (!string.IsNullOrEmpty(jObj.er)) {
                // The error string is handled after the ac handler, so that handler has already
                // acted on the same model.
                RgDataGet.SetNetworkError(mContext, jObj, actionCode);
            }
            if (!string.IsNullOrEmpty(jObj.guidearea1) && !jObj.guidearea1.Equals("0")) {
                // The list is cleared and refilled from the first two comma-separated numbers. For
                // example, "3,7,9" gives [3, 7] and "5" leaves the list empty; an empty value or
                // "0" leaves it unchanged.
                string[] values = jObj.guidearea1.Split(',');
                Cf.RuneTaskListData.Clear();
                if (values.Length >= 2) {
                    Cf.RuneTaskListData.Add(UtilG.Int(values[0]));
                    Cf.RuneTaskListData.Add(UtilG.Int(values[1]));
                }
            }
            if (!string.IsNullOrEmpty(jObj.guidearea2) && !jObj.guidearea2.Equals("0")) {
                // Applies the same rule as guidearea1, here to Cf.SummonTaskListData.
                string[] values = jObj.guidearea2.Split(',');
                Cf.SummonTaskListData.Clear();
                if (values.Length >= 2) {
                    Cf.SummonTaskListData.Add(UtilG.Int(values[0]));
                    Cf.SummonTaskListData.Add(UtilG.Int(values[1]));
                }
            }
            if (jObj.running != null) {
                // Running data is handled last, after every other step.
                RgDataGet.SetRunning(mContext, jObj, actionCode);
            }
        }
    }
}
