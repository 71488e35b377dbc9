/*
 * Applies server replies to the client. Most methods take the parsed reply (RgModel), the UMain
 * window hub and an action code, write what the reply carries into the shared Dt.inst store and a
 * few static tables, and then redraw whichever windows are open. Within one method the action code
 * picks the case, so the same handler can serve opening a window, claiming a reward or applying a
 * result. Stores are written before windows are refreshed, so windows redrawn without arguments
 * find the new values. ReceiveDataList is the shared reward path: it merges received goods into
 * the pet, rune, essence and bag stores and returns the list a reward popup shows, or null.
 * InitHomeData and SetGuideData load start-of-session state, and the battle handlers keep
 * RDNMap.mLevelsFightNum and World.mProStr in step with each fight.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Threading;

namespace mivitia.VeldeTor
{
    /// <summary>
    /// Holds no fields of its own; every value it keeps is written to Dt.inst, to static members of
    /// RDNMap, Cf, World, RgAsset or UWinTool, or to window objects reached through UMain.
    /// </summary>
    public static class RgDataGet
    {
        /// <summary>
        /// Stores a fresh building snapshot when one is sent. For a guide payload, it runs the
        /// policy center's DealWin step when the action code is 99 and then passes the guide list
        /// to the guide window. When the guide window is absent, the method returns after logging,
        /// with dBuild already replaced.
        /// </summary>
        public static void SetGuide(UMain _uMain, RgModel _data, int _actionCode)
        {
            if (_data.build != null)
            {
                Dt.inst.dBuild = RD.Create<RDBuild> (_data.build);
            }
            if (_data.guide != null)
            {
                if(_actionCode==99)
                {
                    World.instance.policyCenterWe.DealWin();
                }
                UtilG.Log("_uMain.uWinGuide================================" + _uMain.uWinGuide);
                if(_uMain.uWinGuide==null)
                {
                    return;
                }
                _uMain.uWinGuide.SetGuides (_data.guide.guides);
            }
        }

        /// <summary>
        /// Only a currency block (cub) is acted on. It replaces Dt.inst.dCub, then the home panel's
        /// right-side data and all network countdowns are refreshed so they read the new values. A
        /// reply without cub changes nothing.
        /// </summary>
        public static void SetPreProcess(UMain _uMain, RgModel _data, int _actionCode)
        {
            if (_data.cub != null)
            {
                Dt.inst.dCub = _data.cub;
                if(_uMain.uHomeInfo!=null)
                {
                    _uMain.uHomeInfo.UpdateRightData();
                }
                // The network helper is reached through UI.instance rather than the _uMain
                // argument, so this step depends on the global UI holder being set up.
                if (UI.instance.uMain != null &&  UI.instance.uMain.uNetwork != null)
                {
                    UI.instance.uMain.uNetwork.TimeDownAll();
                }
            }
        }
        /*服务器列表那里：区分服*/
        public static void SetServerList(UMain _uMain, RgModel _data, int _actionCode)
        {
            // A non-null version marks a successful account step. The account ids and keys,
            // currency block, version and registration type are copied into Dt.inst before
            // anything reads them. Any other reply is treated as a failure, and its stat text goes
            // to ProcessLoginOrReg.
            if (_data.version != null)
            {
                Dt.inst.dUid = _data.rguid;
                Dt.inst.dUsk = _data.rgusk;
                Dt.inst.dCub = _data.cub;
                Dt.inst.dVersion = _data.version;
                Dt.inst.dRgType = _data.rgtype;
                // An rgtype of 1 is reported to the SDK as a registration and any other value as a
                // login, both keyed by the account id just stored.
                if (Dt.inst.dRgType == 1)
                {
                    UtilG.Log("Dt.inst.dRgType=========注册========="+Dt.inst.dRgType);
                    VeldeTor.instance.theSDK.onRegister(Dt.inst.dUid);
                }
                else
                {
                    UtilG.Log("Dt.inst.dRgType========登录=========="+Dt.inst.dRgType);
                    VeldeTor.instance.theSDK.onLogin(Dt.inst.dUid);
                }
                UtilG.Log("Dt.inst.dUid=========用户ID========="+Dt.inst.dUid);
                // Passing true with an empty message lets the account screen go on. The false
                // branch below passes the server's stat text instead.
                _uMain.uAccount.ProcessLoginOrReg(true, string.Empty);
            }
            else
            {
                _uMain.uAccount.ProcessLoginOrReg(false, _data.stat);
            }
        }
        /*从服务器列表登录进入游戏  不需要验证用户名 _actionCode=0 的时候 返回没数据*/
        /*用户账号名的验证_actionCode=1 的时候 也不需要返回 数据*/
        public static void SetLogin(UMain _uMain, RgModel _data, int _actionCode)
        {
            // Success is signalled by an empty stat. A null _data does nothing at all, and a
            // non-empty stat only shows a prompt, leaving Dt.inst untouched.
            if (_data != null)
            {
                if (string.IsNullOrEmpty(_data.stat))
                {
                    // Server-scoped ids and keys (the sg fields) are stored beside the
                    // account-scoped ones from SetServerList. That method must have run first,
                    // because dUid is read below for the SDK calls.
                    Dt.inst.dSgUid = _data.sguid;
                    Dt.inst.dSgUsk = _data.sgusk;
                    Dt.inst.dCub = _data.cub;
                    Dt.inst.dSgType = _data.sgtype;
                    // temp carries the role level sent with onRoleLogin. It stays "1" for a new
                    // role and for a returning role whose selected server entry has no level.
                    string temp = "1";
                    // An sgtype of 1 marks a role created by this login, so the SDK is told about
                    // the role creation before the role login reported further down.
                    if (Dt.inst.dSgType == 1)
                    {
                        UtilG.Log("这是一个新注册的号=========11========="+Dt.inst.dUid);
                        if (_uMain.uAccount.mSelectedServerData!=null)
                        {
                            // 发送角色创建服务器
                            VeldeTor.instance.theSDK.OnCreateRole(_uMain.uAccount.mSelectedServerData.n, _uMain.uAccount.mSelectedServerData.i, Dt.inst.dUid, _uMain.uAccount.mSelectedServerData.name);
                        }
                    }
                    else
                    {
                        if (_uMain.uAccount.mSelectedServerData!=null)
                        {
                            temp = _uMain.uAccount.mSelectedServerData.lvl;
                            // Whitespace-only levels count as missing: a level of "  " trims to
                            // empty and falls back to "1".
                            if (temp == null || String.Empty.Equals(temp.Trim()))
                                temp = "1";
                        }

                    }
                    // The role login is reported for both new and returning roles, but only when a
                    // server entry was selected. Without one, neither SDK call for the role is
                    // made.
                    if (_uMain.uAccount.mSelectedServerData != null)
                    {
                        VeldeTor.instance.theSDK.onRoleLogin(_uMain.uAccount.mSelectedServerData.n, _uMain.uAccount.mSelectedServerData.i, Dt.inst.dUid, Dt.inst.dPlayerName, temp);     //发送角色登录
                    }

                    //添加APNS
                    if (_data.sgtag != null)
                    {
                        // A push tag is handed to the SDK only when the reply carries one.
                        VeldeTor.instance.theSDK.SetAPNSTag(_data.sgtag);
                    }
                    
                    // Requesting home data is the last step, after all login fields are in
                    // Dt.inst.
                    _uMain.uAccount.GetHome();
                }
                else
                {
                    // 弹出登录错误信息框
                    UWinTool.ShowTextPrompt(UI.instance.uMain, _data.stat, 20, 0);
                }
            }
        }
        /**支付宝充值SetPayratio */
        public static void SetPayratio(UMain _uMain, RgModel _data, int _actionCode)
        {
            // Action code 7 starts a purchase through the SDK, and code 3 applies a purchase
            // result. The payratio block and the window closing after them run for every action
            // code, 7 and 3 included.
            if (_actionCode == 7)
            {
                // Pay
                if (_data.palipay != null)
                {
                    
                    // The purchase arguments mix session values from Dt.inst (uid, name, level
                    // from dCub.l, pay way from dCub.s, server name and id) with order values from
                    // palipay. custom and callbackurl are passed as fixed values.
                    string uid = Dt.inst.dUid;
                    string username = Dt.inst.dPlayerName;
                    string level = Dt.inst.dCub.l + "";
                    string payway = Dt.inst.dCub.s + "";
                    string custom = "0";
                    string callbackurl = "";
                    string serverName = Dt.inst.dServerName;

                    // palipay.d fills both productName and description.
                    string productName = _data.palipay.d;
                    string orderID = _data.palipay.o;
                    string productID = _data.palipay.i;
                    string price = _data.palipay.p;
                    string description = _data.palipay.d;
                    string serverId = Dt.inst.dServerID + "";
                    // ratio is the only numeric argument; the ints above are turned into strings
                    // by joining them with an empty string.
                    int ratio = _data.palipay.c;

                    VeldeTor.instance.theSDK.PayStart(uid, username, level, payway, custom, callbackurl, serverName, productName, orderID, productID, price, description, serverId, ratio);
                }

            }
            else if (_actionCode == 3)
            {
                UtilG.Log("处理充值结果");
                // The currency block is replaced before the first-pay window's gem label is
                // refreshed, so the label reads the new amount.
                if (_data.cub != null)  //元宝更新
                {
                    Dt.inst.dCub = _data.cub;
                    if (_uMain != null && _uMain.uWinFirstPay != null)
                    {
                        _uMain.uWinFirstPay.UpdateGemLabel();
                    }
                }
                if (_data.map != null)//可扫荡的数据
                {
                    // The sweep-count table is rebuilt from scratch: it is cleared, then filled
                    // from bnum and cnum, each a list of "id,count" pairs joined by ';'. Example:
                    // a bnum of "101,3;102,0" gives 101→3 and 102→0.
                    RDNMap.mLevelsFightNum.Clear();
                    if (!String.IsNullOrEmpty(_data.map.bnum))
                    {
                        string[] tLevelsStrs = _data.map.bnum.Split(';');
                        for (int i = 0; i < tLevelsStrs.Length; i++)
                        {
                            string[] tLevelsIdNum = tLevelsStrs[i].Split(',');
                            // int.Parse throws on a segment that is not two numbers, such as the
                            // empty one a trailing ';' produces. That exception leaves this
                            // method, and the updates after it do not run.
                            int tId = int.Parse(tLevelsIdNum[0]);
                            int tNum = int.Parse(tLevelsIdNum[1]);
                            // The first pair for an id wins. A repeated id later in the string is
                            // skipped instead of making Add throw.
                            if (!RDNMap.mLevelsFightNum.ContainsKey(tId))
                            {
                                RDNMap.mLevelsFightNum.Add(tId, tNum);
                            }
                        }
                    }
                    // City pairs go into the same table as level pairs, so a city id already
                    // present from bnum keeps the level's count.
                    if (!String.IsNullOrEmpty(_data.map.cnum))
                    {
                        string[] tCityStrs = _data.map.cnum.Split(';');
                        for (int i = 0; i < tCityStrs.Length; i++)
                        {
                            string[] tCityIdNum = tCityStrs[i].Split(',');
                            int tCid = int.Parse(tCityIdNum[0]);
                            int tCnum = int.Parse(tCityIdNum[1]);
                            if (!RDNMap.mLevelsFightNum.ContainsKey(tCid))
                            {
                                RDNMap.mLevelsFightNum.Add(tCid, tCnum);
                            }
                        }
                    }
                }
                // rs is parsed as a number only after the null check. A value of 1 marks a
                // confirmed payment; a non-numeric rs makes int.Parse throw.
                if (_data.rs != null && int.Parse(_data.rs) == 1)
                {
                    UtilG.Log("rs=1 充值成功  通知阿明");
                    if (_data.palipay != null)
                    {
                        UtilG.Log("rs=1 充值成功  通知阿明2  以前的 _data.palipay.o 改成了 _data.palipay.s");
                        // The SDK confirmation takes the order field o, the field s and the price
                        // p from palipay.
                        VeldeTor.instance.theSDK.PayConfirmed(_data.palipay.o, _data.palipay.s, _data.palipay.p);
                        if (_uMain.uWinFirstPay != null)
                        {
                            UtilG.Log("刷新界面=============");
                            // Within the confirmed branch, the payratio is applied only when the
                            // first-pay window is open and the reply carries one.
                            if (_data.payratio != null)
                            {
                                if (Dt.inst.dPayradio == null)
                                {
                                    Dt.inst.dPayradio = new DNetPayradio();
                                }
                                Dt.inst.dPayradio = _data.payratio;
                                if (_uMain.uWinFirstPay != null)
                                {
                                    _uMain.uWinFirstPay.UpdateFirstPayCont();
                                }
                                else
                                {
                                    _uMain.UpdateUBg();
                                    _uMain.RemoveInitial();
                                    _uMain.UpdateWinFirstPay();
                                }
                            }
                        }
                    }
                }
            }
            // This block applies to any action code. A payratio that was sent replaces
            // Dt.inst.dPayradio, then the code picks the refresh: 0 refreshes or builds the
            // first-pay window, 2 shows a claimed cumulative reward, and 4 opens the VIP window.
            if (_data.payratio != null)
            {
                if (Dt.inst.dPayradio == null)
                {
                    Dt.inst.dPayradio = new DNetPayradio();
                }
                Dt.inst.dPayradio = _data.payratio;
                if (_actionCode == 0)
                {
                    if (_uMain.uWinFirstPay != null)
                    {
                        _uMain.uWinFirstPay.UpdateFirstPayCont();
                    }
                    else
                    {
                        // When the first-pay window is closed, the background is updated, the
                        // initial screen removed and the window created, and only then is its
                        // content filled. UpdateFirstPayCont must follow UpdateWinFirstPay because
                        // uWinFirstPay is read right after.
                        _uMain.UpdateUBg();
                        _uMain.RemoveInitial();
                        _uMain.UpdateWinFirstPay();
                        _uMain.uWinFirstPay.UpdateFirstPayCont();
                    }
                }
                else if (_actionCode == 2)
                {
                    if (_uMain.uWinFirstPay != null)
                    {
                        UtilG.Log("领取了  累计充值奖励");
                        _uMain.uWinFirstPay.AddAwrd();
                    }
                }
                else if (_actionCode == 4)
                {
                    // Action code 4 swaps the current view for the VIP window, using the same
                    // update-background, remove-initial, open order as the first-pay window.
                    _uMain.UpdateUBg();
                    _uMain.RemoveInitial();
                    _uMain.UpdateWinVip();
                }
            }

            // 添加关闭啥的方法
            if (_uMain.uWinShop != null)
            {
                // This run of checks, which ends with the summon window, closes each of nine
                // windows that may be open, whatever the action code. A payment reply therefore
                // always leaves the screen without any of them.
                _uMain.RemoveShop();
            }
            if (_uMain.uWinPk != null)
            {
                _uMain.RemoveWinPk();
            }
            if (_uMain.uWinActivity != null)
            {
                _uMain.RemoveWinActivity();
            }
            if (_uMain.uWinZhaocaimao != null)
            {
                _uMain.RemoveWinZhaocaimao();
            }
            if (_uMain.uWorldMap != null)
            {
                _uMain.RemoveWorldMap();
            }
            if (_uMain.uWinMagicShop != null)
            {
                _uMain.RemoveWinMagicShop();
            }
            if (_uMain.uWinTavern != null)
            {
                _uMain.RemoveWinTavern();
            }
            if (_uMain.uWinSetting != null)
            {
                _uMain.RemoveWinSetting();
            }
            if (_uMain.uWinSummon != null)
            {
                _uMain.RemoveWinSummon();
            }
        }

        /*安卓安卓安卓安卓安卓安卓安卓安卓安卓安卓安卓安卓安卓安卓安卓安卓安卓安卓安卓安卓安卓安卓安卓安卓安卓安卓安卓安卓安卓安卓安卓安卓安卓安卓安*/
        public static void SetPayratioForAndroid(UMain _uMain, RgModel _data, int _actionCode)
        {
            // Handles the same action codes 7 and 3 as SetPayratio, but code 7 passes only the
            // order id to the first-pay window's PayStart. No general payratio block or window
            // closing follows, so codes other than 7 and 3 do nothing.
            if (_actionCode == 7)
            {
                if (_data.palipay != null)
                {
                    // uWinFirstPay is used without a null check, so this path expects the
                    // first-pay window to be open when the order reply arrives.
                    _uMain.uWinFirstPay.PayStart(_data.palipay.o);
                }
            }// Pay
            else if (_actionCode == 3)
            {
                UtilG.Log("处理充值结果=============_data.rs======="+_data.rs);
                if (_data.cub != null)  //元宝更新
                {
                    Dt.inst.dCub = _data.cub;
                    if (_uMain != null && _uMain.uWinFirstPay != null)
                    {
                        _uMain.uWinFirstPay.UpdateGemLabel();
                    }
                }
                if (_data.map != null)//可扫荡的数据
                {
                    // This is the same sweep-count rebuild as in SetPayratio: clear the table,
                    // then add "id,count" pairs from bnum and then cnum, with the first pair for
                    // each id winning.
                    RDNMap.mLevelsFightNum.Clear();
                    if (!String.IsNullOrEmpty(_data.map.bnum))
                    {
                        string[] tLevelsStrs = _data.map.bnum.Split(';');
                        for (int i = 0; i < tLevelsStrs.Length; i++)
                        {
                            string[] tLevelsIdNum = tLevelsStrs[i].Split(',');
                            int tId = int.Parse(tLevelsIdNum[0]);
                            int tNum = int.Parse(tLevelsIdNum[1]);
                            if (!RDNMap.mLevelsFightNum.ContainsKey(tId))
                            {
                                RDNMap.mLevelsFightNum.Add(tId, tNum);
                            }
                        }
                    }
                    if (!String.IsNullOrEmpty(_data.map.cnum))
                    {
                        string[] tCityStrs = _data.map.cnum.Split(';');
                        for (int i = 0; i < tCityStrs.Length; i++)
                        {
                            string[] tCityIdNum = tCityStrs[i].Split(',');
                            int tCid = int.Parse(tCityIdNum[0]);
                            int tCnum = int.Parse(tCityIdNum[1]);
                            if (!RDNMap.mLevelsFightNum.ContainsKey(tCid))
                            {
                                RDNMap.mLevelsFightNum.Add(tCid, tCnum);
                            }
                        }
                    }
                }
                // Only a parsed rs of 1 counts as a completed payment here; a null rs goes to the
                // else branch.
                if (_data.rs != null && int.Parse(_data.rs) == 1)
                {
                    // Setting dDailypay to null leaves no daily-pay state cached. SetDailypay is
                    // where a new value is stored again.
                    Dt.inst.dDailypay = null; //今天已充值: 每日充值的状态重新向服务器取
                    if (_data.palipay != null)
                    {
                        UtilG.Log("rs=1 充值成功  通知阿明444");
                        // Unlike SetPayratio, the second confirmation argument here is palipay.i.
                        // The confirmation is also sent whether or not the first-pay window is
                        // open.
                        VeldeTor.instance.theSDK.PayConfirmed(_data.palipay.o, _data.palipay.i, _data.palipay.p);
                    }
                    if (_uMain.uWinFirstPay != null)
                    {
                        UtilG.Log("刷新界面=============");
                        if (_data.payratio != null)
                        {
                            if (Dt.inst.dPayradio == null)
                            {
                                Dt.inst.dPayradio = new DNetPayradio();
                            }
                            Dt.inst.dPayradio = _data.payratio;
                            if (_uMain.uWinFirstPay != null)
                            {
                                _uMain.uWinFirstPay.UpdateFirstPayCont();
                            }
                            else
                            {
                                _uMain.UpdateUBg();
                                _uMain.RemoveInitial();
                                _uMain.UpdateWinFirstPay();
                            }
                        }
                    }
                }
                else
                {
                    // Any rs other than 1, including null, is only logged. The currency and
                    // sweep-table updates above have already been applied by this point.
                    UtilG.Log("充值失敗？=============_data.rs======="+_data.rs);
                }
            }
        }
        /// <summary>
        /// 奇缘召唤result方法
        /// </summary>
        /// <param name="_uMain"></param>
        /// <param name="_data"></param>
        /// <param name="_actionCode"></param>
        public static void SetSummon(UMain _uMain, RgModel _data, int _actionCode)
        {
            // Both the reply and its summon block must be present; otherwise nothing changes.
            // tIsFront records whether a summon result was shown, and only when none was does the
            // window just refresh its data.
            if (_data != null && _data.summon != null)
            {
                Dt.inst.dSummon = RD.Create<RDSummon>(_data.summon);
                bool tIsFront = false;
                if (_data.receive != null)
                {
                    // Received units are merged into the pet store through CombineNewPet. An empty
                    // RDPet is created first when none exists, so a summon works before any pet
                    // data has loaded.
                    Dt.inst.dReceive = RD.Create<RDReceive>(_data.receive);
                    if (Dt.inst.dPetTest != null)
                    {
                        Dt.inst.dPetTest.CombineNewPet(Dt.inst.dReceive.unitList);
                    }
                    else
                    {
                        Dt.inst.dPetTest = new RDPet();
                        Dt.inst.dPetTest.CombineNewPet(Dt.inst.dReceive.unitList);
                    }
					// dMcid is always overwritten, with an empty string when the reply has no
					// mcid, so an id left over from an earlier summon is not shown again.
					if(!string.IsNullOrEmpty(_data.mcid))
						Dt.inst.dMcid = _data.mcid;
                    else
                    Dt.inst.dMcid = "";
                    // The result display gets the received units only when the raw reply lists at
                    // least one pet and the summon window is open.
                    if (_data.receive.pet != null && _data.receive.pet.Count > 0 && _uMain.uWinSummon != null)
                    {
                        _uMain.uWinSummon.SummonSuccess(Dt.inst.dReceive.unitList,Dt.inst.dMcid);
                        tIsFront = true;
                    }
                }
                else
                {//显示给客户端展示的 怪物到底是什么 -_-#
                    // With no receive block, the mcid alone describes the summon, and
                    // SummonSuccess gets null for the units.
                    if (!string.IsNullOrEmpty(_data.mcid))
                    {
                        Dt.inst.dMcid = _data.mcid;
                    }
                    else
                    {
                        Dt.inst.dMcid = "";
                    }
                    if (!string.IsNullOrEmpty(Dt.inst.dMcid) && _uMain.uWinSummon != null)
                    {
                        _uMain.uWinSummon.SummonSuccess(null,Dt.inst.dMcid);
                        tIsFront = true;
                    }
                }
                // Falls back to a plain data refresh when neither branch above showed a result.
                if (!tIsFront)
                {
                    if (_uMain.uWinSummon != null)
                    {
                        _uMain.uWinSummon.UpdateData();
                    }
                }
            }
        }
        /// <summary>
        /// 登陆游戏1之后跳转到此方法
        /// </summary>
        public static void SetHome(UMain _uMain, RgModel _data, int _actionCode)
        {
            // ProcessHomeAfter is not run inline. It is wrapped in a callback given to
            // SetWinNewEffect3 together with the login container, so the home step runs when that
            // helper invokes it, with this _data captured by the closure.
            UtilUI.SetWinNewEffect3(_uMain.uAccount.mLoginCont, ()=>
            {
                _uMain.uAccount.ProcessHomeAfter(_data);
                
            });
           
        }

        //初始化首页数据
        public static void InitHomeData(RgModel _data, bool _extThread, Thread _thread)
        {
            // Loads the home reply into Dt.inst and reports progress through RgAsset. The counters
            // are reset, map-related stores are built before the rest, and errors from the later
            // stores are caught and logged. dbLoadComplete is set at the end in every case,
            // including null data and a caught exception.
            UtilG.Log("InitHomeData");

            if (_data != null)
            {
                if (_data.cub != null) Dt.inst.dCub = _data.cub;
                if (_data.csb != null) Dt.inst.dCsb = _data.csb;
                // dbCurrent and dbTotal restart at zero on each load. dbTotal then becomes the sum
                // of map blocks, cities and a 0.1 offset, plus the pet count. Example: 12 blocks,
                // 4 cities and 30 pets give 46.1.
                RgAsset.dbCurrent = 0;
                RgAsset.dbTotal = 0;
                if (_data.map != null)
                {
                    // The 0.1f offset keeps the total above zero whenever map data is present,
                    // even with no blocks or cities.
                    RgAsset.dbTotal += ((_data.map.blocks).Count) + _data.map.city.Count+0.1f;
                }
                if (_data.pet != null)
                {
                    RgAsset.dbTotal += _data.pet.ts.Count;
                }
                if (_data.pet != null) Dt.inst.dPetTest = RD.Create<RDPet>(_data.pet);
                if (_data.witchwish != null) Dt.inst.dWitchwish = RD.Create<RDWitchwish>(_data.witchwish);
                //在地图前请求！
                if (_data.map != null) Dt.inst.dMapTest = RD.Create<RDNMap>(_data.map);
                if (_data.summon != null) Dt.inst.dSummon = RD.Create<RDSummon>(_data.summon);
                if (_data.activitynews != null) Dt.inst.dActivityNews = RD.Create<RDActivityNews>(_data.activitynews);

                if (_data.map != null)
                {
                    Dt.inst.dMapTest = RD.Create<RDNMap>(_data.map);
                    // The city countdown restarts only when UI.instance, its main view and the
                    // network helper all exist. Otherwise the map store is updated without
                    // touching any timer.
                    if (UI.instance != null && UI.instance.uMain != null && UI.instance.uMain.uNetwork != null)
                    {
                        UI.instance.uMain.uNetwork.CityTimeDown();
                    }
                }
                // Everything from here through RD.InitAllDB runs inside one try. An exception in
                // any step is logged and skips the steps after it, but the stores written before
                // it stay in place.
                try
                {
                    if (_data.essence != null) Dt.inst.dEssenceTest = RD.Create<RDNEssence>(_data.essence);
                    if (_data.rune != null) Dt.inst.dRune = RD.Create<RDNRune>(_data.rune);
                    if (_data.pub != null) Dt.inst.dPub = RD.Create<RDPub>(_data.pub);
                    if (_data.build != null)
                    {
                        Dt.inst.dBuild = RD.Create<RDBuild>(_data.build);
                    }
                    if (_data.guide != null)
                    {
                        Dt.inst.dGuide = RD.Create<RDGuide>(_data.guide);
                        // SetGuideData reads Dt.inst.dGuide, so it has to follow the assignment
                        // above.
                        SetGuideData();
                    }
                    if (_data != null && _data.bag != null) Dt.inst.dBag = RD.Create<RDBag>(_data.bag);

                    // The map and city lookups and RD.InitAllDB run last, after every store in
                    // this try has been written.
                    RDMap.GetAllMaps();              
                    RDMap.GetAllCitys();

                    RD.InitAllDB();
                }
                catch (Exception ext)
                {
                    UtilG.Log("数据库解析异常 ext = " + ext);
                }
            }
            else
            {
                UtilG.Log("!!!!!!!!!!!_data is null");
            }

            // dbLoadComplete is set in every case, so anything waiting on it is released even when
            // _data was null or parsing failed.
            RgAsset.dbLoadComplete = true;
            // The thread is aborted only when _extThread is true and it is still alive. _thread is
            // read only in that case, so it may be null when _extThread is false.
            if (_extThread && _thread.IsAlive)
            {
                Debug.Log("线程关闭了");
                _thread.Abort();
            }
        }
        /// <summary>
        /// 每次升级后upgrade
        /// </summary>
        /// <param name="_data"></param>
        public static void SetBuild(UMain _uMain, RgModel _data)
        {
            // Replaces the building store after an upgrade. When the home scene is the load target
            // and its building dictionary exists, each building model is switched to match. A null
            // _data is only logged.
            if (_data != null)
            {
                if (_data.build != null)
                {
                    Dt.inst.dBuild = RD.Create<RDBuild>(_data.build);
                    if (ULoading.destScene.id==RDScene.Home.id&&EHomeScene.instance != null && EHomeScene.instance.mBuildDic != null)
                    {
                        // Every building in the new list is looked up in mBuildDic by idEnum, so
                        // each building the server sends needs an entry in the scene's dictionary.
                        foreach (RDBuild.RDBuildItem item in Dt.inst.dBuild.buildList)
                        {
                            EHomeScene.instance.mBuildDic[item.idEnum].ChangeBuildModel(item, false);
                        }
                    }
                }
            }
            else
            {
                UtilG.Log("SetBuild============>>_data is null");
            }
        }
        /// <summary>
        /// 在地图时候，战斗后_action=7再次请求
        /// </summary>
        /// <param name="_uMain"></param>
        /// <param name="_data"></param>
        /// <param name="_actionCode"></param>
        public static void SetMap(UMain _uMain, RgModel _data, int _actionCode)
        {
            // Rebuilds the map store from a reply that carries map data. When the under-city
            // window is open, the city countdown restarts and that window redraws from the new
            // store.
            if (_data != null && _data.map != null)
            {
                Dt.inst.dMapTest = RD.Create<RDNMap>(_data.map);
                if (_uMain.uWinUnderCity != null)
                {
                    _uMain.uNetwork.CityTimeDown();
                    _uMain.UpdateWinUnderCity();
                }

            }
        }
        /// <summary>
        /// 符文镶嵌穿上
        /// </summary>
        /// <param name="_uMain"></param>
        /// <param name="_data"></param>
        /// <param name="_actionCode"></param>
        public static void SetRuneSet(UMain _uMain, RgModel _data, int _actionCode)
        {
            // Applies the reply to putting on a rune: pets, currency and the rune bag are
            // replaced, and received units are merged in. A missing rune block sets dRune to null
            // rather than keeping the old bag.
            if (_data != null)
            {
                if (_data.pet != null)
                {
                    Dt.inst.dPetTest = RD.Create<RDPet>(_data.pet);
                }
                if (_data.cub != null)
                {
                    Dt.inst.dCub = _data.cub;
                }
                if (_data.rune != null)
                {
                    Dt.inst.dRune = RD.Create<RDNRune>(_data.rune);
                }
                else
                {
                    Dt.inst.dRune = null;
                }
                if (_data.receive != null)
                {
                    Dt.inst.dReceive = RD.Create<RDReceive>(_data.receive);
                    if (Dt.inst.dPetTest != null)
                    {
                        Dt.inst.dPetTest.CombineNewPet(Dt.inst.dReceive.unitList);
                    }
                    else
                    {
                        Dt.inst.dPetTest = new RDPet();
                        Dt.inst.dPetTest.CombineNewPet(Dt.inst.dReceive.unitList);
                    }
                }
            }
            // These window calls run even when _data is null, and they need uWinRune to be open.
            // The board is removed last, after the pet runes, bag and list have been redrawn.
            _uMain.uWinRune.UpdatePetRune();
            _uMain.uWinRune.UpdateBagRuneData();
            _uMain.uWinRune.UpdateRuneList(UWinRune.curRuneStyle);
            
            _uMain.uWinRune.RemoveBoard();
        }
        /// <summary>
        /// 符文镶嵌脱下
        /// </summary>
        /// <param name="_uMain"></param>
        /// <param name="_data"></param>
        /// <param name="_actionCode"></param>
        public static void SetRuneRemove(UMain _uMain, RgModel _data, int _actionCode)
        {
            // Makes the same store updates as SetRuneSet but only when stat is empty. The rune
            // window is redrawn only when a receive block came back, and a non-empty stat shows as
            // a prompt over the open rune window.
            if (_data != null)
            {
                if (string.IsNullOrEmpty(_data.stat))
                {
                    if (_data.pet != null)
                    {
                        Dt.inst.dPetTest = RD.Create<RDPet>(_data.pet);
                    }
                    if (_data.rune != null)
                    {
                        Dt.inst.dRune = RD.Create<RDNRune>(_data.rune);
                    }
                    else
                    {
                        Dt.inst.dRune = null;
                    }
                    if (_data.receive != null)
                    {
                        Dt.inst.dReceive = RD.Create<RDReceive>(_data.receive);
                        if (Dt.inst.dPetTest != null)
                        {
                            Dt.inst.dPetTest.CombineNewPet(Dt.inst.dReceive.unitList);
                        }
                        else
                        {
                            Dt.inst.dPetTest = new RDPet();
                            Dt.inst.dPetTest.CombineNewPet(Dt.inst.dReceive.unitList);
                        }
                        _uMain.uWinRune.UpdatePetRune();
                        _uMain.uWinRune.UpdateBagRuneData();
                        _uMain.uWinRune.RemoveBoard();
                        // When the rune item list has not been built yet, RuneItemBtn is called
                        // instead of redrawing a list that does not exist.
                        if (_uMain.uWinRune.mRuneItemList != null)
                        {
                            _uMain.uWinRune.UpdateRuneList(UWinRune.curRuneStyle);
                        }else
                        {
                            _uMain.uWinRune.RuneItemBtn();
                        }
                    }
                }
                else
                {
                    if (_uMain.uWinRune != null)
                    {
                        UWinTool.ShowTextPrompt(_uMain.uWinRune, _data.stat, 10, 0);
                    }
                }
            }
        }
        /// <summary>
        /// 符文熔炼preprocess协议
        /// </summary>
        /// <param name="_uMain"></param>
        /// <param name="_data"></param>
        /// <param name="_actionCode"></param>
        public static void SetRuneSale(UMain _uMain, RgModel _data, int _actionCode)
        {
            // Sells runes: plays the sale sound, replaces the currency and rune bag (clearing
            // dRune when no rune block is sent), then redraws an open rune window.
            if (_data != null)
            {
                Sound.instance.Play("internalSound/Effect/main_sale");
                if (_data.cub != null)
                {
                    Dt.inst.dCub = _data.cub;
                }
                if (_data.rune != null)
                {
                    Dt.inst.dRune = RD.Create<RDNRune>(_data.rune);
                }
                else
                {
                    Dt.inst.dRune = null;
                }
            }
            if (_uMain.uWinRune != null)
            {
                _uMain.uWinRune.UpdateBagRuneData();
                _uMain.uWinRune.UpdateRuneList(UWinRune.curRuneStyle);
                
                _uMain.uWinRune.RemoveBoard();
            }
            // A non-zero action code is used as an amount. It is shown as a single award with flag
            // 6 and num equal to the code; for example, action code 250 shows an award of 250 with
            // flag 6.
            if (_actionCode != 0)
            {
                UWinTool.GetSingleAward(new RDMail.Award() { flag = 6, num = _actionCode }, _uMain);
            }
        }
        /// <summary>
        /// 符文强化preprocess协议
        /// </summary>
        /// <param name="_uMain"></param>
        /// <param name="_data"></param>
        /// <param name="_actionCode"></param>
        public static void SetRuneStrength(UMain _uMain, RgModel _data, int _actionCode)
        {
            // Expects a non-null _data. Currency, pets and bag are replaced. ReceiveDataList
            // merges the received goods and also sets Dt.inst.dReceive, which the effect code
            // below reads.
            if (_data.cub != null)
            {
                Dt.inst.dCub = _data.cub;
            }
            if (_data.pet != null)
            {
                Dt.inst.dPetTest = RD.Create<RDPet>(_data.pet);
            }
            ReceiveDataList(_data.receive);
            if (_data.bag != null)
            {
                Dt.inst.dBag = RD.Create<RDBag>(_data.bag);
            }
            // An rs of "0" marks a failed strengthening, and "1" a successful one that also
            // triggers Rune(). Any other value leaves victory unchanged but still plays the effect
            // below.
            if (_data.rs != null)
            {
                if (_data.rs.Equals("0"))
                {
                    _uMain.uWinRune.victory = false;
                }
                else if (_data.rs.Equals("1"))
                {
                    _uMain.uWinRune.victory = true;
                    _uMain.uWinRune.Rune();
                }
                // A rune in the receive block means a bag rune was strengthened, and the first
                // received rune is shown. Otherwise the rune was socketed: the first received
                // unit's rune list is searched for the selected rune id, stopping at the first
                // match. If no id matches, no effect is shown.
                if (_data.receive.rune != null)
                {//背包强化
                    _uMain.uWinRune.StrengthEffect(Dt.inst.dReceive.runeList[0]);
                }else
                {//镶嵌强化
                    for (int num = 0; num < Dt.inst.dReceive.unitList[0].runeList.Count; num++)
                    {
                        if (Dt.inst.dReceive.unitList[0].runeList[num].id == _uMain.uWinRune.selectRuneId)
                        {
                            _uMain.uWinRune.StrengthEffect(Dt.inst.dReceive.unitList[0].runeList[num]);
                            break;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 精灵强化preprocess协议
        /// </summary>
        /// <param name="_uMain"></param>
        /// <param name="_data"></param>
        /// <param name="_actionCode"></param>
        public static void SetPetStrength(UMain _uMain, RgModel _data, int _actionCode)
        {
            // Replaces pets and currency, merges received units, then hands the first received
            // unit to the strength window's success display. A reply with no receive block updates
            // the stores without calling the window.
            if (_data != null)
            {
                if (_data.pet != null)
                {
                    Dt.inst.dPetTest = RD.Create<RDPet>(_data.pet);
                }
                if (_data.cub != null)
                {
                    Dt.inst.dCub = _data.cub;
                }
                if (_data.receive != null)
                {
                    Dt.inst.dReceive = RD.Create<RDReceive>(_data.receive);
                    if (Dt.inst.dPetTest != null)
                    {
                        Dt.inst.dPetTest.CombineNewPet(Dt.inst.dReceive.unitList);
                    }
                    else
                    {
                        Dt.inst.dPetTest = new RDPet();
                        Dt.inst.dPetTest.CombineNewPet(Dt.inst.dReceive.unitList);
                    }
                    // unitList[0] expects the receive block to list at least one unit, and the
                    // strength window to be open.
                    _uMain.uWinStrength.StrengthSuccess(Dt.inst.dReceive.unitList[0]);
                }
            }
        }
        /// <summary>
        /// 精灵进化preprocess协议
        /// </summary>
        /// <param name="_uMain"></param>
        /// <param name="_data"></param>
        /// <param name="_actionCode"></param>
        public static void SetPetEvolve(UMain _uMain, RgModel _data, int _actionCode)
        {
            // Follows the same steps as SetPetStrength, but ends with the evolution window's
            // success update.
            if (_data != null)
            {
                if (_data.pet != null)
                {
                    Dt.inst.dPetTest = RD.Create<RDPet>(_data.pet);
                }
                if (_data.cub != null)
                {
                    Dt.inst.dCub = _data.cub;
                }

                if (_data.receive != null)
                {
                    Dt.inst.dReceive = RD.Create<RDReceive>(_data.receive);
                    if (Dt.inst.dPetTest != null)
                    {
                        Dt.inst.dPetTest.CombineNewPet(Dt.inst.dReceive.unitList);
                    }
                    else
                    {
                        Dt.inst.dPetTest = new RDPet();
                        Dt.inst.dPetTest.CombineNewPet(Dt.inst.dReceive.unitList);
                    }
                    _uMain.uWinPetEvolution.UpdateEvolutionSuccess();
                }
            }
        }
        /// <summary>
        /// Stores a new PvP opponent in the existing dPVP object, switches the PK window to style 1
        /// and starts the fight. dPVP and uWinPk must already exist, because neither is checked.
        /// </summary>
        public static void SetUpdatePVPUser(UMain _uMain,RgModel _data,int _actionCode)
        {
            if (_data != null && _data != null && _data.pvpuser != null)
            {
                Dt.inst.dPVP.pvpuser = RD.Create<RDPVPUser>(_data.pvpuser);
                _uMain.uWinPk.style = 1;
                _uMain.uWinPk.UpdateData();
                _uMain.uWinPk.FightOther();
                 
            }
        }
        /// <summary>
        /// Replaces the PvP ranking store when one is sent; no window is refreshed.
        /// </summary>
        public static void SetUpdatePVPRank(UMain _uMain, RgModel _data, int _actionCode)
        {
            if (_data != null && _data.pvprank != null)
            {
                Dt.inst.dPVPRank = RD.Create<RDPVPRank>(_data.pvprank);
            }
        }
        /// <summary>
        /// preprocess
        /// </summary>
        /// <param name="_uMain"></param>
        /// <param name="_data"></param>
        /// <param name="_actionCode"></param>
        public static void SetReplaceHead(UMain _uMain, RgModel _data, int _actionCode)
        {
            // The new head comes back inside the currency block (cub). After storing it, the
            // settings window is closed and the home header redrawn; both windows are used without
            // null checks.
            if (_data != null && _data.cub != null)
            {
                Dt.inst.dCub = _data.cub;
                _uMain.uWinSetting.CloseWin(null);
                _uMain.uHomeInfo.UpdateHead();
            }
        }
        /// <summary>
        /// preprocess
        /// </summary>
        /// <param name="_uMain"></param>
        /// <param name="_data"></param>
        /// <param name="_actionCode"></param>
        public static void SetSetChat(UMain _uMain, RgModel _data, int _actionCode)
        {
            // Stores chat scroll data when it is sent, then redraws the chat window in every case,
            // so uWinChat must be open.
            if (_data != null && _data.scroll != null)
            {
                Dt.inst.dScroll = RD.Create<RDScroll>(_data.scroll);
            }
            _uMain.uWinChat.UpdateData();
        }

        /// <summary>
        /// 任务列表
        /// </summary>
        /// <param name="_uMain"></param>
        /// <param name="_data"></param>
        /// <param name="_actionCode"></param>
        public static void SetTaskCompletAward(UMain _uMain, RgModel _data, int _actionCode)
        {
            // Applies task reward data without touching any window: received units join the pet
            // store, and buildings and currency are replaced when present.
            if (_data != null)
            {
                if (_data.receive != null)
                {
                    Dt.inst.dReceive = RD.Create<RDReceive>(_data.receive);
                    // The raw pet list is checked rather than dReceive.unitList, so merging
                    // happens only when the server actually sent pets.
                    if (_data.receive.pet != null)
                    {
                        if (Dt.inst.dPetTest == null)
                        {
                            Dt.inst.dPetTest = new RDPet();
                        }
                        Dt.inst.dPetTest.CombineNewPet(Dt.inst.dReceive.unitList);
                    }
                }
                if (_data.build != null)
                {
                    Dt.inst.dBuild = RD.Create<RDBuild>(_data.build);
                }
                if (_data != null && _data.cub != null)
                {
                    Dt.inst.dCub = _data.cub;
                }
            }
        }
        /// <summary>
        /// 兑换点
        /// </summary>
        /// <param name="_uMain"></param>
        /// <param name="_data"></param>
        /// <param name="_actionCode"></param>
        public static void SetExchangeAward(UMain _uMain, RgModel _data, int _actionCode)
        {
            // When goods were received, shows a success alert and then merges them through
            // ReceiveDataList, discarding its display list. Currency is replaced, and a stat
            // message is shown as a prompt when present.
            if (_data != null)
            {
                if (_data.receive != null)
                {
                    UWinTool.ShowSubmitAlert(UI.instance.uMain, Lang.inst().Get(2, 544), 20);

                    ReceiveDataList(_data.receive);
                }
                if (_data != null && _data.cub != null)
                {
                    Dt.inst.dCub = _data.cub;
                }
                if (_data.stat != null && !String.IsNullOrEmpty(_data.stat))
                {
                    UWinTool.ShowTextPrompt(UI.instance.uMain, _data.stat, 20, 0);
                }
            }
        }
        /// <summary>
        /// Reads two guide-area strings of the form "a,b" into Cf.RuneTaskListData and
        /// Cf.SummonTaskListData, merges rewards and currency, and refreshes the home panel's left
        /// icon mask. An empty value or "0" leaves a list unchanged; a value with fewer than two
        /// parts clears it without adding anything. Example: a guidearea1 of "3,7" makes
        /// RuneTaskListData hold 3 and 7.
        /// </summary>
        public static void SetActionH8(UMain _uMain, RgModel _data, int _actionCode)
        {
            if(_uMain!=null&&_data!=null)
            {
                if(!String.IsNullOrEmpty(_data.guidearea1)&&_data.guidearea1.Equals("0")==false)
                {
                    string[] _guidearea1s=_data.guidearea1.Split(',');
                    Cf.RuneTaskListData.Clear();
                    if(_guidearea1s.Length>=2)
                    {
                        Cf.RuneTaskListData.Add(UtilG.Int(_guidearea1s[0]));
                        Cf.RuneTaskListData.Add(UtilG.Int(_guidearea1s[1]));
                        if(_uMain!=null&&_uMain.uHomeInfo!=null)
                        {
                            _uMain.uHomeInfo.UpdateLeftIconMask();
                        }
                    }
                }
                if(!String.IsNullOrEmpty(_data.guidearea2)&&_data.guidearea2.Equals("0")==false)
                {
                    string[] _guidearea2s=_data.guidearea2.Split(',');
                    Cf.SummonTaskListData.Clear();
                    if(_guidearea2s.Length>=2)
                    {
                        Cf.SummonTaskListData.Add(UtilG.Int(_guidearea2s[0]));
                        Cf.SummonTaskListData.Add(UtilG.Int(_guidearea2s[1]));
                        if(_uMain!=null&&_uMain.uHomeInfo!=null)
                        {
                            _uMain.uHomeInfo.UpdateLeftIconMask();
                        }
                    }
                }              
                // Rewards from the receive block and the mcid string are merged into the stores.
                // When any are displayable, they are shown in a new-item popup.
                if(_data.receive!=null)
                {
                    List<System.Object> _reward=ReceiveDataList(_data.receive,_data.mcid);
                    if(_reward != null && _reward.Count>0)
                    {//101,1为领取经验；101,2为领取金币
                        UWinTool.GetSpeacialAward(SpeacialAward.NewItem,_reward,_uMain);
                    }
                }
                if(_data.cub!=null)
                {
                    Dt.inst.dCub=_data.cub;
                }
                // The mask refresh at the end runs on every call with an open home panel,
                // including when both guide areas were skipped.
                if(_uMain.uHomeInfo!=null)
                {
                    _uMain.uHomeInfo.UpdateLeftIconMask();
                }
            }
        }
        /// <summary>
        /// 名称动作二次调用
        /// </summary>
        /// <param name="_uMain"></param>
        /// <param name="_data"></param>
        /// <param name="_actionCode"></param>
        public static void SetReName(UMain _uMain, RgModel _data, int _actionCode)
        {
            // Action code 1 passes the name to the settings window, code 2 applies a rename
            // result, and code 6 fills in the player name on the account screen before a server is
            // chosen.
            if (_data != null)
            {
                if (_actionCode == 1)
                {
                    UtilG.Log("进入游戏后========================");
                    _uMain.uWinSetting.UpdateReName(_data.n);
                }
                else if (_actionCode == 2)
                {// 请求返回数据 判读状态码
                    // A returned currency block is the success signal for a rename. It is stored,
                    // both name labels are redrawn, the rename panel is closed, and the new name
                    // from dCub.n is reported to the SDK. Without it, the stat text is shown if
                    // there is any.
                    if (_data.cub != null)
                    {
                        Dt.inst.dCub = _data.cub;
                        _uMain.uWinSetting.UpdateName();
                        _uMain.uHomeInfo.UpdateName();
                        _uMain.uWinSetting.RemoveReName();
                        VeldeTor.instance.theSDK.TDGUpAccountName(Dt.inst.dCub.n);
                    }
                    else
                    {
                        if (!String.IsNullOrEmpty(_data.stat))
                        {
                            UWinTool.ShowTextPrompt(_uMain.uWinSetting.mAccount, _data.stat, 10, 0);
                        }
                    }
                }
                // Code 6 is tested in its own if, after the chain for codes 1 and 2. Its stat
                // prompt appears over the start container even when a name was filled in.
                if (_actionCode == 6)
                {//选择服务器前。  用得到的名字进入游戏
                    UtilG.Log("选择服务器前   获得名字========================");
                    if (_uMain.uAccount != null)
                    {
                        _uMain.uAccount.UpdatePlayerName(_data.nickname);
                    }
                    if (!String.IsNullOrEmpty(_data.stat))
                    {
                        UWinTool.ShowTextPrompt(_uMain.uAccount.mStartCont, _data.stat, 10, 0);
                    }
                }


            }
        }
        /// <summary>
        /// preprocess、「B-1:金币转银币（一次金币转银币）」协议的接口设计
        /// </summary>
        /// <param name="_uMain"></param>
        /// <param name="_data">_data</param>
        public static void SetActionB1(UMain _uMain, RgModel _data, int _actionCode) {
            // Stores the currency blocks cub and csb. The home scene gets its gold result only
            // when both came back, and the home menu labels are reloaded whenever the menu exists.
            if (_data != null) {
                if (_data.cub != null) {
                    Dt.inst.dCub = _data.cub;
                }
                if (_data.csb != null) {
                    Dt.inst.dCsb = _data.csb;
                }
            }
            if (_data != null && _data.cub != null && _data.csb != null && EHomeScene.instance != null)
            {
                EHomeScene.instance.GetGoldResult();
            }
            if (_uMain != null && _uMain.uHomeMenu != null)
            {
                _uMain.uHomeMenu.ReloadGoldLabel();
                _uMain.uHomeMenu.LoadData();
            }
        }
        /// <summary>
        /// preprocess、「B-2:金币转银币（一次银币转金币）」协议的接口设计
        /// </summary>
        /// <param name="_uMain"></param>
        /// <param name="_data">_data</param>
        public static void SetActionB2(UMain _uMain, RgModel _data, int _actionCode) {
            // num is the change in dCub.s, taken before dCub is overwritten; afterwards both
            // values would be the same. Example: s going from 500 to 800 gives num 300, and
            // Mathf.Abs also gives 300 for 800 to 500.
            int num = 0;
            if (_data != null) {
                if (_data.cub != null) {
                    num = Mathf.Abs(_data.cub.s - Dt.inst.dCub.s);
                    Dt.inst.dCub = _data.cub;
                }
                if (_data.csb != null) {
                    Dt.inst.dCsb = _data.csb;
                }
            }
            // As in SetActionB1, the scene result needs both cub and csb. num stays 0 when cub was
            // absent.
            if (_data != null && _data.cub != null && _data.csb != null && EHomeScene.instance != null) {
                    EHomeScene.instance.GetSilverResult(num);
            }
            if (_uMain != null && _uMain.uHomeMenu != null) {
                _uMain.uHomeMenu.ReloadGoldLabel();
                _uMain.uHomeMenu.LoadData();
            }
        }
        /// <summary>
        /// preprocess、「修建升级」协议的接口设计
        /// </summary>
        /// <param name="_uMain"></param>
        /// <param name="_data"></param>
        public static void SetLvUpResult(UMain _uMain, RgModel _data, int _actionCode) {
            // isUpdateBuildData tells the selected building whether fresh building data was
            // stored. EHomeScene.instance and its selected building must exist, because both are
            // read without checks, including in the log line.
            Boolean isUpdateBuildData = false;
            if (_data.build != null) {
                Dt.inst.dBuild = RD.Create<RDBuild>(_data.build);
                isUpdateBuildData = true;
            }
            UtilG.Log("EHomeScene.instance.mSelectedBuild = " + EHomeScene.instance.mSelectedBuild.mBuildEnum);
            EHomeScene.instance.mSelectedBuild.ProcessLvUpResult(isUpdateBuildData,_uMain);
        }
        /// <summary>
        /// Applies a pet-box purchase: currency and pets are replaced, then the purchase container
        /// is destroyed and the field is set to whatever UtilG.Destory returns.
        /// </summary>
        public static void SetBuyPetBoxSuc(UMain _uMain, RgModel _data, int _actionCode) {
            if (_data.cub != null) {
                Dt.inst.dCub = _data.cub;
            }
            if (_data.pet != null)
            {
                Dt.inst.dPetTest = RD.Create<RDPet>(_data.pet);
            }
            UWinTool.mBuyPetBoxCont = UtilG.Destory<RgContainer>(UWinTool.mBuyPetBoxCont);
        }
        /// <summary>
        /// D-1接口函数处理
        /// </summary>
        /// <param name="_uMain"></param>
        /// <param name="_data"></param>
        /// <param name="_actionCode"></param>
        public static void SetActionD1(UMain _uMain, RgModel _data, int _actionCode) {
            // Pets are replaced before the pet window's D1DataFinish receives the whole reply, so
            // the window sees the new store. uWinPet must be open.
            if (_data.pet != null) {
                Dt.inst.dPetTest = RD.Create<RDPet>(_data.pet);
            }
            _uMain.uWinPet.D1DataFinish(_data);
        }
        /// <summary>
        /// D-2接口函数处理
        /// </summary>
        /// <param name="_uMain"></param>
        /// <param name="_data"></param>
        /// <param name="_actionCode"></param>
        public static void SetActionD2(UMain _uMain, RgModel _data, int _actionCode) {
            // Sells pets. With a pet block, the store is replaced; with no pet block but an rs of
            // "1", every unit is removed, which needs dPetTest to exist. A non-zero action code is
            // shown as a flag-6 award of that amount, as in SetRuneSale.
            if (_data != null) {
                Sound.instance.Play("internalSound/Effect/shishen_chushou");
                if (_data.pet != null) {
                    Dt.inst.dPetTest = RD.Create<RDPet>(_data.pet);
                } else if ("1".Equals(_data.rs)) {
                    Dt.inst.dPetTest.unitList.Clear();
                }
                if (_data.cub != null) {
                    Dt.inst.dCub = _data.cub;
                }
                if (_actionCode != 0) {
                    UWinTool.GetSingleAward(new RDMail.Award() { flag = 6, num = _actionCode }, _uMain);
                }
            }
            // Each pet-related window that is open redraws from the new store. The pet window's
            // D2DataFinish runs even when _data is null.
            if (_uMain.uWinPet != null) {
                _uMain.uWinPet.D2DataFinish(_data);
            }
            if (_uMain.uWinStrength != null) {
                _uMain.uWinStrength.UpdateUnitList();
            }
            if (_uMain.uWinPetEvolution != null)
            {
                _uMain.uWinPetEvolution.InitDate();
                _uMain.uWinPetEvolution.AddPetTeam();
            }
            if (_uMain.uWinPetResolve != null) {
                _uMain.uWinPetResolve.UpdateHxForR2();
                _uMain.uWinPetResolve.UpdateJsUIForR3();
            }
        }
        /// <summary>
        /// G-6接口函数处理
        /// </summary>
        /// <param name="_uMain"></param>
        /// <param name="_data"></param>
        /// <param name="_actionCode"></param>
        public static void SetActionG6(UMain _uMain, RgModel _data, int _actionCode) {
            // Stores pets, tells the defense window the data has arrived, and turns on the world
            // map effect when the map is open. A non-empty stat also refreshes the home scene's
            // pets and shows an info popup whose callback opens the PK window.
            if (_data != null && _data.pet != null) {
                Dt.inst.dPetTest = RD.Create<RDPet>(_data.pet);
            }
            _uMain.uWinDefense.DataFinish();
            if (_uMain.uWorldMap != null) {
                _uMain.uWorldMap.SetEffect(true);
            }
            if (!string.IsNullOrEmpty(_data.stat)) {
                EHomeScene.instance.UpdatePets();
                UtilUI.CreateInfo(_uMain, _data.stat, 0f, 0f, delegate () {
                    _uMain.UpdateWinPk();
                });
                // While the guide is on and step seventeen is among the guide steps,
                // GUIDE_STEP_IDX is set to 5 and the guide is redrawn.
                if (Cf.IS_GUIDE && Cf.IsHaveGuide(Cf.GuideStep.Step_seventeen)) {
                    Cf.GUIDE_STEP_IDX = 5;
                    UI.instance.uMain.UpdateGuide();
                }
            }
            
        }
        /// <summary>
        /// G-7接口函数处理
        /// </summary>
        /// <param name="_uMain"></param>
        /// <param name="_data"></param>
        /// <param name="_actionCode"></param>
        public static void SetActionG7(UMain _uMain, RgModel _data, int _actionCode) {
            // The PvP team is built from the reply and handed straight to the team window, which
            // must be open. Dt.inst is not changed.
            RDPvpPet _pvppet=RD.Create<RDPvpPet>(_data.pvppet);
            _uMain.uWinTeam.PvpTeamDataFinish(_pvppet);
        }
        /// <summary>
        /// 不管用不用寻找到导致战斗的调用地方。
        /// 之前，
        /// </summary>
        /// <param name="_uMain"></param>
        /// <param name="_data"></param>
        /// <param name="_actionCode"></param>
        public static void SetActionF3(UMain _uMain, RgModel _data, int _actionCode)
        {
            // Handles the reply that starts a battle. A non-empty mcid is stored and filtered into
            // World.mProStr, and overnum updates one level's remaining attempts. Then two special
            // action codes jump straight into a level scene, while all other codes go to the team
            // window's PreDataFinish.
            UtilG.Log("战斗返回=======================SetActionF3===========================》》》》");
            if (!String.IsNullOrEmpty(_data.mcid))
            {//每次战斗后  获取的动态新怪物
                Dt.inst.dMcid = _data.mcid;
                string _proStr = "";
                // With more than one ';' segment, only pairs whose id lies between 1000 and 9999
                // are kept and rejoined. Example from the inline note: "0,2;2500,1;2501,2" becomes
                // "2500,1;2501,2". A single segment is copied unfiltered, even if its id is
                // outside that range.
                string[] _proArr = Dt.inst.dMcid.Split(';');
                if (_proArr.Length > 1)
                {//0,2;2500,1;2501,2
                    for (int i = 0; i < _proArr.Length; i++)
                    {
                        string[] _proArrInner = _proArr[i].Split(',');
                        int _id = int.Parse(_proArrInner[0]);
                        int _state = int.Parse(_proArrInner[1]);
                        if (_id >= 1000 && _id <= 9999)
                        {
                            if (String.IsNullOrEmpty(_proStr))
                            {
                                _proStr += _id + "," + _state;
                            }
                            else
                            {
                                _proStr += ";" + _id + "," + _state;
                            }
                        }
                    }
                }
                else
                {
                    _proStr = Dt.inst.dMcid;
                }
                World.mProStr = _proStr;     
            }
            else
            {
                UtilG.LogWarning("怎么空了呢？ mcid");
            }
            if (!String.IsNullOrEmpty(_data.overnum))
            {//每次战斗后  获取关卡可挑战的次数
                // overnum is one "id,count" pair. The table entry changes only if the id is
                // already in RDNMap.mLevelsFightNum, so new ids are not added here; for example,
                // "101,2" sets an existing entry 101 to 2.
                string[] tOverStrs = _data.overnum.Split(',');
                int tId = int.Parse(tOverStrs[0]);
                int tNum = int.Parse(tOverStrs[1]);
                if (RDNMap.mLevelsFightNum.ContainsKey(tId))
                {
                    RDNMap.mLevelsFightNum[tId] = tNum;
                }
                // The current block level's own counter is updated only while a map (not a city)
                // is active and its level id matches.
                if (Dt.inst.mapOrCity == Cf.MapOrCityEnum.Map)
                {
                    if (UtilValueClass.GetBlockValue().vLevel.id == tId)
                    {
                        UtilValueClass.GetBlockValue().vLevel.fightNum = tNum;
                    }
                }
            }
            // For codes 999990 and 999991, the code is looked up as a level id. Windows are
            // closed, the current level and team sid are set for block 1 of the default map, and a
            // fight result dictionary is stored, with "a" as the level's id and "d" as the code,
            // before the level's scene loads.
            if (_actionCode == 999990 || _actionCode == 999991) {
                _uMain.RemoveWinTeam();
                _uMain.RemoveWorldMap();
                _uMain.RemoveWinSelectLevels();
                _uMain.RemoveWinUnderCity();
                _uMain.RemoveInitial();
                _uMain.RemoveWinPk();
                RDMap.Block tRdb=RDMap.GetBlockById(1);
                RDMap.Levels tRdl = RDMap.GetLevelById(_actionCode);
                Dt.inst.currentLevel = tRdl;
                // The sid string is MAP_ID_DEFAULT, the block id and the level id, joined by
                // commas.
                Dt.inst.fightTeamSid = Cf.MAP_ID_DEFAULT+","+tRdb.id+","+tRdl.id;
                Dt.inst.mapOrCity = Cf.MapOrCityEnum.Map;

                Dictionary<string, string> tFightResult = new Dictionary<string, string>();
                tFightResult.Clear();

                tFightResult.Add("a", tRdl.id + "");
                tFightResult.Add("d", _actionCode.ToString());

                Dt.inst.fightResultDict = tFightResult;
                ULoading.BeginLoadScene(tRdl.scene);
            }
            else 
            {
                // All three branches make the same PreDataFinish call; the guide step only changes
                // what is logged.
                if (Cf.IS_GUIDE)
				{
					if (Cf.GUIDE_STEP == Cf.GuideStep.Step_one)
					{
                        UtilG.Log("新手引导=========执行第二部进入战斗了==========>>>>>>>>>>>>>>>>");
						_uMain.uWinTeam.PreDataFinish(_data.rs, _data.stat);
					}
                    else
                    {
                        _uMain.uWinTeam.PreDataFinish(_data.rs, _data.stat);
                    }
				}
                else
                {
                    _uMain.uWinTeam.PreDataFinish(_data.rs, _data.stat);
                }
            }
        }
        /// <summary>
        /// F4接口函数处理
        /// </summary>
        /// <param name="_uMain"></param>
        /// <param name="_data"></param>
        /// <param name="_actionCode"></param>
        public static void SetActionF4(UMain _uMain, RgModel _data, int _actionCode)
        {
            // Uses the same mcid filtering into World.mProStr as SetActionF3. The overnum update
            // targets the city level instead, and it reaches the current level only while a city
            // is active.
            if (!String.IsNullOrEmpty(_data.mcid))
            {
                Dt.inst.dMcid = _data.mcid;
                string _proStr = "";
                string[] _proArr = Dt.inst.dMcid.Split(';');
                if (_proArr.Length > 1)
                {//0,2;2500,1;2501,2
                    for (int i = 0; i < _proArr.Length; i++)
                    {
                        string[] _proArrInner = _proArr[i].Split(',');
                        int _id = int.Parse(_proArrInner[0]);
                        int _state = int.Parse(_proArrInner[1]);
                        if (_id >= 1000 && _id <= 9999)
                        {
                            if (String.IsNullOrEmpty(_proStr))
                            {
                                _proStr += _id + "," + _state;
                            }
                            else
                            {
                                _proStr += ";" + _id + "," + _state;
                            }
                        }
                    }
                }
                else
                {
                    _proStr = Dt.inst.dMcid;
                }
                World.mProStr = _proStr;
            }
            else
            {
                UtilG.LogWarning("怎么空了呢？ mcid");
            }

            if (!String.IsNullOrEmpty(_data.overnum))
            {//每次战斗后  获取城池可挑战的次数
                string[] tOverStrs = _data.overnum.Split(',');
                int tId = int.Parse(tOverStrs[0]);
                int tNum = int.Parse(tOverStrs[1]);
                if (RDNMap.mLevelsFightNum.ContainsKey(tId))
                {
                    RDNMap.mLevelsFightNum[tId] = tNum;
                }
                if (Dt.inst.mapOrCity == Cf.MapOrCityEnum.City)
                {
                    if (UtilValueClass.GetCityValue().vLevel.id == tId)
                    {
                        UtilValueClass.GetCityValue().vLevel.fightNum = tNum;
                    }
                }
            }

            // Always ends in the team window; there are no special action codes here.
            _uMain.uWinTeam.PreDataFinish(_data.rs, _data.stat);
        }
        /// <summary>
        /// G-8接口函数处理
        /// </summary>
        /// <param name="_uMain"></param>
        /// <param name="_data"></param>
        /// <param name="_actionCode"></param>
        public static void SetActionG8(UMain _uMain, RgModel _data, int _actionCode)
        {
            // Uses the same mcid filtering as SetActionF3. There is no overnum handling, and an
            // empty mcid is skipped without a warning.
            if (!String.IsNullOrEmpty(_data.mcid))
            {
                Dt.inst.dMcid = _data.mcid;
                string _proStr = "";
                string[] _proArr = Dt.inst.dMcid.Split(';');
                if (_proArr.Length > 1)
                {//0,2;2500,1;2501,2
                    for (int i = 0; i < _proArr.Length; i++)
                    {
                        string[] _proArrInner = _proArr[i].Split(',');
                        int _id = int.Parse(_proArrInner[0]);
                        int _state = int.Parse(_proArrInner[1]);
                        if (_id >= 1000 && _id <= 9999)
                        {
                            if (String.IsNullOrEmpty(_proStr))
                            {
                                _proStr += _id + "," + _state;
                            }
                            else
                            {
                                _proStr += ";" + _id + "," + _state;
                            }
                        }
                    }
                }
                else
                {
                    _proStr = Dt.inst.dMcid;
                }
                World.mProStr = _proStr;
            }
            _uMain.uWinTeam.PreDataFinish(_data.rs, _data.stat);
        }
        /// <summary>
        /// D-3接口函数处理
        /// </summary>
        /// <param name="_uMain"></param>
        /// <param name="_data"></param>
        /// <param name="_actionCode"></param>
        public static void SetActionD3(UMain _uMain, RgModel _data, int _actionCode)
        {
            // Pets are replaced before the pet window's DataFinish receives rs.
            if (_data != null)
            {
                if (_data.pet != null)
                {
                    Dt.inst.dPetTest = RD.Create<RDPet>(_data.pet);
                }
                _uMain.uWinPet.DataFinish(_data.rs);//在这里回调器物的切换模块
            }
        }
        /// <summary>
        /// preprocess、「A-15:购买盟约商店商品」协议的接口设计
        /// </summary>
        /// <param name="_uMain"></param>
        /// <param name="_data">_data</param>
        public static void SetActionJ4(UMain _uMain, RgModel _data, int _actionCode)
        {
            // Buys from the honor shop. A new RDShopHonor is built only when goods came back;
            // otherwise the old one is kept. dShopHounor must exist by the end, since its
            // honorList is passed to the shop window.
            if (_data.honorshop != null && _data.honorshop.ts != null)
            {
                Dt.inst.dShopHounor = new RDShopHonor();
                Dt.inst.dShopHounor.honorList = _data.honorshop.ts;
                Dt.inst.dShopHounor.gemList = _data.honorshop.gs;
            }
            if (_data.receive != null)
            {
                Dt.inst.dReceive = RD.Create<RDReceive>(_data.receive);
                // Received units are appended to unitList directly, one by one, rather than
                // through CombineNewPet. When no pet store exists, one is created from the raw
                // received pet list.
                if (Dt.inst.dReceive.unitList != null && Dt.inst.dReceive.unitList.Count > 0)
                {
                    if (Dt.inst.dPetTest == null)
                    {
                        DNetPet _dPet = new DNetPet();
                        _dPet.ts = _data.receive.pet;
                        Dt.inst.dPetTest = RD.Create<RDPet>(_dPet);
                    }
                    else
                    {
                        for (int i = 0; i < Dt.inst.dReceive.unitList.Count; i++)
                        {
                            Dt.inst.dPetTest.unitList.Add(Dt.inst.dReceive.unitList[i]);
                        }
                    }
                }
            }
            if (_data.cub != null)
            {
                Dt.inst.dCub = _data.cub;
            }
            _uMain.uWinShop.BuyShopHounorDataFinish(Dt.inst.dShopHounor.honorList,Dt.inst.dCub,_data.stat);
        }
        /// <summary>
        /// preprocess、「J-5:点亮盟约商店」协议的接口设计
        /// </summary>
        /// <param name="_uMain"></param>
        /// <param name="_data">_data</param>
        public static void SetActionJ5(UMain _uMain, RgModel _data, int _actionCode)
        {
            // Lights up the honor shop: currency and shop lists are updated, an empty shop object
            // is created if needed, and rewards are merged. Action 0 reports the shop result
            // without a reward flag; action 1 reports it with the flag and opens the mail info,
            // but only when ReceiveDataList returned a list.
            if (_data != null)
            {
                if (_data.cub != null)
                {
                    Dt.inst.dCub = _data.cub;
                }

                if (Dt.inst.dShopHounor == null)
                {
                    Dt.inst.dShopHounor = new RDShopHonor();
                }

                if (_data.honorshop != null && _data.honorshop.ts != null)
                {
                    Dt.inst.dShopHounor.honorList = _data.honorshop.ts;
                    Dt.inst.dShopHounor.gemList = _data.honorshop.gs;
                }
                // ReceiveDataList returns null when there is nothing to show, which is what the
                // action 1 branch tests.
                List<System.Object> _reward = ReceiveDataList(_data.receive,_data.mcid);
                
                _uMain.uWinShop.LoadData();
                if (_actionCode == 0)
                {
                    _uMain.uWinShop.ShopDataFinish(_data.stat, Dt.inst.dCub, false);
                }else if(_actionCode==1 )
                {
                    if (_reward != null)
                    {//101,1为领取经验；101,2为领取金币
                        _uMain.uWinShop.ShopDataFinish(_data.stat, Dt.inst.dCub, true);
                        _uMain.uWinShop.MailInfo();
                    }
                }
            }
        }
        /// <summary>
        /// preprocess、「J-6:点亮盟约商店」协议的接口设计
        /// </summary>
        /// <param name="_uMain"></param>
        /// <param name="_data">_data</param>
        public static void SetActionJ6(UMain _uMain, RgModel _data, int _actionCode)
        {
            // Stores currency and reports the shop result without a reward flag; the shop window
            // must be open.
            if (_data != null)
            {
                if (_data.cub != null)
                {
                    Dt.inst.dCub = _data.cub;
                }
                _uMain.uWinShop.ShopDataFinish(_data.stat, Dt.inst.dCub, false);
            }
        }

        /// <summary>
        /// 添加好友接口
        /// </summary>
        /// <param name="_uMain"></param>
        /// <param name="_data"></param>
        /// <param name="_actionCode"></param>
        public static void SetActionL1(UMain _uMain, RgModel _data, int _actionCode)
        {
            // Adding a friend can be started from three places, and the first open window in the
            // order friend window, chat, fight result receives the result. With none of them open,
            // nothing is shown.
            if (_data != null)
            {
                if (_uMain.uWinFriend != null)
                {
                    UtilG.Log("_data.rs:"+_data.rs);
                    _uMain.uWinFriend.DataFinishL1(_data.rs, _data.friendadd);
                    if (!String.IsNullOrEmpty(_data.stat))
                    {
                        UWinTool.ShowTextPrompt(_uMain.uWinFriend, _data.stat, 20, 0);
                    }
                }else if(_uMain.uWinChat!=null)
                {
                    // The chat branch ignores rs and always shows the same localized alert.
                    UWinTool.ShowSubmitAlert(_uMain.uWinChat.mWinChat, Lang.inst().Get(2, 50), 100);
                }
                else if (_uMain.uFightResult != null)
                {
                    _uMain.uFightResult.AddFriendSuccess();
                }
            }
        }
        /// <summary>
        /// 接受好友添加的的接口
        /// </summary>
        /// <param name="_uMain"></param>
        /// <param name="_data"></param>
        /// <param name="_actionCode"></param>
        public static void SetActionL2(UMain _uMain, RgModel _data, int _actionCode)
        {
            // Accepting a friend request stores the currency. The friend window then gets rs and
            // the invite list and shows stat as a prompt, even when stat is empty.
            if (_data != null)
            {
                UtilG.Log("_data.rs:" + _data.rs);
                if(_data.cub!=null)
                {
                    Dt.inst.dCub = _data.cub;
                }
                if (_uMain != null && _uMain.uWinFriend != null)
                {
                    _uMain.uWinFriend.DataFinishL2(_data.rs, _data.friendinvite);
                    UWinTool.ShowTextPrompt(_uMain.uWinFriend, _data.stat, 10, 0);
                }
            }
        }
        /// <summary>
        /// 好友列表预加载接口
        /// </summary>
        /// <param name="_uMain"></param>
        /// <param name="_data"></param>
        /// <param name="_actionCode"></param>
        public static void SetActionL4(UMain _uMain, RgModel _data, int _actionCode)
        {
            // Loads the friend list into the friend window when it is open; only the currency goes
            // into Dt.inst.
            if (_data != null)
            {
                UtilG.Log("_data.rs:" + _data.rs);
                if (_data.cub != null)
                {
                    Dt.inst.dCub = _data.cub;
                }
                if (_uMain != null && _uMain.uWinFriend != null)
                {
                    _uMain.uWinFriend.DataFinishL4(_data.rs,_data.friendlist);
                }
            }
        }
        /// <summary>
        /// 拒绝加好友的接口
        /// </summary>
        /// <param name="_uMain"></param>
        /// <param name="_data"></param>
        /// <param name="_actionCode"></param>
        public static void SetActionL3(UMain _uMain, RgModel _data, int _actionCode)
        {
            // Refusing a request stores the currency, and the friend window receives the updated
            // invite list.
            if (_data != null)
            {
                UtilG.Log("_data.rs:" + _data.rs);
                if (_data.cub != null)
                {
                    Dt.inst.dCub = _data.cub;
                }
                if (_uMain != null && _uMain.uWinFriend != null)
                {
                    _uMain.uWinFriend.DataFinishL3(_data.rs, _data.friendinvite);
                }
            }
        }
        /// <summary>
        /// 主动取消调用了动作6或者7没有得到  可能需要重新拉取数据
        /// </summary>
        /// <param name="_uMain"></param>
        /// <param name="_data"></param>
        /// <param name="_actionCode"></param>
        public static void SetActionL5(UMain _uMain, RgModel _data, int _actionCode)
        {
            // Passes rs and the add list to the friend window, which must be open.
            if (_data != null)
            {
                UtilG.Log("_data.rs:" + _data.rs);
                _uMain.uWinFriend.DataFinishL5(_data.rs, _data.friendadd);
            }
        }
        /// <summary>
        /// 删除好友操作
        /// </summary>
        /// <param name="_uMain"></param>
        /// <param name="_data"></param>
        /// <param name="_actionCode"></param>
        public static void SetActionL6(UMain _uMain, RgModel _data, int _actionCode)
        {
            if (_data != null)
            {
                // frd is cast to object so both arms of the conditional share one type for the log
                // string. The full reply goes to the window before the currency is stored.
                UtilG.Log("_data.rs:" + _data.rs+", _data.cub.frd = "+ (_data.cub != null ? (object)_data.cub.frd : "null"));
                _uMain.uWinFriend.DataFinishL6(_data);
                // A missing currency block is taken as the failure case, and stat is shown in the
                // friend window.
                if (_data.cub != null)
                {
                    Dt.inst.dCub = _data.cub;
                }
                else
                {
                    UWinTool.ShowTextPrompt(_uMain.uWinFriend, _data.stat, 10, 0);
                }
            }
        }
        /// <summary>
        /// 用什么APPname命令打开
        /// </summary>
        /// <param name="_uMain"></param>
        /// <param name="_data"></param>
        /// <param name="_actionCode"></param>
        public static void SetActionL7(UMain _uMain, RgModel _data, int _actionCode)
        {
            // Only rs is forwarded; the friend window must be open.
            if (_data != null)
            {
                UtilG.Log("_data.rs:" + _data.rs);
                _uMain.uWinFriend.DataFinishL7( _data.rs);
            }
        }
        /// <summary>
        /// 全局拉取好友接口
        /// </summary>
        /// <param name="_uMain"></param>
        /// <param name="_data"></param>
        /// <param name="_actionCode"></param>
        public static void SetFriendadd(UMain _uMain, RgModel _data, int _actionCode)
        {
            // Hands the add list to the friend window, which must be open; nothing is stored.
            if (_data != null)
            {
                UtilG.Log("_data.friendadd:" + _data.friendadd);
                _uMain.uWinFriend.DataFinishFriendadd(_data.friendadd);
            }
        }
        /// <summary>
        /// 全局拉取好友请求接口
        /// </summary>
        /// <param name="_uMain"></param>
        /// <param name="_data"></param>
        /// <param name="_actionCode"></param>
        public static void SetFriendinvite(UMain _uMain, RgModel _data, int _actionCode)
        {
            // Only a non-null invite list reaches the friend window, which must then be open;
            // nothing is stored.
            if (_data != null)
            {
                UtilG.Log("_data.friendadd:" + _data.friendadd);
                if (_data.friendinvite != null)
                {
                    _uMain.uWinFriend.DataFinishFriendinvite(_data.friendinvite);
                }
            }
        }
        /// <summary>
        /// 全局拉取好友列表接口
        /// </summary>
        /// <param name="_uMain"></param>
        /// <param name="_data"></param>
        /// <param name="_actionCode"></param>
        public static void SetFriendlist(UMain _uMain, RgModel _data, int _actionCode)
        {
            // The list is kept in Dt.inst.dFriendList even when the friend window is closed, and
            // it may be null.
            if (_data != null)
            {
                UtilG.Log("_data.friendadd:" + _data.friendadd);
                Dt.inst.dFriendList = _data.friendlist;
                if (_uMain.uWinFriend != null)
                {
                    _uMain.uWinFriend.DataFinishFriendlist(_data.friendlist);
                }
            }
        }
        /// <summary>
        /// 全局拉取好友出战精灵接口
        /// </summary>
        /// <param name="_uMain"></param>
        /// <param name="_data"></param>
        /// <param name="_actionCode"></param>
        public static void SetFriendpet(UMain _uMain, RgModel _data, int _actionCode)
        {
            // Friend pets are stored and, when the team window is open, reloaded into it.
            if (_data != null && _data.friendpet!=null)
            {
                Dt.inst.dFriendPet = _data.friendpet;
                if(_uMain.uWinTeam!=null)
                {
                    _uMain.uWinTeam.ReloadFriend(_data.friendpet);
                }
            }
        }

        /// <summary>
        /// 荣耀商店接口
        /// </summary>
        /// <param name="_uMain"></param>
        /// <param name="_data"></param>
        /// <param name="_actionCode"></param>
        public static void SetHonorShop(UMain _uMain, RgModel _data, int _actionCode)
        {
                // Loads the honor shop. An empty shop object is created if needed and filled when
                // goods came back. Received runes, essences and pets are merged with the Combine
                // methods and items are written to the bag, then the shop window, which must be
                // open, reloads. _data is read without a null check.
                if (Dt.inst.dShopHounor == null)
                {
                    Dt.inst.dShopHounor = new RDShopHonor();
                }

                if (_data.honorshop != null && _data.honorshop.ts != null)
                {
                    Dt.inst.dShopHounor.honorList = _data.honorshop.ts;
                    Dt.inst.dShopHounor.gemList = _data.honorshop.gs;
                }

                if (_data.receive != null)
                {
                    Dt.inst.dReceive = RD.Create<RDReceive>(_data.receive);
                    if (_data.receive.rune != null)
                    {
                        if (Dt.inst.dRune == null)
                        {
                            Dt.inst.dRune = new RDNRune();
                        }
                        Dt.inst.dRune.CombineNewRune(Dt.inst.dReceive.runeList);
                    }
                    if (_data.receive.essence != null)
                    {
                        if (Dt.inst.dEssenceTest == null)
                        {
                            Dt.inst.dEssenceTest = new RDNEssence();
                        }
                        Dt.inst.dEssenceTest.CombineNewEssence(Dt.inst.dReceive.essence);
                    }
                    if (_data.receive.pet != null)
                    {
                        if (Dt.inst.dPetTest == null)
                        {
                            Dt.inst.dPetTest = new RDPet();
                        }
                        Dt.inst.dPetTest.CombineNewPet(Dt.inst.dReceive.unitList);
                    }
                    // Each received item goes to RDBag.SetBagDate with true; an empty list skips
                    // the loop.
                    if (Dt.inst.dReceive.item != null && Dt.inst.dReceive.item.Count != 0)
                    {
                        for (int i = 0; i < Dt.inst.dReceive.item.Count; i++)
                        {
                            RDBag.SetBagDate(Dt.inst.dReceive.item[i], true);
                        }
                    }
                }
            _uMain.uWinShop.LoadData();
            _uMain.uWinShop.ShopHounorDataFinish(Dt.inst.dShopHounor.honorList);
        }
        /// <summary>
        /// 魔法商店接口
        /// </summary>
        /// <param name="_uMain"></param>
        /// <param name="_data"></param>
        /// <param name="_actionCode"></param>
        public static void SetMagicshop(UMain _uMain, RgModel _data, int _actionCode)
        {
            // Keeps one RDMagicShop and overwrites its fields. Lists missing from a reply that has
            // magicshop data become empty lists, so the window is not handed null lists after such
            // a reply.
            if (Dt.inst.dMagicShop == null)
            {
                Dt.inst.dMagicShop = new RDMagicShop();
            }
            if (_data != null&&_data.magicshop!=null)
            {
				Dt.inst.dMagicShop.time = _data.magicshop.time;
                if (_data.magicshop.ts != null)
                {
                    Dt.inst.dMagicShop.magicProductList = _data.magicshop.ts;
                }else
                {
                    Dt.inst.dMagicShop.magicProductList = new List<RDMagicProduct>();
                }
                if (_data.magicshop.fs != null)
                {
                    Dt.inst.dMagicShop.unlockList = _data.magicshop.fs;
                }
                else
                {
                    Dt.inst.dMagicShop.unlockList = new List<RDUnlock>();
                }
				Dt.inst.dMagicShop.time = _data.magicshop.time;
				Dt.inst.dMagicShop.g = _data.magicshop.g;
				}
            if (_data.receive != null)
            {
                Dt.inst.dReceive = RD.Create<RDReceive>(_data.receive);
                if (Dt.inst.dReceive.item != null && Dt.inst.dReceive.item.Count!=0)
                {
                    for (int i = 0; i < Dt.inst.dReceive.item.Count; i++)
                    {
                        RDBag.SetBagDate(Dt.inst.dReceive.item[i], true);
                    }
                }
                // Units and runes are handled one or the other: runes are only looked at when no
                // unit came back.
                if (Dt.inst.dReceive.unitList != null && Dt.inst.dReceive.unitList.Count >0)
                {
                    if (Dt.inst.dPetTest == null)
                    {
                        DNetPet _dPet = new DNetPet();
                        _dPet.ts = _data.receive.pet;
                        Dt.inst.dPetTest = RD.Create<RDPet>(_dPet);
                    }
                    else
                    {
                        for (int i = 0; i < Dt.inst.dReceive.unitList.Count; i++)
                        {
                            Dt.inst.dPetTest.unitList.Add(Dt.inst.dReceive.unitList[i]);
                        }
                    }
                }
                else if (Dt.inst.dReceive.runeList != null && Dt.inst.dReceive.runeList.Count > 0)
                {
                    if (Dt.inst.dRune == null)
                    {
                        DNetNRune _dRune = new DNetNRune();
                        _dRune.ts = _data.receive.rune;
                        Dt.inst.dRune = RD.Create<RDNRune>(_dRune);
                    }
                    for (int i = 0; i < Dt.inst.dReceive.runeList.Count; i++)
                    {
                        Dt.inst.dRune.runeList.Add(Dt.inst.dReceive.runeList[i]);
                    }
                }
            }
            if (_data != null && _data.cub != null)
            {
                Dt.inst.dCub = _data.cub;
            }
            // The window is always told the load has finished, with an empty message when stat is
            // null, so uWinMagicShop must be open.
            if (_data != null && _data.stat != null)
            {
                _uMain.uWinMagicShop.MagicShopDataFinish(_data.stat);
            }
            else
            {
                _uMain.uWinMagicShop.MagicShopDataFinish("");
            }
        }

        /// <summary>
        /// 精灵邮箱邮箱
        /// </summary>
        /// <param name="_uMain"></param>
        /// <param name="_data"></param>
        /// <param name="_actionCode"></param>
        public static void SetMail(UMain _uMain, RgModel _data, int _actionCode)
        {
            // Two mail stores share the counts fn and gn. Codes 1 and 5 load friend mail
            // (dMailFrd); 2, 6 and any other code load award mail (dMailAward). After each load,
            // the other store's counts are copied from the new one, so both stores hold the same
            // totals.
            if (_data != null)
            {
                if (_actionCode == 1)
                {
                    Dt.inst.dMailFrd = RD.Create<RDMail>(_data.mail);

                    if (Dt.inst.dMailAward != null)
                    {
                        Dt.inst.dMailAward.fn = Dt.inst.dMailFrd.fn;
                        Dt.inst.dMailAward.gn = Dt.inst.dMailFrd.gn;
                    }

                    _uMain.uWinMail.UpdateMail();
                }
                else if (_actionCode == 2)
                {
                    Dt.inst.dMailAward = RD.Create<RDMail>(_data.mail);

                    if (Dt.inst.dMailFrd != null)
                    {
                        Dt.inst.dMailFrd.fn = Dt.inst.dMailAward.fn;
                        Dt.inst.dMailFrd.gn = Dt.inst.dMailAward.gn;
                    }
                    _uMain.uWinMail.UpdateMail();
                }
                else if (_actionCode == 5)
                {
                    Dt.inst.dMailFrd = RD.Create<RDMail>(_data.mail);

                    if (Dt.inst.dMailAward != null)
                    {
                        Dt.inst.dMailAward.fn = Dt.inst.dMailFrd.fn;
                        Dt.inst.dMailAward.gn = Dt.inst.dMailFrd.gn;
                    }
                    if (Dt.inst.dMailAward != null)
                    {
                        if (Dt.inst.dMailAward.list != null)
                        {
                            if (Dt.inst.dMailFrd.list != null)
                            {
                                // UpdateMailTwo is chosen when the list has more than five
                                // entries, and UpdateMail otherwise or when a list is missing.
                                // Code 5 tests the friend list's size, but only when the award
                                // list also exists.
                                if (Dt.inst.dMailFrd.list.Count > 5)
                                {
                                    _uMain.uWinMail.UpdateMailTwo();
                                }
                                else
                                {
                                    _uMain.uWinMail.UpdateMail();
                                }
                            }
                            else
                            {
                                _uMain.uWinMail.UpdateMail();
                            }
                        }
                        else
                        {
                            _uMain.uWinMail.UpdateMail();
                        }
                    }
                    else
                    {
                        _uMain.uWinMail.UpdateMail();
                    }
                }
                else if (_actionCode == 6)
                {
                    Dt.inst.dMailAward = RD.Create<RDMail>(_data.mail);
                    if (Dt.inst.dMailFrd != null)
                    {
                        Dt.inst.dMailFrd.fn = Dt.inst.dMailAward.fn;
                        Dt.inst.dMailFrd.gn = Dt.inst.dMailAward.gn;
                    }

                    if (Dt.inst.dMailAward != null)
                    {
                        if (Dt.inst.dMailAward.list != null)
                        {
                            if (Dt.inst.dMailAward.list.Count > 5)
                            {
                                _uMain.uWinMail.UpdateMailTwo();
                            }
                            else
                            {
                                _uMain.uWinMail.UpdateMail();
                            }
                        }
                        else
                        {
                            _uMain.uWinMail.UpdateMail();
                        }
                    }
                    else
                    {
                        _uMain.uWinMail.UpdateMail();
                    }
                }
                else
                {//领取附件
                    // Any other code claims attachments: the award mail is reloaded and redrawn,
                    // then rewards are merged and the first displayable one plays in the
                    // chest-open effect together with the action code.
                    Dt.inst.dMailAward = RD.Create<RDMail>(_data.mail);
                    if (Dt.inst.dMailFrd != null)
                    {
                        Dt.inst.dMailFrd.fn = Dt.inst.dMailAward.fn;
                        Dt.inst.dMailFrd.gn = Dt.inst.dMailAward.gn;
                    }

                    if (Dt.inst.dMailAward != null)
                    {
                        if (Dt.inst.dMailAward.list != null)
                        {
                            if (Dt.inst.dMailAward.list.Count>5)
                            {
                                _uMain.uWinMail.UpdateMailTwo();
                            }
                            else
                            {
                                _uMain.uWinMail.UpdateMail();
                            }
                        }
                        else
                        {
                            _uMain.uWinMail.UpdateMail();
                        }
                    }
                    else
                    {
                        _uMain.uWinMail.UpdateMail();
                    }

                    List<System.Object> _reward = ReceiveDataList(_data.receive, _data.mcid);
                    if (_reward != null && _reward.Count > 0)
                    {//101,1为领取经验；101,2为领取金币
                        _uMain.uWinMail.BaoxiangOpenEffect(_reward[0], _actionCode);
                    }
                }
            }
        }
        /// <summary>
        /// Codes 1, 2 and 3 replace the daily, challenge or honor list, both in its own field and
        /// inside dAllTask, which must already exist. Code 6 replaces only the first list present
        /// in the order daily, challenge, honor, then adds the get sub-window. FinishNum runs for
        /// every non-null reply.
        /// </summary>
        public static void SetTask(UMain _uMain, RgModel _data, int _actionCode)
        {
            if (_data != null)
            {
                if (_actionCode == 1)
                {
                    Dt.inst.dDayTask = RD.Create<RDTask>(_data.daily);
                    Dt.inst.dAllTask.daily = RD.Create<RDTask>(_data.daily);
                    _uMain.uWinTask.AddTaskBar();
                }
                else if (_actionCode == 2)
                {
                    Dt.inst.dChallengeTask = RD.Create<RDTask>(_data.challenge);
                    Dt.inst.dAllTask.challenge = RD.Create<RDTask>(_data.challenge);
                    _uMain.uWinTask.AddTaskBar();
                }
                else if (_actionCode == 3)
                {
                    Dt.inst.dHonorTask = RD.Create<RDTask>(_data.honor);
                    Dt.inst.dAllTask.honor = RD.Create<RDTask>(_data.honor);
                    _uMain.uWinTask.AddTaskBar();
                }
                else if (_actionCode == 6)
                {
                    if (_data.daily != null)
                    {
                        Dt.inst.dDayTask = RD.Create<RDTask>(_data.daily);
                        Dt.inst.dAllTask.daily = RD.Create<RDTask>(_data.daily);
                    }
                    else if (_data.challenge != null)
                    {
                        Dt.inst.dChallengeTask = RD.Create<RDTask>(_data.challenge);
                        Dt.inst.dAllTask.challenge = RD.Create<RDTask>(_data.challenge);
                    }
                    else if (_data.honor != null)
                    {
                        Dt.inst.dHonorTask = RD.Create<RDTask>(_data.honor);
                        Dt.inst.dAllTask.honor = RD.Create<RDTask>(_data.honor);
                    }
                    _uMain.uWinTask.AddTaskBar();
                    _uMain.uWinTask.AddSonWinGet();
                }
                _uMain.uWinTask.FinishNum();
            }
        }
        /// <summary>
        /// Loads every task list at once, but only while the task window is open. The window is set
        /// to task type 1 and its counters are computed before the bars are drawn.
        /// </summary>
        public static void SetAllTask(UMain _uMain, RgModel _data, int _actionCode)
        {
            if (_data != null && _data.task != null && _uMain.uWinTask != null)
            {
                Dt.inst.dAllTask = RD.Create<RDAllTask>(_data.task);
                Dt.inst.dHonorTask = RD.Create<RDTask>(_data.honor);
                Dt.inst.dChallengeTask = RD.Create<RDTask>(_data.challenge);
                Dt.inst.dDayTask = RD.Create<RDTask>(_data.daily);

                _uMain.uWinTask.mTaskType = 1;
                _uMain.uWinTask.FinishNum();
                _uMain.uWinTask.AddTaskBar();
            }
        }
        /// <summary>
        /// Code 0 fills an open tavern window from new pub data. Code 2 applies a tavern result,
        /// redrawing the window and merging received runes and pets. Other codes do nothing.
        /// </summary>
        public static void SetTavern(UMain _uMain, RgModel _data, int _actionCode)
        {
            if (_actionCode == 0)
            {
                UtilG.Log("打开酒馆窗体");
                if (_data != null && _data.pub != null && _uMain.uWinTavern != null)
                {
                    Dt.inst.dPub = RD.Create<RDPub>(_data.pub);
                    _uMain.uWinTavern.AddMessage();
                    _uMain.uWinTavern.AddIGoBtn();
                    _uMain.uWinTavern.AddAwardItems();
                }
            }
            else if (_actionCode == 2 && _data != null)
            {
                if (_data.pub != null)
                {
                    Dt.inst.dPub = RD.Create<RDPub>(_data.pub);
                    if(_uMain.uWinTavern!=null)
                    {
                        _uMain.uWinTavern.TavernFinish();
                    }
                }
                if (_data.receive != null)
                {
                    // A new rune store is built from the received list when none exists; otherwise
                    // the received runes are converted and appended one by one.
                    if (_data.receive.rune != null)
                    {
                        if (Dt.inst.dRune == null)
                        {
                            DNetNRune _dRune = new DNetNRune();
                            _dRune.ts = _data.receive.rune;
                            Dt.inst.dRune = RD.Create<RDNRune>(_dRune);
                        }
                        else
                        {
                            DNetNRune _dRune = new DNetNRune();
                            _dRune.ts = _data.receive.rune;
                            RDNRune _rdRune = RD.Create<RDNRune>(_dRune);
                            int Count = _rdRune.runeList.Count;

                            for (int i = 0; i < Count; i++)
                            {
                                Dt.inst.dRune.runeList.Add(_rdRune.runeList[i]);
                            }
                        }
                    }

                    if (_data.receive.pet != null)
                    {
                        // The first received pet is kept on the window as mReceiveUnit for
                        // display, separately from the store updates that follow.
                        if (_uMain.uWinTavern != null) _uMain.uWinTavern.mReceiveUnit=RD.Create<RDUnit>(_data.receive.pet[0]);
                        if (Dt.inst.dPetTest == null)
                        {
                            DNetPet _dPet = new DNetPet();
                            _dPet.ts = _data.receive.pet;
                            Dt.inst.dPetTest = RD.Create<RDPet>(_dPet);
                        }
                        else
                        {
                            DNetPet _dPet = new DNetPet();
                            _dPet.ts = _data.receive.pet;
                            RDPet rdpet = RD.Create<RDPet>(_dPet);
                            int runeCount = rdpet.unitList.Count;
                            // The slot check is made once, before the loop, so it decides for the
                            // whole batch. When the store already holds slot units or more, none
                            // of the received pets are added.
                            if (Dt.inst.dPetTest.unitList.Count < Dt.inst.dPetTest.slot)
                            {
                                for(int i = 0; i < runeCount; i++)
                                {
                                    Dt.inst.dPetTest.unitList.Add(rdpet.unitList[i]);
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// The essence store is replaced only while the compound window is open, and then its
        /// counts are redrawn; with the window closed, the reply is dropped.
        /// </summary>
        public static void SetCompound(UMain _uMain, RgModel _data, int _actionCode)
        {
            if (_data != null && _data.essence != null && _uMain.uWinCompound != null)
            {
                Dt.inst.dEssenceTest = RD.Create<RDNEssence>(_data.essence);

                _uMain.uWinCompound.UpdateEssenseNum();
            }
        }
        /// <summary>
        /// Uses the same window-gated pattern: PvP data is stored only while the PK window is open.
        /// </summary>
        public static void SetPVP(UMain _uMain, RgModel _data, int _actionCode)
        {
            if (_data != null && _data.pvp != null && _uMain.uWinPk != null)
            {
                Dt.inst.dPVP= RD.Create<RDPVP>(_data.pvp);
                _uMain.uWinPk.UpdateData();
            }
        }
        /// <summary>
        /// 双人赛接口
        /// </summary>
        /// <param name="_uMain"></param>
        /// <param name="_data"></param>
        /// <param name="_actionCode"></param>
        public static void SetPVPSys(UMain _uMain, RgModel _data, int _actionCode)
        {
            // Opens the PK window when it is not shown, then switches it to style 2 and opens that
            // part. UpdateWinPk has to run first because uWinPk is used right after.
            if (_data != null && _data.pvpsys!=null)
            {
                Dt.inst.dPVPSys = RD.Create<RDPVPSys>(_data.pvpsys);
                if (_uMain.uWinPk == null)
                {
                    _uMain.UpdateWinPk();
                }

                _uMain.uWinPk.style = 2;
                _uMain.uWinPk.OpenPVPPart(_uMain.uWinPk.style);
            }
        }

        /// <summary>
        /// 签到接口
        /// </summary>
        /// <param name="_uMain"></param>
        /// <param name="_data"></param>
        /// <param name="_actionCode"></param>
        public static void SetSignin(UMain _uMain, RgModel _data, int _actionCode)
        {
            // Stores sign-in data and refreshes the selected activity with no callback. Code 9
            // first checks that the activity window is open; any other code calls it without a
            // check.
            if (_data != null)
            {
                if (_data.signin != null)
                {
                    UtilG.Log("打开签到的窗体！！！");
                    Dt.inst.dSignin = RD.Create<RDSignin>(_data.signin);
                }

                if (_actionCode == 9)
                {
                    if (_uMain.uWinActivity != null)
                    {
                        _uMain.uWinActivity.UpdateSelectAct(null);
                    }
                }
                else
                {
                    _uMain.uWinActivity.UpdateSelectAct(null);
                }
            }
        }

        /// <summary>
        /// 招财猫界面处理
        /// </summary>
        /// <param name="_uMain"></param>
        /// <param name="_data"></param>
        /// <param name="_actionCode"></param>
        public static void SetZhaocaimao(UMain _uMain, RgModel _data, int _actionCode)
        {
            // Stores the latest plutus data and currency, and reads rs as a float hit count for an
            // open window. Code 0 draws the message and the cat; any other code plays the effect
            // and shows the count, using 1 when rs is null.
            if (_data != null && _data.plutus != null)
            {
                if (Dt.inst.dZhaocaimao == null)
                {
                    Dt.inst.dZhaocaimao = new DNetZhaocaimao();
                    Dt.inst.dZhaocaimao = _data.plutus;
                } else
                {
                    Dt.inst.dZhaocaimao = _data.plutus;
                }

                if (_data.cub != null)
                {
                    Dt.inst.dCub = _data.cub;
                }

                if (_data.rs != null && _uMain.uWinZhaocaimao != null)
                {
                    // float.Parse throws on a non-numeric rs, which stops the method before the
                    // window is drawn.
                    _uMain.uWinZhaocaimao.hitCount = float.Parse(_data.rs);
                }

                if (_actionCode == 0)
                {
                    if (_uMain.uWinZhaocaimao != null)
                    {
                        _uMain.uWinZhaocaimao.AddMes();
                        _uMain.uWinZhaocaimao.AddCat();
                    }
                }
                else
                {
                    if (_uMain.uWinZhaocaimao != null)
                    {
                        _uMain.uWinZhaocaimao.AddEffect();
                        if (_data.rs != null)
                        {
                            _uMain.uWinZhaocaimao.ShowText(float.Parse(_data.rs));
                        }
                        else
                        {
                            _uMain.uWinZhaocaimao.ShowText(1);
                        }
                        _uMain.uWinZhaocaimao.AddMes();
                    }
                }
            }
        }
        /// <summary>
        /// Set精灵分解_炼化_转换
        /// </summary>
        public static void SetPetResolve(UMain _uMain, RgModel _data, int _actionCode)
        {
            // Currency and bag are updated first for every code. Code 0 loads conversion data and
            // builds two parts of the window; 2 merges received pets and conversion data and
            // redraws; 3 replaces pets and currency; 4 stores conversion data and closes the
            // update panel before redrawing.
            if (_data != null)
            {
                if (_data.cub != null)
                {
                    Dt.inst.dCub = _data.cub;
                }
                if (_data != null && _data.bag != null)
                {
                    Dt.inst.dBag = RD.Create<RDBag>(_data.bag);
                }
                if (_actionCode == 0)
                {
                    if (_data.convert != null && _uMain.uWinPetResolve != null)
                    {
                        Dt.inst.dConvert = _data.convert;
                        _uMain.uWinPetResolve.AddHuanXing();
                        _uMain.uWinPetResolve.AddJieSan();
                    }
                }
                else if (_actionCode == 2)
                {
                    if (_data.receive != null && _data.receive.pet != null)
                    {
                        Dt.inst.dReceive = RD.Create<RDReceive>(_data.receive);
                        if (Dt.inst.dPetTest == null)
                        {
                            Dt.inst.dPetTest = new RDPet();
                        }

                        Dt.inst.dPetTest.CombineNewPet(Dt.inst.dReceive.unitList);
                    }
                    if (_data.convert != null)
                    {
                        Dt.inst.dConvert = _data.convert;
                    }
                    if (_uMain.uWinPetResolve != null)
                    {
                        _uMain.uWinPetResolve.UpdateHxForR2();
                        _uMain.uWinPetResolve.UpdateHxItem();
                        _uMain.uWinPetResolve.UpdateJsUIForR3();
                        // A non-empty stat is shown as it is; otherwise the localized text Get(2,
                        // 544) is used, the same key SetExchangeAward shows.
                        if (!String.IsNullOrEmpty(_data.stat))
                        {
                            UWinTool.ShowTextPrompt(_uMain.uWinPetResolve.mWinCont, _data.stat, 10, 0);
                        }
                        else
                        {
                            UWinTool.ShowTextPrompt(_uMain.uWinPetResolve.mWinCont, Lang.inst().Get(2, 544), 10, 0);
                        }
                    }
                }
                else if (_actionCode == 3)
                {
                    if (_data.pet != null)
                    {
                        Dt.inst.dPetTest = RD.Create<RDPet>(_data.pet);
                    }
                    if (_data.cub != null)
                    {
                        Dt.inst.dCub = _data.cub;
                    }
                    
                    if (_uMain.uWinPetResolve != null)
                    {
                        _uMain.uWinPetResolve.UpdateHxForR2();
                        _uMain.uWinPetResolve.UpdateJsUIForR3();
                        UWinTool.ShowTextPrompt(_uMain.uWinPetResolve.mWinCont, _data.stat, 10, 0);
                    }
                }
                else if (_actionCode == 4)
                {
                    if (_data.convert != null)
                    {
                        Dt.inst.dConvert = _data.convert;
                    }
                    if (_uMain.uWinPetResolve != null)
                    {
                        _uMain.uWinPetResolve.CloseUpdateWinPanel();
                        _uMain.uWinPetResolve.UpdateHxForR2();
                        _uMain.uWinPetResolve.UpdateHxItem();
                    }
                }
            }
        }

        /// <summary>
        /// Set精灵融合result
        /// </summary>
        public static void SetPetFuse(UMain _uMain, RgModel _data, int _actionCode)
        {
            // Code 0 loads the fusion list into the fuse window, and code 1 stores the new pets
            // and currency after a fusion. For any code, a non-empty stat appears in an open fuse
            // window.
            if (_data != null)
            {
                if (_actionCode == 0)
                {
                    if (_data.petfuse != null)
                    {
                        Dt.inst.dPetFuse = _data.petfuse;
                        _uMain.uWinPetFuse.AddFusePets();
                    }
                }
                else if (_actionCode == 1)
                {
                    if (_data.pet != null)
                    {
                        Dt.inst.dPetTest = RD.Create<RDPet>(_data.pet);
                    }
                    if (_data.cub != null)
                    {
                        Dt.inst.dCub = _data.cub;
                    }
                    _uMain.uWinPetFuse.UpdateForR1();
                }
                if (_data.stat != null && !String.IsNullOrEmpty(_data.stat))
                {
                    if (_uMain.uWinPetFuse != null)
                    {
                        UWinTool.ShowTextPrompt(_uMain.uWinPetFuse.mWinCont, _data.stat, 10, 0);
                    }
                }
            }
        }

        /// <summary>
        /// Set 试炼塔协议
        /// </summary>
        public static void SetShilianta(UMain _uMain, RgModel _data, int _actionCode)
        {
            // ReceiveDataList runs first for every code, so rewards are merged whatever the
            // action. Code 0 opens the tower window; 1, 2 and 3 load stage awards, season ranking
            // and season awards into a small window; 9 refreshes after a level reward; 5 claims a
            // stage award; 11 stores clear tips.
            if (_data != null)
            {
                ReceiveDataList(_data.receive, _data.mcid);
                if (_actionCode == 0)
                {
                    if (_data.tower != null)
                    {
                        if (Dt.inst.dTower == null)
                        {
                            Dt.inst.dTower = new DNetTower();
                        }
                        Dt.inst.dTower = _data.tower;
                        _uMain.RemoveInitial();
                        _uMain.UpdateWinShiLianTa();
                    }
                }
                else if (_actionCode == 1)
                {
                    UtilG.Log("jin入  阶段奖励=========" + _actionCode);
                    if (_data.stageaward != null)
                    {
                        if (Dt.inst.dStageAward == null)
                        {
                            Dt.inst.dStageAward = new DNetStageAward();
                        }
                        Dt.inst.dStageAward = _data.stageaward;

                        if (_uMain.uWinShiLianTa != null)
                        {
                            _uMain.uWinShiLianTa.AddSamllWin(_actionCode);
                        }
                    }
                }
                else if (_actionCode == 2)
                {
                    UtilG.Log("jin入  赛季排名=========" + _actionCode);
                    if (_data.towerank != null)
                    {
                        if (Dt.inst.dTowerRank == null)
                        {
                            Dt.inst.dTowerRank = new DNetTowerank();
                        }
                        Dt.inst.dTowerRank = _data.towerank;

                        if (_uMain.uWinShiLianTa != null)
                        {
                            _uMain.uWinShiLianTa.AddSamllWin(_actionCode);
                        }
                    }
                }
                else if (_actionCode == 3)
                {
                    UtilG.Log("jin入  赛季奖励=========" + _actionCode);
                    if (_data.matchaward != null)
                    {
                        if (Dt.inst.dMatchaward == null)
                        {
                            Dt.inst.dMatchaward = new DNetMatchaward();
                        }
                        Dt.inst.dMatchaward = _data.matchaward;

                        if (_uMain.uWinShiLianTa != null)
                        {
                            _uMain.uWinShiLianTa.AddSamllWin(_actionCode);
                        }
                    }
                }
                else if (_actionCode == 9)
                {
                    UtilG.Log("jin入  领取 每一小关卡奖励 后  刷新=========" + _actionCode);
                    if (_data.tower != null)
                    {
                        if (Dt.inst.dTower == null)
                        {
                            Dt.inst.dTower = new DNetTower();
                        }
                        Dt.inst.dTower = _data.tower;
                       
                        if (_uMain.uWinShiLianTa != null)
                        {
                          
                            _uMain.uWinShiLianTa.UpdateMes();
                            _uMain.uWinShiLianTa.AddLevels();
                            _uMain.uWinShiLianTa.AddAward();
                            _uMain.uWinShiLianTa.AddUnit();
                            // With new tower data, the reward panel gets empty rs and stat.
                            // Without it, the reply's own rs and stat are passed, and the tower
                            // window passed there may be null.
                            UShiLianTaTool.AddTGJL(_uMain.uWinShiLianTa, _uMain, true, "", "");
                        }
                    }else
                    {
                        UShiLianTaTool.AddTGJL(_uMain.uWinShiLianTa,_uMain,true, _data.rs, _data.stat);
                    }
                }
                else if (_actionCode == 5)
                {
                    UtilG.Log("jin入  赛季奖励=========" + _actionCode);
                    if (_data.stageaward != null)
                    {
                        if (Dt.inst.dStageAward == null)
                        {
                            Dt.inst.dStageAward = new DNetStageAward();
                        }
                        Dt.inst.dStageAward = _data.stageaward;

                        if (_uMain.uWinShiLianTa != null)
                        {
                            UShiLianTaTool.UpdateGetJDAward();
                            UWinTool.ShowTextPrompt(_uMain.uWinShiLianTa.mWinCont, _data.stat, 10, 0);
                        }
                    }
                }
                else if (_actionCode == 11)
                {//获取通关信息了之后重新panel
                    if (_data.towertips != null)
                    {
                        Dt.inst.dTowertips = _data.towertips;
                    }
                    if (_uMain.uWinShiLianTa != null)
                    {
                        _uMain.uWinShiLianTa.CreateSingleChatCont();
                    }
                }
            }
        }

        /// <summary>
        /// Set在线奖励result
        /// </summary>
        public static void SetOnline(UMain _uMain, RgModel _data, int _actionCode)
        {
            // The online data is stored first. Code 9 is a claim: the merged reward list is kept
            // on the online-award window and shown. Other codes only redraw the content.
            if (_data != null && _data.online != null)
            {
                UtilG.Log("在线奖励数据处理");
                Dt.inst.dOnline = RD.Create<RDOnline>(_data.online);
                if (_actionCode == 9)
                {
                    if (_uMain.uWinOnlineAward != null)
                    {
                        _uMain.uWinOnlineAward.mReceiveItemList = ReceiveDataList(_data.receive, _data.mcid);
                        
                        _uMain.uWinOnlineAward.OnlineAwardContent();
                        _uMain.uWinOnlineAward.ItemShow();
                    }
                }
                else
                {
                    if (_uMain.uWinOnlineAward != null)
                    {
                        _uMain.uWinOnlineAward.OnlineAwardContent();
                    }
                }
            }
        }

        /// <summary>
        /// Set定时奖励result
        /// </summary>
        public static void SetTiming(UMain _uMain, RgModel _data, int _actionCode)
        {
            // Uses the same claim pattern as SetOnline for timed rewards, drawn through the
            // activity window. A claim without a receive block updates the store but leaves the
            // window as it was.
            if (_data != null && _data.timing != null)
            {
                UtilG.Log("打开定时奖励的窗体！！！");
                if (Dt.inst.dTiming == null)
                {
                    Dt.inst.dTiming = new DNetTiming();
                    Dt.inst.dTiming = _data.timing;
                }else
                {
                    Dt.inst.dTiming = _data.timing;
                }

                if (_uMain.uWinActivity != null)
                {
                    if (_actionCode == 9)
                    {
                        if (_data.receive != null)
                        {
                            _uMain.uWinActivity.mReceiveItemList = ReceiveDataList(_data.receive, _data.mcid);
                            _uMain.uWinActivity.UpdateSelectAct(null);
                            _uMain.uWinActivity.GetAwardOkGoMail();
                        }
                    }
                    else
                    {
                        _uMain.uWinActivity.UpdateSelectAct(null);
                    }
                }
            }
        }
        /// <summary>
        /// ListDatalist
        /// </summary>
        /// <returns>返回可显示的奖励物品集合</returns>
        /// <param name="_receive">_receive.</param>
        public static List<System.Object> ReceiveDataList(DNetReceive _receive, string _mcid="")
        {
            // Turns a receive block and an mcid string into the list a reward popup shows, merging
            // the goods into the stores along the way: currencies, runes, essences, pets and bag
            // items. It returns null when both inputs are empty or when nothing displayable was
            // found, so callers test for null before showing anything.
            if (_receive == null && String.IsNullOrEmpty(_mcid))
            {
                return null;
            }
            List<System.Object> _reward = new List<object>();
            if (_receive != null)
            {
                // Dt.inst.dReceive is replaced on every call with a receive block; code after the
                // call reads the converted lists from it.
                Dt.inst.dReceive = RD.Create<RDReceive>(_receive);
                // Each positive currency amount becomes an RDItem with a fixed id: s as 1002, p as
                // 1001, g as 1003 and pvp as 1004. Zero or negative amounts add nothing.
                if (_receive.s > 0)
                {//金币
                    RDItem silver = new RDItem();
                    silver.id = 1002;
                    silver.count = _receive.s;
                    _reward.Add(silver);
                }
                if (_receive.p > 0)
                {//体力
                    RDItem physival = new RDItem();
                    physival.id = 1001;
                    physival.count = _receive.p;
                    _reward.Add(physival);
                }
                if (_receive.g > 0)
                {//元宝
                    RDItem gold = new RDItem();
                    gold.id = 1003;
                    gold.count = _receive.g;
                    _reward.Add(gold);
                }
                if (_receive.pvp > 0)
                {//竞技币
                    RDItem pvp = new RDItem();
                    pvp.id = 1004;
                    pvp.count = _receive.pvp;
                    _reward.Add(pvp);
                }
                // Rune, essence and pet goods are merged into their stores with the Combine
                // methods before they are listed, creating empty stores first when none exist.
                if (_receive.rune != null)
                {
                    if (Dt.inst.dRune == null)
                    {
                        Dt.inst.dRune = new RDNRune();
                    }
                    Dt.inst.dRune.CombineNewRune(Dt.inst.dReceive.runeList);

                    for (int i = 0; i < Dt.inst.dReceive.runeList.Count; i++)
                    {
                        _reward.Add(Dt.inst.dReceive.runeList[i]);
                    }
                }
                if (_receive.essence != null)
                {
                    if (Dt.inst.dEssenceTest == null)
                    {
                        Dt.inst.dEssenceTest = new RDNEssence();
                    }
                    Dt.inst.dEssenceTest.CombineNewEssence(Dt.inst.dReceive.essence);

                    for (int i = 0; i < Dt.inst.dReceive.essence.Count; i++)
                    {
                        RDItem essence = new RDItem();
                        essence.id = Dt.inst.dReceive.essence[i].id;
                        essence.count = Dt.inst.dReceive.essence[i].num;
                        _reward.Add(essence);
                    }
                }
                if (_receive.pet != null)
                {
                    if (Dt.inst.dPetTest == null)
                    {
                        Dt.inst.dPetTest = new RDPet();
                    }
                    Dt.inst.dPetTest.CombineNewPet(Dt.inst.dReceive.unitList);

                    for (int i = 0; i < Dt.inst.dReceive.unitList.Count; i++)
                    {
                        _reward.Add(Dt.inst.dReceive.unitList[i]);
                    }
                }
                // Every item goes to the bag, but only items with a positive count are listed.
                if (_receive.item != null && Dt.inst.dReceive.item.Count != 0)
                {
                    for (int i = 0; i < Dt.inst.dReceive.item.Count; i++)
                    {
                        RDBag.SetBagDate(Dt.inst.dReceive.item[i],true);
                    }
                    for (int i = 0; i < Dt.inst.dReceive.item.Count; i++)
                    {
                        if (Dt.inst.dReceive.item[i].count > 0)
                        {//只要给你的物品数量大于0 他就能加入进去
                            _reward.Add(Dt.inst.dReceive.item[i]);
                        }
                    }
                }
            }
            // mcid entries are "id,count" pairs split on ';', and the id range decides the entry
            // type. 1000 to 9999 and 10000 to 89999 become RDItems, 90000 to 99999 runes, and
            // 100000 to 999999 units by kind id; ids outside these ranges are dropped. mcid
            // entries are only listed here, never merged into a store.
            if (!String.IsNullOrEmpty(_mcid))
            {
                string[] tMcidArr = _mcid.Split(';');
                for (int i = 0; i < tMcidArr.Length; i++)
                {
                    string[] tMcidStrArr = tMcidArr[i].Split(',');
                    // UtilG.ConvertToInt32 is used here, where the battle handlers use int.Parse.
                    int tIid = UtilG.ConvertToInt32(tMcidStrArr[0]);
                    int mNumber = UtilG.ConvertToInt32(tMcidStrArr[1]);
                    if (tIid >= 1000 && tIid <= 9999)
                    {//这儿是固定奖励
                        RDItem essence = new RDItem();
                        essence.id = tIid;
                        essence.count = mNumber;
                        _reward.Add(essence);
                    }
                    else if (tIid >= 10000 && tIid <= 89999)
                    {//RDItem
                        RDItem essence = new RDItem();
                        essence.id = tIid;
                        essence.count = mNumber;
                        _reward.Add(essence);
                    }
                    else if (tIid >= 90000 && tIid <= 99999)
                    {//RDNRune
                        // A rune id packs its index in the last two digits and its set in the two
                        // digits before them, and the count is read as the quality. Example: 91203
                        // gives index 3 and set 12.
                        RDRune rdrune = new RDRune();
                        rdrune.runeIdx = (RDRune.RuneIdx)(tIid % 100);
                        rdrune.runeSet = (RDRune.RuneSet)(tIid / 100 % 100);

                        rdrune.quality = (RDRune.RuneQuality)(mNumber);
                        _reward.Add(rdrune);
                    }
                    else if (tIid >= 100000 && tIid <= 999999)
                    {//RDUnit
                        RDUnit unit = RDUnit.GetBaseByKindId(tIid);
                        _reward.Add(unit);
                    }
                }
            }
            // An empty list is returned as null, so a non-null result always holds at least one
            // entry.
            if (_reward.Count > 0 && _reward != null)
            {
                return _reward;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Set升级奖励result
        /// </summary>
        public static void SetActLevelup(UMain _uMain, RgModel _data, int _actionCode)
        {
            // Uses the same claim pattern as SetTiming for level-up rewards: code 9 puts the
            // merged rewards in the activity window's list and calls GetAwardOkGoMail, and other
            // codes only redraw.
            if (_data != null && _data.levelup != null)
            {
                UtilG.Log("打开升级奖励的窗体！！！");
                if (Dt.inst.dLevelup == null)
                {
                    Dt.inst.dLevelup = new DNetLevelup();
                    Dt.inst.dLevelup = _data.levelup;
                }else
                {
                    Dt.inst.dLevelup = _data.levelup;
                }

                if (_actionCode == 9)
                {
                    if (_uMain.uWinActivity != null)
                    {
                        _uMain.uWinActivity.mReceiveItemList = ReceiveDataList(_data.receive, _data.mcid);
                        _uMain.uWinActivity.UpdateSelectAct(null);
                        _uMain.uWinActivity.GetAwardOkGoMail();
                    }
                }
                else
                {
                    if (_uMain.uWinActivity != null)
                    {
                        _uMain.uWinActivity.UpdateSelectAct(null);
                    }
                }
            }
        }

        /// <summary>
        /// The dayline data is stored in Dt.inst.dDayline and drawn by the server-award window.
        /// Code 9 merges the rewards and shows them there.
        /// </summary>
        public static void SetActLiBao(UMain _uMain, RgModel _data, int _actionCode)
        {
            if (_data != null && _data.dayline != null)
            {
                if (Dt.inst.dDayline == null)
                {
                    Dt.inst.dDayline = new DNetLevelup();
                    Dt.inst.dDayline = _data.dayline;
                }
                else
                {
                    Dt.inst.dDayline = _data.dayline;
                }

                if (_actionCode == 9)
                {
                    if (_uMain.uWinServerAward != null)
                    {
                        _uMain.uWinServerAward.mReceiveItemList = ReceiveDataList(_data.receive, _data.mcid);

                        _uMain.uWinServerAward.ServerAwardContent();
                        _uMain.uWinServerAward.ItemShow();
                    }
                }
                else
                {
                    if (_uMain.uWinServerAward != null)
                    {
                        _uMain.uWinServerAward.ServerAwardContent();
                    }
                }
            }
        }

        /// <summary>
        /// 聊天result返回
        /// </summary>
        /// <param name="_uMain">UI</param>
        /// <param name="_data">返回数据</param>
        /// <param name="_actionCode">接口序号</param>
        public static void SetScroll(UMain _uMain, RgModel _data, int _actionCode)
        {
            // Stores chat scroll data and leaves it to UWinChat.CheckChat what to do with it.
            if (_data != null && _data.scroll != null)
            {
                Dt.inst.dScroll = RD.Create<RDScroll>(_data.scroll);
                UWinChat.CheckChat(_uMain);
            }
        }

        /// <summary>
        /// 好友查看精灵界面
        /// </summary>
        /// <param name="_uMain"></param>
        /// <param name="_data"></param>
        /// <param name="_actionCode"></param>
        public static void SetFriendDef(UMain _uMain, RgModel _data, int _actionCode)
        {
            // A friend's defense is stored; code 2 then shows it in the PK window and any other
            // code in the chat window. The chosen window must be open.
            if (_data != null)
            {
                
                Dt.inst.dFriendDef = RD.Create<RDFriendDef>(_data.fdefence);
                if (_actionCode == 2)
                {
                    UtilG.Log("Dt.inst.dFriendDef.defence==================" + Dt.inst.dFriendDef.defence);
                    _uMain.uWinPk.PlayerHeros();
                }
                else
                {
                    _uMain.uWinChat.SeeDefSuccess();
                }
            }
        }

        /// <summary>
        /// 好友查看家园界面
        /// </summary>
        /// <param name="_uMain"></param>
        /// <param name="_data"></param>
        /// <param name="_actionCode"></param>
        public static void SetFriendHome(UMain _uMain, RgModel _data, int _actionCode)
        {
            // Stores the friend's home and starts the visit through UWinChat.FriendVisit.
            if (_data != null)
            {
                Dt.inst.dFriendHome = RD.Create<RDFriendHome>(_data.fhome);

                UWinChat.FriendVisit(_uMain);
            }
        }

        /// <summary>
        /// 精灵图鉴
        /// </summary>
        /// <param name="_uMain"></param>
        /// <param name="_data"></param>
        /// <param name="_actionCode"></param>
        public static void SetImage(UMain _uMain, RgModel _data, int _actionCode)
        {
            // Stores the collection data and tells the collection window, which must be open.
            if (_data != null)
            {
                Dt.inst.dImage = RD.Create<RDImage>(_data.image);
                _uMain.uWinPetCollection.ReceiveData();
            }
        }

        /// <summary>
        /// 活动公告
        /// </summary>
        /// <param name="_uMain"></param>
        /// <param name="_data"></param>
        /// <param name="_actionCode"></param>
        public static void SetActivityNotice(UMain _uMain, RgModel _data, int _actionCode)
        {
            
        }

        /// <summary>
        /// 短期活动动作接口
        /// </summary>
        /// <param name="_uMain"></param>
        /// <param name="_data"></param>
        /// <param name="_actionCode"></param>
        public static void SetSaleact(UMain _uMain, RgModel _data, int _actionCode)
        {
            // Stores short-term activity data. An open activity window switches to the menu entry
            // given by the action code; otherwise the initial screen is removed and the window
            // opened at that entry.
            if (_data != null)
            {
                Dt.inst.dSaleact = RD.Create<RDSaleact>(_data.saleact);
                if (_uMain != null)
                {
                    if (_uMain.uWinShortTermActivity != null)
                    {
                        _uMain.uWinShortTermActivity.ClickMenuFunc(_actionCode);
                    }
                    else
                    {
                        _uMain.RemoveInitial();
                        _uMain.UpdateShortTermActivity(_actionCode);
                    }
                }
            }
        }

        /// <summary>
        /// 短期活动_每日充值
        /// </summary>
        /// <param name="_uMain"></param>
        /// <param name="_data"></param>
        /// <param name="_actionCode"></param>
        public static void SetDailypay(UMain _uMain, RgModel _data, int _actionCode)
        {
            // Code 0 preloads daily-pay data into the short-term window, opening it at entry 2
            // when it is closed. Code 1 claims a reward: it redraws the list, shows new items and
            // refreshes the tip after a currency change.
            if (_data != null && _data.dailypay != null)
            {
                Dt.inst.dDailypay = _data.dailypay;
                if (_actionCode == 0)
                {//预加载
                    if (_uMain.uWinShortTermActivity != null)
                    {
                        _uMain.uWinShortTermActivity.AddDailyPayCont();
                    }
                    else
                    {
                        _uMain.UpdateShortTermActivity(2);
                    }
                }
                else if (_actionCode == 1)
                {//领取奖励
                    if (_uMain.uWinShortTermActivity != null)
                    {
                        _uMain.uWinShortTermActivity.UpdateDailyPayList();
                    }
                    if (_data.receive != null)
                    {
                        List<System.Object> stamina = ReceiveDataList(_data.receive);
                        if(stamina != null && stamina.Count != 0)
                        {
                            UWinTool.GetSpeacialAward(SpeacialAward.NewItem, stamina, _uMain);
                        }
                    }
                    if (_data.cub != null)
                    {//刷新元宝主界面
                        Dt.inst.dCub = _data.cub;
                        if (_uMain.uWinShortTermActivity != null)
                        {
                            _uMain.uWinShortTermActivity.UpdateTipCont();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 成长型活动预加载数据
        /// </summary>
        /// <param name="_uMain"></param>
        /// <param name="_data"></param>
        /// <param name="_actionCode"></param>
        public static void SetActivityGrowth(UMain _uMain, RgModel _data, int _actionCode)
        {
            // Uses the same claim pattern for the growth activity, with an extra code 1, a
            // purchase, that redraws the activity and shows a fixed purchase-success prompt.
            if (_data != null && _data.growth != null)
            {
                if (Dt.inst.dActivityGrowth == null)
                {
                    Dt.inst.dActivityGrowth = new DNetActivityGrowth();
                    Dt.inst.dActivityGrowth = _data.growth;
                }
                else
                {
                    Dt.inst.dActivityGrowth = _data.growth;
                }

                if (_actionCode == 9)
                {
                    if (_uMain.uWinActivity != null)
                    {
                        _uMain.uWinActivity.mReceiveItemList = ReceiveDataList(_data.receive, _data.mcid);
                        _uMain.uWinActivity.UpdateSelectAct(null);
                        _uMain.uWinActivity.GetAwardOkGoMail();
                    }
                }
                else if(_actionCode==1)
                {
                if (_uMain.uWinActivity != null)
                {
                    _uMain.uWinActivity.UpdateSelectAct(null);
                        UWinTool.ShowTextPrompt(_uMain.uWinActivity, "购买成功", 10, 0);
                    }
                }
                else
                {
                    if (_uMain.uWinActivity != null)
                    {
                        _uMain.uWinActivity.UpdateSelectAct(null);
                    }
                }
            }
        }

        /// <summary>
        /// 首充礼包
        /// </summary>
        /// <param name="_uMain"></param>
        /// <param name="_data"></param>
        /// <param name="_actionCode"></param>
        public static void SetFirstPayBag(UMain _uMain, RgModel _data, int _actionCode)
        {
            // Uses the same claim pattern for the first-pay bag.
            if (_data != null && _data.firstpaybag != null)
            {
                if (Dt.inst.dFirstPayBag == null)
                {
                    Dt.inst.dFirstPayBag = new DNetFirstPayBag();
                    Dt.inst.dFirstPayBag = _data.firstpaybag;
                }
                else
                {
                    Dt.inst.dFirstPayBag = _data.firstpaybag;
                }

                if (_actionCode == 9)
                {
                    if (_uMain.uWinActivity != null)
                    {
                        _uMain.uWinActivity.mReceiveItemList = ReceiveDataList(_data.receive, _data.mcid);
                        _uMain.uWinActivity.UpdateSelectAct(null);
                        _uMain.uWinActivity.GetAwardOkGoMail();
                    }
                }
                else
                {
                    if (_uMain.uWinActivity != null)
                    {
                        _uMain.uWinActivity.UpdateSelectAct(null);
                    }
                }
            }
        }

        /// <summary>
        /// 月卡
        /// </summary>
        /// <param name="_uMain"></param>
        /// <param name="_data"></param>
        /// <param name="_actionCode"></param>
        public static void SetPayCard(UMain _uMain, RgModel _data, int _actionCode)
        {
            // Month-card data is kept when it is sent, and the activity view is redrawn when open.
            if (_data != null)
            {
                if (_data.paycard != null)
                {
                    Dt.inst.dMonthCard = _data.paycard;
                }

                if (_uMain.uWinActivity != null)
                {
                    _uMain.uWinActivity.UpdateSelectAct(null);
                }
            }
        }
        /// <summary>
        /// 跑马灯数据
        /// </summary>
        /// <param name="_uMain"></param>
        /// <param name="_data"></param>
        /// <param name="_actionCode"></param>
        public static void SetRunning(UMain _uMain, RgModel _data, int _actionCode)
        {
            // Handles marquee messages. Code 1 is a request made by the client, code 2 an
            // automatic one, and any other code a message pushed with another reply. A marquee is
            // shown when the gs or ss list has entries and removed when both are empty; _data must
            // not be null.
            if (_data.running != null)
            {
                if (_actionCode == 1)
                {//主动请求跑马灯
                    Dt.inst.dRunning = _data.running;
                    if (Dt.inst.dRunning.gs.Count > 0 || Dt.inst.dRunning.ss.Count > 0)
                    {
                        UtilG.LogWarning("主动请求返回 _uMain.uHomeInfo===================" + _uMain.uHomeInfo);
                        // For a requested load with messages, RemoveSendRunningHttp runs before
                        // the marquee is created or updated. With no messages, the background is
                        // removed and a new request is sent.
                        _uMain.uRunHorse.RemoveSendRunningHttp();
                        if (_uMain.uRunHorse.mCont == null)
                        {
                            _uMain.uRunHorse.AddRunHorse();
                        }
                        _uMain.uRunHorse.UpdateRunMess();
                    }
                    else
                    {
                        UtilG.Log("bbbbbbbbbbbbbbbbbbbbbbb");
                        _uMain.uRunHorse.RemoveBg();
                        _uMain.uRunHorse.SendRunningHttp();
                    }
                }
                else if (_actionCode == 2)
                {//被动请求跑马灯
                    UtilG.LogWarning("自动请求 返回新的公告！！！！！！！！！！！！！！！！");
                    Dt.inst.dRunning = _data.running;
                    if (_uMain.uRunHorse != null)
                    {
                        if (Dt.inst.dRunning.gs.Count > 0 || Dt.inst.dRunning.ss.Count > 0)
                        {
                            if (_uMain.uRunHorse.mCont == null)
                            {
                                _uMain.uRunHorse.AddRunHorse();
                                _uMain.uRunHorse.UpdateRunMess();
                            }
                            else
                            {
                                _uMain.uRunHorse.UpdateRunMess();
                            }
                        }
                        else
                        {
                            _uMain.uRunHorse.RemoveBg();
                        }
                    }
                }
                else
                {//底层返回
                    UtilG.LogWarning("底层返回新的公告！！！！！！！！Cf.IS_SHOWRUNHORSE_FORMAP！！！！！！！！" + Cf.IS_SHOWRUNHORSE_FORMAP);
                    UtilG.LogWarning("！！！！！！！！Cf.IS_SHOWRUNHORSE_FORSUMMON！！！！！！！！" + Cf.IS_SHOWRUNHORSE_FORSUMMON);
                    // A pushed update copies gid, gs and ss into the existing object, so any other
                    // fields it holds are kept. Only when nothing is stored yet is the reply
                    // object used as it is.
                    if (Dt.inst.dRunning != null)
                    {
                        Dt.inst.dRunning.gid = _data.running.gid;
                        Dt.inst.dRunning.gs = _data.running.gs;
                        Dt.inst.dRunning.ss = _data.running.ss;
                    }
                    else
                    {
                        Dt.inst.dRunning = _data.running;
                    }
                    if (Dt.inst.dRunning.gs.Count > 0 || Dt.inst.dRunning.ss.Count > 0)
                    {
                        // Pushed messages are shown only while Cf.IS_SHOWRUNHORSE_FORMAP is true.
                        // A marquee that is already running only gets GetNewMes set.
                        if (Cf.IS_SHOWRUNHORSE_FORMAP)
                        {//地图的时候
                            if (_uMain.uRunHorse == null)
                            {
                                _uMain.UpdateRunHorse();
                            }
                            else
                            {
                                if (_uMain.uRunHorse.mCont == null)
                                {
                                    Debug.Log("111111111111111111111111111111");
                                    _uMain.uRunHorse.AddRunHorse();
                                    _uMain.uRunHorse.UpdateRunMess();
                                }
                                else
                                {
                                    Debug.Log("222222222222222222222222");
                                    _uMain.uRunHorse.GetNewMes = true;
                                }
                            }
                        }
                    }else
                    {
                        if (_uMain.uRunHorse != null)
                        {
                            _uMain.uRunHorse.RemoveBg();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 分享
        /// </summary>
        /// <param name="_uMain"></param>
        /// <param name="_data"></param>
        /// <param name="_actionCode"></param>
        public static void SetShare(UMain _uMain, RgModel _data, int _actionCode)
        {
            // Code 0 redraws the share activity. Code 9 puts the share rewards in the activity
            // window's list, shows them and redraws.
            if (_data != null)
            {
                if (_data.share != null)
                {
                    Dt.inst.dShare = _data.share;
                }

                if (_actionCode == 0)
                {
                    if (_uMain.uWinActivity != null)
                    {
                        _uMain.uWinActivity.UpdateSelectAct(null);
                    }
                }
                else if (_actionCode == 9)
                {
                    if (_uMain.uWinActivity != null)
                    {
                        _uMain.uWinActivity.mReceiveItemList = ReceiveDataList(_data.receive, _data.mcid);

                        _uMain.uWinActivity.ReceiveShareAward();
                        _uMain.uWinActivity.UpdateSelectAct(null);
                    }
                }
            }
        }

        /// <summary>
        /// 升级
        /// </summary>
        /// <param name="_uMain"></param>
        /// <param name="_data"></param>
        /// <param name="_actionCode"></param>
        public static void SetLvUp(UMain _uMain, RgModel _data, int _actionCode,MDele.MCallback _callback=null)
        {
            // Only a positive lv opens the level-up window, and the optional callback is passed on
            // to it. The SDK is told about the new level when it is available.
            if (_data.lv > 0)
            {
                _uMain.UpdateWinLvUp();
                _uMain.uWinLvUp.UpdateCont(_data.lv,_callback);
                if (VeldeTor.instance != null && VeldeTor.instance.theSDK != null)
                {
                    VeldeTor.instance.theSDK.TDGUpTLevel(_data.lv);
                }
            }
        }

        /// <summary>
        /// 战斗结果返回
        /// </summary>
        /// <param name="_uMain">_uMain.</param>
        /// <param name="_data">_data.</param>
        /// <param name="_actionCode">_action code.</param>
        public static void SetFightResult(UMain _uMain, RgModel _data, int _actionCode)
        {
            // Applies a battle result. Map data, stage data and the reward rate are stored first,
            // and a task box is turned into a display list much as ReceiveDataList does. Then code
            // 0 handles a normal fight, 5 only currency and 7 a sweep. Finally, the current block
            // or city and level counters are copied back from the new map store.
            if (_data != null)
            {
                if (_data.map != null)
                {
                    UtilG.Log("从新取得副本地图信息====222===============");
                    Dt.inst.dMapTest = RD.Create<RDNMap>(_data.map);
                }
                if (_data.tg != null)
                {
                    Dt.inst.dTg = _data.tg;
                }

                // A rate of zero or below is stored as 1; for example, a rate of 0 becomes 1 and a
                // rate of 3 stays 3.
                Dt.inst.dRate = _data.rate;//倍数
                if (Dt.inst.dRate <= 0)
                {
                    Dt.inst.dRate = 1;
                }


                List<System.Object> tItemList = null;
                // The task box list uses the same currency ids as ReceiveDataList (1002, 1001,
                // 1003, 1004) and merges runes, essences and pets into the stores. Unlike
                // ReceiveDataList, it lists every bag item, whatever its count.
                if (_data.taskbox != null)
                {//处理副本掉落，翻牌获取的奖励物品
                    Dt.inst.dTaskBox = RD.Create<RDTaskBox>(_data.taskbox);

                    tItemList = new List<System.Object>();
                    if (Dt.inst.dTaskBox.s > 0)
                    {
                        RDItem silver = new RDItem();
                        silver.id = 1002;
                        silver.count = Dt.inst.dTaskBox.s;
                        tItemList.Add(silver);
                    }
                    if (Dt.inst.dTaskBox.p > 0)
                    {
                        RDItem physival = new RDItem();
                        physival.id = 1001;
                        physival.count = Dt.inst.dTaskBox.p;
                        tItemList.Add(physival);
                    }
                    if (Dt.inst.dTaskBox.g > 0)
                    {
                        RDItem gold = new RDItem();
                        gold.id = 1003;
                        gold.count = Dt.inst.dTaskBox.g;
                        tItemList.Add(gold);
                    }
                    if (Dt.inst.dTaskBox.pvp > 0)
                    {
                        RDItem pvp = new RDItem();
                        pvp.id = 1004;
                        pvp.count = Dt.inst.dTaskBox.pvp;
                        tItemList.Add(pvp);
                    }
                    if (_data.taskbox.rune != null)
                    {
                        if (Dt.inst.dRune == null)
                        {
                            Dt.inst.dRune = new RDNRune();
                        }
                        Dt.inst.dRune.CombineNewRune(Dt.inst.dTaskBox.runeList);
                        for (int i = 0; i < Dt.inst.dTaskBox.runeList.Count; i++)
                        {
                            tItemList.Add(Dt.inst.dTaskBox.runeList[i]);
                        }
                    }
                    if (_data.taskbox.essence != null)
                    {
                        if (Dt.inst.dEssenceTest == null)
                        {
                            Dt.inst.dEssenceTest = new RDNEssence();
                        }
                        Dt.inst.dEssenceTest.CombineNewEssence(Dt.inst.dTaskBox.essence);
                        for (int i = 0; i < Dt.inst.dTaskBox.essence.Count; i++)
                        { 
                            RDItem essence = new RDItem();
                            essence.id = Dt.inst.dTaskBox.essence[i].id;
                            essence.count = Dt.inst.dTaskBox.essence[i].num;
                            tItemList.Add(essence);
                        }
                    }
                    if (_data.taskbox.pet != null)
                    {
                        if (Dt.inst.dPetTest == null)
                        {
                            Dt.inst.dPetTest = new RDPet();
                        }
                        Dt.inst.dPetTest.CombineNewPet(Dt.inst.dTaskBox.unitList);
                        for (int i = 0; i < Dt.inst.dTaskBox.unitList.Count; i++)
                        {
                            tItemList.Add(Dt.inst.dTaskBox.unitList[i]);
                        }
                    }
                    if (_data.taskbox.item != null && Dt.inst.dTaskBox.item.Count != 0)
                    {
                        for (int i = 0; i < Dt.inst.dTaskBox.item.Count; i++)
                        {
                            RDBag.SetBagDate(Dt.inst.dTaskBox.item[i], true);
                        }
                        for (int i = 0; i < Dt.inst.dTaskBox.item.Count; i++)
                        {
                            tItemList.Add(Dt.inst.dTaskBox.item[i]);
                        }
                    }
                    UtilG.Log("tItemList.Count = "+ tItemList.Count);
                    // The list is handed over at this point only when the fight result window
                    // already exists; code 0 hands it over again from its callback.
                    if (tItemList != null && tItemList.Count > 0 && _uMain.uFightResult != null)
                    {//只给副本，防止加载过多
                        _uMain.uFightResult.TaskBoxData(tItemList);
                    }
                }
                
                if (_actionCode == 0)
                {

                    // A receive block marks a normal result. When lv is positive, the level-up
                    // window opens first, and the result callback and task box run when it calls
                    // back; otherwise they run at once. lv is then cleared on _data.
                    if (_data.receive != null)
                    {
                        UtilG.Log("SetFightResult----a");
                        Dt.inst.dReceive = RD.Create<RDReceive>(_data.receive);
                        if (_data.lv > 0)
                        {
                            SetLvUp(_uMain, _data, _actionCode, ()=> {
                                World.instance.ShowFightResultCallback();
                                if (tItemList != null && tItemList.Count > 0 && _uMain.uFightResult != null)
                                {//只给副本，防止加载过多
                                    _uMain.uFightResult.TaskBoxData(tItemList);
                                }
                            });
                            _data.lv = 0;
                        }else
                        {
                            World.instance.ShowFightResultCallback();
                            if (tItemList != null && tItemList.Count > 0 && _uMain.uFightResult != null)
                            {//只给副本，防止加载过多
                                _uMain.uFightResult.TaskBoxData(tItemList);
                            }
                        }


                        if (_data.receive.rune != null)
                        {
                            if (Dt.inst.dRune == null)
                            {
                                Dt.inst.dRune = new RDNRune();
                            }
                            Dt.inst.dRune.CombineNewRune(Dt.inst.dReceive.runeList);
                        }
                        if (_data.receive.essence != null)
                        {
                            if (Dt.inst.dEssenceTest == null)
                            {
                                Dt.inst.dEssenceTest = new RDNEssence();
                            }
                            Dt.inst.dEssenceTest.CombineNewEssence(Dt.inst.dReceive.essence);
                        }
                        if (_data.receive.pet != null)
                        {
                            if (Dt.inst.dPetTest == null)
                            {
                                Dt.inst.dPetTest = new RDPet();
                            }
                            Dt.inst.dPetTest.CombineNewPet(Dt.inst.dReceive.unitList);
                        }
                        if (Dt.inst.dReceive.item != null && Dt.inst.dReceive.item.Count != 0)
                        {
                            for (int i = 0; i < Dt.inst.dReceive.item.Count; i++)
                            {
                                RDBag.SetBagDate(Dt.inst.dReceive.item[i], true);
                            }
                        }
                    }
                    else if (_data.key.Equals("g4") || _data.key.Equals("g5"))//g4大于3人组队战斗g5等于3人组队战斗
                    {
                        // The team-battle keys g4 and g5 merge pets and show the result like the
                        // branch above, but received runes replace the whole rune store instead of
                        // being combined into it.
                        UtilG.Log("SetFightResult----a");
                        Dt.inst.dReceive = RD.Create<RDReceive>(_data.receive);
                        if (Dt.inst.dPetTest != null)
                        {
                            Dt.inst.dPetTest.CombineNewPet(Dt.inst.dReceive.unitList);
                        }
                        else
                        {
                            Dt.inst.dPetTest = new RDPet();
                            Dt.inst.dPetTest.CombineNewPet(Dt.inst.dReceive.unitList);
                        }

                        if (_data.lv > 0)
                        {
                            SetLvUp(_uMain, _data, _actionCode,World.instance.ShowFightResultCallback);
                            _data.lv = 0;
                        }
                        else
                        {
                            World.instance.ShowFightResultCallback();
                        }

                        if (_data.receive != null)
                        {
                            if (_data.receive.rune != null)
                            {
                                DNetNRune _dRune = new DNetNRune();
                                _dRune.ts = _data.receive.rune;
                                if (Dt.inst.dRune == null)
                                {
                                    Dt.inst.dRune = new RDNRune();
                                }
                                Dt.inst.dRune = RD.Create<RDNRune>(_dRune);
                            }
                            if (Dt.inst.dReceive.item != null && Dt.inst.dReceive.item.Count != 0)
                            {
                                for (int i = 0; i < Dt.inst.dReceive.item.Count; i++)
                                {
                                    RDBag.SetBagDate(Dt.inst.dReceive.item[i], true);
                                }
                            }
                        }
                    }
                    else
                    {
                        if (Cf.IS_GUIDE)
                        {
                            // During the first guide steps the method returns here, which also
                            // skips the currency, map and counter updates below.
                            if (Cf.GUIDE_STEP == Cf.GuideStep.Step_one || Cf.GUIDE_STEP == Cf.GuideStep.Step_one_one || Cf.GUIDE_STEP == Cf.GuideStep.Step_one_two)
                            {
                                return;
                            }
                        }
                        // Any other code-0 reply gets an alert whose confirm returns home: it
                        // loads the home scene, sets ifError on the loading screen, resets the
                        // world and closes the fight UI.
                        UWinTool.ShowSubmitAlert(_uMain, Lang.inst().Get(2, 546), 10, delegate ()
                        {
                            UtilG.Log("返回地图");
                            Sound.instance.RemoveFightResult();
                            ULoading.BeginLoadScene(RDScene.Home);
                            _uMain.uLoading.ifError = true;
                            World.instance.Reset();
                            _uMain.UpdateWorldMap();
                            _uMain.RemoveUFight();
                            _uMain.RemoveUMenu();
                            _uMain.RemoveHomeMenu();
                            _uMain.RemoveHomeInfo();
                            _uMain.RemoveInitial();
                        }, null, 1, false);

                    }
                    if (_data.cub != null)
                    {
                        Dt.inst.dCub = _data.cub;
                    }
                    if (_data.map != null)
                    {
                        UtilG.Log("从新取得副本地图信息===================");
                        Dt.inst.dMapTest = RD.Create<RDNMap>(_data.map);
                    }
                }
                else if (_actionCode == 5)
                {
                    if (_data.cub != null)
                    {
                        Dt.inst.dCub = _data.cub;
                    }
                }
                // The sweep branch is a separate if, checked after the chain above, which code 7
                // does not match.
                if (_actionCode == 7)
                {
                    UtilG.Log("扫荡结果  处理=========================");
                    if (_data.cub != null)
                    {
                        Dt.inst.dCub = _data.cub;
                    }

                    // Makes the same overnum update as the battle-start handlers: only an id
                    // already in the table changes.
                    if (!String.IsNullOrEmpty(_data.overnum))
                    {
                        string[] tOverStrs = _data.overnum.Split(',');
                        int tId = int.Parse(tOverStrs[0]);
                        int tNum = int.Parse(tOverStrs[1]);
                        if (RDNMap.mLevelsFightNum.ContainsKey(tId))
                        {
                            RDNMap.mLevelsFightNum[tId] = tNum;
                        }
                    }
                    ReceiveDataList(_data.receive,_data.mcid);
                    // Each sweep round's runes are appended to the rune store. Its pets replace
                    // any stored unit with the same id or are appended, which needs dPetTest to
                    // exist.
                    if (_data.cleanout != null)
                    {
                        Dt.inst.dCleanOut = _data.cleanout;
                        for (int i=0;i<_data.cleanout.ts.Count;i++)
                        {
                            if (_data.cleanout.ts[i].receive != null)
                            {
                                if (_data.cleanout.ts[i].receive.rune != null)
                                {
                                    for (int j = 0; j < _data.cleanout.ts[i].receive.rune.Count; j++)
                                    {
                                        RDRune rune = RD.Create<RDRune>(_data.cleanout.ts[i].receive.rune[j]);
                                        if (Dt.inst.dRune == null)
                                        {
                                            Dt.inst.dRune = new RDNRune();
                                        }
                                        Dt.inst.dRune.runeList.Add(rune);
                                    }
                                }
                                if (_data.cleanout.ts[i].receive.pet != null)
                                {//可能会有重复的精灵。  这是个Bug_-_-#
                                    for (int j = 0; j < _data.cleanout.ts[i].receive.pet.Count; j++)
                                    {
                                        bool isHave = false;
                                        RDUnit tUnit = RD.Create<RDUnit>(_data.cleanout.ts[i].receive.pet[j]);
                                        for (int k = 0; k < Dt.inst.dPetTest.unitList.Count; k++)
                                        {
                                            if (Dt.inst.dPetTest.unitList[k].id == tUnit.id)
                                            {
                                                Dt.inst.dPetTest.unitList[k] = tUnit;//更新精灵数据，替换
                                                isHave = true;
                                            }
                                        }
                                        if (!isHave)
                                        {
                                            Dt.inst.dPetTest.unitList.Add(tUnit);
                                        }
                                    }
                                }
                            }
                            if (_data.bag != null)
                            {
                                Dt.inst.dBag = RD.Create<RDBag>(_data.bag);
                            }
                        }
                    }
                    // The fight result view opens only when the team window's sweep animation
                    // calls back, after the team window has been removed.
                    _uMain.uWinTeam.SaodangAnim(delegate {
                        _uMain.RemoveWinTeam();
                        Sound.instance.PlayFightResult(true);
                        _uMain.UpdateFightResult();
                            }
                        );
                    
                    if (_uMain.uWorldMap != null)
                    {
                        _uMain.uWorldMap.ReceiveData();
                    }
                }
                // 加上关卡次数变化
                if (Dt.inst.mapOrCity == Cf.MapOrCityEnum.Map)
                {
                    // The current block takes f and progress from the first map's block with the
                    // same id, stopping at the first match. The current level's fightNum is then
                    // read from the sweep table when the table has its id. This sync needs
                    // dMapTest to hold at least one map.
                    foreach (int bkey in Dt.inst.dMapTest.mapList[0].blockDic.Keys)
                    {
                        if (UtilValueClass.GetBlockValue().vBlock.id == Dt.inst.dMapTest.mapList[0].blockDic[bkey].id)
                        {
                            UtilValueClass.GetBlockValue().vBlock.f = Dt.inst.dMapTest.mapList[0].blockDic[bkey].f;
                            UtilValueClass.GetBlockValue().vBlock.progress = Dt.inst.dMapTest.mapList[0].blockDic[bkey].progress;
                            break;
                        }
                    }
                    int tId = UtilValueClass.GetBlockValue().vLevel.id;
                    if (RDNMap.mLevelsFightNum.ContainsKey(tId))
                    { 
                        UtilValueClass.GetBlockValue().vLevel.fightNum = RDNMap.mLevelsFightNum[tId];//关卡战斗失败后，关卡战斗次数
                    }
                }
                else if (Dt.inst.mapOrCity == Cf.MapOrCityEnum.City)
                {
                    // This is the city version of the same sync, reading from the first city list.
                    foreach (int ckey in Dt.inst.dMapTest.cityList[0].cityDic.Keys)
                    {
                        if (UtilValueClass.GetCityValue().vCity.id == Dt.inst.dMapTest.cityList[0].cityDic[ckey].id)
                        {
                            UtilValueClass.GetCityValue().vCity.f = Dt.inst.dMapTest.cityList[0].cityDic[ckey].f;
                            UtilValueClass.GetCityValue().vCity.progress = Dt.inst.dMapTest.cityList[0].cityDic[ckey].progress;
                            break;
                        }
                    }

                    int tId = UtilValueClass.GetCityValue().vLevel.id;

					if (RDNMap.mLevelsFightNum.ContainsKey(tId))
					{
						UtilValueClass.GetCityValue ().vLevel.fightNum = RDNMap.mLevelsFightNum [tId];//关卡战斗失败后，关卡战斗次数
					}
                }
            }

        }

        /// <summary>
        /// 从返回协议中对新手引导数据填充
        /// </summary>
        public static void SetGuideData()
        {
            // Rebuilds Cf's guide state from the ';'-separated guides string in Dt.inst.dGuide,
            // which must be set. Empty text turns the guide off; otherwise IS_GUIDE takes the
            // value of IS_GUIDE_BOOL, and GUIDE_ARR is filled with one entry per segment.
            string _guides = Dt.inst.dGuide.guides;
            if (string.IsNullOrEmpty(_guides) || _guides == null)
            {
                Cf.IS_GUIDE = false;
                Cf.GUIDE_STEP = Cf.GuideStep.Step_defined;
                return;
            }
            string[] _guideArr = _guides.Split(';');
            if (_guideArr != null && _guideArr.Length > 0)
            {
                Cf.IS_GUIDE = Cf.IS_GUIDE_BOOL;

                string[] _guideDneeArr = _guideArr[0].Split(',');
                // A first segment whose first field is 1 restarts the guide at Step_one with index
                // 1. Any other value leaves GUIDE_STEP and GUIDE_STEP_IDX as they were.
                if (_guideDneeArr.Length > 0 && UtilG.Int(_guideDneeArr[0]) == 1)
                {
                    Cf.GUIDE_STEP = Cf.GuideStep.Step_one;
                    Cf.GUIDE_STEP_IDX = 1;
                }

                Cf.GUIDE_ARR.Clear();
                for (int i = 0, _len = _guideArr.Length; i < _len; i++)
                {
                    string[] _guideInner = _guideArr[i].Split(',');
                    if (_guideInner.Length > 1)
                    { }
                    else
                    {
                        // A segment without a comma is read as an id with condition 0. Example:
                        // "1,0;3" gives the entries (1,0) and (3,0).
                        _guideInner = new string[2] { _guideArr[i], "0" };
                    }
                    if (_guideInner != null && _guideInner.Length > 1)
                    {
                        GuideInfo _info = new GuideInfo();
                        _info.id = UtilG.Int(_guideInner[0]);
                        _info.condition = UtilG.Int(_guideInner[1]);//这个地方可能为空。_-_-@
                        Cf.GUIDE_ARR.Add(_info);
                    }
                }
            }
        }
        /// <summary>
        /// Only a non-empty error code is passed on, and only when the network helper exists.
        /// </summary>
        public static void SetNetworkError(UMain _uMain, RgModel _data, int _actionCode)
        {
            if (!String.IsNullOrEmpty(_data.er))
            {
                if (_uMain != null && _uMain.uNetwork != null)
                {
                    _uMain.uNetwork.ProcessErrorCode(_data.er);
                }
            }
        }
        /// <summary>
        /// Replaces the map store and, while a map is active, copies f from the matching block to
        /// the current block value. Unlike SetFightResult, progress and city values are left as
        /// they were.
        /// </summary>
        public static void SetSelectLevesOrCity(UMain _uMain, RgModel _data, int _actionCode)
        {//参加战斗才调用选择关卡
            if (_data.map != null)
            {
                Dt.inst.dMapTest = RD.Create<RDNMap>(_data.map);
                // 加上关卡次数变化
                if (Dt.inst.mapOrCity == Cf.MapOrCityEnum.Map)
                {
                    foreach (int bkey in Dt.inst.dMapTest.mapList[0].blockDic.Keys)
                    {
                        if (UtilValueClass.GetBlockValue().vBlock.id == Dt.inst.dMapTest.mapList[0].blockDic[bkey].id)
                        {
                            UtilValueClass.GetBlockValue().vBlock.f = Dt.inst.dMapTest.mapList[0].blockDic[bkey].f;
                            break;
                        }
                    }
                }
            }
        }
        
        /*预处理动作8 签到*/
        public static void SetActionO8(UMain _uMain, RgModel _data, int _actionCode)
        {
            // Handles a sign-in reply. An rs of "1" means success: rewards are merged and the
            // activity view is refreshed with SigninSuccess as its callback, but only when the
            // activity window is open. Any other rs shows stat over the activity window; rs must
            // not be null.
            if(_data!=null)
            {
                if(_data.signin!=null)
                {
                    Dt.inst.dSignin=RD.Create<RDSignin>(_data.signin);
                }
                if(_data.rs.Equals("1"))
                {
                    if( _uMain.uWinActivity!=null)
                    {
                        ReceiveDataList(_data.receive,_data.mcid);
                        _uMain.uWinActivity.UpdateSelectAct(delegate() {
                            _uMain.uWinActivity.SigninSuccess();
                        });
                    }
                }
                else
                {
                    UWinTool.ShowTextPrompt(_uMain.uWinActivity,_data.stat,10);
                }
            }
        }

        /// <summary>
        /// Claims a VIP reward. The action code is the 1-based position of the reward in the
        /// comma-separated dPayradio.vflag, and that position is marked "2". Example: a vflag of
        /// "1,1,0" with code 2 becomes "1,2,0". dPayradio must already exist.
        /// </summary>
        public static void SetActionO13(UMain _uMain, RgModel _data, int _actionCode)
        {
            if (_uMain != null && _data != null)
            {
                if (_data.receive != null)
                {
                    List<System.Object> _reward = ReceiveDataList(_data.receive);
                    if (_reward != null && _reward.Count > 0)
                    {//101,1为领取经验；101,2为领取金币
                        UWinTool.GetSpeacialAward(SpeacialAward.NewItem, _reward, _uMain);
                    }
                    string[] _vflags = Dt.inst.dPayradio.vflag.Split(',');//获得状态码
                    _vflags[_actionCode - 1] = "2";//保存状态吗
                    Dt.inst.dPayradio.vflag = String.Join(",", _vflags);//在保存全局
                    if (_uMain.uWinVip != null)
                    {
                        _uMain.uWinVip.UpadateVipContents();
                    }
                }
                if(_data.cub!=null)
                {
                    Dt.inst.dCub = _data.cub;
                    if (_uMain.uWinVip != null)
                    {
                        _uMain.uWinVip.UpdateGemLabel();
                    }
                }
            }
        }

        /// <summary>
        /// Claims a cumulative-recharge reward. Here the action code is a 0-based index into
        /// paycnt.ps, whose f is set to 2, and then the window redraws from paycnt.
        /// </summary>
        public static void SetActionO14(UMain _uMain, RgModel _data, int _actionCode)
        {
            if (_uMain != null && _data != null)
            {
                if (_data.receive != null)
                {
                    List<System.Object> _reward = ReceiveDataList(_data.receive);
                    if (_reward != null && _reward.Count > 0)
                    {//101,1为领取经验；101,2为领取金币
                        UWinTool.GetSpeacialAward(SpeacialAward.NewItem, _reward, _uMain);
                    }
                    Dt.inst.dSaleact.paycnt.ps[_actionCode].f = 2;
                    if (_uMain.uWinShortTermActivity != null)
                    {
                        _uMain.uWinShortTermActivity.UpdateCumulativeRechargeCont(Dt.inst.dSaleact.paycnt);
                    }
                }
                if (_data.cub != null)
                {
                    Dt.inst.dCub = _data.cub;
                    if (_uMain.uWinShortTermActivity != null)
                    {
                        _uMain.uWinShortTermActivity.UpdateTipCont();
                    }
                }
            }
        }

        /// <summary>
        /// Does the same as SetActionO14 for consumption rewards, using costcnt.
        /// </summary>
        public static void SetActionO15(UMain _uMain, RgModel _data, int _actionCode)
        {
            if (_uMain != null && _data != null)
            {
                if (_data.receive != null)
                {
                    List<System.Object> _reward = ReceiveDataList(_data.receive);
                    if (_reward != null && _reward.Count > 0)
                    {//101,1为领取经验；101,2为领取金币
                        UWinTool.GetSpeacialAward(SpeacialAward.NewItem, _reward, _uMain);
                    }
                    Dt.inst.dSaleact.costcnt.ps[_actionCode].f = 2;
                    if (_uMain.uWinShortTermActivity != null)
                    {
                        _uMain.uWinShortTermActivity.UpdateTotalConsumptionContCont(Dt.inst.dSaleact.costcnt);
                    }
                }
                if (_data.cub != null)
                {
                    Dt.inst.dCub = _data.cub;
                    if (_uMain.uWinShortTermActivity != null)
                    {
                        _uMain.uWinShortTermActivity.UpdateTipCont();
                    }
                }
            }
        }
        /// <summary>
        /// Merges rewards without showing them, then stores wish data (redrawing the small panel
        /// when it is open) and the currency.
        /// </summary>
        public static void SetActionN1(UMain _uMain, RgModel _data, int _actionCode) {
            if (_uMain != null && _data != null) {
                ReceiveDataList(_data.receive);
                if (_data.witchwish != null) {
                    Dt.inst.dWitchwish = RD.Create<RDWitchwish>(_data.witchwish);
                    if (_uMain.uWinMikoBlessing != null) {
                        _uMain.uWinMikoBlessing.UpdateMikoSmallPanelCont();
                    }
                }
                if (_data.cub != null) {
                    Dt.inst.dCub = _data.cub;
                }
            }
        }
    }
}
