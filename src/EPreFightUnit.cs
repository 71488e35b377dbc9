/*
 * Shows one unit model outside battle. Create is Get plus Load; Load can be put off by
 * delayFrameLoad frames, which Update counts down. BeginLoad asks for the model and animator
 * controller refs, and OnRefLoaded waits for both before it builds the model, sets the layer and
 * controller, and plays any animation asked for earlier. A win animation runs on a timer in
 * Update, then falls back to idle. OnDestroy releases the refs.
 */
using UnityEngine;
using System.Collections.Generic;

namespace mivitia.VeldeTor
{
	// 界面和召唤场景里展示的单个宠物模型(不参与战斗): 加载模型与动作, 播放待机和胜利动作
	public class EPreFightUnit : MonoBehaviour
	{
		/// <summary>
		/// With _scale 1.5 in the UI, localScale becomes 150.
		/// </summary>
		const float UI_MODEL_SCALE = 100f;		//界面里的模型按像素放大

		public GameObject go;
		public Transform tf;
		public bool loadCompleted;
		/// <summary>
		/// Must be set between Get and Load; at frame 200 with a delay of 3, BeginLoad runs at
		/// frame 203.
		/// </summary>
		public int delayFrameLoad;				//Load 后再等几帧才加载
		public MDele.MCallback initCallBack;	//加载完成回调

		RDUnit mUnit;
		bool mAutoIdle;
		bool mInUI;
		bool mWithEffect;
		bool mUnscaledTime;
		int mLoadFrame = -1;
		/// <summary>
		/// Both End listeners count this down from 2; only the second one builds the model.
		/// </summary>
		int mRefWaiting;
		RgAsset.Ref mModelRef;
		RgAsset.Ref mCtrlRef;
		/// <summary>
		/// Set only once the model is built, so OnDestroy releases the refs only then.
		/// </summary>
		bool mRefAdded;
		GameObject mModelGo;
		Animator mAnimator;

		List<RDUnitAnim> mAnimList;				//要播的动作(加载完才播)
		bool mWin;								//在播胜利动作
		/// <summary>
		/// -1 means no win timer is running.
		/// </summary>
		float mWinTimer = -1;					//胜利动作剩余时间
		MDele.MCallback mWinFinish;

		public bool active
		{
			get { return go.activeSelf; }
			set { go.SetActive(value); }
		}

		public static EPreFightUnit Create(Vector3 _rot, UWin _win, RgContainer _parent, RDUnit _unit, bool _autoIdle, float _x, float _y, float _z, float _scale, bool _inUI = true, bool _withEffect = false, bool _unscaledTime = false)
		{
			EPreFightUnit tUnit = Get(_rot, _win, _parent, _unit, _autoIdle, _x, _y, _z, _scale, _inUI, _withEffect, _unscaledTime);
			tUnit.Load();
			return tUnit;
		}

		//只建好, 由调用者 Load
		public static EPreFightUnit Get(Vector3 _rot, UWin _win, RgContainer _parent, RDUnit _unit, bool _autoIdle, float _x, float _y, float _z, float _scale, bool _inUI = true, bool _withEffect = false, bool _unscaledTime = false)
		{
			GameObject tGo = new GameObject("EPreFightUnit_" + _unit.model.modelName);
			if (_parent != null)
			{
				tGo.transform.parent = _parent.tf;
			}
			EPreFightUnit tUnit = tGo.AddComponent<EPreFightUnit>();
			tUnit.mUnit = _unit;
			tUnit.mAutoIdle = _autoIdle;
			tUnit.mInUI = _inUI;
			tUnit.mWithEffect = _withEffect;
			tUnit.mUnscaledTime = _unscaledTime;
			// tf is already set because Awake runs inside AddComponent.
			tUnit.tf.localPosition = new Vector3(_x, _y, _z);
			tUnit.tf.localEulerAngles = _rot;
			tUnit.tf.localScale = Vector3.one * _scale * (_inUI ? UI_MODEL_SCALE : 1f);
			return tUnit;
		}

		void Awake()
		{
			go = gameObject;
			tf = transform;
		}

		public void Load()
		{
			if (delayFrameLoad > 0)
			{
				mLoadFrame = Time.frameCount + delayFrameLoad;
				return;
			}
			BeginLoad();
		}

		void BeginLoad()
		{
			RDUnitModel tMod = mUnit.model;
			mModelRef = RgAsset.instance.GetRef("externalModel/" + tMod.modelName + "/" + tMod.modelName, typeof(GameObject), AssetType.ModelGo);
			mCtrlRef = RgAsset.instance.GetRef("externalModel/Anim/Bone_" + tMod.boneID + "/ControlOverride_" + tMod.boneID, typeof(RuntimeAnimatorController), AssetType.ModelAnim);
			mRefWaiting = 2;
			mModelRef.RegisterListener(RgAsset.ListenerType.End, OnRefLoaded);
			mCtrlRef.RegisterListener(RgAsset.ListenerType.End, OnRefLoaded);
			mModelRef.BeginLoad();
			mCtrlRef.BeginLoad();
		}

