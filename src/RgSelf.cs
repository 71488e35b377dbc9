/*
 * SDK that TheSDK.Init attaches when RG_SDK is "self"; it changes the member URL and reads the OS
 * version straight from Unity.
 */
using UnityEngine;

public class RgSelf : TheSDK
{
    public override string getPhpMemberFile()
    {
        string url = "http://203.0.113.10/game_beta/rghoscard/60_member/member.php";
        return Addr(url);
    }

    public override string systemVersion
    {
        get
        {
            // Overriding the property skips TheSDK's cache and GetOSVersionName, so each read asks
            // SystemInfo directly.
            return SystemInfo.operatingSystem;
        }
        set { }
    }
}
