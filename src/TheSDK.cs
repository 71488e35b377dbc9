/*
 * Abstract MonoBehaviour base for all channel SDKs. TheSDK.Init creates a persistent GameObject,
 * attaches either RgSelf or TWAndroid depending on the RG_SDK environment variable, starts
 * TalkingData analytics and schedules ShareSDK setup. Virtual methods give URLs, versions, device
 * values and account hooks whose defaults only log, so a channel overrides what it needs. Login
 * state flows through loginCount and isInLogin: onLoginSuccess sets the flag and sends the token
 * to the server, while LogoutCallback clears global singletons, resets the flag and reloads the
 * home scene.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using cn.sharesdk.unity3d;
using mivitia.VeldeTor;

public abstract class TheSDK : MonoBehaviour
{
    /// <summary>
    /// onInitFinish compares this value with GetElmeroSDKID to decide whether the notice window is
    /// refreshed.
    /// </summary>
    public const string RKSDKID_BAIDU91 = "2";

    public static TheSDK instance = null;

    #region TalkingDataGA

    /// <summary>
    /// Null until TDGsetAccountInfo runs; TDGUpTLevel skips its update while it is null.
    /// </summary>
    public TDGAAccount mTDGAAccount;

    #endregion

    /// <summary>
    /// Backing caches for the properties below. An empty string means not fetched yet, so a source
    /// that returns empty is called again on the next read.
    /// </summary>
    private string mMobileModel = string.Empty;
    private string mSystemVersion = string.Empty;
    private string mMACA = string.Empty;
    private string mIMEI = string.Empty;
    private string mElmeroBI = string.Empty;

    public string mobileModel
    {
        get
        {
            if (string.IsNullOrEmpty(mMobileModel))
            {
                mMobileModel = SystemInfo.deviceModel;
            }
            return mMobileModel;
        }
        // The setter discards the value, so only the getter ever fills the cache.
        set { }
    }

    /// <summary>
    /// Virtual so that a channel can bypass GetOSVersionName and the cache, as RgSelf does.
    /// </summary>
    public virtual string systemVersion
    {
        get
        {
            if (string.IsNullOrEmpty(mSystemVersion))
            {
                mSystemVersion = GetOSVersionName();
            }
            return mSystemVersion;
        }
        set { }
    }
    public string maca
    {
        get
        {
            if (string.IsNullOrEmpty(mMACA))
            {
                mMACA = GetDeviceId();
            }
            return mMACA;
        }
        set { }
    }

    public string imei
    {
        get
        {
            if (string.IsNullOrEmpty(mIMEI))
            {
                mIMEI = GetImei();
            }
            return mIMEI;
        }
        set { }
    }

    public string elmeroBI
    {
        get
        {
            if (string.IsNullOrEmpty(mElmeroBI))
            {
                mElmeroBI = GetElmeroBI();
            }
            return mElmeroBI;
        }
        set { }
    }

    /// <summary>
    /// In this class loginCount only grows, once per onLoginSuccess. isInLogin is 1 after a login
    /// succeeds and 0 after LogoutCallback, and ElmeroIOS.OnLeaveSDK retries Login only while it is
    /// 0.
    /// </summary>
    public int loginCount = 0;
    public int isInLogin = 0;

    #region


    /// <summary>
    /// 获取会员避风港路径
    /// </summary>
    /// <returns></returns>
    public virtual string getPhpMemberFile()
    {
        string url = "http://203.0.113.10/game_beta/rghoscard/rk_member/member.php";
        return Addr(url);
    }

    /// <summary>
    /// 获取游戏公告
    /// </summary>
    /// <returns></returns>
    public virtual string getNoticeUrl()
    {
        string url = "http://203.0.113.10/game_beta/rghoscard/manage/game/rg_hero/board_60.txt";
        return Addr(url);
    }

    /// <summary>
    /// 获取远程资源使用
    /// </summary>
    /// <returns></returns>
    public virtual string getBaseResUrl()
    {
        // GetPlatFlag fills the last path segment, so each platform gets its own resource folder;
        // the result still goes through Addr.
        string url = "http://res-cdn.example/Res/Online3/" + mivitia.VeldeTor.Cf.GetPlatFlag() + "/";

        return Addr(url);
    }


    /// <summary>设置了 RG_SERVER_URL 时，固定地址(保留路径)指向它</summary>
    public static string Addr(string _url)
    {
        string tBase = Environment.GetEnvironmentVariable("RG_SERVER_URL");
        // If RG_SERVER_URL is unset or empty, _url is returned unchanged. Otherwise trailing
        // slashes are trimmed from the variable and the path of _url is appended, so only scheme,
        // host and port change: a base of "B/" with a path of /rk_member/member.php gives
        // "B/rk_member/member.php". Any query or fragment in _url is dropped, and new Uri throws
        // if _url is not absolute.
        return string.IsNullOrEmpty(tBase) ? _url : tBase.TrimEnd('/') + new Uri(_url).AbsolutePath;
    }

    public virtual string getUskPwdUrl()
    {
        string url = "http://203.0.113.10/game_beta/rghoscard/Res/Pwd/" + mivitia.VeldeTor.Cf.GetPlatFlag() + "/";
        return Addr(url);
    }

    ///<summary>当前客户端版本号(无终端区分)</summary>
    /// <returns></returns>
    public virtual int getVersionCode()
    {
        return 1;
    }
    ///<summary>美化的版本号,用于版本号显示(通常都是返回 如  1.0.5)</summary>
    /// <returns></returns>
    public virtual string getVersionShow()
    {
        return "1.0.1";
    }

    #endregion

    #region 接口

    ///<summary>设置苹果推送tag</summary>
    ///<param name="tag">必传，苹果推送Tag</param>
    public virtual void SetAPNSTag(string tag)
    {
        UtilG.Log("Method of TheSDK is not override:SetAPNSTag");
    }

    ///<summary>账号登录</summary>
    public virtual void Login()
    {
        UtilG.Log("Method of TheSDK is not override:Login");
    }

    ///<summary>账号注销</summary>
    ///<remarks>SDK切换账号</remarks>
    public virtual void Logout()
    {
        UtilG.Log("Method of TheSDK is not override:Logout");
    }

    /// <summary>
    /// The default only writes the arguments to the log; no payment is started.
    /// </summary>
    public virtual void PayStart(string roleid, string roleName, string roleLevel, string roleBalance, string roleVip, string roleParty, string serverName,
        string buyDesc, string orderId, string buyId, string price, string buyName, string serverId, int coinAmount)
    {
        UtilG.Log("Method of TheSDK is not override:PayStart");
        UtilG.Log("roleid:" + roleid);
        UtilG.Log("roleName:" + roleName);
        UtilG.Log("roleLevel:" + roleLevel);
        UtilG.Log("roleBalance:" + roleBalance);
        UtilG.Log("roleVip:" + roleVip);
        UtilG.Log("roleParty:" + roleParty);
        UtilG.Log("serverName:" + serverName);
        UtilG.Log("buyDesc:" + buyDesc);
        UtilG.Log("orderId:" + orderId);
        UtilG.Log("buyId:" + buyId);
        UtilG.Log("price:" + price);
        UtilG.Log("buyName:" + buyName);
        UtilG.Log("serverId:" + serverId);

    }

    ///<summary>支付确认</summary>
    public virtual void PayConfirmed(string orderID, string tid, string price)
    {
        UtilG.Log("Method of TheSDK is not override:PayConfirmed");
    }

    ///<summary>退出游戏通知</summary>
    public virtual void Exit()
    {
        UtilG.Log("Method of TheSDK is not override:Exit");
        // When the main UI exists it handles quitting; only without it does this close ShareSDK
        // and end the application directly.
        if (UI.instance.uMain != null)
        {
            UI.instance.uMain.QuitGame();
        }
        else
        {
            ShareSDK.close();
            Application.Quit();
        }

    }

    ///<summary>账号登陆回调，进入此回调，表示sdk账号可用请自行实现自己游戏的login逻辑</summary>
    public virtual void onLogin(string userid)
    {
        UtilG.Log("Method of TheSDK is not override:onLogin");
    }

    ///<summary>账号注册回调</summary>
    public virtual void onRegister(string userid)
    {
        UtilG.Log("Method of TheSDK is not override:onRegister");
    }

    ///<summary>游戏角色创建回调</summary>
    public virtual void OnCreateRole(string serverName, string serverId, string roleId, string roleName)
    {
        UtilG.Log("Method of TheSDK is not override:OnCreateRole");
    }
    ///<summary>游戏角色登陆回调</summary>
    public virtual void onRoleLogin(string serverName, string serverId, string roleId, string roleName, string roleLevel)
    {
        UtilG.Log("Method of TheSDK is not override:onLogin");
    }
    ///<summary>新手引导完成通知</summary>
    public virtual void onGuideFinish()
    {
        UtilG.Log("Method of onGuideFinish is not override:onLogin");
    }
    /// <summary>
    /// 获取设备的ID(MAC值)
    /// </summary>
    /// <returns></returns>
    public virtual string GetDeviceId()
    {
        // The empty default leaves the maca cache unfilled, so it is fetched again on every read.
        UtilG.Log("Method of TheSDK is not override:GetDeviceId");
        string devid = string.Empty;
        return devid;
    }

    /// <summary>
    /// 设备对应渠道的IMIE值
    /// </summary>
    /// <returns></returns>
    public virtual string GetImei()
    {
        // Logs at error level and returns empty, so the imei property requests the value again on
        // each read.
        UtilG.LogError("GetImei注意，这里没有取值!!!!!!!!!!!!");
        return string.Empty;
    }
    //获取SDK的ID

    /// <summary>
    /// 渠道SDK的标识Id
    /// </summary>
    /// <returns></returns>
    public virtual string GetElmeroSDKID()
    {
        // An empty id never matches RKSDKID_BAIDU91 in onInitFinish or "9" in Init.
        UtilG.LogError("GetElmeroSDKID注意，这里没有取值!!!!!!!!!!!!");
        return string.Empty;
    }

    //1.用于百度CPA渠道标识使用
    //2.用于取值SystemInfo.operatingSystem
    //3.让所有平台统一调用,:如果不是百度平台就需要在各自平台的SDK中实现这个方法
    /// <summary>
    /// 每个渠道SDK的接入惟一的Id
    /// </summary>
    /// <returns></returns>
    public virtual string GetElmeroBI()
    {
        // Init passes this value to TalkingDataGA.OnStart, so a channel that keeps this default
        // starts analytics with an empty string.
        UtilG.LogError("GetElmeroBI注意，这里没有取值!!!!!!!!!!!!");
        return string.Empty;
    }

    /// <summary>
    /// 获取设备的系统型号，名称
    /// </summary>
    /// <returns></returns>
    public virtual string GetOSVersionName()
    {
        UtilG.LogError("GetOSVersionName，这里没有取值!!!!!!!!!!!!");
        return string.Empty;
    }

    /// <summary>
    /// shareSDK提供分享接口
    /// </summary>
    public virtual void MobShare(PlatformType _PlatformType, string _content, string _image, string _title,
        string _description, string _url, string _type, string _siteUrl, string _site, string _musicUrl)
    {
        // The fields are keyed by the names the ShareSDK content table uses. The outcome is
        // reported to ShareResultHandler through the ShareResultEvent delegate.
        Hashtable content = new Hashtable();
        content["content"] = _content;
        content["image"] = _image;
        content["title"] = _title;
        content["description"] = _description;
        content["url"] = _url;
        content["type"] = Convert.ToString(5);
        content["siteUrl"] = _siteUrl;
        content["site"] = _site;

        content["musicUrl"] = _musicUrl;

        ShareResultEvent resultEvent = new ShareResultEvent(ShareResultHandler);
        ShareSDK.shareContent(_PlatformType, content, resultEvent);
    }

    /// <summary>
    /// shareSDK分享回调
    /// </summary>
    private void ShareResultHandler(ResponseState state, PlatformType type, Hashtable shareInfo, Hashtable error, bool end)
    {
        // Only Success, Fail and Cancel print anything; other states and the end flag are ignored.
        if (state == ResponseState.Success)
        {
            print("share result :");
            print(MiniJSON.jsonEncode(shareInfo));
        }
        else if (state == ResponseState.Fail)
        {
            print("fail! error code = " + error["error_code"] + "; error msg = " + error["error_msg"]);
        }
        else if (state == ResponseState.Cancel)
        {
            print("cancel !");
        }
    }

    /// <summary>
    /// 激活平台SDK管理器是否已经被激活(头文件导入)
    /// </summary>
    /// <param name="msg"></param>
    public void onInitFinish(string msg)
    {
        // Calling Equals on the constant lets a null id compare false instead of throwing. Only a
        // match refreshes the notice window.
        if (RKSDKID_BAIDU91.Equals(GetElmeroSDKID()))
        {
            UI.instance.uMain.UpdateWinNotice();
        }
    }
    /// <summary>
    /// 激活平台用户管理是否完成(头文件导入)
    /// </summary>
    /// <param name="msg"></param>
    public void onLoginSuccess(string msg)
    {
        UtilG.Log("onLoginSuccess:" + msg + ", UI.instance = " + UI.instance);
        if (UI.instance != null)
        {
            UtilG.Log("UI.instance.uMain = " + UI.instance.uMain);
        }
        // isInLogin becomes 1 before the token is sent, which stops ElmeroIOS.OnLeaveSDK from
        // scheduling another Login.
        loginCount++;
        isInLogin = 1;

        // msg must hold the user id and the token separated by '|'. The split happens at the first
        // '|', so "u1|t|x" gives rkuid "u1" and token "t|x".
        int pos = msg.IndexOf('|');
        string rkuid = msg.Substring(0, pos);
        string token = msg.Substring(pos + 1);
        RgNetwork.SendHttp(UI.instance.uMain, "server", "&rkuid=" + rkuid + "&type=token&rktoken=" + token, 0);
    }

    public void PauseExitCallback(string msg)
    {

    }

    public void PayCallback(string msg)
    {

    }

    public void LogoutCallback(string msg)
    {
        if (VeldeTor.instance != null)
        {
            // Destroy takes effect only at the end of the frame, so the object is deactivated
            // first to stop its components right away.
            VeldeTor.instance.go.SetActive(false);
            Destroy(VeldeTor.instance.go);
            VeldeTor.instance = null;
        }
        // The other singletons are only cleared from their static fields. The LoadLevel call at
        // the end unloads the current scene's objects that are not marked DontDestroyOnLoad.
        if (Cam.instance != null)
        {

            Cam.instance = null;
        }
        if (RgAsset.instance != null)
        {

            RgAsset.instance = null;
        }
        if (RgNetwork.instance != null)
        {
            RgNetwork.instance = null;
        }
        if (RgUsk.inst != null)
        {
            RgUsk.inst = null;
        }
        if (UI.instance != null)
        {

            UI.instance = null;
        }

        if (Sound.instance != null)
        {

            Sound.instance = null;
        }
        if (World.instance != null)
        {
            World.instance = null;
        }
        if (Dt.inst != null)
        {

            Dt.inst = null;
        }

        if (AssetLoad.mInstance != null)
        {
            AssetLoad.mInstance = null;
        }

        // Reset before the scene load so that a later OnLeaveSDK can schedule Login again.
        isInLogin = 0;

        Application.LoadLevel("Map_Home");
    }

    #endregion

    #region TalkingDataGA

    /// <summary>
    /// 设置账户为用户自行注册时可用，如果是用第三方登陆请充分评估用户ID的重要性。用户ID是玩家的唯一标识，它将用于游戏分析中多游戏内的DAU、用户生命周期等重要数据统计。本方法将会根据玩家的账户ID生产GUID，作为该用户的唯一标识。
    /// </summary>
    /// <param name="accountId">账户ID</param>
    /// <param name="accountName">用户昵称</param>
    /// <param name="level">玩家级别</param>
    /// <param name="gameServer">游戏服务器, 无游戏服务器时传null</param>

    protected void TDGsetAccountInfo(string accountId, string accountName, int level, string gameServer)
    {
        // SetAccount returns the account object that the later setters, TDGUpAccountName and
        // TDGUpTLevel all work on.
        mTDGAAccount = TDGAAccount.SetAccount(accountId);
        mTDGAAccount.SetAccountName(accountName);
        mTDGAAccount.SetLevel(level);
        mTDGAAccount.SetGameServer(gameServer);
    }

    /// <summary>
    /// 更新昵称统计
    /// </summary>
    public void TDGUpAccountName(string accountName)
    {
        // Call this only after TDGsetAccountInfo, because that method is what assigns
        // mTDGAAccount.
        mTDGAAccount.SetAccountName(accountName);
    }

    /// <summary>
    /// 更新角色等级统计
    /// </summary>
    public void TDGUpTLevel(int level)
    {
        if (mTDGAAccount != null)
        {
            mTDGAAccount.SetLevel(level);
        }
    }

    /// <summary>
    /// 获取虚拟币，当玩家获得虚拟币的时候调用，可多次调用。
    /// </summary>
    /// <param name="amount">获得虚拟币的量。</param>
    /// <param name="forWhat">获得虚拟币的原因。</param>

    public void TDGOnReward(int amount, string forWhat)
    {
        TDGAVirtualCurrency.OnReward(amount, forWhat);
    }

    /// <summary>
    /// 获取道具，当玩家获道具时调用。
    /// </summary>
    /// <param name="item">道具名称。</param>
    /// <param name="itemNumber">获得道具数量。</param>
    /// <param name="priceInVirtualCurrency">道具单价。</param>
    public void TDGOnPurchase(string item, int itemNumber, double priceInVirtualCurrency)
    {
        TDGAItem.OnPurchase(item, itemNumber, priceInVirtualCurrency);
    }

    /// <summary>
    /// 使用道具，当玩家使用道具时调用。
    /// </summary>
    /// <param name="item">道具名称。</param>
    /// <param name="itemNumber">购买的道具数量。</param>
    public void TDGOnUse(string item, int itemNumber)
    {
        TDGAItem.OnUse(item, itemNumber);
    }

    /// <summary>
    /// 开始任务。任务可以是用户可知的关卡等。
    /// </summary>
    /// <param name="missionId">任务的唯一标识。</param>
    public void TDGOnBegin(string missionId)
    {
        TDGAMission.OnBegin(missionId);
    }

    /// <summary>
    /// 任务成功完成。
    /// </summary>
    /// <param name="missionId">任务的唯一标识。</param>
    public void TDGOnCompleted(string missionId)
    {
        TDGAMission.OnCompleted(missionId);
    }

    /// <summary>
    /// 任务失败。
    /// </summary>
    /// <param name="missionId">任务的唯一标识。</param>
    /// <param name="cause">任务失败的原因。</param>
    public void TDGOnFailed(string missionId, string cause)
    {
        TDGAMission.OnFailed(missionId, cause);
    }

    #endregion

    #region shareSDK discription

    /// <summary>
    /// 激活分享sdk
    /// </summary>
    private void InitSharedSDK(GameObject _go)
    {
        // Setup runs as a coroutine, so Init returns at once while ShareSDK configuration waits.
        StartCoroutine(StartCoutineInitSharedSDK(_go));
    }

    private IEnumerator StartCoutineInitSharedSDK(GameObject _go)
    {
        yield return new WaitForSeconds(5.0f);//初始化分享前会初始化gsdk和htsdk两个SDK，避免打开出现卡顿界面

        // ShareSDK is added to the persistent GameObject built in Init, and its callbacks are
        // routed by that object's name.
        _go.AddComponent<ShareSDK>();
        ShareSDK.setCallbackObjectName(_go.name);
        ShareSDK.open("YOUR_SHARESDK_APP_KEY");

        //微信
        Hashtable wcConf = new Hashtable();
        wcConf.Add("app_id", "YOUR_WECHAT_APP_ID");
        wcConf.Add("app_secret", "YOUR_WECHAT_APP_SECRET");
        // One Hashtable serves all three WeChat targets, so they share the same app id and secret;
        // Line gets an empty config.
        ShareSDK.setPlatformConfig(PlatformType.WeChat, wcConf);
        ShareSDK.setPlatformConfig(PlatformType.WeChatTimeline, wcConf);
        ShareSDK.setPlatformConfig(PlatformType.WeChatFav, wcConf);

        //facebook
        Hashtable fbConf = new Hashtable();
        fbConf.Add("api_key", "YOUR_FACEBOOK_APP_ID");
        fbConf.Add("app_secret", "YOUR_FACEBOOK_APP_SECRET");

        ShareSDK.setPlatformConfig(PlatformType.Facebook, fbConf);

        Hashtable lineConf = new Hashtable();
        ShareSDK.setPlatformConfig(PlatformType.Line, lineConf);

    }

    #endregion

    public static TheSDK Init(mivitia.VeldeTor.VeldeTor _veldeTor)
    {
        UtilG.Log("START INIT THESDK");
        GameObject go = new GameObject("VeldeTor");
        // DontDestroyOnLoad keeps this object alive across the Map_Home reload done by
        // LogoutCallback, and with it the SDK component and ShareSDK.
        DontDestroyOnLoad(go);
        TheSDK obj = null;

        UtilG.Log("SDK TWANDROID");
        // RG_SDK set to exactly "self" selects RgSelf; any other value, or no value, selects
        // TWAndroid.
        if (Environment.GetEnvironmentVariable("RG_SDK") == "self") obj = go.AddComponent<RgSelf>();
        else obj = go.AddComponent<TWAndroid>();

        // Compares the channel's own SDK id; RgSelf keeps the empty default, so for RgSelf this
        // never matches.
        if (obj.GetElmeroSDKID() == "9")
        {
            InMobiAndroid.init("YOUR_INMOBI_APP_ID", null);
        }

        string key = "YOUR_TALKINGDATA_APP_ID";
        // TwElmeroIOS and TWAndroid get the second analytics key. Of the two classes Init can
        // build, only RgSelf keeps the first key.
        if (obj is TwElmeroIOS || obj is TWAndroid)
        {
            key = "YOUR_TALKINGDATA_TW_APP_ID";
        }

        TalkingDataGA.OnStart(key, obj.GetElmeroBI());

        // Called last, after analytics has started; the five-second wait inside the coroutine
        // begins here.
        obj.InitSharedSDK(go);

        return obj;
    }
}
