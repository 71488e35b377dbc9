/*
 * Computes the key tmpUsk that RgNetwork sends as umk. GetTmpUsk queues the caller's callback and
 * either reuses an already loaded assembly or downloads an asset bundle named by tmpUskDll.
 * AfterGetDll then runs MyTest.GetUsk on Dt.inst.dSgUsk and tmpUskD, passes the result to the
 * native getNewUsk with tmpUskT and tmpUskSOC, and runs and clears the queued callbacks.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;

namespace mivitia.VeldeTor
{
	public class RgUsk : MonoBehaviour
	{
		public static RgUsk inst = null;
		public string tmpUsk = string.Empty;
		public string tmpUskDll = string.Empty;
		public string tmpUskT = string.Empty;
		public string tmpUskD = string.Empty;
		public string tmpUskSOB = string.Empty;
		public string tmpUskSOC = "c";
		private WWW mWWW;
		
		private Assembly mAssembly;
		
		private List<MDele.MCallback> mCallbackList = new List<MDele.MCallback>();
		private string mLastDLLName = string.Empty;
		private string mResultTxt = string.Empty;
		
		
		[DllImport("hrea" , EntryPoint="getNewUsk" )]
		private static extern string getNewUsk(string _in,string a,string b,string c);
		#region Instance Function
		private void Awake()
		{
			if(RgUsk.inst == null){
				RgUsk.inst = this;
				mCallbackList.Clear();
			}
			else{
				GameObject.Destroy(this);
			}
		}
		public void GetTmpUsk(MDele.MCallback _callback)
		{
			// With no name set, tmpUsk is left as it is and the callback runs at once.
			if(string.IsNullOrEmpty(tmpUskDll)){
				if(_callback != null){_callback();}
				return;
			}
			//                  ^^^^需要读取的usk加密的组件的名字
			string dllName = tmpUskDll;
			//第一层检验，是不是成功读取过，这里会有几种表面
			//1,相同的特征值已经在缓存中
			//2,不同名字的已经
			if(mWWW != null && mWWW.isDone == false)
			{
				//已经有一个dll在读取中
				if(mLastDLLName == dllName){
					//读完后会继续处理
					mCallbackList.Add(_callback);
				}else{
					// A request for a different name while a download is running is only logged,
					// and its callback is dropped.
					UtilG.LogWarning("GetTmpUsk 存在连续通讯多次!!!!!!!!");
				}
			}
			else
			{
				// With the same name already loaded, the key is recomputed synchronously from
				// dSgUsk.
				if(mAssembly != null && mLastDLLName == dllName)
				{
					
					//快速经过
					tmpUsk = Dt.inst.dSgUsk;
					mCallbackList.Add(_callback);
					AfterGetDll();
				}else
				{
					tmpUsk = Dt.inst.dSgUsk;
					//读取并且调用
					mCallbackList.Add(_callback);
					StartCoroutine(GetDll(dllName));
					//此次读取的不同
					mLastDLLName = dllName;
				}
			}
		}
		IEnumerator GetDll(string _name)
		{
			string tPath = TheSDK.instance.getUskPwdUrl() + _name + ".unity3d";
			if(mWWW != null){
				mWWW.Dispose();
			}
			mWWW = new WWW(tPath);
			yield return mWWW;
			if (string.IsNullOrEmpty(mWWW.error)) {
				
				AssetBundle tBundle = mWWW.assetBundle;
				TextAsset tAsset = (TextAsset)tBundle.LoadAll()[0];
				byte[] tBytes = tAsset.bytes;
				// The first and last bytes of the asset are swapped before the bytes are loaded as
				// an assembly.
				byte tFirst = tBytes[0];
				tBytes[0] = tBytes[tBytes.Length - 1];
				tBytes[tBytes.Length - 1] = tFirst;
				mAssembly = Assembly.Load(tBytes);
				AfterGetDll();
				Resources.UnloadAsset(tAsset);
				tBundle.Unload(false);
				
			}
			else
			{
				// On error mAssembly is cleared, so the next GetTmpUsk downloads again. Queued
				// callbacks are not run now and stay in the list until a later AfterGetDll.
				mAssembly = null;
			}
			mWWW.Dispose();
			mWWW = null;
		}
		//读取后
		void AfterGetDll()
		{
			Type tType = mAssembly.GetType("MyTest");
			MethodInfo tMethodInfo = tType.GetMethod("GetUsk");
			object[] parameters = new object[] { tmpUsk, tmpUskD };
			object tRet = tMethodInfo.Invoke(mAssembly.CreateInstance(tType.ToString()), parameters);
			tmpUsk = getNewUsk(tRet.ToString(), tmpUskT, string.Empty, tmpUskSOC);

			for(int i = 0; i < mCallbackList.Count; i++){
				MDele.MCallback tCallback = mCallbackList[i];
				// Each callback is removed before it runs and i is stepped back, so the list
				// drains from the front and each queued callback runs once.
				mCallbackList.Remove(tCallback);
				i--;
				if(tCallback != null){
					tCallback();
				}
			}
			mCallbackList.Clear();
		}
		#endregion Instance Function
	}
}
