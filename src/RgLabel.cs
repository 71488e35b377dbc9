/*
 * Builds text views by cloning a shared UILabel template loaded once from Resources, then
 * assigning a bitmap font loaded from a Resources path. Fonts from the two fixed paths
 * "NGUI/Font/wryh" and "NGUI/Font/num" are kept in static fields after the first successful load
 * and reused by every label. Show sets the font and text with free resizing, while the
 * four-argument Show hands font, text, size and color to UILabel.Create. The other members adjust
 * effects, overflow, spacing and size on the wrapped UILabel, resizing its box collider where the
 * size changes.
 */
using UnityEngine;

namespace mivitia.VeldeTor
{


    public class RgLabel : RgView
    {
        //默认leavegoal的uifont
        static UIFont mDefaultUIFont = null;
        static UIFont mDefaultNumUIFont;
        //暂时UILabel的go缓存是用Load，因为优化目的是减少GC。而Resources.Load方式，真正的源文件存储在内存中，并不依靠Object的引用计数来释放内存，除非UnloadUnusedAssets调用。
        static Object mCachedUILabelTemplateGo;

        protected UILabel mUILabel;

        protected override void InitRgView()
        {
			if (mCachedUILabelTemplateGo == null)
			{
				// Loaded once for all labels; each label instantiates its own copy.
				mCachedUILabelTemplateGo = Resources.Load("NGUI/UITemplate/UILabel");
			}
			go = Object.Instantiate(mCachedUILabelTemplateGo) as GameObject;
	      	base.InitRgView();
            mUILabel = go.GetComponent<UILabel>();
        }

        public UILabel uiLabel { get { return mUILabel; } }

	   

        public override void Show(string _path, string _name)
        {
            //equals是值比较 没问题！
            if (string.IsNullOrEmpty(_path))
            {
                // An empty path leaves the label untouched and mHasView unchanged.
                return;
            }
            UIFont tUIFont = null;
            // A cache hit for the two fixed font paths skips Resources.Load.
            if (_path == "NGUI/Font/wryh")
            {
                if (mDefaultUIFont != null)
                {
                    tUIFont = mDefaultUIFont;
                }
            }
            else if (_path == "NGUI/Font/num")
            {
                if (mDefaultNumUIFont != null)
                {
                    tUIFont = mDefaultNumUIFont;
                }
            }

	        if (tUIFont == null)
	        {
		        // Other paths, or a fixed path not yet cached, load from Resources on each call.
		        GameObject tUIFontGo = (GameObject)Resources.Load(_path, typeof (GameObject));
		        if (tUIFontGo == null)
		        {
			        UtilG.Log("tUIFontGo不存在, _path = " + _path + ", _name = " + _name);
			        return;
		        }
		        tUIFont = tUIFontGo.GetComponent<UIFont>();
	        }


	        if(tUIFont == null)
            {
                UtilG.Log("tUIFont组件不存在");
                return;
            }
            // The first successful load for a fixed path fills its cache; later loads do not
            // replace it.
            if(_path == "NGUI/Font/wryh")
            {
                if (mDefaultUIFont == null)
                {
                    mDefaultUIFont = tUIFont;
                }
            }
            else if(_path == "NGUI/Font/num")
            {
                if (mDefaultNumUIFont == null)
                {
                    mDefaultNumUIFont = tUIFont;
                }
            }
            // Reached only after a font was found, so failed loads leave the view marked as not
            // shown.
            mHasView = true;
            mAddedRef = true;
            mUILabel.bitmapFont = tUIFont;
            mUILabel.autoResizeBoxCollider = true;
            mUILabel.text = _name;
            mUILabel.keepCrispWhenShrunk = UILabel.Crispness.Never;
            // ResizeFreely sizes the widget to the text, and MakePixelPerfect then snaps it.
            mUILabel.overflowMethod = UILabel.Overflow.ResizeFreely;
            mUILabel.MakePixelPerfect();
        }

        public void Show(string _path, string _name,int _fontSize,uint _color)
        {
            if (string.IsNullOrEmpty(_path))
            {
                return;
            }
            UIFont tUIFont = null;
            if (_path == "NGUI/Font/wryh")
            {
                if (mDefaultUIFont != null)
                {
                    tUIFont = mDefaultUIFont;
                }
            }
            else if (_path == "NGUI/Font/num")
            {
                if (mDefaultNumUIFont != null)
                {
                    tUIFont = mDefaultNumUIFont;
                }
            }

            if (tUIFont == null)
            {
                GameObject tUIFontGo = (GameObject)Resources.Load(_path, typeof(GameObject));
                if (tUIFontGo == null)
                {
                    UtilG.Log("tUIFontGo不存在, _path = " + _path + ", _name = " + _name);
                    return;
                }
                tUIFont = tUIFontGo.GetComponent<UIFont>();
            }


            if (tUIFont == null)
            {
                UtilG.Log("tUIFont组件不存在");
                return;
            }
            // Only the wryh font is stored here; the num font is read from the cache but stored
            // only by the two-argument Show.
            if (_path == "NGUI/Font/wryh")
            {
                if (mDefaultUIFont == null)
                {
                    mDefaultUIFont = tUIFont;
                }
            }

            mHasView = true;
            mAddedRef = true;
            mUILabel.Create(tUIFont, _name, _fontSize, _color);
        }

