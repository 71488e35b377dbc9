/*
 * Provides an abstract wrapper around an NGUI-based UI GameObject (aod): subclasses supply the
 * object and, through GetUIWidget, optionally a UIWidget, while this base class handles parenting,
 * asset-reference release, colliders, click listeners, transform access, tweens and dragging.
 * Until mHasView is true, the size and color setters also record the requested values in the ds*
 * KV fields, and the getters answer from those records, so values set before the widget exists can
 * be read back. SetParent links the view into an RgContainer's child list, and Dispose releases
 * the asset reference once and destroys the GameObject. The tween helpers start a tweener on aod,
 * keep it in a field and return it, so callers can adjust it with the static helpers at the end.
 */
using System;
using System.Collections.Generic;

using static mivitia.VeldeTor.DDS;

using Object = UnityEngine.Object;
using UnityEngine;

namespace mivitia.VeldeTor
{
    /// <summary>
    /// Concrete views must implement Show and override GetUIWidget to expose their widget;
    /// otherwise every widget-based member here does nothing.
    /// </summary>
    public abstract class RgView : RgIView
    {

        public const bool USE_UI_MODEL = true;
        #region 字段

        /// <summary>
        /// The wrapped GameObject; InitRgView reads it, and the tweens, colliders and drag
        /// components are all attached to it, so it must be assigned before InitRgView runs.
        /// </summary>
        protected GameObject aod;

        protected Transform mTf;

        /// <summary>
        /// Created once by GetEventLis through UIEventListener.Get and reused on later calls.
        /// </summary>
        protected UIEventListener mUIEeventListener;

        /// <summary>
        /// The collider last found by GetCollider, Get3DCollider or GetEventLis; RemoveCollider
        /// destroys only this one.
        /// </summary>
        protected Collider mCollider;


        /// <summary>
        /// Each tween field holds the tweener most recently started by the matching SetTween
        /// method; the methods that can skip starting one return the field as it already was.
        /// </summary>
        protected TweenColor mTweenColor;
        protected TweenScale mTweenScale;
        protected TweenPosition mTweenPos;
        protected TweenWidth mTweenWidth;
        protected TweenHeight mTweenHeight;
        protected RgTweenRotation mTweenRot;
        protected TweenVolume mTweenVolume;

        protected UIDragObject mDrag;
        protected UIDragScrollView mDragScrollView;

        /// <summary>
        /// mAddedRef records whether this view holds a count on mAssetRef; Dispose releases that
        /// count only when the flag is set.
        /// </summary>
        protected RgAsset.Ref mAssetRef;
        protected RgContainer mParent;

        protected bool mAddedRef;
        /// <summary>
        /// While false, the size, color and alpha setters record their values in the KV fields
        /// below, and Width, Height and GetColor read from those records instead of the widget.
        /// </summary>
        protected bool mHasView;

        /// <summary>
        /// Set by InitRgView to the runtime type name plus an underscore; a subclass named MyIcon
        /// gets "MyIcon_".
        /// </summary>
        protected string mPrefix = string.Empty;

        /// <summary>
        /// Public list of child views, filled by each child's SetParent(RgContainer) on its
        /// parent's list.
        /// </summary>
        public List<RgView> mChidrenList = new List<RgView>();

        /// <summary>
        /// In each KV, key holds the recorded value and value is set to true once a setter has
        /// stored it. Because of these defaults, an unset color reads as white and an unset width
        /// or height reads as 0.
        /// </summary>
        protected KV dsWidth = new KV(0f, false);            //宽度记录用的(若此时mHasView == false,则例外)
        protected KV dsHeight = new KV(0f, false);           //高度记录用的(若此时mHasView == false,则例外)
        protected KV dsAlpha = new KV(0f, false);            //透明度记录用的(若此时mHasView == false,则例外)
        protected KV dsColor = new KV(Color.white, false);          //颜色记录用的(若此时mHasView == false,则例外)
        protected KV dsAlign = new KV(UIWidget.Pivot.Center, false);  //对齐方式记录用的(若此时mHasView == false,则例外)

        protected KV dsWHScale = new KV(0f, false);          //新建宽高比记录用的(若此时mHasView == false,则例外)

        #endregion 字段


        #region 构造

        /// <summary>
        /// InitRgView is virtual and is called from the base constructor, so an override runs
        /// before any subclass constructor body.
        /// </summary>
        public RgView()
        {
            InitRgView();
        }

        #endregion 构造


        #region 属性

        public GameObject go
        {
            get { return aod; }
            protected set { aod = value; }
        }

        public Transform tf
        {
            get { return mTf; }
        }

        public Collider collider
        {
            get { return mCollider; }
        }

        public RgContainer parent
        {
            get { return mParent; }
        }

        #endregion 属性


        #region 方法

        public abstract void Show(string _path, string _name);

