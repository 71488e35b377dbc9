/*
 * Builds and drives the game's cameras. Init attaches this component, and Awake makes it a
 * singleton. InitCameraScene creates a perspective scene camera under the world, plus a hidden
 * clone that renders only unit layers. InitCameraUI creates an orthographic UI camera under the UI
 * root. Update keeps the clone's local transform equal to the scene camera's, so during a skill
 * darkening the clone can overlay units over a dimmed scene. The other methods move the scene
 * camera with NGUI position and rotation tweens and add shakes, desaturation, lightmaps and
 * particles, so both Init methods must run before them.
 */
using UnityEngine;

using System.Collections.Generic;

namespace mivitia.VeldeTor
{
	public class Cam : MonoBehaviour
	{
		/// <summary>
		/// Used as the UI camera's orthographicSize, which is half the visible height, so the UI
		/// camera sees 2 world units vertically.
		/// </summary>
		public const int CAMERA_VIEW_PORT_SIZE = 1;
		public const int CAMERA_SCENE_MULT = 3;
		public const float SCALE_FACTOR = 3.5f;
		
		/// <summary>
		/// Set by the first Cam to run Awake; any later Cam destroys itself instead.
		/// </summary>
		public static Cam instance = null;
        //战斗中摄像头的位置
        public static Vector3 Camera_Scene_Pos_Const = new Vector3(0.8f, 17.9f, 31f);
        /// <summary>
        /// Offset from a target point to the camera. SetSceneCamToFightScene overwrites it from
        /// scene data. FocusFromBossToMe and SetRotForBoss rotate and scale it in place, so their
        /// effects build on each other until the next fight setup.
        /// </summary>
        public static Vector3 Camera_Scene_Pos = Camera_Scene_Pos_Const;
        /// <summary>
        /// Fight-view Euler angles written by SetSceneCamToFightScene and used as the goal of
        /// SetJustWithRot.
        /// </summary>
        public static Vector3 Camera_Scene_Rot = new Vector3(0f, 0f, 0f);

        #region ---- fields & properties ----

        // MyCamera的NGUI物体
        public GameObject go;
		// MyCamera的transform
		public Transform tf;
		// 是否是唯一的MyCamera实例
		bool mIsUniqueInstance;

		/*********************************  按照关系层级列出 硬性的uGUI物体引用 **********************/
		// ************ -- Camera_Scene 下的MyCamera
		public Camera cameraScene;	// MyCamera
		public Transform cameraSceneTf;	// MyCamera的transform
		public GameObject cameraSceneGo;	// MyCamera的NGUI物体

		/// <summary>
		/// Cloned in InitCameraScene before the brightness tween and UICamera are added, so it
		/// carries neither component and is never dimmed.
		/// </summary>
		public Camera copyCameraScene;	// 备份一份MyCamera
		public Transform copyCameraSceneTf;	// 备份一份MyCamera的transform
		public GameObject copyCameraSceneGo;	// 备份一份MyCamera的NGUI物体

		// ************ -- Camera_Scene 的根节点
		public Transform cameraSceneParentTf;	// Camera_Scene的transform
		/// <summary>
		/// Root of both scene cameras; ResetSceneCamInfo searches under it for tweens to remove.
		/// </summary>
		public GameObject cameraSceneParentGo;	// Camera_Scene的NGUI物体
		
		// ************ -- UI_2D 下的 MyCamera_UI
		public Camera cameraUI;		// MyCamera_UI
		public UICamera uiCameraUI;		// MyCamera_UI的UICamera脚本
		// ************ -- UI_2D 下的 Camera_Effect
		private GameObject cameraEffect;
		// 场景层可以被Layer_Scene、Layer_Scene_2、
		// 如果是在大厅场景下，默认层也是给场景用的
        private string[] mTotalLayers = new string[] { "Layer_Scene", "Default", "Layer_Unit", "Layer_Scene_2", };
		/// <summary>
		/// Scene-camera mask used during skill darkening; it leaves out Layer_Unit so that units
		/// are drawn only by the undimmed clone.
		/// </summary>
		private string[] mSceneLayers = new string[]{ "Default", "Layer_Scene", "Layer_Scene_2", };
		/// <summary>
		/// Clone mask; it also includes Layer_Scene, so scene-layer objects such as camera
		/// particles stay bright too.
		/// </summary>
		private string[] mUnitLayers = new string[]{ "Layer_Unit", "Layer_Scene", };
		/*********************************************************************************/
		// 缓存的渲染场景中的所有的lightmap
		private LightmapData[] mCachedSrcLightmapData;
		// 缓存的使用执行封光渲染时的一个lightmap
		private LightmapData[] mCachedDestLightmapData;

		/// <summary>
		/// Local pose saved by TreeCamera(true) and restored by TreeCamera(false); calling
		/// TreeCamera(true) twice overwrites the saved pose.
		/// </summary>
		private Vector3 mLastCamPos = UnityEngine.Vector3.zero;
		private Vector3 mLastCamRot = UnityEngine.Vector3.zero;

		/// <summary>
		/// Added to the scene camera in InitCameraScene; the UI counterpart is added in
		/// InitCameraUI.
		/// </summary>
		UtilCameraBrightTween mBrightSceneTween;
		UtilCameraBrightTween mBrightUITween;

		#endregion

		#region ---- MonoBehaviour ----
		/// <summary>
		/// AddComponent runs Awake immediately on an active GameObject, so instance is already set
		/// when this returns, unless another Cam existed.
		/// </summary>
		public static Cam Init(VeldeTor _veldeTor)
		{
			Cam tCam = _veldeTor.go.AddComponent<Cam>();
			return tCam;
		}

