/*
 * Groups views under an empty GameObject: AddView reparents a child's transform, RemoveView
 * disposes it, and SetPanel can give the group an NGUI UIPanel. The Register methods route
 * callbacks to an RgMono component added to the object on first use, which runs per-frame updates,
 * delays in seconds or frames, and repeating timed updates; RgAnimation uses RegisterUpdate to
 * drive its frames. When no RgMono can be added because go is null, each Register method runs its
 * callback once at once instead of scheduling it.
 */
using UnityEngine;

namespace mivitia.VeldeTor
{


    public class RgContainer : RgView
    {
        int mBaseDepth = 0;
        RgMono mRgMono;
        UIPanel mUIPanel;

        /// <summary>
        /// Stores only the number; no widget depth is changed here.
        /// </summary>
        public override int Depth
        { set { mBaseDepth = value; } get { return mBaseDepth; } }

        public UIPanel uiPanel
        {
            get
            {
                // Cached after the first lookup; returns null until SetPanel has added a panel.
                if (mUIPanel == null)
                {
                    mUIPanel = go.GetComponent<UIPanel>();
                }
                return mUIPanel;
            }
        }

        protected override void InitRgView()
        {
            go = new GameObject();
            base.InitRgView();
        }

        public override void Show(string _path, string _name) { }

        public void AddView(RgView _view)
        {
            _view.tf.parent = mTf;
        }

        public void RemoveView(RgView _view)
        {
            // IsChildOf accepts any depth below mTf and mTf itself, so a view outside this
            // container is left alone.
            if (_view != null && _view.tf.IsChildOf(mTf))
            {
                _view.Dispose();
            }
        }

        public UIPanel SetPanel(bool _static = false)
        {
            UIPanel tPanel = go.GetComponent<UIPanel>();
            if (tPanel == null)
            {
                tPanel = go.AddComponent<UIPanel>();
                // The static flag is applied only to a newly added panel; an existing panel keeps
                // its setting.
                tPanel.widgetsAreStatic = _static;
            }
            return tPanel;
        }

        void TryAddRgMono()
        {
            // Adds the component once; later calls re-enable the existing one.
            if (mRgMono == null && go != null)
            {
                mRgMono = go.AddComponent<RgMono>();
            }
            else if (mRgMono != null)
            {
                mRgMono.enabled = true;
            }
        }

        public override void RemoveCollider()
        {
            // GetComponentsInChildren without arguments finds colliders on active objects only,
            // and they are disabled rather than removed.
            Collider[] tColliderArr = go.GetComponentsInChildren<Collider>();
            if (tColliderArr != null)
            {
                foreach (Collider tCollider in tColliderArr)
                {
                    tCollider.enabled = false;
                }
            }
        }

        public void RegisterUpdate(MDele.MCallback _update)
        {
            TryAddRgMono();
            if (mRgMono == null)
            {
                if (_update != null)
                {
                    _update();
                }
                return;
            }
            // Registering the same delegate twice makes it run twice per frame.
            mRgMono.EventUpdate += _update;
        }

        public void UnRegisterUpdate(MDele.MCallback _update)
        {
            // Leaves RgMono in place, so delays and timed updates keep running.
            if (mRgMono != null)
            {
                mRgMono.EventUpdate -= _update;
            }
        }

        public void RegisterDelay(MDele.MCallback _callback, float _delayTime = 0)
        {
            TryAddRgMono();
            if (mRgMono == null)
            {
                if (_callback != null)
                {
                    _callback();
                }
                return;
            }
            mRgMono.RegisterDelay(_callback, _delayTime);
        }

        public void RegisterDelay(MDele.MCallbackParams _callback, float _delayTime, params object[] _params)
        {
            TryAddRgMono();
            if (mRgMono == null)
            {
                if (_callback != null)
                {
                    _callback(_params);
                }
                return;
            }
            mRgMono.RegisterDelay(_callback, _delayTime, _params);
        }

        public void RegisterFrameDelay(MDele.MCallback _callback, int _frameDelay)
        {
            TryAddRgMono();
            if (mRgMono == null)
            {
                if (_callback != null)
                {
                    _callback();
                }
                return;
            }
            mRgMono.RegisterFrameDelay(_callback, _frameDelay);
        }

        public void RegisterFrameDelay(MDele.MCallbackParams _callback, int _frameDelay, params object[] _params)
        {
            TryAddRgMono();
            if (mRgMono == null)
            {
                if (_callback != null)
                {
                    _callback(_params);
                }
                return;
            }
            mRgMono.RegisterFrameDelay(_callback, _frameDelay, _params);
        }

        public void RegisterTimedUpdate(MDele.MCallback _callback, float _roundTime, bool _immediatelyProcess = false)
        {
            TryAddRgMono();
            if (mRgMono == null)
            {
                if (_callback != null)
                {
                    _callback();
                }
                return;
            }
            mRgMono.RegisterUpdate(_callback, _roundTime, _immediatelyProcess);
        }

        public void UnRegisterTimedUpdate(MDele.MCallback _callback)
        {
            if (mRgMono != null)
            {
                mRgMono.UnRegisterUpdate(_callback);
            }
        }

        public void RemoveMono()
        {
            if (mRgMono != null)
            {
                // Destroying the component drops every pending callback held in it; the next
                // Register call adds a new RgMono.
                MonoBehaviour.Destroy(mRgMono);
                mRgMono = null;
            }
        }
    }
}