        public string Text
        {
            set
            {
                // Skips the assignment when the text is equal, so an unchanged value does not
                // touch the label.
                if (!mUILabel.text.Equals(value))
                {
                    mUILabel.text = value;
                }
            }
            get { return mUILabel.text; }
        }

        protected override UIWidget GetUIWidget()
        {
            // Lets the base view's widget operations act on this label.
            return mUILabel;
        }

        public void SetShadow(Color _color, float _w = 1, float _h = 1)
        {
            mUILabel.effectStyle = UILabel.Effect.Shadow;
            mUILabel.effectDistance = new Vector2(_w, _h);
            mUILabel.effectColor = _color;
        }

        public void SetShadow(uint _color = 0xFF, float _w = 1, float _h = 1)
        {
            // NGUIMath.HexToColor reads the value as 0xRRGGBBAA, so the default 0xFF is opaque
            // black.
            Color tColor = NGUIMath.HexToColor(_color);
            SetShadow(tColor, _w, _h);
        }

        public void SetOutline(Color _color, float _w = 1, float _h = 1)
        {
            mUILabel.effectStyle = UILabel.Effect.Outline;
            mUILabel.effectDistance = new Vector2(_w, _h);
            mUILabel.effectColor = _color;
        }

        public void SetOutline(uint _color = 0xFF, float _w = 1, float _h = 1)
        {
            Color tColor = NGUIMath.HexToColor(_color);
            SetOutline(tColor, _w, _h);
        }

        public void CancelOutline()
        {
            // Clears only an outline, so a shadow effect set by SetShadow stays.
            if (mUILabel.effectStyle == UILabel.Effect.Outline)
            {
                mUILabel.effectStyle = UILabel.Effect.None;
            }
        }

        /// <summary>
        /// 最大宽度 让高度自动换行
        /// </summary>
        /// <param name="_mw"></param>
        public RgLabel SetMaxWidth(int _mw)
        {
            // Fixes the width and lets the height grow as text wraps; returns this so calls can
            // chain.
            mUILabel.overflowMethod = UILabel.Overflow.ResizeHeight;
            mUILabel.width = _mw;
            return this;
        }

        public void SetMaxWidthAndHeight(int _mw, int _mh)
        {
            // Set on the label directly, not through Overflow, so autoResizeBoxCollider keeps its
            // earlier value.
            mUILabel.overflowMethod = UILabel.Overflow.ShrinkContent;
            mUILabel.width = _mw;
            mUILabel.height = _mh;
        }

        /// <summary>
        /// Label最大行数
        /// </summary>
        /// <param name="_value"></param>
        public void SetMaxLines(int _value)
        {
            mUILabel.overflowMethod = UILabel.Overflow.ResizeHeight;
            mUILabel.maxLineCount = _value;
        }

        public override void SetWH(float _width, float _height)
        {
            base.SetWH(_width, _height);
            // Runs after the base resize so the collider matches the new size.
            mUILabel.ResizeCollider();
        }

        public override void SetWHScale(float _scale)
        {
            base.SetWHScale(_scale);
            mUILabel.ResizeCollider();
        }

        public void SetGradient(uint _top, uint _bottom)
        {
            // Colors take 0xRRGGBBAA as in SetShadow; the gradient shows once applyGradient is
            // true.
            mUILabel.gradientTop = NGUIMath.HexToColor(_top);
            mUILabel.gradientBottom = NGUIMath.HexToColor(_bottom);
            mUILabel.applyGradient = true;
        }

        public int FontSize
        {
            set
            {
                mUILabel.fontSize = value;
            }
            get { return mUILabel.fontSize; }

        }

        public UILabel.Overflow Overflow
        {
            set
            {
                mUILabel.overflowMethod = value;
                // Growing and clamping modes keep the collider sized to the text; ShrinkContent
                // keeps the size set by hand.
                switch (mUILabel.overflowMethod)
                {
                    case UILabel.Overflow.ResizeFreely:
                    case UILabel.Overflow.ResizeHeight:
                    case UILabel.Overflow.ClampContent:
                        mUILabel.autoResizeBoxCollider = true;
                        break;
                    case UILabel.Overflow.ShrinkContent:
                        mUILabel.autoResizeBoxCollider = false;
                        break;
                }
            }
            get { return mUILabel.overflowMethod; }
        }

        public int SpacingX
        {
            set
            {
                if (mUILabel.spacingX != value)
                {
                    mUILabel.spacingX = value;
                }
            }
            get { return mUILabel.spacingX; }
        }

        public int SpacingY
        {
            set
            {
                if (mUILabel.spacingY != value)
                {
                    mUILabel.spacingY = value;
                }
            }
            get { return mUILabel.spacingY; }
        }

        public void SetSpacling(int _x, int _y)
        {
            // Unlike the properties around it, checks mUILabel for null first.
            if (mUILabel != null)
            {
                mUILabel.spacingX = _x;
                mUILabel.spacingY = _y;
            }
        }

        public FontStyle FontStyle
        {
            set
            {
                if (mUILabel.fontStyle != value)
                {
                    mUILabel.fontStyle = value;
                }
            }
            get
            {
                return mUILabel.fontStyle;
            }
        }

        public NGUIText.Alignment Alignment
        {
            set
            {
                if (mUILabel != null)
                {
                    mUILabel.alignment = value;
                }

            }
            get
            {
                return NGUIText.Alignment.Automatic;

            }
        }
    }
}