		/// <summary>
		/// Only the component is destroyed, not the shared GameObject; mIsUniqueInstance records
		/// which case ran.
		/// </summary>
		void Awake()
		{
			if(instance != null)
			{
				UtilG.LogWarning("已经存在一个Camera控制器了!");
				mIsUniqueInstance = false;
				Destroy(this);
			}
			else
			{
				instance = this;
				go = gameObject;
				tf = transform;

				mIsUniqueInstance = true;
			}
		}

		void Start()
		{
			Init();
        }

		/// <summary>
		/// Both cameras share cameraSceneParentTf as parent, so copying local values aligns their
		/// world poses. The scene camera keeps moving under tweens and shakes, so the clone must
		/// follow every frame while both are active.
		/// </summary>
		void Update()
		{
			if (copyCameraSceneGo != null && copyCameraSceneGo.activeSelf == true &&
                cameraSceneGo != null && cameraSceneGo.activeSelf == true)
            {
                copyCameraSceneTf.localPosition = cameraSceneTf.localPosition;
                copyCameraSceneTf.localRotation = cameraSceneTf.localRotation;
                copyCameraSceneTf.localScale = cameraSceneTf.localScale;
            }
		}

		void OnDestroy()
		{
			if(mIsUniqueInstance)
			{

			}
		}

		void Init()
		{
		}
		#endregion

		#region 场景层
		/// <summary>
		/// Rebuilds the scene-camera hierarchy. It creates a zeroed root under the world, then the
		/// main camera (disabled, depth -1), then the clone. Only after the clone is made does it
		/// add the brightness tween and the world-space NGUI input handler to the main camera.
		/// </summary>
		public void InitCameraScene(World _world)
		{
			if (cameraScene != null)
				Destroy(cameraScene.gameObject);
			// 场景摄像机的根节点
			cameraSceneParentGo = new GameObject("Camera_Go");
			cameraSceneParentTf = cameraSceneParentGo.transform;
			// The parent is assigned before zeroing, so the zeros are relative to the world
			// transform.
			cameraSceneParentTf.parent = _world.tf;
			cameraSceneParentTf.localPosition = Vector3.zero;
			cameraSceneParentTf.localScale = Vector3.one;
			cameraSceneParentTf.localEulerAngles = Vector3.zero;

            //Main Camera
            GameObject tSceneSingleGo = new GameObject("Camera_Scene");
            tSceneSingleGo.transform.parent = cameraSceneParentTf;
            cameraScene = tSceneSingleGo.AddComponent<Camera>();
			cameraSceneTf = cameraScene.transform;
			cameraSceneGo = cameraScene.gameObject;
			// The main camera starts out rendering all four scene and unit layers.
			SetCullingMaskLayer(cameraScene, mTotalLayers);
			cameraScene.clearFlags = CameraClearFlags.SolidColor;
			cameraScene.backgroundColor = NGUIMath.HexToColor(0x2b72b8ff);
			cameraScene.fieldOfView = 30f;
			cameraScene.nearClipPlane = .01f;
			cameraScene.farClipPlane = 8000f;
			cameraSceneTf.position = Vector3.zero;
			cameraSceneTf.rotation = Quaternion.identity;
			// Depth -1 puts this camera below the clone (-0.9) and the UI camera (1), which draw
			// over it in that order.
			cameraScene.depth = -1;
			// Stays off until SetSceneCamToMainScene or SetSceneCamToFightScene enables it.
			cameraScene.enabled = false;

			// Cloning at this point copies the camera settings above but not the components added
			// below.
			copyCameraSceneGo = Instantiate(cameraSceneGo) as GameObject;
			copyCameraSceneTf = copyCameraSceneGo.transform;
			copyCameraSceneTf.parent = cameraSceneParentTf;
			copyCameraSceneGo.name = "Camera_Go_Copy_For_Tween";
			copyCameraScene = copyCameraSceneGo.camera;
			// Clearing only depth lets the clone draw its unit layers on top of the main camera's
			// image.
			copyCameraScene.clearFlags = CameraClearFlags.Depth;
			copyCameraScene.depth = cameraScene.depth + .1f;
			copyCameraScene.enabled = true;
			SetCullingMaskLayer(copyCameraScene, mUnitLayers);
			// Hidden until SetBrightnessTweenBySkill(true) shows it.
			copyCameraSceneGo.SetActive(false);

			mBrightSceneTween = cameraSceneGo.AddComponent<UtilCameraBrightTween>();
			mBrightSceneTween.enabled = false;

			// UICamera
			UICamera tUICamera = tSceneSingleGo.AddComponent<UICamera>();
			tUICamera.eventType = UICamera.EventType.World_3D;
			// The mask is built by OR-ing the bits of three layer names. Layer_Unit is not
			// included, so this handler sends world events only to objects on those three layers.
			tUICamera.eventReceiverMask = 1 << LayerMask.NameToLayer("Default");
			tUICamera.eventReceiverMask = tUICamera.eventReceiverMask | (1 << LayerMask.NameToLayer("Layer_Scene"));
			tUICamera.eventReceiverMask = tUICamera.eventReceiverMask | (1 << LayerMask.NameToLayer("Layer_Scene_2"));
			tUICamera.touchDragThreshold = 10f;
			tUICamera.allowMultiTouch = false;
		}

        /// <summary>
        /// Needs InitCameraScene to have run first, because the tween component is created there.
        /// </summary>
        public void SetSceneBrightness(float _brightness)
		{
			mBrightSceneTween.brightness = _brightness;
		}

