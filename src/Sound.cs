/*
 * Plays sound effects and background music through ESound objects on a single GameObject,
 * reachable through a static instance; a second component destroys itself in Awake. Each play call
 * first checks the player's saved preference for effects or background sound and returns without
 * playing when it is off. Home and fight music cycle through track lists: each track's finish
 * callback calls the loop method again, which plays the next path and rotates the list. Starting
 * home music and playing a fight result both release fight music through RemoveFight.
 */
using System.Collections.Generic;

using UnityEngine;

namespace mivitia.VeldeTor
{
    public class Sound : MonoBehaviour
    {
        public static Sound instance = null;

        public float Volume
        {
            get
            {
                // A stored zero is treated as unset: after Volume = 0 the getter returns 1 and
                // keeps 1.
                if(mVolume == 0) 
                {
                    mVolume = 1;
                }
                return mVolume;
            }
            set
            {
                mVolume = value;
            }
        }
        public ESound HomeESound
        {
            get
            {
                // Reading the property starts home music when none exists; it can still return
                // null if background sound is disabled.
                if(mHomeESound == null)
                {
                    PlayHome(1);
                }
                return mHomeESound;
            }
            set
            {
                mHomeESound = value;
            }
        }
        private Transform mTf = null;
        private GameObject mGo = null;

        private ESound mGuideESound = null;
        private ESound mFightResultESound = null;
        private ESound mAccountESound = null;
        private ESound mHomeESound = null;
        private ESound mFightESound = null;
        private List<string> mHomeSoundList = new List<string>();
        private List<string> mFightSoundList = new List<string>();

        private float mVolume = 1;