        /// <summary>
        /// Resets the local transform to identity and moves the object to the layer named Layer_UI;
        /// it dereferences aod, so aod must already be set when this runs.
        /// </summary>
        protected virtual void InitRgView()
        {
            mTf = aod.transform;
            mTf.localPosition = Vector3.zero;
            mTf.localScale = Vector3.one;
            mTf.localRotation = Quaternion.identity;
            mPrefix = GetType().Name + "_";
            aod.layer = LayerMask.NameToLayer("Layer_UI");
        }

        //add parent容器加入本对象
        public virtual void SetParent(RgContainer _parent)
        {
            // The view registers with the container first, even when the reparenting below is
            // skipped because aod or the container's transform is null; in that case mParent is
            // left unchanged.
            _parent.AddView(this);
            if (aod != null && _parent.tf != null)
            {
                aod.transform.parent = _parent.tf;

                aod.layer = _parent.tf.gameObject.layer;

                mParent = _parent;
                // Removing before adding keeps one entry per child and moves a re-parented child
                // to the end, e.g. [A,B] with A set again becomes [B,A].
                if (mParent.mChidrenList.Contains(this))
                {
                    mParent.mChidrenList.Remove(this);
                }
                mParent.mChidrenList.Add(this);

            }
            // Assigning transform.parent keeps the world pose, so the local position, scale and
            // rotation are reset here to sit at the parent's origin; this reset also runs when
            // reparenting was skipped.
            mTf.localPosition = Vector3.zero;
            mTf.localScale = Vector3.one;
            mTf.localRotation = Quaternion.identity;
        }

        /// <summary>
        /// This plain-transform overload only reparents and copies the layer; mParent, any child
        /// list and the local transform stay as they were, and _parent must not be null.
        /// </summary>
        public virtual void SetParent(Transform _parent)
        {
            if (aod != null)
            {
                aod.transform.parent = _parent;
                aod.layer = _parent.gameObject.layer;
            }
        }

        /// <summary>
        /// Clearing mAddedRef before Release means a second Dispose does not release again. The
        /// view is not removed from its former parent's mChidrenList here.
        /// </summary>
        public virtual void Dispose()
        {
            mParent = null;

            if (mAssetRef != null)
            {
                if (mAddedRef)
                {
                    mAddedRef = false;
                    mAssetRef.Release();//小心 刪除ref引用數量
                }
                mAssetRef = null;
            }
            if (aod != null)
            {
                GameObject.DestroyObject(aod);
            }
        }

        /// <summary>
        /// Forwards both flags to the asset reference, and does nothing when no reference is held,
        /// including after Dispose.
        /// </summary>
        public void SetRefAutoDispose(bool _autoRg, bool _autoSys)
        {
            if (mAssetRef != null)
            {
                mAssetRef.autoRgDispose = _autoRg;
                mAssetRef.autoSysDispose = _autoSys;
            }
        }

        public void SetFunctionKindAssetFlag(RgAsset.FunctionKindFlag _flag)
        {
            if (mAssetRef != null)
            {
                mAssetRef.functionKindFlag = _flag;
            }
        }

        /// <summary>
        /// The base returns null, so widget-based members are no-ops and Depth reads 0 unless a
        /// subclass overrides this.
        /// </summary>
        protected virtual UIWidget GetUIWidget() { return null; }

        /// <summary>
        /// Unlike the other setters, this one never records into dsAlign, so an alignment set
        /// without a widget is lost.
        /// </summary>
        public void SetAlign(UIWidget.Pivot _align)
        {
            UIWidget widget = GetUIWidget();
            if (widget != null)
            {
                widget.pivot = _align;
            }
        }


        /// <summary>
        /// The color is recorded only while mHasView is false, but it is applied to the widget
        /// whenever one exists.
        /// </summary>
        public virtual void SetColor(Color _color)
        {
            if (!mHasView) { dsColor.key = _color; dsColor.value = true; }
            UIWidget widget = GetUIWidget();
            if (widget != null)
            {
                widget.color = _color;
            }
        }

        /// <summary>
        /// NGUIMath.HexToColor reads the value as 0xRRGGBBAA; for example, 0xFF000080 gives red at
        /// alpha 128/255, about 0.5.
        /// </summary>
        public void SetColor(uint _color)
        {
            Color color = NGUIMath.HexToColor(_color);
            SetColor(color);
        }

        /// <summary>
        /// Without a view this returns the recorded dsColor (white until set); with a view but no
        /// widget it returns black.
        /// </summary>
        public virtual Color GetColor()
        {
            Color color = Color.black;
            if (!mHasView) { color = (Color)dsColor.key; }
            else
            {
                UIWidget widget = GetUIWidget();
                if (widget != null)
                {
                    color = widget.color;
                }
            }
            return color;
        }

