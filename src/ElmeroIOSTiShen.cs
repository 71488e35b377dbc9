/*
 * ElmeroIOS variant that changes only the base resource URL and returns it without passing it
 * through Addr.
 */
using UnityEngine;

public class ElmeroIOSTiShen : ElmeroIOS
{
    public override string getBaseResUrl()
    {
        string url = "http://203.0.113.10/game_beta/rghoscard/Res/IOS_APPS/";
        return url;
    }
}