        /// <summary>
        /// Adds the Sound component to the host's GameObject; on an active GameObject its Awake
        /// runs during AddComponent and registers the instance.
        /// </summary>
        public static Sound Init(VeldeTor _veldeTor)
        {
            Sound _soundStr = _veldeTor.go.AddComponent<Sound>();
            AudioListener _audioListener = _soundStr.gameObject.GetComponent<AudioListener>();
            _audioListener = null;
            if (_audioListener)
            {
                _audioListener = _soundStr.gameObject.AddComponent<AudioListener>();
            }
            return _soundStr;
        }
        /// <summary>
        /// 播放声音
        /// </summary>
        /// <param name='_soundPath'>
        /// Sound name.
        /// 声音的路径名
        /// </param>
        public ESound Play(string _soundPath)
        {
            bool _canPlayEffect = ChkCanPlayEffect();
            if(!_canPlayEffect)
            {
                return null;
            }
            // Returns null when effects are disabled, so callers must check the result.
            return ESound.Create(mGo, _soundPath);
        }
        public ESound PlayBg(string _soundPath, MDele.MCallback _callbackWhenFinished = null)
        {
            bool _canPlayBg = ChkCanPlayBg();
            if(!_canPlayBg)
            {
                return null;
            }
            return ESound.Create(mGo, _soundPath, _callbackWhenFinished);
        }
        /// <summary>
        /// Reuses one guide ESound, replaying the new path on it instead of creating another.
        /// </summary>
        public ESound PlayGuide(string _path)
        {
            string _path2 = "internalSound/Guide/" + _path;
            if(mGuideESound == null)
            {
                mGuideESound = Play(_path2);
            }else
            {
                mGuideESound.Play(_path2);
            }
            return mGuideESound;
        }
        public void PlayFightResult(bool _win)
        {
            // Any earlier result sound is disposed at once so only one result sound plays.
            RemoveFight();
            bool _canPlayEffect = ChkCanPlayEffect();
            if(!_canPlayEffect)
            {
                return;
            }
            if(mFightResultESound != null)
            {
                mFightResultESound.Dispose();
            }
            string _path = string.Empty;
            if(_win)
            {
                _path = "Fight/SE_fight004";
            }else
            {
                _path = "Fight/SE_fight002";
            }
            string _path2 = "internalSound/" + _path;
            mFightResultESound = Play(_path2);
            // Set to play once; Play returns null only when effects are off, a case already
            // returned above.
            mFightResultESound.audioSource.loop = false;
            UtilG.Log("播放战斗结果声音 mFightResultESound = " + mFightResultESound);
        }
        public void RemoveFightResult()
        {
            if(mFightResultESound != null)
            {
                mFightResultESound.Dispose(2f, true);
            }
        }
        public void PlayAccount()
        {
            bool _canPlayBg = ChkCanPlayBg();
            if (!_canPlayBg) 
            {
                return;
            }
            if(mAccountESound != null)
            {
                mAccountESound.Dispose();
            }
            // Account music loops on a single track rather than cycling a track list.
            string _path = "internalSound/account";
            mAccountESound = PlayBg(_path);
            mAccountESound.audioSource.loop = true;
        }
        public void RemoveAccount()
        {
            if(mAccountESound != null)
            {
                mAccountESound.Dispose(2f, true);
            }
        }
        public void PlayHome(float _volume = 1)
        {
			var _canPlayBg = ChkCanPlayBg();
			if(!_canPlayBg)
            {
                return;
            }
            RemoveFight();
            if(mHomeESound != null)
            {
                mHomeESound.Dispose();
                mHomeESound = null;
            }
            // The list is copied, so rotating it in PlayHomeLoop leaves the scene's list
            // untouched.
            List<string> _list = RDScene.Home.musicList;
            mHomeSoundList.Clear();
            mHomeSoundList.AddRange(_list);
            PlayHomeLoop();
        }
		private void PlayHomeLoop()
		{
            // Expects at least one track. Example: with [a, b, c] it plays a and the list becomes
            // [b, c, a]; when a finishes, this runs again and plays b.
            string _path0 = mHomeSoundList[0];
			var _path1 = "internalSound/Map/" + _path0;
			// When Cf.IsHaveGuide reports this guide step, the list is not rotated, so the first
			// track repeats on each finish.
			if (!Cf.IsHaveGuide(Cf.GuideStep.Step_eleven))
			{
	            mHomeSoundList.RemoveAt(0);
	            mHomeSoundList.Add(_path0);
			}
            if(mHomeESound == null)
            {
                // The first call creates the ESound with this method as its finish callback; later
                // calls replay on the same object, passing the stored volume.
                mHomeESound = PlayBg(_path1, PlayHomeLoop);
            }else
            {
                mHomeESound.Play(_path1, PlayHomeLoop, mVolume);
            }
		}
        public void RemoveHome()
        {
            if(mHomeESound != null)
            {
                mHomeESound.Dispose(2f, true);
            }
        }
        public void PlayFight()
        {
			var _canPlayBg = ChkCanPlayBg();
			if(!_canPlayBg)
			{
				return;
			}
            if(mFightESound != null)
            {
                mFightESound.Dispose();
                mFightESound = null;
            }
            // The destination scene may have no music list, in which case nothing plays and the
            // previous fight sound stays disposed.
            List<string> _list = ULoading.destScene.musicList;
			if (_list != null)
			{
	            mFightSoundList.Clear();
	            mFightSoundList.AddRange(_list);
				PlayFightLoop();
			}
		}
        private void PlayFightLoop()
        {
            // Same rotation as the home loop but unconditional, so fight tracks always cycle.
            string _path0 = mFightSoundList[0];
			var _path1 = "internalSound/Map/" + _path0;
            mFightSoundList.RemoveAt(0);
            mFightSoundList.Add(_path0);
            if(mFightESound == null)
            {
                mFightESound = PlayBg(_path1, PlayFightLoop);
            }else
            {
                mFightESound.Play(_path1, PlayFightLoop);
            }
		}
        public void RemoveFight()
        {
            if(mFightESound != null)
            {
                mFightESound.Dispose(2f, true);
            }
        }
        /// <summary>
        /// Pausing touches only home music; resuming starts it from scratch if no home sound
        /// exists.
        /// </summary>
        public void SetBgSoundPause(bool _pause)
        {
            if(_pause)
            {
                if(mHomeESound != null)
                {
                    mHomeESound.Pause();
                }
            }else
            {
                if(mHomeESound == null)
                {
                    PlayHome();
                }else
                {
                    mHomeESound.ContinuePlay();
                }
                
            }
        }
        private bool ChkCanPlayBg()
        {
            // A missing key counts as enabled, so sound is on by default; any stored value other
            // than 1 disables it.
            int _pref = PlayerPrefs.GetInt("BackgroundSound", 1);
            if(_pref == 1)
            {
                return true;
            }
            return false;
        }
        private bool ChkCanPlayEffect()
        {
            int _pref = PlayerPrefs.GetInt("EffectSound", 1);
            if(_pref == 1)
            {
                return true;
            }
            return false;
        }
		private void Awake()
		{
			if (instance != null)
			{
                UtilG.LogWarning("已经存在一个Sound!");
                Destroy(this);
                return;
			}
			instance = this;
            mTf = transform;
            mGo = gameObject;
		}
	}
}