		void OnRefLoaded(RgAsset.Ref _ref)
		{
			mRefWaiting--;
			// The destroyed-object check keeps a unit destroyed while loading from building a
			// model.
			if (mRefWaiting > 0 || this == null)
			{
				return;
			}
			mRefAdded = true;
			GameObject tPrefab = mModelRef.GetAsset() as GameObject;
			RuntimeAnimatorController tCtrl = mCtrlRef.GetAsset() as RuntimeAnimatorController;

			// A missing prefab leaves an empty object, so the rest of setup still runs.
			mModelGo = tPrefab != null ? (GameObject)Instantiate(tPrefab) : new GameObject(mUnit.model.modelName);
			Transform tModelTf = mModelGo.transform;
			tModelTf.parent = tf;
			tModelTf.localPosition = Vector3.zero;
			tModelTf.localEulerAngles = Vector3.zero;
			tModelTf.localScale = Vector3.one;
			if (mInUI)
			{
				UtilG.SetTreeLayer(tf, UtilG.LAYER_UI);
			}

			Animator[] tAnimators = mModelGo.GetComponentsInChildren<Animator>(true);
			// Uses the first Animator found, inactive ones included, or adds one.
			mAnimator = tAnimators.Length > 0 ? tAnimators[0] : mModelGo.AddComponent<Animator>();
			mAnimator.runtimeAnimatorController = tCtrl;
			mAnimator.updateMode = mUnscaledTime ? AnimatorUpdateMode.UnscaledTime : AnimatorUpdateMode.Normal;

			loadCompleted = true;
			SetModelEffect(mWithEffect);
			// An animation requested before loading wins over automatic idle.
			if (mAnimList != null)
			{
				PlayAnim(mAnimList);
			}
			else if (mAutoIdle)
			{
				SetIdleAnim();
			}
			if (initCallBack != null)
			{
				initCallBack();
			}
		}

		void Update()
		{
			if (mLoadFrame >= 0 && Time.frameCount >= mLoadFrame)
			{
				mLoadFrame = -1;
				BeginLoad();
			}
			if (mWinTimer >= 0)
			{
				// Unscaled time keeps the timer running while the game is paused.
				mWinTimer -= mUnscaledTime ? Time.unscaledDeltaTime : Time.deltaTime;
				if (mWinTimer < 0)
				{
					SetIdleAnim();
				}
			}
		}

		#region 动作
		public void SetIdleAnim()
		{
			// A pending win callback fires here, so an interrupted win still reports back.
			EndWin();
			mWin = false;
			PlayAnim(mUnit.model.idleAnim);
		}

		//胜利动作播完回到待机, 再回调
		public void SetWinAnim(MDele.MCallback _finish = null)
		{
			EndWin();
			mWinFinish = _finish;
			mWin = true;
			PlayAnim(mUnit.model.winAnim);
		}

		void EndWin()
		{
			mWinTimer = -1;
			MDele.MCallback tFinish = mWinFinish;
			mWinFinish = null;
			if (tFinish != null)
			{
				tFinish();
			}
		}

		void PlayAnim(List<RDUnitAnim> _list)
		{
			mAnimList = _list;
			if (!loadCompleted)
			{
				return;
			}
			// Only the first entry of the list is played.
			RDUnitAnim tAnim = _list != null && _list.Count > 0 ? _list[0] : null;
			if (tAnim != null)
			{
				mAnimator.Play(tAnim.name);
			}
			if (mWin)
			{
				// With length 1.2 idle returns after about 1.2 seconds; no animation gives 0, so
				// the next Update returns to idle. Before loading this is skipped and set when
				// OnRefLoaded replays the list.
				mWinTimer = tAnim != null ? tAnim.length : 0;
			}
		}
		#endregion

		//模型自带的特效开关
		public void SetModelEffect(bool _show)
		{
			mWithEffect = _show;
			if (mModelGo == null)
			{
				return;
			}
			foreach (ParticleSystem tParticle in mModelGo.GetComponentsInChildren<ParticleSystem>(true))
			{
				// Turns off each particle system's whole GameObject, not only its emission.
				tParticle.gameObject.SetActive(_show);
			}
		}

		public void Dispose()
		{
			Destroy(go);
		}

		void OnDestroy()
		{
			if (mRefAdded)
			{
				mRefAdded = false;
				mModelRef.Release();
				mCtrlRef.Release();
			}
		}
	}
}