        /// <summary>
        /// Keeps the current RGB and replaces only alpha, so white with 0.25 becomes (1,1,1,0.25);
        /// going through SetColor also updates dsColor while there is no view.
        /// </summary>
        public virtual void SetAlpha(float _alpha)
        {
            if (!mHasView) { dsAlpha.key = _alpha; dsAlpha.value = true; }
            Color temp = GetColor();
            temp.a = (_alpha);
            SetColor(temp);
        }

        /// <summary>
        /// AddWidgetCollider gives aod a collider fitted to its widget when it lacks one. The
        /// BoxCollider is then cached, and the result is null if the object's collider is of
        /// another type.
        /// </summary>
        public BoxCollider GetCollider()
        {
            NGUITools.AddWidgetCollider(aod);
            mCollider = aod.GetComponent<BoxCollider>();
            return mCollider as BoxCollider;
        }

        /// <summary>
        /// Adds a 3D BoxCollider before calling AddWidgetCollider, then caches whatever Collider
        /// component the object has.
        /// </summary>
        public Collider Get3DCollider()
        {
            BoxCollider bc = aod.GetComponent<BoxCollider>();
            if (bc == null)
            {
                bc = aod.AddComponent<BoxCollider>();
            }
            NGUITools.AddWidgetCollider(aod);
            mCollider = aod.GetComponent<Collider>();
            return mCollider;
        }

        /// <summary>
        /// Sets an absolute size; when no BoxCollider exists, one is added through
        /// AddWidgetCollider and its size is then overwritten with _vct.
        /// </summary>
        public void SetBoxCollider(Vector3 _vct)
        {
            if (aod != null)
            {
                BoxCollider bc = aod.GetComponent<BoxCollider>();
                if (bc != null)
                {
                    bc.size = _vct;
                }
                else
                {
                    NGUITools.AddWidgetCollider(aod);
                    bc = aod.GetComponent<BoxCollider>();
                    bc.size = _vct;
                }
            }
        }

        /// <summary>
        /// Multiplies the current size on every axis, e.g. (100,40,0) scaled by 1.5 becomes
        /// (150,60,0); a missing collider is added first and then scaled.
        /// </summary>
        public void SetScaleBoxCollider(float _scale)
        {
            if (aod != null)
            {
                BoxCollider bc = aod.GetComponent<BoxCollider>();
                if (bc != null)
                {
                    bc.size = bc.size * (_scale);
                }
                else
                {
                    NGUITools.AddWidgetCollider(aod);
                    bc = aod.GetComponent<BoxCollider>();
                    bc.size = bc.size * (_scale);
                }
            }
        }

        /// <summary>
        /// Adds the offset to x and y. The Vector2 result is widened to a Vector3 with z = 0, so
        /// (100,40,2) with offset (10,-4) becomes (110,36,0).
        /// </summary>
        public void SetOffsetBoxCollider(Vector2 _offset)
        {
            if (aod != null)
            {
                BoxCollider bc = aod.GetComponent<BoxCollider>();
                if (bc != null)
                {
                    UIWidget widget = GetUIWidget();
                    bc.size = new Vector2(bc.size.x + _offset.x, bc.size.y + _offset.y);
                }
                else
                {
                    NGUITools.AddWidgetCollider(aod);
                    bc = aod.GetComponent<BoxCollider>();
                    bc.size = new Vector2(bc.size.x + _offset.x, bc.size.y + _offset.y);
                }
            }
        }

        /// <summary>
        /// Adds a widget collider, caches the listener and can add press feedback. UIButtonScale
        /// enlarges the object to 1.05 on press, or scales _target to 1.02 instead, and
        /// UIButtonColor tints _target when one is given. Every call appends another onClick
        /// handler that plays the click sound, so N calls play it N times per click.
        /// </summary>
        public UIEventListener GetEventLis(bool _tween = true, bool _tweenColor = true, RgView _target = null)
        {
            NGUITools.AddWidgetCollider(aod);
            mCollider = aod.GetComponent<Collider>();

            if (mUIEeventListener == null)
            {
                mUIEeventListener = UIEventListener.Get(aod);
            }

            if (_tween && aod != null)
            {
                UIButtonScale button = aod.GetComponent<UIButtonScale>();
                if (button == null)
                {
                    button = aod.AddComponent<UIButtonScale>();
                }

                if (_target != null && _target.tf != null)
                {
                    button.tweenTarget = _target.tf;
                    button.pressed = new Vector3(1.02f, 1.02f, 1.02f);
                }
                else
                {
                    button.pressed = new Vector3(1.05f, 1.05f, 1.05f);
                }
                button.duration = 0.03f;
                // A unit hover factor leaves the size unchanged on hover, so only pressing
                // enlarges it.
                button.hover = Vector3.one;
            }

            if (_tweenColor && aod != null)
            {
                UIButtonColor button = aod.GetComponent<UIButtonColor>();
                if (button == null)
                {
                    button = aod.AddComponent<UIButtonColor>();
                }
                if (_target != null && _target.go != null)
                {
                    button.tweenTarget = _target.go;
                }
                button.duration = 0.05f;
            }

            mUIEeventListener.onClick += delegate (GameObject _go)
            {
                Sound.instance.Play("internalSound/Effect/main_all_click");
            };
            return mUIEeventListener;
        }