		/// <summary>
		/// Darkening tweens brightness from 1 to _toPre and leaves the component enabled, so the
		/// dimming persists. Brightening tweens back to 1 and disables the component when it
		/// finishes. For example, (true, 0.5) goes 1 → 0.1 over 0.5 s.
		/// </summary>
		public void SetSceneBrightnessTween(bool _toDark, float _time, MDele.MCallback _callback = null, float _toPre = .1f)
		{
			mBrightSceneTween.enabled = true;
			if (_toDark)
			{
				mBrightSceneTween.Tween(1, _toPre, _time, () => {
					if (_callback != null) _callback();
				});
			}
			else
			{
				mBrightSceneTween.Tween(_toPre, 1, _time, () => {
					mBrightSceneTween.enabled = false;
					if (_callback != null) _callback();
				});
			}
		}

		public void SetUIBrightness(float _brightness)
		{
			mBrightUITween.brightness = _brightness;
		}

		/// <summary>
		/// Same scheme as the scene version, applied to the UI camera's tween; needs InitCameraUI
		/// first.
		/// </summary>
		public void SetUIBrightnessTween(bool _toDark, float _time, MDele.MCallback _callback = null, float _toPre = .1f)
		{
			mBrightUITween.enabled = true;
			if (_toDark)
			{
				mBrightUITween.Tween(1, _toPre, _time, () => {
					if (_callback != null) _callback();
				});
			}
			else
			{
				mBrightUITween.Tween(_toPre, 1, _time, () => {
					mBrightUITween.enabled = false;
					if (_callback != null) _callback();
				});
			}
		}

		/// <summary>
		/// Skill dimming. Darkening shows the clone, removes Layer_Unit from the main camera, then
		/// dims the main camera, so units rendered by the clone keep full brightness. Restoring
		/// hides the clone, restores all layers, brightens back to 1 and disables the tween.
		/// </summary>
		public void SetBrightnessTweenBySkill(bool _toDark, MDele.MCallback _callback,
            float _toPre = .4f, float _time = .2f)
		{
			if (_toDark)
			{
				copyCameraSceneGo.SetActive(true);
				
				// Syncs the clone now rather than waiting for the next Update, so its first
				// visible frame already matches the main camera.
				if (copyCameraSceneGo != null && copyCameraSceneGo.activeSelf == true &&
	                cameraSceneGo != null && cameraSceneGo.activeSelf == true)
	            {
	                copyCameraSceneTf.localPosition = cameraSceneTf.localPosition;
	                copyCameraSceneTf.localRotation = cameraSceneTf.localRotation;
	                copyCameraSceneTf.localScale = cameraSceneTf.localScale;
	            }
				
				SetCullingMaskLayer(cameraScene, mSceneLayers);
				mBrightSceneTween.Tween(1, _toPre, _time, () => {
					if (_callback != null) _callback();
				});
			}
			else
			{
				copyCameraSceneGo.SetActive(false);
				SetCullingMaskLayer(cameraScene, mTotalLayers);
				mBrightSceneTween.Tween(_toPre, 1, _time, () => {
					mBrightSceneTween.enabled = false;
					if (_callback != null) _callback();
				});
			}
		}

		/// <summary>
		/// Adds one bit per layer name; for example, "Default" is layer 0 and contributes bit value
		/// 1. A null or empty array gives mask 0, so the camera culls everything.
		/// </summary>
		private void SetCullingMaskLayer(Camera _camera, string[] _arr)
		{
			if (_arr == null || _arr.Length == 0)
			{
				_camera.cullingMask = 0;
			}
			else
			{
				// Resetting first is needed because the loop accumulates onto the existing mask.
				_camera.cullingMask = 0;
				foreach (string t in _arr)
				{
					_camera.cullingMask += (1 << LayerMask.NameToLayer(t));
				}
			}
		}
		#endregion

		#region ui层
		/// <summary>
		/// Rebuilds the UI camera under the UI root. It is orthographic, renders only Layer_UI,
		/// clears only depth, and has depth 1, so it draws over both scene cameras. Its clip range
		/// of -2000 to 2000 also keeps objects slightly behind its plane. It also carries the
		/// scene's AudioListener and the NGUI input handler for UI clicks.
		/// </summary>
		public void InitCameraUI(UI _ui)
		{
			if(cameraUI != null) Destroy(cameraUI.gameObject);

			GameObject tGo = new GameObject("Camera_UI");
			tGo.transform.parent = _ui.tf;
			cameraUI = tGo.AddComponent<Camera>();
			cameraUI.isOrthoGraphic = true;
			cameraUI.orthographicSize = Cam.CAMERA_VIEW_PORT_SIZE;
			cameraUI.cullingMask = 1 << LayerMask.NameToLayer("Layer_UI");
			cameraUI.clearFlags = CameraClearFlags.Depth;
			cameraUI.nearClipPlane = -2000;
			cameraUI.farClipPlane = 2000;
			tGo.transform.position = Vector3.zero;
			tGo.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));

			// Disabled until SetUIBrightnessTween enables it.
			mBrightUITween = tGo.AddComponent<UtilCameraBrightTween>();
			mBrightUITween.enabled = false;

