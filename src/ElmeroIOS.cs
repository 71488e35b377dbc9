/*
 * Connects the game's SDK layer to iOS: it derives from TheSDK and declares native functions
 * exported from the app binary, while its overrides of the device and account queries only log the
 * call with the owning GameObject's name and return empty strings. TheSDK's cached properties such
 * as maca and systemVersion treat an empty string as not yet fetched, so every read through them
 * calls these overrides again. OnLeaveSDK reads the isInLogin flag kept by TheSDK's login and
 * logout callbacks to decide whether to retry Login after a delay.
 */
using UnityEngine;
using System.Runtime.InteropServices;

/**
 *	处理苹果版的所有与IOS SDK通讯
 */
public class ElmeroIOS : TheSDK
{
    /// <summary>
    /// Each extern in this class uses "__Internal", which resolves to symbols statically linked
    /// into the iOS player.
    /// </summary>
    [DllImport("__Internal")]
    private static extern string GetDevId();

    [DllImport("__Internal")]
    private static extern string GetSystemVersion();

    [DllImport("__Internal")]
    private static extern string GetElmeroBIChannel();

    [DllImport("__Internal")]
    private static extern string GetElmeroPlat();

    [DllImport("__Internal")]
    private static extern void RkLogin();

    [DllImport("__Internal")]
    private static extern void RkLogout();

    [DllImport("__Internal")]
    private static extern void TDOnLogin(string account);

    [DllImport("__Internal")]
    private static extern void TDOnRegister(string account);

    [DllImport("__Internal")]
    private static extern void TDOnCreateRole(string role);

    #region 内部购买 -- 11-8

    [DllImport("__Internal")]
    private static extern void IapStartListen();

    [DllImport("__Internal")]
    private static extern void IapPay(string pid);

    [DllImport("__Internal")]
    private static extern void IapConfirm(string tid, string price);

    #endregion 内部购买 -- 11-8

    [DllImport("__Internal")]
    private static extern void SetXGAPNSTag(string tag);

    public override void SetAPNSTag(string tag)
    {
        UtilG.Log("call SetAPNSTag:" + gameObject.name);
    }

    public override string GetElmeroBI()
    {
        UtilG.Log("call GetElmeroBI:" + gameObject.name);
        // An empty result leaves TheSDK's elmeroBI cache unfilled, so each read of that property
        // calls this method and logs again.
        return string.Empty;
    }

    public override string GetElmeroSDKID()
    {
        UtilG.Log("call GetElmeroSDKID:" + gameObject.name);
        return string.Empty;
    }

    public override string GetDeviceId()
    {
        UtilG.Log("call GetDeviceId:" + gameObject.name);
        return string.Empty;
    }

    public override string GetOSVersionName()
    {
        UtilG.Log("call GetOSVersionName:" + gameObject.name);
        return string.Empty;
    }

    public override void Login()
    {
        UtilG.Log("call login:" + gameObject.name);
    }

    public override void Logout()
    {
        UtilG.Log("call RkLogout:" + gameObject.name);
    }

    public override void PayStart(string roleid, string roleName, string roleLevel, string roleBalance, string roleVip, string roleParty, string serverName,
        string buyDesc, string orderId, string buyId, string price, string buyName, string serverId, int coinAmount)
    {
        string currencyType = "RMB";
    }

    /**
     * 内部收费启动
     */
    public void IapStartListener()
    {
    }

    public override void PayConfirmed(string orderid, string tid, string price)
    {
    }

    public override void onLogin(string userid)
    {
    }

    public override void onRegister(string userid)
    {
    }

    public override void OnCreateRole(string serverName, string serverId, string roleId, string roleName)
    {
    }

    public override void onRoleLogin(string serverName, string serverId, string roleId, string roleName, string roleLevel)
    {
    }

    public void onLoginError(string msg)
    {
    }

    void onPaySuccess(string msg)
    {
    }

    void onPayUpdate(string msg)
    {
    }

    public void OnLeaveSDK(string _msg)
    {
        UtilG.Log("OnLeaveSDK _msg = " + _msg);
        if (isInLogin == 0)
        {
            // Invoke looks up Login by name on this component three seconds later, so the most
            // derived override runs. isInLogin goes back to 0 only through TheSDK.LogoutCallback,
            // and that reset is what lets this retry happen again.
            Invoke("Login", 3f);
            UtilG.Log("OnLeaveSDK 3秒后自动登录");
        }
        else
        {
            UtilG.Log("OnLeaveSDK 已经完成登录,不需要重新开始.");
        }
    }
}