        /// <summary>
        /// Sets the absolute local scale; the float overload below multiplies instead.
        /// </summary>
        public virtual void SetScale(Vector3 _scale)
        {
            tf.localScale = _scale;
        }

        public virtual void SetScale(float _scale)
        {
            // Multiplies all three axes of the current scale, so calls compound: applying 2 twice
            // gives four times the original.
            tf.localScale = tf.localScale * (_scale);
        }

        /// <summary>
        /// The widget receives truncated ints (99.9 becomes 99), while the recorded KVs keep 99.9.
        /// </summary>
        public virtual void SetWH(float _width, float _height)
        {
            if (!mHasView)
            {
                dsWidth.key = _width; dsWidth.value = true;
                dsHeight.key = _height; dsHeight.value = true;
            }

            UIWidget widget = GetUIWidget();
            if (widget != null)
            {

                widget.width = (int)(_width);
                widget.height = (int)(_height);
            }
        }

        /// <summary>
        /// Scales the widget's current size instead of setting it, so 200x100 with 0.5 gives
        /// 100x50, each side truncated. The factor is recorded only while there is no view, but the
        /// widget is changed whenever it exists.
        /// </summary>
        public virtual void SetWHScale(float _scale) //此处宽高比图片真实的
        {
            if (!mHasView)
            {
                dsWHScale.key = _scale; dsWHScale.value = true;
            }

            UIWidget widget = GetUIWidget();
            if (widget != null)
            {
                widget.width = (int)(widget.width * _scale);
                widget.height = (int)(widget.height * _scale);
            }
        }

        /// <summary>
        /// Does nothing when mTf is null; the float overload below has no such check.
        /// </summary>
        public void SetPos(Vector3 _pos, bool _world = false)
        {
            if (mTf != null)
            {
                if (_world)
                    mTf.position = _pos;
                else
                    mTf.localPosition = _pos;
            }

        }

        public void SetPos(float _x, float _y, float _z = 0, bool _world = false)
        {
            if (_world)
                mTf.position = new Vector3(_x, _y, _z);
            else
                mTf.localPosition = new Vector3(_x, _y, _z);
        }

        /// <summary>
        /// Always returns the local position, even when the position was set in world space.
        /// </summary>
        public Vector3 GetPos()
        {
            return mTf.localPosition;
        }

        public void SetRot(Quaternion _qua, bool _world = false)
        {
            if (_world)
            {
                mTf.rotation = _qua;
            }
            else
            {
                mTf.localRotation = _qua;
            }
        }

        public Quaternion GetRot()
        {
            return mTf.localRotation;
        }

        /// <summary>
        /// The value round-trips through Euler angles, which Unity reports in the range 0..360, so
        /// setting -30 reads back as 330; the other two angles are re-derived from the quaternion
        /// and may come back as an equivalent triple.
        /// </summary>
        public float RX
        {
            get { return mTf.localRotation.eulerAngles.x; }
            set
            {
                Quaternion qua = mTf.localRotation;
                Vector3 vct = qua.eulerAngles;
                vct.x = value;
                qua.eulerAngles = (vct);
                mTf.localRotation = qua;
            }
        }

        public float RY
        {
            get { return mTf.localRotation.eulerAngles.y; }
            set
            {
                Quaternion qua = mTf.localRotation;
                Vector3 vct = qua.eulerAngles;
                vct.y = value;
                qua.eulerAngles = (vct);
                mTf.localRotation = qua;
            }
        }

        public float RZ
        {
            get { return mTf.localRotation.eulerAngles.z; }
            set
            {
                Quaternion qua = mTf.localRotation;
                Vector3 vct = qua.eulerAngles;
                vct.z = value;
                qua.eulerAngles = (vct);
                mTf.localRotation = qua;
            }
        }

        /// <summary>
        /// Rebuilds the local position while keeping the other two components; Y, Z, SX and SY
        /// follow the same pattern for their axis.
        /// </summary>
        public float X
        {
            get { return mTf.localPosition.x; }
            set { mTf.localPosition = new Vector3(value, mTf.localPosition.y, mTf.localPosition.z); }
        }

        public float Y
        {
            get { return mTf.localPosition.y; }
            set { mTf.localPosition = new Vector3(mTf.localPosition.x, value, mTf.localPosition.z); }
        }

