/*
 * ElmeroIOS subclass that supplies its own member, notice, resource and password URLs and a fixed
 * version, and replaces role login and guide completion with empty bodies. Unlike TWAndroid, it
 * returns its URLs directly without Addr, so RG_SERVER_URL does not redirect them.
 */
using UnityEngine;
using System.Runtime.InteropServices;

/**
 *	处理台湾版的所有与IOS SDK通讯
 */
public class TwElmeroIOS : ElmeroIOS
{
    [DllImport("__Internal")]
    private static extern void SetRkSeverID(string serverId);

    [DllImport("__Internal")]
    private static extern void onUserGuideFinish();

    public override string getPhpMemberFile()
    {
        string url = "http://ios2.z2tw.example/rghero/tw_member/member.php";
        return url;
    }
    public override string getNoticeUrl()
    {
        string url = "http://board2.z2tw.example/rg_manage_z2/game/rg_hero/board_tw.txt";
        return url;
    }
    public override string getBaseResUrl()
    {
        string url = "http://res-cdn.example/Res/Online4/" + mivitia.VeldeTor.Cf.GetPlatFlag() + "/";
        return url;
    }
    public override string getUskPwdUrl()
    {
        string url = "http://res-cdn.example/Res/Pwd/" + mivitia.VeldeTor.Cf.GetPlatFlag() + "/";

        return url;
    }

    public override int getVersionCode()
    {
        // The integer code and the display string below are kept separately, so updating one does
        // not change the other.
        return 4;
    }
    public override string getVersionShow()
    {
        return "1.0.5";
    }

    /**
* 用户成功选择角色进入游戏
*/
    public override void onRoleLogin(string serverName, string serverId, string roleId, string roleName, string roleLevel)
    {
    }

    /// <summary>新手引导完成通知</summary>
    public override void onGuideFinish()    //独立渠道需要
    {
    }
}
