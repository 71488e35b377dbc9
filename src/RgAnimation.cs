/*
 * Plays frame animations from an NGUI atlas on the sprite this view owns. Show loads the atlas
 * through RgAsset, and its end listener assigns the atlas, builds the frame list from sprite names
 * matching namePrefix, and registers UpdateView with the parent container's per-frame update. The
 * same listener then applies any width, height, alpha, color, pivot or scale setting stored in the
 * ds pairs before loading ended. UpdateView steps through the sorted frame names at mFPS, counting
 * passes down in FixedCount mode or repeating in Loop mode, and fires the finish and per-frame
 * callbacks. Play, Stop and Reset set the state that UpdateView reads.
 */
using System.Collections.Generic;
using UnityEngine;

namespace mivitia.VeldeTor
{

	public class RgAnimation : RgSprite
	{
		private float mDelta;
		private int mIndex;
		/// <summary>
		/// Passes left in FixedCount mode; -1 marks Loop mode and 0 a finished or stopped run.
		/// </summary>
		private int mLeftCount;
		/// <summary>
		/// Keyed by a 1-based frame number from Register; a key of 0 never matches a frame.
		/// </summary>
		private Dictionary<int, DelegateCallback> mCallbackDic = new Dictionary<int, DelegateCallback>();
		private int mFPS = 30;
		private string mAnimPrefix = string.Empty;
		private bool mActive = true;
		private List<string> mSpriteNames = new List<string>();
		private WrapMode mWrapMode = WrapMode.FixedCount;
		private Vector2 mScaleRadio = new Vector2(1, 1);

		public delegate void DelegateCallback(int _leftCount);
		private event DelegateCallback eventCallback;

		public enum WrapMode
		{
			FixedCount = 1,
			Loop
		}

		public int frames
		{
			get
			{
				return mSpriteNames.Count;
			}
		}

		public int fps
		{
			get
			{
				return mFPS;
			}
			set
			{
				mFPS = value;
			}
		}

		public string namePrefix
		{
			get
			{
				return mAnimPrefix;
			}
			set
			{
				if (mAnimPrefix != value)
				{
					mAnimPrefix = value;
					RebuildSpriteList();
				}
			}
		}

		public bool isPlaying
		{
			get
			{
				return mActive;
			}
		}

		public override void Show(string _path, string _name)
		{
			go.name = mAnimPrefix + ":" + GetType().ToString();
			// Releases the previous atlas only if its listener had taken the reference, so a
			// repeated Show does not release twice.
			if (mAssetRef != null && mAddedRef)
			{
				mAddedRef = false;
				mAssetRef.Release();
			}
			mAssetRef = null;
			if (string.IsNullOrEmpty(_path))
			{
				UtilG.Log("路径有问题. _path = " + _path + ", _name = " + _name);
				return;
			}
			mAssetRef = RgAsset.instance.GetRef(_path, typeof(GameObject), AssetType.UIAtlas);
			// Set only after BeginLoad returns, so a listener run inside BeginLoad sees false and
			// skips the parent collider walk, while a later run sees true when the load had not
			// reached End.
			bool tNeedLoad = false;
			mAssetRef.RegisterListener(RgAsset.ListenerType.End, (MDele.MCallbackRef)delegate(RgAsset.Ref _ref)
				{
					// Returns when the view's object is gone by the time loading ends.
					if (go == null)
					{
						return;
					}
					if (mAssetRef == null)
					{
						UtilG.Log("mAssetRef不存在.");
						return;
					}
					Object tAtlasGo = mAssetRef.GetAsset(true);
					// Set before the null check, so the next Show releases this reference even
					// when no asset came back.
					mAddedRef = true;
					if (tAtlasGo == null)
					{
						UtilG.Log("tAtlasGo不存在, _path = " + _path + ", _name = " + _name);
						return;
					}
					GameObject tTemplateGo = tAtlasGo as GameObject;
					UIAtlas tAtlas = tTemplateGo.GetComponent<UIAtlas>();
					// Without a UIAtlas component the view calls Show again on a built-in atlas
					// path, which also releases the current reference.
					if (tAtlas == null)
					{
						UtilG.Log("tAtlas组件不存在");
						string tDefaultPath = "internalNGUI/Atlas/Base/Base";
						string tDefaultAtlasName = "bg_white";
						Show(tDefaultPath, tDefaultAtlasName);
						return;
					}
					mHasView = true;
					mUISprite.atlas = tAtlas;
					mUISprite.MakePixelPerfect();
					RebuildSpriteList();
					mParent.RegisterUpdate(UpdateView);
					// Each ds pair keeps a pending value in key and a pending flag in value; the
					// setting is applied once and its flag cleared.
					if ((bool)dsWidth.value)
					{
						Width = (float)dsWidth.key;
						dsWidth.value = false;
					}
					if ((bool)dsHeight.value)
					{
						Height = (float)dsHeight.key;
						dsHeight.value = false;
					}
					if ((bool)dsAlpha.value)
					{
						SetAlpha((float)dsAlpha.key);
						dsAlpha.value = false;
					}
					if ((bool)dsColor.value)
					{
						SetColor((Color)dsColor.key);
						dsColor.value = false;
					}
					if ((bool)dsAlign.value)
					{
						SetAlign((UIWidget.Pivot)(int)dsAlign.key);
						dsAlign.value = false;
					}
					if ((bool)dsWHScale.value)
					{
						SetWHScale((float)dsWHScale.key);
						dsWHScale.value = false;
					}
					if (tNeedLoad)
					{
						for (RgContainer tParent = parent; tParent != null; tParent = tParent.parent)
						{
							if (tParent.collider != null)
							{
								tParent.GetCollider();
							}
						}
					}
				});
			mAssetRef.BeginLoad();
			tNeedLoad = (mAssetRef.loadStep == RgAsset.LoadStep.End) ? false : true;
		}