        public float Z
        {
            get { return mTf.localPosition.z; }
            set { mTf.localPosition = new Vector3(mTf.localPosition.x, mTf.localPosition.y, value); }
        }

        public float SX
        {
            get { return mTf.localScale.x; }
            set { mTf.localScale = new Vector3(value, mTf.localScale.y, mTf.localScale.z); }
        }

        public float SY
        {
            get { return mTf.localScale.y; }
            set { mTf.localScale = new Vector3(mTf.localScale.x, value, mTf.localScale.z); }
        }

        /// <summary>
        /// Before the view exists, this reads and writes dsWidth; the cast needs a boxed float in
        /// key, which is what every writer in this class stores. With a view but no widget, the
        /// getter returns 0 and the setter does nothing.
        /// </summary>
        public virtual float Width
        {
            get
            {
                float width = 0f;
                if (!mHasView) { width = (float)dsWidth.key; }
                else
                {
                    UIWidget widget = GetUIWidget();
                    if (widget != null)
                    {
                        width = widget.width;
                    }
                }
                return width;
            }
            set
            {
                float temp = value;
                if (!mHasView) { dsWidth.key = temp; dsWidth.value = true; }
                UIWidget widget = GetUIWidget();
                if (widget != null)
                {
                    widget.width = (int)(temp);
                }
            }
        }

        /// <summary>
        /// Works like Width, using dsHeight and widget.height.
        /// </summary>
        public virtual float Height
        {
            get
            {
                float height = 0f;
                if (!mHasView) { height = (float)dsHeight.key; }
                else
                {
                    UIWidget widget = GetUIWidget();
                    if (widget != null)
                    {
                        height = widget.height;
                    }
                }
                return height;
            }
            set
            {
                float temp = value;
                if (!mHasView) { dsHeight.key = temp; dsHeight.value = true; }
                UIWidget widget = GetUIWidget();
                if (widget != null)
                {
                    widget.height = (int)(temp);
                }
            }
        }

        /// <summary>
        /// 设置深度深度
        /// </summary>
        public virtual int Depth
        {
            // Depth is never recorded: without a widget the getter returns 0 and the setter drops
            // the value.
            get
            {
                UIWidget widget = GetUIWidget();
                if (widget != null)
                    return widget.depth;
                return 0;
            }
            set
            {
                UIWidget widget = GetUIWidget();
                if (widget != null)
                {
                    widget.depth = value;
                }
            }
        }

        public bool active
        {
            // activeSelf reports the object's own flag, even when a parent is inactive.
            get { return aod.activeSelf; }
            set { aod.SetActive(value); }
        }


        /// <summary>
        /// Starts a color tween on aod toward the packed hex color; the default PingPong style runs
        /// back and forth until it is stopped.
        /// </summary>
        public virtual TweenColor SetTweenTowardColor(uint toColor, float duration = 1.0f, UITweener.Style tweenStyle = UITweener.Style.PingPong)
        {
            mTweenColor = TweenColor.Begin(aod, duration, NGUIMath.HexToColor(toColor));
            mTweenColor.style = tweenStyle;
            return mTweenColor;
        }

        public virtual TweenColor SetTweenTowardAlpha(float _toAlpha, float duration = 1.0f, UITweener.Style tweenStyle = UITweener.Style.PingPong)
        {
            // With a zero duration, the current color tween is destroyed first so it cannot keep
            // writing its own color, and the alpha is applied at once; the field is returned as it
            // was. Otherwise the tween keeps the current RGB and changes only alpha.
            if (duration == 0)
            {
                if (mTweenColor != null)
                {
                    Object.Destroy(mTweenColor);
                }
                SetAlpha(_toAlpha);
            }
            else
            {
                Color color = GetColor();
                color.a = (_toAlpha);
                mTweenColor = TweenColor.Begin(aod, duration, color);
                mTweenColor.style = tweenStyle;
            }
            return mTweenColor;
        }

        /// <summary>
        /// When there is no widget, this returns the previous mTweenWidth, which may be null;
        /// SetTweenTowardHeight behaves the same way.
        /// </summary>
        public TweenWidth SetTweenTowardWidth(int toWidth, float duration = 1.0f, UITweener.Style tweenStyle = UITweener.Style.PingPong)
        {
            UIWidget widget = GetUIWidget();
            if (widget != null)
            {
                mTweenWidth = TweenWidth.Begin(widget, duration, toWidth);
                mTweenWidth.style = tweenStyle;
            }
            return mTweenWidth;
        }

        public TweenHeight SetTweenTowardHeight(int toHeight, float duration = 1.0f, UITweener.Style tweenStyle = UITweener.Style.PingPong)
        {
            UIWidget widget = GetUIWidget();
            if (widget != null)
            {
                mTweenHeight = TweenHeight.Begin(widget, duration, toHeight);
                mTweenHeight.style = tweenStyle;
            }
            return mTweenHeight;
        }

