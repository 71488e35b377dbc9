/*
 * Sends the game's HTTP requests and routes their replies. SendHttp may first wait for RgUsk to
 * compute a key; SendHttpInteral then builds the URL for the action and a request dictionary, and
 * SendHttpWWW starts a WWW and registers it in mCachedWWWInfoList. FixedUpdate polls that list and
 * hands each finished download to ProcessWWW, which lifts the loading cover and passes the request
 * plus its text or error to RgDataDecode.DecodeHttp. The static instance must be set, through Init
 * adding the component, before any request is sent.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

namespace mivitia.VeldeTor
{
	public class RgNetwork : MonoBehaviour {
		public const string REQUEST_AC = "ac";
		public const string REQUEST_KEY = "key";
		public const string REQUEST_PARAM = "param";
		public const string REQUEST_DATA = "data";
		public const string REQUEST_KIND = "requestKind";
		public const string REQUEST_UMAIN = "UI";	
		public const string REQUEST_ERROR = "error";
		public const string REQUEST_ACTTION_CODE = "actionCode";
		public const string REQUEST_COVER = "cover";
		public const string REQUEST_URL = "url";
		public const string RESPONSE_STATUS = "STATUS";
		public enum NetworkInterfaceType : int {
			None = -1,
			Other = 1,  MobileCDMA = 1,  MobileGSM = 2,  WIFI = 3,  Ethernet = 4
		}
		public enum RequestKind : int{
			ForMember = 1,
			ForLogin = 2,  
			ForLogic = 3
		}
		public enum CSErrorCode : int {
			Error_301 = 301,
		};
		
		/// <summary>
		/// Set by the first Awake; the static SendHttpInteral starts its coroutine on it.
		/// </summary>
		public static RgNetwork instance = null;
		#region member variable

		private Transform mTf;
		private GameObject mGo;
		private UMain mRt;

		#endregion member variable
		#region Instance Function
		private void Awake()
		{
			// A second RgNetwork removes only its own component, leaving its GameObject alive, and
			// the first one stays the singleton.
			if(instance != null)
			{
				UtilG.LogWarning("已经存在一个RgNetwork!");
				GameObject.Destroy(this);
				return;
			}
			instance = this;
			mTf = this.transform;
			mGo = this.gameObject;
		}

		#endregion Instance Function
		// Use this for initialization
		void Start () {
			if(UI.instance != null && UI.instance.uMain != null)
			{
				// mRt is filled here only if the UI already exists at Start; GetRelatedWithUMain
				// can set it later.
				mRt = UI.instance.uMain;
			}
		}
		
		/// <summary>
		/// Holds every WWW still in flight together with its request dictionary; an entry leaves
		/// only when FixedUpdate sees it done.
		/// </summary>
		private List<WWWInfo> mCachedWWWInfoList = new List<WWWInfo>();
		void FixedUpdate ()
		{
			int tCecheCont = mCachedWWWInfoList.Count;
			for(int i = 0; i < tCecheCont; i++)
			{
				WWW tWWW = mCachedWWWInfoList[i].www;
				if(tWWW.isDone)
				{
					WWWInfo tWWWInfo = mCachedWWWInfoList[i];
					// Removing shifts later entries down, so i and the count are stepped back to
					// check the entry now at i. With [A,B,C] and A done, B is checked next, at
					// index 0.
					mCachedWWWInfoList.RemoveAt(i);
					ProcessWWW(tWWWInfo);
					i--;
					tCecheCont--;
				}
			}
		}
		
		public void GetRelatedWithUMain(UMain _uMain)
		{
			mRt = _uMain;
		}
		public static RgNetwork Init(VeldeTor _scene)
		{
			// Both components are ensured on the scene's GameObject. AddComponent runs Awake at
			// once, which sets the static instance fields that SendHttp relies on.
			RgNetwork tRgNetwork = _scene.GetComponent<RgNetwork>();
			if(tRgNetwork == null)
			{
				tRgNetwork = _scene.go.AddComponent<RgNetwork>();
			}
			RgUsk tRgUsk = _scene.GetComponent<RgUsk>();
			if(tRgUsk == null)
			{
				tRgUsk = _scene.go.AddComponent<RgUsk>();
			}
			return tRgNetwork;
		}
		#region state setting
		public delegate void MCallback(NetworkReachability _state);
		public void CheckNetwork(MDele.MCallback _callback)
		{
			NetworkReachability tNetworkState = NetworkReachability.NotReachable;
			tNetworkState = Application.internetReachability;
			#region By Rt
			// The main UI must exist before this is called; its network view is created on demand.
			UMain tUMain = UI.instance.uMain;
			if(tUMain.uNetwork == null)		{ tUMain.AddNetwork();}
			// Only NotReachable goes to the network view along with the callback. Either reachable
			// state runs the callback at once, and any other value does nothing.
			switch(tNetworkState)
			{
			case NetworkReachability.NotReachable:
				tUMain.uNetwork.UpdateNetwork(tNetworkState, _callback);
				break;
			case NetworkReachability.ReachableViaCarrierDataNetwork:
			case NetworkReachability.ReachableViaLocalAreaNetwork:
				if(_callback != null)
				{ _callback(); }
				break;
			default:
				break;
			}
			#endregion By Rt
		}
		#endregion state setting
		#region network basic
		public static void SendHttp(UMain _uMain, string _ac, string _param = "", int _actionCode = 0)
		{
			// These three actions skip the key step and send at once. Every other action is sent
			// from RgUsk.GetTmpUsk's callback, which may run immediately or only after a download.
			if(_ac == "scroll" || _ac == "towertips" || _ac == "running")
			{
				SendHttpInteral(_uMain, _ac, _param, _actionCode);
			}
			else
			{
				RgUsk.inst.GetTmpUsk(()=>{
					SendHttpInteral(_uMain, _ac, _param, _actionCode);
				});
			}
		}
		
		public static void SendHttpInteral(UMain _uMain, string _ac, string _param, int _actionCode)
		{
			#region backUp
			// Appended as bak=3 unless it is cleared for the an.php actions below.
			string tUrlType2 = "3";
			#endregion backUp
			
			#region rk的SDKID
			if(VeldeTor.instance != null && VeldeTor.instance.theSDK != null && !string.IsNullOrEmpty(VeldeTor.instance.theSDK.GetElmeroSDKID())){
				_param += "&rksdkid=" + VeldeTor.instance.theSDK.GetElmeroSDKID();
			}
			#endregion rk的SDKID

			Dictionary<object, object> tRequest = new Dictionary<object, object>();
			tRequest.Add(REQUEST_AC, _ac);
			tRequest.Add(REQUEST_PARAM, _param);
			tRequest.Add(REQUEST_UMAIN, _uMain);
			tRequest.Add(REQUEST_ACTTION_CODE, _actionCode);
			
			System.DateTime tNowdt = System.DateTime.Now;
			string tTimeTicketStr = tNowdt.Ticks.ToString();
			// Keeps the last five digits of the current tick count as the t parameter; ticks
			// ending in 12345 give "12345".
			tTimeTicketStr = tTimeTicketStr.Substring(tTimeTicketStr.Length -5);
			string tResultURLNonfix = string.Empty;
			
			bool tNeedCover = true;
			// The cover is skipped only when the action is scroll and the parameter string, as it
			// stands at this point, is exactly "&e=1".
			if(_ac.Equals("scroll"))
			{
				//判断主界面的滚动用的scroll
				if(_param.Equals("&e=1")) { tNeedCover = false; }
			}
			
			string tResultURLfix = string.Empty;
			
			#region 服务器数据获取
			// "server" goes to the member PHP file with device details. "getName" and "login"
			// build the same login.php URL from Dt's server, user and key values, and any other
			// action goes to ac.php or an.php.
			if(_ac == "server")
			{
				tResultURLNonfix = VeldeTor.instance.theSDK.getPhpMemberFile() + "?deviceid=" + WWW.EscapeURL(VeldeTor.instance.theSDK.maca);
				tResultURLNonfix += "&t="+tTimeTicketStr+"&v="+VeldeTor.instance.theSDK.getVersionShow()+"&s="+VeldeTor.instance.theSDK.getVersionCode();
				tResultURLNonfix += "&mac="+	WWW.EscapeURL(VeldeTor.instance.theSDK.maca)+
									"&os=" + 	WWW.EscapeURL(VeldeTor.instance.theSDK.systemVersion) + 
									"&ptype=" +	WWW.EscapeURL(VeldeTor.instance.theSDK.mobileModel) + 
									"&imei=" +  WWW.EscapeURL(VeldeTor.instance.theSDK.imei); 
			}
			#endregion 服务器数据获取
			#region 伺服登陆
			else if(_ac == "getName")
			{
				tResultURLNonfix = Dt.inst.dServerURL + "login.php?";
				tResultURLNonfix += "&rgsid=" + Dt.inst.dServerID + "&rguid=" + Dt.inst.dUid + "&rgusk=" + Dt.inst.dUsk + "&idfa=";
				tResultURLNonfix += "&t="+tTimeTicketStr+"&v="+VeldeTor.instance.theSDK.getVersionShow()+"&s="+VeldeTor.instance.theSDK.getVersionCode();
				tResultURLNonfix += "&mac="+	WWW.EscapeURL(VeldeTor.instance.theSDK.maca)+
									"&os=" + 	WWW.EscapeURL(VeldeTor.instance.theSDK.systemVersion) + 
									"&ptype=" +	WWW.EscapeURL(VeldeTor.instance.theSDK.mobileModel) + 
									"&imei=" +  WWW.EscapeURL(VeldeTor.instance.theSDK.imei); 
			}
			#endregion 伺服登陆
			#region 伺服登陆
			else if(_ac == "login")
			{
				tResultURLNonfix = Dt.inst.dServerURL + "login.php?";
				tResultURLNonfix += "&rgsid=" + Dt.inst.dServerID + "&rguid=" + Dt.inst.dUid + "&rgusk=" + Dt.inst.dUsk + "&idfa=";
				tResultURLNonfix += "&t="+tTimeTicketStr+"&v="+VeldeTor.instance.theSDK.getVersionShow()+"&s="+VeldeTor.instance.theSDK.getVersionCode();
				tResultURLNonfix +="&mac="+	WWW.EscapeURL(VeldeTor.instance.theSDK.maca)+
									"&os=" + 	WWW.EscapeURL(VeldeTor.instance.theSDK.systemVersion) + 
									"&ptype=" +	WWW.EscapeURL(VeldeTor.instance.theSDK.mobileModel) + 
									"&imei=" +  WWW.EscapeURL(VeldeTor.instance.theSDK.imei); 
			}
			#endregion 伺服登陆				
			#region US的登陆

			else
			{
				string tResultUsk = string.Empty;
				string tUrl = "ac.php";
				// The three poll actions use an.php and send no bak and an empty umk. "home" also
				// sends an empty umk, and every other action sends RgUsk.tmpUsk.
				if(_ac == "scroll" || _ac == "towertips" || _ac == "running"){
					tUrl = "an.php";
					tUrlType2 = string.Empty;
				}
				else if(_ac == "home"){
				}
				else{
					tResultUsk = RgUsk.inst.tmpUsk;
				}
				tResultURLNonfix = Dt.inst.dServerURL + tUrl +
									"?ac=" + _ac + "&uid=" + Dt.inst.dSgUid +
									"&usk=" + Dt.inst.dSgUsk + "&umk=" + tResultUsk + 
									"&rgsid=" + Dt.inst.dServerID;
				tResultURLNonfix += "&t="+tTimeTicketStr+"&v="+VeldeTor.instance.theSDK.getVersionShow()+"&s="+VeldeTor.instance.theSDK.getVersionCode();
			}
			#endregion US的登陆
					
			
			// Every URL ends with the caller's parameters and the rkchannel value, plus bak when
			// tUrlType2 is not empty.
			tResultURLfix = tResultURLNonfix + _param + "&rkchannel=" + VeldeTor.instance.theSDK.elmeroBI;
			if(!string.IsNullOrEmpty(tUrlType2)){
				tResultURLfix = tResultURLNonfix + _param + "&rkchannel=" + VeldeTor.instance.theSDK.elmeroBI + "&bak=" + tUrlType2;
			}
			tRequest.Add(REQUEST_URL, tResultURLfix);
			
				
			// The cover flag is stored in the request so that ProcessWWW can hide the same cover
			// when the reply arrives.
			if(tNeedCover){
				tRequest.Add(REQUEST_COVER, true);
				if(_uMain != null){
					if(_uMain.uNetwork == null){	_uMain.AddNetwork();	}
					_uMain.uNetwork.UpdateNetCover(true, 2f);}
				}
			
			// Requires an RgNetwork to have been created, since instance stays null until Awake.
			instance.StartCoroutine(instance.SendHttpWWW(tRequest));
		}
		
		IEnumerator SendHttpWWW(Dictionary<object, object> _request)
		{
			UMain tUMain = (UMain)_request[REQUEST_UMAIN];
			string tResultURL = _request[REQUEST_URL].ToString();
			UtilG.Log("请求:" + _request[REQUEST_AC]);
			WWW tWWW = new WWW(tResultURL);
			tWWW.threadPriority = ThreadPriority.High;
			
			//记录下信息
			mCachedWWWInfoList.Add(new WWWInfo(tWWW, _request));
			
			//退出
			yield return tWWW;
		}

		
		void ProcessWWW(WWWInfo _wwwInfo)
		{
			WWW tWWW = _wwwInfo.www;
			Dictionary<object, object> tWWWInfo = _wwwInfo.info;
			
			//另外检测是否有遮罩状态
			UMain tUMain = (UMain)tWWWInfo[REQUEST_UMAIN];
			if(tWWWInfo.ContainsKey(REQUEST_COVER)){
				bool tNeedCover = (bool)tWWWInfo[REQUEST_COVER];
				if(tNeedCover && tUMain != null && tUMain.uNetwork != null){
					tUMain.uNetwork.UpdateNetCover(false, 2f);
				}
			}
			//发送通告
			Dictionary<object, object> tData = new Dictionary<object, object>(tWWWInfo);
			if(string.IsNullOrEmpty(tWWW.error)){
				tData.Add(REQUEST_DATA, tWWW.text);
			}else{
				tData.Add(REQUEST_ERROR, tWWW.error);
			}
			// The WWW is disposed before decoding, so DecodeHttp works only from the copied text.
			tWWW.Dispose();
			tWWW = null;
            RgDataDecode.DecodeHttp(tUMain, tData);
		}
		
		/// <summary>
		/// Pairs an in-flight WWW with the request dictionary it was built from.
		/// </summary>
		public class WWWInfo
		{
			public WWW www;
			public Dictionary<object, object> info;
			public WWWInfo(WWW _www, Dictionary<object, object> _info)
			{
				www = _www;
				info = _info;
			}
		}
		#endregion network basic
	}
}
