// Stand-in for the game's Android activity (Java side of the platform SDK): signs in RG_ACCOUNT, billing answers unpaid, plain device values.
using System;
using UnityEngine;

namespace com.unity3d.player
{
	public class UnityPlayerActivity
	{
		const string CALLBACK_OBJECT = "VeldeTor";

		//仅由测试自己设置: 为true时支付回调onPaySuccess
		public static bool isPaid = false;

		/// <summary>
		/// This stub runs the runnable at once on the calling thread, whereas Android's
		/// runOnUiThread posts it to the UI thread when called from another thread.
		/// </summary>
		public void runOnUiThread(AndroidJavaRunnable _runnable)
		{
			_runnable();
		}

		public void login()
		{
			string tUid = Environment.GetEnvironmentVariable("RG_ACCOUNT");
			if (string.IsNullOrEmpty(tUid))
			{
				tUid = "player1";
			}
			Engine.UnitySendMessage(CALLBACK_OBJECT, "onLoginSuccess", tUid + "|token-" + tUid);
		}

		public void logout()
		{
		}

		public void exitApp()
		{
		}

		public void pay(string _roleId, string _roleName, string _roleLevel, string _roleBalance, string _roleVip, string _roleParty,
			string _serverName, string _buyDesc, string _orderId, string _buyId, string _price, string _buyName, string _serverId)
		{
			if (isPaid)
			{
				Engine.UnitySendMessage(CALLBACK_OBJECT, "onPaySuccess", "iab@@" + _orderId + "@@" + _buyId + "@@" + _price);
			}
		}

		public void consumeIabAsync(string _tid, string _price)
		{
		}

		public void onLogin(string _userId)
		{
		}

		public void onRegister(string _userId)
		{
		}

		public void onCreateRole(string _serverName, string _serverId, string _roleId, string _roleName)
		{
		}

		public void onRoleLogin(string _serverName, string _serverId, string _roleId, string _roleName, string _roleLevel)
		{
		}

		public void setXGPushTag(string _tag)
		{
		}

		public void onGuideFinish()
		{
		}

		public string getMacAddress()
		{
			return "02:00:00:00:00:00";
		}

		public string getImei()
		{
			return "000000000000000";
		}

		public string getOSVersionName()
		{
			return "Android 4.4";
		}

		public string getElmeroBI()
		{
			return "1";
		}

		public string getElmeroPlat()
		{
			return "1";
		}
	}
}