        /// <summary>
        /// The offsets are relative to the current rotation; _positive is passed unchanged to
        /// RgTweenRotation.Begin.
        /// </summary>
        public RgTweenRotation SetTweenRot(float _offsetX, float _offsetY, float _offsetZ, float _duration = 1.0f, UITweener.Style _tweenStyle = UITweener.Style.PingPong, bool _positive = false)
        {
            mTweenRot = RgTweenRotation.Begin(aod, _duration, new Vector3(_offsetX, _offsetY, _offsetZ), _positive);
            mTweenRot.style = _tweenStyle;
            return mTweenRot;
        }

        /// <summary>
        /// Converts the absolute target into an offset from the current local Euler angles, e.g.
        /// current z 350 and target z 10 give an offset of -340, not +20.
        /// </summary>
        public RgTweenRotation SetTweenTowardRot(float _toX, float _toY, float _toZ, float _duration = 1.0f, UITweener.Style _tweenStye = UITweener.Style.PingPong)
        {
            Vector3 tar = new Vector3(_toX, _toY, _toZ);
            Vector3 temp = tar - tf.localEulerAngles;
            return SetTweenRot(temp.x, temp.y, temp.z, _duration, _tweenStye, false);
        }

        /// <summary>
        /// Multiplies only x and y and keeps z, so (1,1,1) with 1.2 tweens toward (1.2,1.2,1).
        /// </summary>
        public TweenScale SetTweenScale(float scale, float duration = 1.0f, UITweener.Style tweenStyle = UITweener.Style.PingPong)
        {
            Vector3 scal = mTf.localScale;
            scal.x = scal.x * (scale);
            scal.y = scal.y * (scale);
            mTweenScale = TweenScale.Begin(aod, duration, scal);
            mTweenScale.style = tweenStyle;
            return mTweenScale;
        }

        /// <summary>
        /// Sets x and y to the absolute value and keeps z; the XYZ variant below also sets z, and
        /// the Y variant sets only y.
        /// </summary>
        public TweenScale SetTweenTowardScale(float _toscale, float duration = 1.0f, UITweener.Style tweenStyle = UITweener.Style.PingPong)
        {
            Vector3 scal = mTf.localScale;
            scal.x = (_toscale);
            scal.y = (_toscale);
            mTweenScale = TweenScale.Begin(aod, duration, scal);
            mTweenScale.style = tweenStyle;
            return mTweenScale;
        }

        public TweenScale SetTweenTowardScaleXYZ(float _toscale, float duration = 1.0f, UITweener.Style tweenStyle = UITweener.Style.PingPong)
        {
            Vector3 scal = mTf.localScale;
            scal.x = (_toscale);
            scal.y = (_toscale);
            scal.z = (_toscale);
            mTweenScale = TweenScale.Begin(aod, duration, scal);
            mTweenScale.style = tweenStyle;
            return mTweenScale;
        }

        public TweenScale SetTweenTowardYScale(float _toscale, float duration = 1.0f, UITweener.Style tweenStyle = UITweener.Style.PingPong)
        {
            Vector3 scal = mTf.localScale;
            scal.y = (_toscale);
            mTweenScale = TweenScale.Begin(aod, duration, scal);
            mTweenScale.style = tweenStyle;
            return mTweenScale;
        }

        public TweenPosition SetTweenTowardPos(float _toX, float _toY, float duration = 1.0f, UITweener.Style tweenStyle = UITweener.Style.PingPong)
        {
            // Returns null without a transform; otherwise it keeps the current z and eases out.
            if (mTf == null)
                return null;

            Vector3 temp = mTf.localPosition;
            temp.x = (_toX);
            temp.y = (_toY);
            mTweenPos = TweenPosition.Begin(aod, duration, temp);
            mTweenPos.style = tweenStyle;
            mTweenPos.method = UITweener.Method.EaseOut;
            return mTweenPos;
        }

        /// <summary>
        /// A relative move: from local (10,0), distances (5,-5) tween toward (15,-5) with ease-out.
        /// </summary>
        public TweenPosition SetTweenPos(float _disX, float _disY, float duration = 1.0f, UITweener.Style tweenStyle = UITweener.Style.PingPong)
        {
            Vector3 temp = mTf.localPosition;
            temp.x = temp.x + (_disX);
            temp.y = temp.y + (_disY);
            mTweenPos = TweenPosition.Begin(aod, duration, temp);
            mTweenPos.style = tweenStyle;
            mTweenPos.method = UITweener.Method.EaseOut;
            return mTweenPos;
        }

