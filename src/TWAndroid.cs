/*
 * Android channel SDK that TheSDK.Init attaches unless RG_SDK is "self". It supplies its own
 * server, notice and resource URLs through Addr, plus a fixed version. It forwards role login,
 * purchase confirmation and guide completion to the current Unity Android activity, posting each
 * call with runOnUiThread so the Java side runs on the UI thread. onPaySuccess reports purchase
 * results back to the game server as Base64 text, and the message prefix chooses the request key.
 */
using System;
using UnityEngine;
using mivitia.VeldeTor;

public class TWAndroid : BaseAndroid
{
    public override string getPhpMemberFile()
    {
        string url = "http://game2.z2tw.example/rghero/tw_member/member.php";
        return Addr(url);
    }
    public override string getNoticeUrl()
    {
        string url = "http://board2.z2tw.example/rg_manage_z2/game/rg_hero/board_tw.txt";
        return Addr(url);
    }
    public override string getBaseResUrl()
    {
        string url = "http://res-cdn.example/Res/Online4/" + mivitia.VeldeTor.Cf.GetPlatFlag() + "/";
        return Addr(url);
    }
    public override string getUskPwdUrl()
    {
        string url = "http://res-cdn.example/Res/Pwd/" + mivitia.VeldeTor.Cf.GetPlatFlag() + "/";
        return Addr(url);
    }

    public override int getVersionCode()
    {
        return 7;
    }
    public override string getVersionShow()
    {
        return "1.1.2";
    }

    ///<summary>账号登陆回调，进入此回调，表示sdk账号可用请自行实现自己游戏的login逻辑</summary>
    public override void onLogin(string userid)
    {
    }

    ///<summary>用户成功创建角色，可以进入游戏</summary>
    public override void onRoleLogin(string serverName, string serverId, string roleId, string roleName, string roleLevel)
    {
        // The level defaults to 1 when roleLevel does not parse as an integer, for example null or
        // "10a". The raw string still goes to Java unchanged.
        int tLevel = 1;
        try
        {
            tLevel = int.Parse(roleLevel);
        }
        catch { }
        TDGsetAccountInfo(roleId, roleName, tLevel, serverId);

        // The activity is looked up from UnityPlayer.currentActivity on every call. The Java
        // method of the same name then runs inside runOnUiThread with the original five strings,
        // so roleLevel stays unparsed there.
        AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("runOnUiThread", new AndroidJavaRunnable(
            delegate
            {
                jo.Call("onRoleLogin", serverName, serverId, roleId, roleName, roleLevel);
            }
        ));
    }


    /// <summary>支付成功通知。切勿使用此通知发放道具，道具发放请以服务器端接口为准</summary>
    /// <param name="orderid"></param>
    /// <param name="tid">消耗品ID    </param>
    /// <param name="price">价格    </param>
    public override void PayConfirmed(string orderid, string tid, string price)
    {
        // The charge is recorded in TalkingData by order id before the activity's consumeIabAsync
        // receives tid and price.
        TDGAVirtualCurrency.OnChargeSuccess(orderid);

        AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("runOnUiThread", new AndroidJavaRunnable(
            delegate
            {
                jo.Call("consumeIabAsync", tid, price);
            }
        ));
    }

    /// <summary>新手引导完成通知</summary>
    public override void onGuideFinish()    //独立渠道需要
    {
        AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("runOnUiThread", new AndroidJavaRunnable(
            delegate
            {
                jo.Call("onGuideFinish");
            }
        ));
    }

    /// <summary>
    /// SDK退出游戏通知
    /// </summary>
    public override void Exit()    //独立渠道需要
    {
        UtilG.Log("Method of TheSDK is not override:Exit");
        if (UI.instance.uMain != null)
        {
            UI.instance.uMain.QuitGame();
        }
        else
        {
            cn.sharesdk.unity3d.ShareSDK.close();
            Application.Quit();
        }
    }

    void onPaySuccess(string msg)
    {
        UtilG.Log("backMsg:" + msg);
        // The bytes come from Encoding.Default before the prefix test, so both branches send the
        // original text with its prefix included. For example, "iab@@x" is sent whole in Base64
        // under key p4, and any other message goes under p6.
        byte[] b = System.Text.Encoding.Default.GetBytes(msg);
        if (msg.StartsWith("iab@@"))
        {
            msg = Convert.ToBase64String(b);
            RgNetwork.SendHttp(UI.instance.uMain, "action", "&key=p4&p=" + msg, 3);
        }
        else
        {
            msg = Convert.ToBase64String(b);
            RgNetwork.SendHttp(UI.instance.uMain, "action", "&key=p6&p=" + msg, 3);
        }
    }
}
