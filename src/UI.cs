/*
 * Builds the singleton UI root object under the VeldeTor transform. It attaches a UI component
 * whose Awake registers the instance, then creates UMain, adds the UI root and panel components,
 * sets up the UI camera and moves the tree onto "Layer_UI".
 */
using UnityEngine;



namespace mivitia.VeldeTor
{
	public class UI : MonoBehaviour
	{
		public static UI instance = null;	
		public GameObject go;
		public Transform tf;

		public static UI Init(VeldeTor _veldeTor)
		{
			GameObject tGo = new GameObject("UI");
			tGo.transform.parent = _veldeTor.tf;
			
			UI tt_ctrl = tGo.GetComponent<UI>();
			if (tt_ctrl == null) { //没有构造过, component 不会为 null.
				UtilG.Log("UI.Init.");
				// AddComponent runs Awake before returning, so tf is already set when Init uses
				// it.
				tt_ctrl = tGo.AddComponent<UI>(); //加载这个类的时候, 会构造一次. 构造中会把instance赋值为自己.
				tt_ctrl.Init();
			} else {
				UtilG.Log("UI.Init已经存在了.咋的.");
			}
			
			RgURoot rgUiRoot = tGo.AddComponent<RgURoot>();
			tGo.AddComponent<UIPanel>();
			
			Cam.instance.InitCameraUI(tt_ctrl);
			UtilG.SetTreeLayer(tGo.transform, "Layer_UI");
			return tt_ctrl;
		}
		
		/// <summary>
		/// Only the first instance is kept. A later one destroys itself with mIsUniqueInstance
		/// false, so OnDestroy logs only for the kept one.
		/// </summary>
		private void Awake()
		{
			if (instance != null) {
				UtilG.LogWarning("已经存在一个Res!");
				mIsUniqueInstance = false;//自己要销毁.
				Destroy (this);
				return;
			}//else
			instance = this;
			
			go = gameObject;
			tf = transform;
			mIsUniqueInstance = true;
		}
		
		// Use this for initialization
		void Start()
		{
		}
		
		void OnDestroy()
		{
			if (mIsUniqueInstance) {
				UtilG.Log("UI OnDestroy");
			}
		}
		
		//===============================================
		
		private bool mIsUniqueInstance;
		
		public UMain uMain;
		
		/// <summary>
		/// Any existing UMain is destroyed first, so repeated calls leave exactly one UMain under
		/// tf.
		/// </summary>
		public void Init()
		{
			uMain = UtilG.Destory<UMain>(uMain);
			uMain = RgCreator.Create<UMain>(tf, "UMain", 0, 0, 0);
			uMain.Init ();
		}
	}
}