        /// <summary>
        /// Moves only along z, and uses ease-in-out instead of the ease-out used by the x/y
        /// position tweens.
        /// </summary>
        public TweenPosition SetTweenPosZ(float _disZ, float duration = 1.0f, UITweener.Style tweenStyle = UITweener.Style.PingPong)
        {
            Vector3 temp = mTf.localPosition;
            temp.z = temp.z + (_disZ);
            mTweenPos = TweenPosition.Begin(aod, duration, temp);
            mTweenPos.style = tweenStyle;
            mTweenPos.method = UITweener.Method.EaseInOut;
            return mTweenPos;
        }

        /// <summary>
        /// The volume tween eases in, unlike the position tweens.
        /// </summary>
        public TweenVolume SetTweenTowardVolume(float _toVolume, float _duration = 1.0f, UITweener.Style _tweenStyle = UITweener.Style.PingPong)
        {
            mTweenVolume = TweenVolume.Begin(aod, _duration, _toVolume);
            mTweenVolume.style = _tweenStyle;
            mTweenVolume.method = UITweener.Method.EaseIn;
            return mTweenVolume;
        }

        /// <summary>
        /// Only destroys the component; mDrag keeps its reference, which Unity treats as null once
        /// the destruction completes.
        /// </summary>
        public void RemoveDrag()
        {
            if (mDrag != null)
            {
                Object.Destroy(mDrag);
            }
        }

        public virtual void RemoveCollider()
        {
            if (mCollider != null)
            {
                Object.Destroy(mCollider);
            }
        }

        /// <summary>
        /// Rebuilds the drag component with its current target, direction, momentum and panel
        /// restriction. Before that it removes any SpringPosition on the target and cancels
        /// movement, so no leftover motion continues. The drag effect is always reset to
        /// MomentumAndSpring, and the stored target must not be null.
        /// </summary>
        public void ResetDrag()
        {
            if (mDrag != null)
            {
                Transform _targetTf = mDrag.target;
                Vector3 _dragDirection = mDrag.dragMovement;
                float _force = mDrag.momentumAmount;
                bool _withinPanel = mDrag.restrictWithinPanel;
                SpringPosition sp = _targetTf.GetComponent<SpringPosition>();
                if (sp != null)
                {
                    Object.Destroy(sp);
                }
                mDrag.CancelMovement();
                Object.Destroy(mDrag);
                // Setting mDrag to null makes SetDrag add a fresh component instead of reusing the
                // one just destroyed.
                mDrag = null;
                SetDrag(_targetTf, _dragDirection, _force, _withinPanel, UIDragObject.DragEffect.MomentumAndSpring);
            }
            else
            {
                UtilG.LogWarning("拖动对象为空,重置错误 name = " + tf.name);
            }
        }

        /// <summary>
        /// Reuses any existing component and overwrites all its settings; when aod is null, nothing
        /// is added and mDrag is returned as it was.
        /// </summary>
        public UIDragObject SetDrag(Transform targetTf, Vector3 dragDirection, float force = 200f, bool withinPanel = true, UIDragObject.DragEffect dragEffect = UIDragObject.DragEffect.MomentumAndSpring)
        {
            if (aod != null)
            {
                NGUITools.AddWidgetCollider(aod);
                if (mDrag == null)
                {
                    mDrag = aod.AddComponent<UIDragObject>();
                }
                mDrag.target = targetTf;
                mDrag.dragMovement = dragDirection;
                mDrag.momentumAmount = force;
                mDrag.dragEffect = dragEffect;
                mDrag.restrictWithinPanel = withinPanel;
            }
            return mDrag;
        }

        /// <summary>
        /// Dragging moves the parent transform along y only; SetDragX uses x, and SetDragSelf moves
        /// this transform on all axes.
        /// </summary>
        public UIDragObject SetDragY()
        {
            return SetDrag(mTf.parent, new Vector3(0, 1, 0));
        }

        public UIDragObject SetDragX()
        {
            return SetDrag(mTf.parent, new Vector3(1, 0, 0));
        }

        public UIDragObject SetDragSelf()
        {
            return SetDrag(mTf, new Vector3(1, 1, 1));
        }