			cameraUI.depth = 1f;
			tGo.AddComponent<AudioListener>();
			uiCameraUI = tGo.AddComponent<UICamera>();
			uiCameraUI.eventType = UICamera.EventType.UI_3D;
			uiCameraUI.eventReceiverMask = 1 << LayerMask.NameToLayer("Layer_UI");
			uiCameraUI.eventsGoToColliders = true;
			// Pointer movement up to these thresholds (60 for touch, 20 for mouse) still counts as
			// a click for NGUI.
			uiCameraUI.touchClickThreshold = 60f;
			uiCameraUI.mouseClickThreshold = 20f;
			uiCameraUI.allowMultiTouch = false;
        }
		#endregion
		#region ---- start battle ----
        /// <summary>
        /// 恢复摄像头到战斗之前的状态
        /// </summary>
        public void SetSceneCamToMainScene()
        {
            // Leftover tweens are removed first so they cannot drag the camera away from the fixed
            // pose set below.
            ResetSceneCamInfo();

            //让摄像头打开
            cameraScene.enabled = true;

            cameraSceneParentTf.localPosition = Vector3.zero;
            cameraSceneParentTf.localScale = Vector3.one;
            cameraSceneParentTf.localEulerAngles = Vector3.zero;

            // Places the camera at a fixed world pose; the root was zeroed just above.
            InitSenceCamPos();

            // Hides the clone, restores all layers on the main camera, and tweens brightness 0.2 →
            // 1 over 0.2 s, then disables the tween.
            SetBrightnessTweenBySkill(false, null, .2f, .2f);
            cameraScene.fieldOfView = 32.87f;
            cameraScene.nearClipPlane = .3f;
            cameraScene.farClipPlane = 10000;

            // The clone's projection must equal the main camera's, or the overlaid units would not
            // line up.
            if (copyCameraScene != null)
            {
                copyCameraScene.fieldOfView = cameraScene.fieldOfView;
                copyCameraScene.nearClipPlane = cameraScene.nearClipPlane;
                copyCameraScene.farClipPlane = cameraScene.farClipPlane;
            }

            // Removes any blend component and disables desaturation left from the previous view.
            RgCameraBlend tRgCameraBlend = cameraSceneGo.GetComponent<RgCameraBlend>();
            if (tRgCameraBlend != null)
                Destroy(tRgCameraBlend);

            instance.SetScreenDesation(false);
        }

        /// <summary>
        /// Fixed world-space pose and unit scale for the main scene.
        /// </summary>
        public void InitSenceCamPos()
        {
            cameraSceneTf.position = new Vector3(-700.4f, 578.3f, -322.4f);
            cameraSceneTf.eulerAngles = new Vector3(41.2f, 66.8f, 0f);
            cameraSceneTf.localScale = Vector3.one;
        }

        /// <summary>
        /// 设置摄像头到战斗场景
        /// </summary>
        public void SetSceneCamToFightScene(RDScene scene)
        {
            // Clears tweens left by earlier moves before placing the camera for this scene.
            ResetSceneCamInfo();

            //相机动效
            cameraScene.enabled = true;

			cameraScene.fieldOfView = 30f;
			cameraScene.nearClipPlane = .01f;
			cameraScene.farClipPlane = 8000f;

            if (copyCameraScene != null)
            {
                copyCameraScene.fieldOfView = cameraScene.fieldOfView;
                copyCameraScene.nearClipPlane = cameraScene.nearClipPlane;
                copyCameraScene.farClipPlane = cameraScene.farClipPlane;
            }

            //任何摄像头都 雨 （cameraScene）一致
            cameraSceneParentTf.localPosition = Vector3.zero;
            cameraSceneParentTf.localScale = Vector3.one;
            cameraSceneParentTf.localEulerAngles = Vector3.zero;

            //摄像头的角度
            Vector3 tCameraSceneRot = UtilG.GetVector3FromString(scene.camRotation);

            // In a boss fight with mapOrCity equal to SLT, the scene's own rotation is kept.
            // Otherwise the yaw is forced to 180 and the scene's x and z angles are kept.
            if (World.instance.fightingWithBoss && Dt.inst.mapOrCity == Cf.MapOrCityEnum.SLT)
            {
                Camera_Scene_Rot = new Vector3(tCameraSceneRot.x, tCameraSceneRot.y, tCameraSceneRot.z);
            }
            else
            {
                Camera_Scene_Rot = new Vector3(tCameraSceneRot.x, 180, tCameraSceneRot.z);
            }

            cameraSceneTf.rotation = Quaternion.Euler(Camera_Scene_Rot);

            //点位0是 点位1到点位0的相对距离
            Vector3 tCameraSceneRelative = UtilG.GetVector3FromString(scene.camRelative);
            // Stored in the static offset that later focus and victory moves add to their target
            // points.
            Camera_Scene_Pos = tCameraSceneRelative;

            //定义摄像头的看的点
            Vector3 tp0 = UtilG.GetVector3FromString(scene.point0);
            // Camera destination is point0 plus the offset, with x shifted by -1. For example,
            // point0 (10,0,5) and offset (0,18,30) give (9,18,35).
            Vector3 tLookAt = new Vector3(tp0.x - 1 + Camera_Scene_Pos.x, tp0.y + Camera_Scene_Pos.y, tp0.z + Camera_Scene_Pos.z);

            // A 0.01 s tween places the camera almost at once while still going through the tween
            // path.
            SetTweenPosToward(tLookAt, .01f, UITweener.Style.Once);

            DesaturateEffect tDesaturateEffect
                                = cameraSceneGo.GetComponent<DesaturateEffect>();
            // Only resets the parameters if the component already exists; it does not add or
            // enable it.
            if (tDesaturateEffect != null)
            {
                tDesaturateEffect.desaturateAmount = 0;
                tDesaturateEffect.rampOffsetR = .09f;
                tDesaturateEffect.rampOffsetG = .02f;
                tDesaturateEffect.rampOffsetB = .1f;
            }
        }
		#endregion

        /// <summary>
        /// Loads a per-scene particle prefab from Resources, named after the scene, and attaches it
        /// to the scene camera. The previous effect is destroyed first. If no prefab exists, no new
        /// effect is created.
        /// </summary>
        public void AddCameraEffect(RDScene _scence)
        {
			string tPath = string.Empty;

            tPath = "Effect/Cam/SceneParticle/" + _scence.sceneName + "_particle";
			Destroy(cameraEffect);
			UnityEngine.Object tO = Resources.Load(tPath, typeof(GameObject));

			if (tO != null)
			{
				cameraEffect = (GameObject) Instantiate(tO);
				// Assigning a parent keeps the world pose and changes local values. The prefab's
				// local values are saved here and reapplied after reparenting, so they become
				// relative to the camera.
				Vector3 tlocalPosition = cameraEffect.transform.localPosition;
				Vector3 tlocalRotation = cameraEffect.transform.localEulerAngles;
				Vector3 tlocalScale = cameraEffect.transform.localScale;
				
				cameraEffect.transform.parent = cameraScene.transform;
				// Layer_Scene is in both the main camera's mask and the clone's mask, so the
				// particles stay visible and undimmed during skill darkening.
				UtilG.SetTreeLayer(cameraEffect.transform, "Layer_Scene");
				
				cameraEffect.transform.localPosition = tlocalPosition;
				cameraEffect.transform.localEulerAngles = tlocalRotation;
				cameraEffect.transform.localScale = tlocalScale;
			}
		}
		
		/// <summary>
		/// 移除摄像头的动画
		/// </summary>
		public void MoveOutCameraScene(bool _show = false)
		{
			// The default of false turns the scene camera off; passing true turns it back on.
			if (cameraScene != null)
			{
				cameraScene.enabled = _show;
			}
		}
		    	
    	public void ResetSceneCamInfo()
    	{
    		// Removes every position and rotation tween found under the scene-camera root,
    		// including the clone's.
    		TweenPosition[] tTweenPosition 	= cameraSceneParentTf.gameObject.GetComponentsInChildren<TweenPosition>();
    		 if (tTweenPosition != null )
    		 {
	    		foreach (var item in tTweenPosition) 
	    		{
	    			Destroy(item);
	       		}
       		}  	

       		RgTweenRotation[] tTweenRotation 	= cameraSceneParentTf.gameObject.GetComponentsInChildren<RgTweenRotation>();
    		 if (tTweenRotation != null )
    		 {
	    		foreach (var item in tTweenRotation) 
	    		{
	    			Destroy(item);
	       		}
       		}  	
		}

    /**3D中有对场景中物体有色彩影响的摄像机特效*/
	     public void SetScreenDesation(bool _active)
	     {
	     	// Activating adds the component if missing, enables it, and reloads its shader and
	     	// grayscale ramp on every call, with desaturateAmount 0. Deactivating only disables an
	     	// existing component.
	     	DesaturateEffect tDe = cameraSceneGo.GetComponent<DesaturateEffect>();
			if (_active)
            {
                if(tDe == null)
                {
                     tDe = cameraSceneGo.AddComponent<DesaturateEffect>();
                }
                
                tDe.enabled = true;
                tDe.shader = Shader.Find("Hidden/Desaturate Effect");
                tDe.textureRamp = Resources.Load("Effect/Desaturate/Image Based/grayscale ramp", typeof(Texture)) as Texture;
                tDe.desaturateAmount = 0;
                tDe.rampOffsetR = .09f;
                tDe.rampOffsetG = .02f;
                tDe.rampOffsetB = .1f;
            }

            else if (tDe != null)
            {
                tDe.enabled = false;
            }
        }
        
	    /// <summary>
	    /// Tweens the scene camera toward _to with ease-out. It returns null and does nothing when
	    /// the scene camera has not been created.
	    /// </summary>
	    public TweenPosition SetTweenPosToward(Vector3 _to, float _time, UITweener.Style _style = UITweener.Style.Once)
	    {
	    	TweenPosition tTp = null;
	    	if(cameraSceneGo != null)
	    	{
		    	tTp = TweenPosition.Begin(cameraSceneGo, _time, _to);
		    	tTp.style = _style;
		    	tTp.method = UITweener.Method.EaseOut;
	    	}
	    	return tTp;
	    }
	    
	   /// <summary>
		/// 胜利界面，以当前的摄像头为参考，将摄像机移动到主人公所在的点位
		/// </summary>
		/// <returns>The just with point as center.</returns>
		public TweenPosition SetJustWithPointAsCenter(float _time = -1)
		{
			// Target is the world's center point plus the static offset. With the default _time of
			// -1, duration is distance/10, at least 0.3 s: 20 units takes 2 s, 2 units takes 0.3
			// s.
			Vector3 tRelative1 = World.instance.camWithPointAsCenter;
			Vector3 tRelative2 = Camera_Scene_Pos;
			Vector3 tRelative = new Vector3(tRelative1.x + tRelative2.x, tRelative1.y + tRelative2.y, tRelative1.z + tRelative2.z);
			
			float tTime = _time;
			if(_time == -1)
			{
				float tDis = Vector3.Distance(cameraSceneTf.position, tRelative);
				tTime = Mathf.Max(.3f, tDis / 10);
			}
			TweenPosition tTp = SetTweenPosToward(tRelative, tTime, UITweener.Style.Once);
			
			return tTp;
		}
		
		public RgTweenRotation SetJustWithRot()
		{
			RgTweenRotation tRgTween = null;
			if(cameraSceneGo != null)
	    	{
				// Tweens by the per-axis difference between the goal and current Euler angles over
				// 0.2 s. For example, a current yaw of 170 and a goal of 180 gives 10.
				Vector3 _toRot = Camera_Scene_Rot - cameraSceneTf.eulerAngles;
                UtilG.Log("tOffset = " + _toRot +
                        ", cameraSceneTf.eulerAngles = " + cameraSceneTf.eulerAngles +
                        ", Camera_Scene_Rot = " + Camera_Scene_Rot);
				tRgTween = RgTweenRotation.Begin(cameraSceneGo, .2f, _toRot, false);
		    	tRgTween.style = UITweener.Style.Once;
		    	tRgTween.method = UITweener.Method.EaseOut;
	    	}
	    	return tRgTween;
		}
		
		/// ------
		/// 以指定对象为中心
		/// ------
		public TweenPosition SetFocusOnUnit(Vector3 _pos, float _dist = 25)
		{
			// _dist selects the offset. With -1 the full static offset is used. With -2 the target
			// is the camera's current position. Otherwise the offset's direction is scaled to
			// _dist: offset (0,18,30), length ≈35, with 25 gives ≈(0,12.9,21.4). Duration is
			// distance/40, at least 0.2 s.
			Vector3 tRelative1 = _pos;
			Vector3 tRelative2 = Camera_Scene_Pos;
			if (_dist == -1)
			{
				tRelative2 = Camera_Scene_Pos;
			}
			else if (_dist == -2)
			{
				tRelative1 = cameraSceneTf.position;
				tRelative2 = Vector3.zero;
			}
			else
			{
				tRelative2 = Camera_Scene_Pos.normalized * _dist;
			}
			Vector3 tRelative = new Vector3(tRelative1.x + tRelative2.x, tRelative1.y + tRelative2.y, tRelative1.z + tRelative2.z);
			
			float tDis = Vector3.Distance(cameraSceneTf.position, tRelative);
			float tTime = Mathf.Max(.2f, tDis / 40);
			TweenPosition tTp = SetTweenPosToward(tRelative, tTime, UITweener.Style.Once);
			
			return tTp;
		}
		
		/// <summary>
		/// 胜利后从BOSS看向英雄
		/// </summary>
		/// <param name="_callback">回调</param>
		public void FocusFromBossToMe(MDele.MCallback _callback = null)
		{
			// Uses the first enemy whose data marks it as a boss.
			List<Unit> tLists = World.instance.policyCenterEnemy.unitList;
			Unit tBoss = null;
			foreach (Unit t in tLists)
			{
				if(t.dUnit.rdunit.boss)
				{
					tBoss = t;
					break;
				}
			}
			
			// The static offset is rotated in place, so repeated calls keep adding another 10° and
			// 90° turn.
			Camera_Scene_Pos = Quaternion.Euler(new Vector3(10, 90, 0)) * Camera_Scene_Pos;
			// This equals scaling by 1.2: an offset of length 35 becomes 42.
			Camera_Scene_Pos = Camera_Scene_Pos.normalized * (Camera_Scene_Pos.magnitude * 1.2f);
			UtilG.Log("tBoss.tf.position = " + tBoss.tf.position + ", Camera_Scene_Pos = " + Camera_Scene_Pos);
			
			Vector3 tCameraSceneTfPosition = tBoss.tf.position + Camera_Scene_Pos;
			cameraSceneTf.position = tCameraSceneTfPosition;
			Vector3 tCameraSceneTfEulerAngles = cameraSceneTf.eulerAngles;;
			tCameraSceneTfEulerAngles.x -= 10;
			tCameraSceneTfEulerAngles.y -= 90;
			// The same -10° and -90° turn is applied to the camera's angles, so it stays aimed
			// relative to the rotated offset; the move is instant, then the callback runs.
			cameraSceneTf.eulerAngles = tCameraSceneTfEulerAngles;
			if (_callback != null) _callback();
		}

		public void SetRotForBoss(MDele.MCallback _callback = null)
		{
			List<Unit> tLists = World.instance.policyCenterWe.unitList;
			// The look point is the first friendly unit's position, with z replaced by the
			// midpoint of the enemies' z range. Enemy z values of 4 and 10 give 7. With no enemies
			// the midpoint is (MaxValue + MinValue)/2, which is 0.
			Vector3 tLookPos = tLists[0].tf.position;
			tLists = World.instance.policyCenterEnemy.unitList;
			float tMaxZ = float.MinValue;
			float tMinZ = float.MaxValue;
			foreach (var t in tLists)
			{
				Vector3 tP = t.tf.position;
				tMaxZ = Mathf.Max(tP.z, tMaxZ);
				tMinZ = Mathf.Min(tP.z, tMinZ);
			}
			tLookPos.z = (tMaxZ + tMinZ) / 2;

			Vector3 tDirBefore = Camera_Scene_Pos.normalized;
			// A unit direction dotted with up, times the length, is simply the offset's y
			// component.
			float tY = Vector3.Dot(tDirBefore, Vector3.up) * Camera_Scene_Pos.magnitude;

			Camera_Scene_Pos = Quaternion.Euler(new Vector3(10, 90, 0)) * Camera_Scene_Pos;
			Camera_Scene_Pos = Camera_Scene_Pos.normalized * (Camera_Scene_Pos.magnitude * 1.2f);
			
			Vector3 tDirAfter = Camera_Scene_Pos.normalized;
			float tYAfter = Vector3.Dot(tDirAfter, Vector3.up) * Camera_Scene_Pos.magnitude;
			
			// The height change caused by the same rotate-and-scale as FocusFromBossToMe is passed
			// to ERot with 90 and -10.
			float _distY = tYAfter - tY;
			ERot tRotDis = ERot.Create(cameraSceneTf, tLookPos, 90f, -10f, _distY, _callback);
		}
		
	    // ******** 摄像机效果系列  ********
	    // ------ 震动效果 ------
	    /// <summary>
	    /// 给摄像机添加震动效果
	    /// </summary>
	    /// <param name="_shakeGo">要震动的go物体</param>
	    public void SetShakeEffectWithAtten(GameObject _shakeGo, float _min = 2,
	    	float _max = 4, float _attenMin = 1.6f, float _attenMax = 2f)
	    {
	    	// Packs the scalar arguments. x and y are rotation amplitudes, z is 0 (no roll), and w
	    	// is a forward push of 0.1–0.2. Attenuation per step is 1.6–2 on x, y and z, and 1–2
	    	// on w.
	    	Vector4 tMin = new Vector4(_min, _min, 0, .1f);
	    	Vector4 tMax = new Vector4(_max, _max, 0, .2f);
	    	Vector4 tAttenMin = new Vector4(_attenMin, _attenMin, _attenMin, 1f);
	    	Vector4 tAttenMax = new Vector4(_attenMax, _attenMax, _attenMax, 2f);
	    	SetShakeEffectWithAtten(_shakeGo, tMin, tMax, tAttenMin, tAttenMax);
	    }
	    
	    /// <summary>
	    /// Runs shakes one after another. tCallback is handed to each single shake as its
	    /// completion callback. Each step redraws the attenuation, shakes, then lowers min and max.
	    /// It stops once every min component is ≤0. Example with min 2, max 4 and attenuation near
	    /// 1.8: the first shake uses 2–4, the second 0.2–2.2, then min is 0 and the chain ends.
	    /// </summary>
	    public void SetShakeEffectWithAtten(GameObject _shakeGo, Vector4 _min,
	    	Vector4 _max, Vector4 _attenMin, Vector4 _attenMax)
	    {
	    	Vector4 tMin = _min;
	    	Vector4 tMax = _max;
	    	Vector4 tAtten = new Vector4(1f, 1f, 1f, 1f);
	    	
			// Captured by the closure and reassigned each step, so the last rotation tween can be
			// destroyed when the chain ends.
			RgTweenRotation tTweenRot = null;
			MDele.MCallback tCallback = null;
			tCallback = () => {
				tAtten.x = UnityEngine.Random.Range(_attenMin.x, _attenMax.x);
				tAtten.y = UnityEngine.Random.Range(_attenMin.y, _attenMax.y);
				tAtten.z = UnityEngine.Random.Range(_attenMin.z, _attenMax.z);
				tAtten.w = UnityEngine.Random.Range(_attenMin.w, _attenMax.w);

				if (tMin.x <= 0 && tMin.y <= 0 && tMin.z <= 0 && tMin.w <= 0)
				{
					if (tTweenRot != null)
						Destroy(tTweenRot);
				}
				else
				{
					tTweenRot = SetShakeEffectWithAtten(_shakeGo, tMin, tMax, tCallback);
					tMin.x = Mathf.Max(0, tMin.x - tAtten.x);
					tMin.y = Mathf.Max(0, tMin.y - tAtten.y);
					tMin.z = Mathf.Max(0, tMin.z - tAtten.z);
					tMin.w = Mathf.Max(0, tMin.w - tAtten.w);
					tMax.x = Mathf.Max(0, tMax.x - tAtten.x);
					tMax.y = Mathf.Max(0, tMax.y - tAtten.y);
					tMax.z = Mathf.Max(0, tMax.z - tAtten.z);
					tMax.w = Mathf.Max(0, tMax.w - tAtten.w);
				}
			};
				
			// Starts the first step immediately; later steps start from tween completion.
			tCallback();
		}
		
		/// <summary>
		/// One shake. Rotation goes +half over 0.08 s, then -full, then +half over tTimeH each, so
		/// the net rotation is zero. A forward position push does the same in parallel. Each axis's
		/// sign is flipped when Range(1,101), which gives 1–100, is above 50, i.e. half the time.
		/// </summary>
		public RgTweenRotation SetShakeEffectWithAtten(GameObject _shakeGo, Vector4 _min,
			Vector4 _max, MDele.MCallback _callback)
		{
			// 旋转的震动效果
			float tRotX = UnityEngine.Random.Range(_min.x / 2, _max.x / 2);
			if (UnityEngine.Random.Range(1, 101) > 50)
			{
				tRotX *= -1;
			}
			
			float tRotY = UnityEngine.Random.Range(_min.y / 4, _max.y / 4);
			if (UnityEngine.Random.Range(1, 101) > 50)
			{
				tRotY *= -1;
			}
			
			float tRotZ = UnityEngine.Random.Range(_min.z, _max.z);
			if (UnityEngine.Random.Range(1, 101) > 50)
			{
				tRotZ *= -1;
			}
			
			Vector3 tRotOffset = new Vector3(tRotX, tRotY, tRotZ);
			// Shared by the later legs of both the rotation and the position sequence.
			float tTimeH = UnityEngine.Random.Range(.02f, .05f);
			
			RgTweenRotation tTweenRot = RgTweenRotation.Begin(_shakeGo, .08f,
				tRotOffset / 2, false);
			tTweenRot.style = UITweener.Style.Once;
			// Begin reuses the tween component on the same object, so its onFinished list
			// persists; oneShot true removes each handler after it runs so it does not fire again.
			EventDelegate.Add(tTweenRot.onFinished, () => {
				tTweenRot = RgTweenRotation.Begin(_shakeGo, tTimeH,
					-tRotOffset, false);
				
				EventDelegate.Add(tTweenRot.onFinished, () => {
					
					tTweenRot = RgTweenRotation.Begin(_shakeGo, tTimeH,
						tRotOffset / 2, false);
					
					EventDelegate.Add(tTweenRot.onFinished, () => {
						
						if (_callback != null) _callback();
					}, true);
				}, true);
			}, true);

			float tPosZ = UnityEngine.Random.Range(_min.w, _max.w);
			Vector3 tPosOffset = new Vector3(0, 0, tPosZ);
			// The w amplitude becomes a push along the object's forward axis, replacing the z-only
			// vector built above.
			tPosOffset = _shakeGo.transform.forward * tPosZ;
			TweenPosition tTweenPos = TweenPosition.Begin(_shakeGo, .04f,
				_shakeGo.transform.position + tPosOffset / 2);
			tTweenPos.style = UITweener.Style.Once;
			EventDelegate.Add(tTweenPos.onFinished, () => {
				
				tTweenPos = TweenPosition.Begin(_shakeGo, tTimeH * .7f,
					_shakeGo.transform.position - tPosOffset);
				
				EventDelegate.Add(tTweenPos.onFinished, () => {
					
					tTweenPos = TweenPosition.Begin(_shakeGo, tTimeH * .7f,
						_shakeGo.transform.position + tPosOffset / 2);
					
					EventDelegate.Add(tTweenPos.onFinished, () => {
					}, true);
				}, true);
			}, true);

			// Returns the first rotation tween, because the handlers that reassign the variable
			// have not run yet.
			return tTweenRot;
	    }
	    
	    public void SetShakeEffectPanel(GameObject _shakeGo, float _x, float _y)
	    {
	    
			float tTime = UnityEngine.Random.Range(.02f, .05f);
			
	    	// The int Range excludes 5, so only one of the four diagonal directions is picked.
	    	int tRandom = UnityEngine.Random.Range(1, 5); 
			
			Vector2 tV2 = new Vector2(0, 0);
			switch (tRandom)
			{
			case 1:
				tV2 = new Vector2(_x, _y);
				break;
			case 2:
				tV2 = new Vector2(-_x, _y);
				break;
			case 3:
				tV2 = new Vector2(-_x, -_y);
				break;
			case 4:
				tV2 = new Vector2(_x, -_y);
				break;
			default:
				break;
			}
			
			// Same three-leg scheme in x and y only: half out over 0.08 s, full back, half out
			// again. The last two legs each take 70% of a random 0.02–0.05 s; z is never changed.
			TweenPosition tTweenPos = TweenPosition.Begin(_shakeGo, .08f,
				new Vector3(_shakeGo.transform.position.x + tV2.x / 2,
				_shakeGo.transform.position.y + tV2.y / 2,
				_shakeGo.transform.position.z));
			tTweenPos.style = UITweener.Style.Once;
			
			EventDelegate.Add(tTweenPos.onFinished, () => {
				tTweenPos = TweenPosition.Begin(_shakeGo, tTime * .7f,
					new Vector3(_shakeGo.transform.position.x - tV2.x,
					_shakeGo.transform.position.y - tV2.y,
					_shakeGo.transform.position.z));
				
				EventDelegate.Add(tTweenPos.onFinished, () => {
					
					tTweenPos = TweenPosition.Begin(_shakeGo, tTime * .7f,
						new Vector3(_shakeGo.transform.position.x + tV2.x / 2,
						_shakeGo.transform.position.y + tV2.y / 2,
						_shakeGo.transform.position.z));
					
					EventDelegate.Add(tTweenPos.onFinished, () => {
					}, true);
				}, true);
			}, true);
	    }

        public void SetLightmap(int _id = 1)
        {
            // Replaces all scene lightmaps with one far lightmap loaded by id; for example, id 1
            // loads "LightMap/LightmapFar-1". A missing asset leaves a null texture.
            LightmapData[] lightmapData = new LightmapData[1];
            string tPath = "LightMap/LightmapFar-" + _id;
            LightmapData lightmapDataOne = new LightmapData();

            lightmapDataOne.lightmapFar = Resources.Load(tPath, typeof(Texture2D)) as Texture2D;
            lightmapData[0] = lightmapDataOne;
            LightmapSettings.lightmaps = lightmapData;
        }
        public void ResetLightmap()
        {
			// Only clears the cached array; LightmapSettings is left as it is.
			mCachedDestLightmapData = null;
        }

		public void TreeCamera(bool _show)
		{
            // Showing hides every building's content and hiding shows it again, since active is
            // set to the opposite of _show.
            foreach (KeyValuePair<Cf.BuildEnum, EHomeAIHouse> t in EHomeScene.instance.mBuildDic)
			{
				t.Value.cont.active = !_show;
			}

			if (_show)
			{
				mLastCamPos = cameraSceneTf.localPosition;
				mLastCamRot = cameraSceneTf.localEulerAngles;

				cameraSceneTf.localPosition = new Vector3(-618.8f, 179f, -277.7f);
				cameraSceneTf.localEulerAngles = new Vector3(13.8f, 77.8f, 0f);
			}
			else
			{
				// Restores the pose saved by the last TreeCamera(true). Without an earlier true
				// call this is the zero vectors the fields start with.
				cameraSceneTf.localPosition = mLastCamPos;
				cameraSceneTf.localEulerAngles = mLastCamRot;
			}
		}
    }
}
