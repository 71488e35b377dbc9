/*
 * Subclass of ElmeroIOS that declares one more native payment function and replaces PayStart and
 * onPaySuccess with empty bodies, so a PayStart call on this class returns without doing any work.
 */
using System.Runtime.InteropServices;

/**
 *	处理苹果版的所有与IOS SDK通讯
 */
public class OutElmeroIOS : ElmeroIOS
{
    /// <summary>
    /// "__Internal" binds this declaration to a function linked into the iOS app binary itself
    /// rather than to a separate library.
    /// </summary>
    [DllImport("__Internal")]
    private static extern void OutPay(
        string roleid, string roleName, string roleLevel, string roleBalance, string roleVip, string roleParty, string serverName,
        string buyDesc, string orderId, string buyId, string price, string buyName, string serverId, int coinAmountint
    );

    public override void PayStart(string roleid, string roleName, string roleLevel, string roleBalance, string roleVip, string roleParty, string serverName,
        string buyDesc, string orderId, string buyId, string price, string buyName, string serverId, int coinAmountint)
    {

    }

    void onPaySuccess(string msg)
    {
    }
}