        /// <summary>
        /// Links this object's UIDragScrollView to the UIScrollView on _targetTf. A scroll view is
        /// configured only when it is created here; an existing one keeps its settings, and
        /// _scrollBar is then ignored.
        /// </summary>
        public UIDragScrollView SetDragScroll(Transform _targetTf, UIScrollView.Movement _movement = UIScrollView.Movement.Horizontal, float _momentumAmount = 100f, UIScrollView.DragEffect _dragEffect = UIScrollView.DragEffect.MomentumAndSpring, UIScrollBar _scrollBar = null)
        {
            if (aod != null)
            {
                NGUITools.AddWidgetCollider(aod);
                if (mDragScrollView == null)
                {
                    mDragScrollView = aod.AddComponent<UIDragScrollView>();
                }
                UIScrollView sc = _targetTf.GetComponent<UIScrollView>();
                if (sc == null)
                {
                    sc = _targetTf.gameObject.AddComponent<UIScrollView>();
                    sc.dragEffect = _dragEffect;
                    sc.iOSDragEmulation = true;
                    sc.movement = _movement;
                    sc.momentumAmount = _momentumAmount;
                    sc.disableDragIfFits = true;
                    sc.showScrollBars = UIScrollView.ShowCondition.WhenDragging;
                    if (_scrollBar != null)
                    {
                        // A scroll bar is attached only for Horizontal or Vertical movement, and
                        // its onChange is wired to OnScrollBar so moving the bar scrolls the view.
                        if (_movement == UIScrollView.Movement.Horizontal)
                        {
                            sc.horizontalScrollBar = _scrollBar;
                            EventDelegate.Add(_scrollBar.onChange, sc.OnScrollBar);
                        }
                        else if (_movement == UIScrollView.Movement.Vertical)
                        {
                            sc.verticalScrollBar = _scrollBar;
                            EventDelegate.Add(_scrollBar.onChange, sc.OnScrollBar);
                        }
                    }
                }
                mDragScrollView.scrollView = sc;
            }
            return mDragScrollView;
        }

        public UIDragScrollView SetDragScrollX()
        {
            // Uses the transform two levels up as the scroll view, so the object must have both a
            // parent and a grandparent.
            return SetDragScroll(mTf.parent.parent, UIScrollView.Movement.Horizontal, 100f, UIScrollView.DragEffect.MomentumAndSpring, null);
        }

        /// <summary>
        /// Pushes the local position outward toward the given edge or corner: left subtracts
        /// Cf.screenToAppOffsetWidth from x and right adds it, top adds Cf.screenToAppOffsetHeight
        /// to y and bottom subtracts it, and Center does nothing. With offsets 40 and 20, (0,0)
        /// under TopLeft becomes (-40,20).
        /// </summary>
        public void RegulateAdapter(UIWidget.Pivot _pivot)
        {
            Vector3 pos = GetPos();
            switch (_pivot)
            {
                case UIWidget.Pivot.Center:
                    break;
                case UIWidget.Pivot.TopLeft:
                    pos.x -= Cf.screenToAppOffsetWidth;
                    pos.y += Cf.screenToAppOffsetHeight;
                    break;
                case UIWidget.Pivot.Left:
                    pos.x -= Cf.screenToAppOffsetWidth;
                    break;
                case UIWidget.Pivot.BottomLeft:
                    pos.x -= Cf.screenToAppOffsetWidth;
                    pos.y -= Cf.screenToAppOffsetHeight;
                    break;
                case UIWidget.Pivot.Bottom:
                    pos.y -= Cf.screenToAppOffsetHeight;
                    break;
                case UIWidget.Pivot.BottomRight:
                    pos.x += Cf.screenToAppOffsetWidth;
                    pos.y -= Cf.screenToAppOffsetHeight;
                    break;
                case UIWidget.Pivot.Right:
                    pos.x += Cf.screenToAppOffsetWidth;
                    break;
                case UIWidget.Pivot.TopRight:
                    pos.x += Cf.screenToAppOffsetWidth;
                    pos.y += Cf.screenToAppOffsetHeight;
                    break;
                case UIWidget.Pivot.Top:
                    pos.y += Cf.screenToAppOffsetHeight;
                    break;
            }
            SetPos(pos);
        }

        /// <summary>
        /// These static helpers accept null, because several SetTween methods can return null.
        /// </summary>
        public static void SetTweenMethod(UITweener _tweener, UITweener.Method _method)
        {
            if (_tweener != null)
            {
                _tweener.method = _method;
            }
        }

        public static void SetTweenDelay(UITweener _tweener, float _delay)
        {
            if (_tweener != null)
            {
                _tweener.delay = _delay;
            }
        }

        public static void SetTweenDirection(UITweener _tweener, AnimationOrTween.Direction _direction)
        {
            if (_tweener != null)
            {
                switch (_direction)
                {
                    case AnimationOrTween.Direction.Forward:
                        _tweener.PlayForward();
                        break;
                    case AnimationOrTween.Direction.Reverse:
                        _tweener.PlayReverse();
                        break;
                    // Toggle flips the play direction, and ResetToBeginning then rewinds so
                    // playback restarts from the beginning in the new direction.
                    case AnimationOrTween.Direction.Toggle:
                        _tweener.Toggle();
                        _tweener.ResetToBeginning();
                        break;
                }
            }
        }

        /// <summary>
        /// Returns only an existing listener; unlike UIEventListener.Get it never adds one, so the
        /// result is null when the object has none.
        /// </summary>
        public static UIEventListener GetListener(GameObject _go)
        {
            return _go.GetComponent<UIEventListener>();
        }

        #endregion 方法

    }
}
