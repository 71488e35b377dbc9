/*
 * Bridges the game's SDK calls to the Android activity through Unity's Java interop. Each action
 * method fetches UnityPlayer.currentActivity and queues a same-named Java method on the activity's
 * UI thread with runOnUiThread, so these calls return before the Java side runs. The getters
 * instead call the activity directly and return its string result on the calling thread. The
 * payment methods also report charges to TDGAVirtualCurrency, and onPaySuccess forwards the
 * payment message to the game server through RgNetwork.SendHttp.
 */
using UnityEngine;

public class BaseAndroid : TheSDK
{
    public override void Login()
    {
        // The activity is looked up again on every call, so no Java reference is kept between
        // calls; the lambda captures jo and runs later on the Android UI thread.
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("runOnUiThread", new AndroidJavaRunnable(() => {
            jo.Call("login");
        }));
    }
    public override void Logout()
    {
        Debug.Log("调用了 baseAndroid > logout!!!!!!!!!!!!!!!!!!!!!!");
        // The game-side logout callback, with a text taken from Lang, runs first and
        // synchronously, before the Java logout is even queued.
        mivitia.VeldeTor.VeldeTor.instance.theSDK.LogoutCallback(mivitia.VeldeTor.Lang.inst().Get(2, 506));

        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("runOnUiThread", new AndroidJavaRunnable(() =>
        {
            jo.Call("logout");
        }));
    }
    public override void PayStart(string roleid, string roleName, string roleLevel, string roleBalance, string roleVip,
                                    string roleParty, string serverName, string buyDesc, string orderId, string buyId, 
                                    string price, string buyName,string serverId,int coinAmount)
    {
        Debug.Log("Roleid:" + roleid);
        Debug.Log("roleName:" + roleName);
        Debug.Log("roleLevel:" + roleLevel);
        Debug.Log("roleBalance:" + roleBalance);
        Debug.Log("roleVip:" + roleVip);
        Debug.Log("roleParty:" + roleParty);
        Debug.Log("serverName:" + serverName);
        Debug.Log("buyDesc:" + buyDesc);
        Debug.Log("orderId:" + orderId);
        Debug.Log("buyId:" + buyId);
        Debug.Log("price:" + price);
        Debug.Log("buyName:" + buyName);
        Debug.Log("serverId:" + serverId);
        Debug.Log("coinAmount:" + coinAmount);

        string tSaleCurrency = "RMB";
		tSaleCurrency = "TWD";
		// The charge request is reported before the Java pay call is queued, using the currency
		// set on the line above and the ID from GetElmeroSDKID. A price that double.Parse cannot
		// read throws here, so pay is then never called.
		TDGAVirtualCurrency.OnChargeRequest(orderId, buyName, double.Parse(price), tSaleCurrency, coinAmount, mivitia.VeldeTor.VeldeTor.instance.theSDK.GetElmeroSDKID());
		
        AndroidJavaClass jc2 = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc2.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("runOnUiThread", new AndroidJavaRunnable(() =>
        {
            // Only the thirteen string arguments go to Java; coinAmount is used only in the charge
            // request above.
            jo.Call("pay", roleid, roleName, roleLevel, roleBalance,
                                   roleVip, roleParty, serverName,
                                   buyDesc, orderId, buyId, price, buyName, serverId);
        }));
    }
    
    /// <summary>
    /// 支付完成后 核对订单
    /// 
    /// </summary>
    /// <param name="orderid">订单号----空</param>
    /// <param name="tid">可能为空</param>
    /// <param name="price">金额</param>
    public override void PayConfirmed(string orderid, string tid , string price)
    {
		// Only orderid is used, as the order key for the charge success; tid and price play no
		// part.
		TDGAVirtualCurrency.OnChargeSuccess(orderid);
    }
    
    public override void Exit()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("runOnUiThread", new AndroidJavaRunnable(() =>
        {
            jo.Call("exitApp");
        }));
    }
    public override void onLogin(string userid)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("runOnUiThread", new AndroidJavaRunnable(() =>
        {
            jo.Call("onLogin",userid);
        }));
    }
    public override void onRegister(string userid)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("runOnUiThread", new AndroidJavaRunnable(() =>
        {
            jo.Call("onRegister", userid);
        }));
    }

    /// <summary>
    /// 
    /// 角色登陆
    /// </summary>
    /// <param name="serverName">服务器名</param>
    /// <param name="serverId">服务器id</param>
    /// <param name="roleId">角色Id</param>
    /// <param name="roleName">角色名称</param>
    /// <param name="roleLevel">角色等级</param>
    public override void onRoleLogin(string serverName,string serverId,string roleId, string roleName, string roleLevel)
    {
        //加上AnayticsSDK
        int tLevel = 1;
        try{
            // Any parse failure, whether from an empty, null or non-numeric level, is swallowed
            // and the level stays 1: "abc" gives 1 and "37" gives 37. The original string, not the
            // parsed number, is still what goes to Java below.
            tLevel = int.Parse(roleLevel);
        }catch{
        }
        TDGsetAccountInfo(roleId, roleName, tLevel, serverId);

        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("runOnUiThread", new AndroidJavaRunnable(() =>
        {
            jo.Call("onRoleLogin",serverName,serverId,roleId,roleName, roleLevel);
        }));
    }

    public override void OnCreateRole(string serverName, string serverId, string roleId, string roleName)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("runOnUiThread", new AndroidJavaRunnable(() =>
        {
            jo.Call("onCreateRole", serverName, serverId, roleId, roleName);
        }));
    }
    public override void SetAPNSTag(string tag)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("runOnUiThread", new AndroidJavaRunnable(() =>
        {
            jo.Call("setXGPushTag", tag);
        }));
    }
    public override string GetDeviceId()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        // Unlike the action methods, the getters call the activity synchronously on the current
        // thread and return whatever string it gives back; this one reads the Java method
        // getMacAddress.
        return jo.Call<string>("getMacAddress");
    }

    public override string GetImei()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        return jo.Call<string>("getImei");
    }


    public override string GetOSVersionName()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        return jo.Call<string>("getOSVersionName");
    }
    

    public override string GetElmeroBI()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        return jo.Call<string>("getElmeroBI");
    }
    
    public override string GetElmeroSDKID()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        // The SDK ID comes from the Java method getElmeroPlat. PayStart and
        // RgNetwork.SendHttpInteral read it through theSDK.GetElmeroSDKID, so when theSDK is this
        // class, each read is a Java call.
        return jo.Call<string>("getElmeroPlat");
    }

	private void onPaySuccess(string msg)
	{
		UtilG.Log("backMsg:" + msg);
		TDGAVirtualCurrency.OnChargeSuccess(msg);	
		// The message becomes bytes in the platform default encoding and is then Base64-encoded.
		// It is sent as parameter b with key p4 under action "action" and action code 3. Since
		// "action" is not one of the three poll actions, SendHttp first waits for RgUsk.GetTmpUsk.
		byte[] encode_data = System.Text.Encoding.Default.GetBytes(msg);
		msg = System.Convert.ToBase64String(encode_data);
		mivitia.VeldeTor.RgNetwork.SendHttp(mivitia.VeldeTor.UI.instance.uMain, "action", "&key=p4&b="+msg, 3);
	}
    
    public void showExit(string msg)
    {
        // The msg argument is not used. Quitting goes through uMain.QuitGame when the main UI
        // exists, and otherwise straight to Application.Quit.
        if (mivitia.VeldeTor.UI.instance.uMain != null)
        {
            mivitia.VeldeTor.UI.instance.uMain.QuitGame();
        }
        else
        {
            Application.Quit();
        }
    }
}
