/*
 * Forwards Unity's Start, Update and OnDestroy to events, and on each Update runs three callback
 * lists after EventUpdate: one-shot delays counted in unscaled seconds, repeating timed callbacks,
 * and one-shot delays counted in frames. Each entry is an MCallback holding a plain or a params
 * callback plus its timers. One-shot entries are removed before they run; timed entries stay until
 * UnRegisterUpdate removes them. Counting uses Time.unscaledDeltaTime, so pausing with
 * Time.timeScale does not hold these callbacks back.
 */
using System.Collections.Generic;
using UnityEngine;

namespace mivitia.VeldeTor
{




    public class RgMono : MonoBehaviour
    {
        public event MDele.MCallback EventStart;
        public event MDele.MCallback EventUpdate;
        public event MDele.MCallback EventDestroy;

        List<MCallback> mCallbackList = new List<MCallback>();
        List<MCallback> mUpdateCallbackList = new List<MCallback>();
        List<MCallback> mFrameDelayCallbackList = new List<MCallback>();

        float mDeltaForExpired = 0;
        #region MonoBehaviour.
        void Start()
        {
            if (EventStart != null)
            {
                EventStart();
            }
        }

        void OnDestroy()
        {
            if (EventDestroy != null)
            {
                EventDestroy();
            }
        }

        void Update()
        {
            if (EventUpdate != null)
            {
                EventUpdate();
            }
            // The count is taken after EventUpdate, so entries added there are checked this frame,
            // while entries added by a running callback land past the count and wait for the next
            // frame.
            int tCuttentCount = mCallbackList.Count;
            for (int i = 0; i < tCuttentCount; i++)
            {
                MCallback value = mCallbackList[i];
                value.mDeltaTime -= Time.unscaledDeltaTime;
                if (value.mDeltaTime <= 0)
                {
                    // Removed before Process runs, so a callback that throws is not retried next
                    // frame; i and the count step back so the loop stays on the entry that moved
                    // into this slot.
                    mCallbackList.Remove(value);
                    i--;
                    tCuttentCount--;
                    value.Process();
                }
            }

            tCuttentCount = mUpdateCallbackList.Count;
            // Also bounded by the live count because a callback may unregister itself and shorten
            // the list.
            for (int i = 0; i < tCuttentCount && i < mUpdateCallbackList.Count; i++)
            {
                MCallback value = mUpdateCallbackList[i];
                value.mDeltaTime -= Time.unscaledDeltaTime;
                if (value.mDeltaTime <= 0)
                {
                    // Restarts at the full interval and drops any overshoot: with a 1 s round and
                    // a frame ending at -0.02 s, the next call comes a full second later.
                    value.mDeltaTime = value.mRoundTime;
                    if (value.mCallback != null)
                    {
                        value.mCallback();
                    }
                }
            }

            tCuttentCount = mFrameDelayCallbackList.Count;
            for (int i = 0; i < tCuttentCount; i++)
            {
                MCallback value = mFrameDelayCallbackList[i];
                // A delay of 2 reaches 1 on the first Update and 0 on the second, where it runs; 0
                // or less runs on the first Update.
                value.mDelayFrame--;
                if (value.mDelayFrame <= 0)
                {
                    mFrameDelayCallbackList.Remove(value);
                    i--;
                    tCuttentCount--;
                    value.Process();
                }
            }
        }
        #endregion

        public class MCallback
        {
            public MDele.MCallback mCallback;
            public MDele.MCallbackParams mParamsCallback;
            public object[] mParams;
            public float mDeltaTime;
            public float mRoundTime;
            public bool mImmediatelyProcess;
            public int mDelayFrame;

            public static MCallback Create(MDele.MCallback _callback, float _delay)
            {
                // The delay doubles as the round time, which the timed list reuses for repeats.
                return new MCallback { mCallback = _callback, mDeltaTime = _delay, mRoundTime = _delay };
            }

            public static MCallback CreateWithParams(MDele.MCallbackParams _paramCallback, float _delay, params object[] _params)
            {
                return new MCallback { mParamsCallback = _paramCallback, mDeltaTime = _delay, mRoundTime = _delay, mParams = _params };
            }

            public static MCallback CreateByFrame(MDele.MCallback _callback, int _delayFrame)
            {
                return new MCallback { mCallback = _callback, mDelayFrame = _delayFrame };
            }

            public static MCallback CreateWithParamsByFrame(MDele.MCallbackParams _paramCallback, int _delayFrame, params object[] _params)
            {
                return new MCallback { mParamsCallback = _paramCallback, mDelayFrame = _delayFrame, mParams = _params };
            }

            public bool Compare(MDele.MCallback _callback)
            {
                return mCallback == _callback;
            }

            public bool Compare(MDele.MCallbackParams _paramCallback)
            {
                return mParamsCallback == _paramCallback;
            }

            public void Process()
            {
                // Both kinds run if both are set; each factory method sets only one.
                if (mCallback != null)
                {
                    mCallback();
                }
                if (mParamsCallback != null)
                {
                    mParamsCallback(mParams);
                }
            }
        }

        public void RegisterDelay(MDele.MCallback _calllback, float _delayTime)
        {
            mCallbackList.Add(MCallback.Create(_calllback, _delayTime));
        }

        public void RegisterDelay(MDele.MCallbackParams _paramCallback, float _delayTime, params object[] _params)
        {
            mCallbackList.Add(MCallback.CreateWithParams(_paramCallback, _delayTime, _params));
        }

        public void RegisterFrameDelay(MDele.MCallback _calllback, int _delayFrame)
        {
            mFrameDelayCallbackList.Add(MCallback.CreateByFrame(_calllback, _delayFrame));
        }

        public void RegisterFrameDelay(MDele.MCallbackParams _paramCallback, int _delayFrame, params object[] _params)
        {
            mFrameDelayCallbackList.Add(MCallback.CreateWithParamsByFrame(_paramCallback, _delayFrame, _params));
        }

        /// <summary>
        /// 每隔_deltaTime秒，调用一次函数。_immediatelyProcess为true，立即调用一次函数。
        /// </summary>
        public void RegisterUpdate(MDele.MCallback _callback, float _deltaTime, bool _immediatelyProcess = false)
        {
            MCallback tMCallback = null;
            bool tHas = false;
            for (int i = 0; i < mUpdateCallbackList.Count; i++)
            {
                if (mUpdateCallbackList[i].Compare(_callback))
                {
                    tMCallback = mUpdateCallbackList[i];
                    // An existing entry gets a new interval but keeps its running countdown; a new
                    // one waits a full interval before its first call.
                    tMCallback.mRoundTime = _deltaTime;
                    tMCallback.mImmediatelyProcess = _immediatelyProcess;
                    tHas = true;
                }
            }
            if (!tHas)
            {
                tMCallback = MCallback.Create(_callback, _deltaTime);
                tMCallback.mImmediatelyProcess = _immediatelyProcess;
                mUpdateCallbackList.Add(tMCallback);
            }
            // Runs synchronously inside this call, once.
            if (tMCallback.mImmediatelyProcess)
            {
                tMCallback.mImmediatelyProcess = false;
                tMCallback.mCallback();
            }
        }

        public void UnRegisterUpdate(MDele.MCallback _callback)
        {
            for (int i = 0; i < mUpdateCallbackList.Count; i++)
            {
                // Matches by delegate equality, as in RegisterUpdate.
                if (mUpdateCallbackList[i].Compare(_callback))
                {
                    mUpdateCallbackList.RemoveAt(i);
                }
            }
        }
    }
}