		public override void Dispose()
		{
			// Stop ends the run before UpdateView is unhooked from the parent and the base
			// disposes the view.
			Stop();
			if (mParent != null)
			{
				mParent.UnRegisterUpdate(UpdateView);
			}
			base.Dispose();
		}

		public override void SetScale(float _scale)
		{
			// Only stored; UpdateView writes it to the transform on the next frame change, after
			// MakePixelPerfect.
			mScaleRadio = new Vector2(_scale, _scale);
		}

		public void RegisterFinished(DelegateCallback _callback)
		{
			eventCallback += _callback;
		}

		public void Register(DelegateCallback _callback, float _ratio)
		{
			// Turns a fraction of the run into a frame number: with 10 frames, 0.25 gives
			// Ceil(2.5) = 3, fired when mIndex is 2, and 1.0 gives 10, the last frame. Frames are
			// counted at call time, so registering before the atlas loads gives key 0; a repeated
			// key combines the delegates.
			int tKey = Mathf.Min(Mathf.CeilToInt(_ratio * mSpriteNames.Count), mSpriteNames.Count);
			if (!mCallbackDic.ContainsKey(tKey))
			{
				mCallbackDic.Add(tKey, _callback);
			}
			else
			{
				mCallbackDic[tKey] += _callback;
			}
		}

		public void Play(int _count = 1, int _fps = 30)
		{
			mFPS = _fps;
			// A count of 0 changes only the frame rate and leaves the current run as it is.
			if (_count > 0)
			{
				mLeftCount = _count;
				mWrapMode = WrapMode.FixedCount;
				Reset();
			}
			else if (_count < 0)
			{
				mLeftCount = -1;
				mWrapMode = WrapMode.Loop;
				Reset();
			}
		}

		public void Play(WrapMode _wrapMode, int _fps = 30)
		{
			mFPS = _fps;
			mWrapMode = _wrapMode;
			switch (_wrapMode)
			{
				case WrapMode.FixedCount:
					Play(1, _fps);
					break;
				case WrapMode.Loop:
					Play(-1, _fps);
					break;
			}
		}

		public void Stop()
		{
			mWrapMode = WrapMode.FixedCount;
			mLeftCount = 0;
			// Reset sets mActive true, so it must come before mActive is cleared.
			Reset();
			mActive = false;
		}

		private void UpdateView()
		{
			// One frame or none leaves nothing to animate.
			if (!mActive || mSpriteNames.Count <= 1 || !Application.isPlaying || mFPS <= 0f)
			{
				return;
			}
			mDelta += RealTime.deltaTime;
			float tInvokeTime = 1f / mFPS;
			// Advances at most one frame per call and carries the remainder: at 30 fps the
			// interval is about 0.0333 s, so a delta of 0.05 s steps one frame and keeps about
			// 0.0167 s.
			if (tInvokeTime < mDelta)
			{
				mDelta = (tInvokeTime > 0f) ? (mDelta - tInvokeTime) : 0f;
				if (++mIndex >= mSpriteNames.Count)
				{
					mIndex = 0;
					switch (mWrapMode)
					{
						case WrapMode.FixedCount:
							// With Play(2), the first wrap leaves 1 pass and stays active; the
							// second leaves 0 and stops.
							mLeftCount = Mathf.Max(0, mLeftCount - 1);
							if (mLeftCount == 0)
							{
								mActive = false;
							}
							else
							{
								mActive = true;
							}
							break;
						case WrapMode.Loop:
							mActive = true;
							mLeftCount = -1;
							break;
					}
					if (eventCallback != null)
					{
						eventCallback(mLeftCount);
					}
				}
				foreach (var kv in mCallbackDic)
				{
					if (kv.Key - 1 == mIndex)
					{
						if (kv.Value != null)
						{
							kv.Value(mLeftCount);
						}
						break;
					}
				}
				// After a finished FixedCount run mActive is false, so the sprite keeps showing
				// the last frame rather than frame 0.
				if (mActive && mUISprite != null)
				{
					mUISprite.spriteName = mSpriteNames[mIndex];
					mUISprite.MakePixelPerfect();
					mTf.localScale = mScaleRadio;
				}
			}
		}

		private void RebuildSpriteList()
		{
			if (mUISprite == null)
			{
				mUISprite = go.GetComponent<UISprite>();
			}
			mSpriteNames.Clear();
			if (mUISprite != null && mUISprite.atlas != null)
			{
				List<UISpriteData> tSpriteList = mUISprite.atlas.spriteList;
				for (int i = 0, j = tSpriteList.Count; i < j; i++)
				{
					UISpriteData tAtlas = tSpriteList[i];
					if (string.IsNullOrEmpty(mAnimPrefix) || tAtlas.name.StartsWith(mAnimPrefix))
					{
						mSpriteNames.Add(tAtlas.name);
					}
				}
				// Names sort as strings, so "run_10" comes before "run_2".
				mSpriteNames.Sort();
			}
		}

		/// <summary>
		/// Reset the animation to the beginning.
		/// </summary>
		public void Reset()
		{
			mActive = true;
			mIndex = 0;
			if (mUISprite != null && mSpriteNames.Count > 0)
			{
				mUISprite.spriteName = mSpriteNames[mIndex];
				mUISprite.MakePixelPerfect();
			}
		}
	}
}
