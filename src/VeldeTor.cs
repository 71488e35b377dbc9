using System;
using System.IO;
using UnityEngine;

namespace mivitia.VeldeTor
{
    public class VeldeTor : MonoBehaviour {
		public static VeldeTor instance = null;
		#region member variable
		public GameObject go;
		public Transform tf;
		private bool mIsUniqueInstance;
		public TheSDK theSDK;
		#endregion member variable
		#region Instance Function
		private void Awake()
		{
			UtilG.Log("进入游戏了....");
			if(instance != null){
				UtilG.LogWarning("已经存在一个world!");
				mIsUniqueInstance = false;
				GameObject.Destroy(this);
				return;
			}

			string tAppProPath = Application.persistentDataPath + "/RgAssets/";
			if (!Directory.Exists(tAppProPath))
			{
				Directory.CreateDirectory(tAppProPath);
			}
			System.Environment.SetEnvironmentVariable("MONO_REFLECTION_SERIALIZER", "yes");
			Application.targetFrameRate = 24;
			Screen.sleepTimeout = SleepTimeout.NeverSleep;
			Application.runInBackground = true;
			

			GameObject.DontDestroyOnLoad(this.gameObject);
			
			instance = this;
			go = this.gameObject;
			tf = this.transform;
			tf.position = Vector3.zero;
			tf.localScale = Vector3.one;
			tf.eulerAngles = Vector3.zero;

			mIsUniqueInstance = true;
			
			this.name = "Root";
			//路径预先设置好
			Cf.APP_PERSIST = Application.persistentDataPath;
			Cf.APP_DATAPath = Application.dataPath;
			Cf.APP_STREAMING = Application.streamingAssetsPath;
			
			Lang.inst();

			if(TheSDK.instance == null){
				theSDK = TheSDK.Init(this);
				TheSDK.instance = theSDK;
			}else{
				theSDK = TheSDK.instance;
			}
			
		}
		#endregion Instance Function
    	void Start ()
		{
			Init ();
			UtilG.Log("QualitySettings.antiAliasing = " + QualitySettings.antiAliasing);
		}
		void OnDestroy()
		{
			if(mIsUniqueInstance){
				if( DbAccessCommon.Exist() ){ DbAccessCommon.Instance().CloseSqlConnection();}
				if( DbAccessUnit.Exist() ){ DbAccessUnit.Instance().CloseSqlConnection();}
				if( DbAccessSkill.Exist() ){ DbAccessSkill.Instance().CloseSqlConnection();}
			}

        	TalkingDataGA.OnEnd();
				
		}
		
		

		/**
		 * 基本类家在
		 * 
		 */
		private void Init()
		{
			UtilG.Log("初始化相关组件");
			//Asset管理
			if(RgAsset.Init(this) == null){
				UtilG.LogError("初始化asset管理器失败");
				return;
			}
			//相机支持
			if(Cam.Init(this) == null){
				UtilG.LogError("初始化cam失败.");
				return;
			}
			//界面UI系统的lib的初始化与管理
			if(UI.Init(this) == null){
				UtilG.LogError("初始化UI失败.");
				return;
			}
			if(Dt.Init() == null){
				UtilG.LogError("初始化Dt失败.");
				return;
			}
			//网络管理
			if(RgNetwork.Init(this) == null){
				UtilG.LogError("初始化network失败");
				return;
			}
			//完成音效的管理
			if(Sound.Init(this) == null){
				UtilG.LogError("初始化Sound失败");
				return;
			}
			if(World.Init(this) == null){
				UtilG.LogError("初始化world失败.");
				return;
			}

			RgContainer tLoginCont = RgCreator.CreateContainer(UI.instance.uMain, "tLoginCont", 0,0,0,0);
			RgTexture tLoginSplash = RgCreator.CreateTexture(tLoginCont, "internalApp/splash", "splash", 0, 0, 10, UIWidget.Pivot.Center);
			tLoginSplash.SetWH(1280, 800);
			RgTexture tLoginElmero = RgCreator.CreateTexture(tLoginCont, "internalApp/elmero_tw_logo", "elmero_tw_logo", 0, 0, 10, UIWidget.Pivot.Center);
			float tStayStime = 0.3f;
			tLoginElmero.SetAlpha(0.01f);
			float tTweenFromTime = 0.6f;
			float tTweenToTime = 0.4f;
			TweenColor tTwPhase1 = tLoginElmero.SetTweenTowardAlpha( 1, tTweenFromTime, UITweener.Style.Once);
			EventDelegate.Add(tTwPhase1.onFinished, ()=>{
				tLoginCont.RegisterDelay(()=>{
					TweenColor tPhase2 = tLoginElmero.SetTweenTowardAlpha(0.01f, tTweenToTime, UITweener.Style.Once);
					EventDelegate.Add(tPhase2.onFinished, ()=>{
						tLoginElmero = UtilG.Destory(tLoginElmero);

						RgTexture tLoginHrea = RgCreator.CreateTexture(tLoginCont, "internalApp/hrea_logo", "hrea_logo", 0, 0, 10, UIWidget.Pivot.Center);
						tLoginHrea.SetAlpha(0.01f);
						TweenColor tPhase3 = tLoginHrea.SetTweenTowardAlpha( 1, tTweenFromTime, UITweener.Style.Once);
						EventDelegate.Add(tPhase3.onFinished, ()=>{
							tLoginCont.RegisterDelay(()=>{
								TweenColor tPhase4 = tLoginHrea.SetTweenTowardAlpha(0.01f, tTweenToTime, UITweener.Style.Once);
								EventDelegate.Add(tPhase4.onFinished, ()=>{
									bool tResult = Handheld.PlayFullScreenMovie("guidevideo.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput, FullScreenMovieScalingMode.AspectFit);
									UtilG.Log("PlayVideo    tResult = " + tResult );
									
									tLoginCont = UtilG.Destory(tLoginCont);
									
									UI.instance.uMain.InitAssetUI();
									
									//初始化原有的资源
									RgAsset.instance.InitBaseAsset();
								},true);
							}, tStayStime);
						},true);
					},true);
				}, tStayStime);
			},true);
		}
		// Update is called once per frame
		void Update ()
		{
#if UNITY_ANDROID && !UNITY_EDITOR
			if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.WP8Player)
			{
				if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Home))
				{
					instance.theSDK.Exit();
				}
			}
#endif
		}

	}
}
