/*
 * Plays one sound on a new child object's AudioSource, with the clip loaded asynchronously through
 * RgAsset. Create builds the child object and calls Play. Play drops any earlier asset reference,
 * starts a new load, and the load-end listener assigns and plays the clip only if that load is
 * still the current one. Update checks every frame: once a loaded clip has stopped while the sound
 * is neither paused nor disposing, it runs the callback once or disposes the object. ReleaseClip
 * is called from Play and OnDestroy, and it releases the reference only after the listener has
 * taken it.
 */
using UnityEngine;

namespace mivitia.VeldeTor
{
	// 一个声音: 挂在物体下的 AudioSource; 非循环的声音播完时, 有回调就回调(如换下一首), 否则自行销毁
	public class ESound : MonoBehaviour
	{
		public AudioSource audioSource;

		RgAsset.Ref mRef;
		bool mAddedRef;
		MDele.MCallback mCallback;
		float mVolume = 1f;
		bool mAutoDispose = true;
		bool mPaused;
		bool mDisposing;

		//_path 声音路径, _callback 播完时调用, _autoDispose 播完(且无回调)时是否销毁
		public static ESound Create(GameObject _go, string _path, MDele.MCallback _callback = null, bool _autoDispose = true)
		{
			GameObject tGo = new GameObject(_path);
			tGo.transform.parent = _go.transform;
			tGo.transform.localPosition = Vector3.zero;
			ESound tSound = tGo.AddComponent<ESound>();
			tSound.audioSource = tGo.AddComponent<AudioSource>();
			tSound.mAutoDispose = _autoDispose;
			tSound.Play(_path, _callback);
			return tSound;
		}

		public void Play(string _path, MDele.MCallback _callback = null, float _volume = 1f)
		{
			ReleaseClip();
			mCallback = _callback;
			mVolume = _volume;
			mPaused = false;
			gameObject.name = _path;
			audioSource.Stop();
			audioSource.clip = null;
			audioSource.volume = _volume;
			mRef = RgAsset.instance.GetRef(_path, typeof(AudioClip), AssetType.Sound);
			mRef.RegisterListener(RgAsset.ListenerType.End, delegate(RgAsset.Ref _ref)
				{
					// The listener can run after this component was destroyed, when Unity's
					// overloaded == makes this compare equal to null, or after a later Play
					// replaced mRef; in both cases the old load is ignored.
					if (this == null || mRef != _ref)
					{
						return;
					}
					audioSource.clip = _ref.GetAsset(true) as AudioClip;
					// Set right after GetAsset(true), even when the clip turns out null, so
					// ReleaseClip releases only a reference this listener actually took.
					mAddedRef = true;
					if (audioSource.clip == null)
					{
						UtilG.LogWarning("声音不存在, _path = " + _path);
						return;
					}
					audioSource.Play();
				});
			mRef.BeginLoad();
		}

		//暂停, _time 大于 0 时先在这段时间里淡出
		public void Pause(float _time = 0f)
		{
			mPaused = true;
			if (_time > 0f)
			{
				TweenVolume tTween = TweenVolume.Begin(gameObject, _time, 0f);
				// The AudioSource pauses only when the fade tween finishes, and the volume stays
				// at 0 until ContinuePlay restores mVolume.
				EventDelegate.Add(tTween.onFinished, audioSource.Pause, true);
			}
			else
			{
				audioSource.Pause();
			}
		}

		public void ContinuePlay()
		{
			if (!mPaused || mDisposing)
			{
				return;
			}
			mPaused = false;
			TweenVolume tTween = GetComponent<TweenVolume>();
			if (tTween != null)
			{
				// A fade tween left by Pause would keep lowering the volume after resuming, so it
				// is switched off before the volume is reset.
				tTween.enabled = false;
			}
			audioSource.volume = mVolume;
			audioSource.Play();
		}

		//销毁, _fade 时在 _time 里淡出后销毁, 否则 _time 后销毁
		public void Dispose(float _time = 0f, bool _fade = false)
		{
			if (mDisposing)
			{
				return;
			}
			mDisposing = true;
			mCallback = null;
			if (_fade && _time > 0f)
			{
				TweenVolume tTween = TweenVolume.Begin(gameObject, _time, 0f);
				EventDelegate.Add(tTween.onFinished, delegate() { Destroy(gameObject); }, true);
			}
			else
			{
				Destroy(gameObject, _time);
			}
		}

		void Update()
		{
			// A null clip means the load has not finished. Without the mPaused check, a paused
			// source (isPlaying false) would count as finished.
			if (mPaused || mDisposing || audioSource.clip == null || audioSource.isPlaying)
			{
				return;
			}
			if (mCallback != null)
			{
				MDele.MCallback tCallback = mCallback;
				// The callback is cleared before it runs, so a callback that calls Play to start
				// the next track keeps the callback it sets.
				mCallback = null;
				tCallback();
			}
			else if (mAutoDispose)
			{
				Dispose();
			}
		}

		void ReleaseClip()
		{
			if (mRef != null && mAddedRef)
			{
				mRef.Release();
			}
			mAddedRef = false;
			mRef = null;
		}

		void OnDestroy()
		{
			ReleaseClip();
		}
	}
}
