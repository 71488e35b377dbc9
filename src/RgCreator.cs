/*
 * Factory for UI element wrappers. Each Create method builds a wrapper, attaches it to a parent,
 * places it and sets its depth and alignment, then calls Show with the asset or text. With an
 * RgContainer parent, depth is added to the parent's depth. With a Transform parent, depth is
 * absolute and the local transform is reset. The Color32 overloads pack the color into a uint and
 * call the uint overload.
 */
using UnityEngine;

namespace mivitia.VeldeTor
{
	// 界面元素工厂: 在父容器下建好元素, 摆到 (x, y), 深度为父容器深度加上 _depth
	public static class RgCreator
	{
		const string FONT_DEFAULT = "NGUI/Font/wryh";
		const int FONT_SIZE_DEFAULT = 20;
		const uint COLOR_DEFAULT = 0xFFFFFFFF;

		//界面(窗口)容器, 物体名为类名
		public static T Create<T>(RgContainer _parent, int _depth = 0) where T : RgContainer, new()
		{
			T tView = new T();
			tView.go.name = typeof(T).Name;
			tView.SetParent(_parent);
			// Relative depth: a parent at depth 10 with _depth 2 gives 12.
			tView.Depth = _parent.Depth + _depth;
			return tView;
		}

		/// <summary>
		/// Depth here is absolute, because a bare Transform carries no depth of its own.
		/// </summary>
		public static T Create<T>(Transform _parent, string _name, float _x, float _y, int _depth) where T : RgContainer, new()
		{
			T tView = new T();
			InitContainer(tView, _parent, _name, _x, _y, _depth);
			return tView;
		}

		/// <summary>
		/// The only helper that takes z; the others always place at z 0.
		/// </summary>
		public static RgContainer CreateContainer(RgContainer parent, string tfn, float x = 0f, float y = 0f, int depth = 0, float z = 0f)
		{
			RgContainer tCont = new RgContainer();
			tCont.go.name = tfn;
			tCont.SetParent(parent);
			tCont.SetPos(x, y, z);
			tCont.Depth = parent.Depth + depth;
			return tCont;
		}

		//挂在场景物体下的容器
		public static RgContainer CreateContainer(Transform parent, string tfn, float x = 0f, float y = 0f, int depth = 0)
		{
			RgContainer tCont = new RgContainer();
			InitContainer(tCont, parent, tfn, x, y, depth);
			return tCont;
		}

		//_bg 图集路径, _pic 图名, _adjustSize 大于 0 时按此比例缩放宽高
		public static RgSprite CreateSprite(RgContainer _parent, string _bg, string _pic, float _x = 0f, float _y = 0f, int _depth = 0, UIWidget.Pivot _pivot = UIWidget.Pivot.Center, float _adjustSize = 0f)
		{
			RgSprite tSprite = new RgSprite();
			InitView(tSprite, _parent, _x, _y, _depth, _pivot);
			tSprite.Show(_bg, _pic);
			// Scaling is applied only for positive values; the default 0 keeps the size Show
			// produced.
			if (_adjustSize > 0f)
			{
				tSprite.SetWHScale(_adjustSize);
			}
			return tSprite;
		}

		/// <summary>
		/// Same as the full overload with a centered pivot and no scaling.
		/// </summary>
		public static RgSprite CreateSprite(RgContainer _parent, string _bg, string _pic, float _x, float _y, int depth)
		{
			return CreateSprite(_parent, _bg, _pic, _x, _y, depth, UIWidget.Pivot.Center, 0f);
		}

		//_path 图集路径, 帧为图集中的全部图(按名排序)
		public static RgAnimation CreateAnimation(RgContainer _parent, string _path, float _x, float _y, int _depth, UIWidget.Pivot _pivot = UIWidget.Pivot.Center)
		{
			RgAnimation tAnim = new RgAnimation();
			InitView(tAnim, _parent, _x, _y, _depth, _pivot);
			// The frame name is the last path segment: "UI/Anim/fire" gives "fire". A path with no
			// '/' gives the whole string, since LastIndexOf returns -1 and Substring starts at 0.
			tAnim.Show(_path, _path.Substring(_path.LastIndexOf('/') + 1));
			return tAnim;
		}

		//_path 图的路径, _name 图名
		public static RgTexture CreateTexture(RgContainer _parent, string _path, string _name, float _x = 0f, float _y = 0f, int _depth = 0, UIWidget.Pivot _pivot = UIWidget.Pivot.Center)
		{
			RgTexture tTexture = new RgTexture();
			InitView(tTexture, _parent, _x, _y, _depth, _pivot);
			tTexture.Show(_path, _name);
			return tTexture;
		}

		//默认字体的文字, _color 为 0xRRGGBBAA
		public static RgLabel CreateText(RgContainer _parent, string _text, float _x, float _y, int _depth, int _fontSize = FONT_SIZE_DEFAULT, UIWidget.Pivot _pivot = UIWidget.Pivot.Center, float _adjustSize = 0f, uint _color = COLOR_DEFAULT)
		{
			// Fills in the default font path and forwards everything else.
			return CreateText(_parent, FONT_DEFAULT, _text, _x, _y, _depth, _fontSize, _pivot, _adjustSize, _color);
		}

		public static RgLabel CreateText(RgContainer _parent, string _text, float _x, float _y, int _depth, int _fontSize, UIWidget.Pivot _pivot, float _adjustSize, Color32 _color)
		{
			// Color32 has its own overloads so the uint defaults stay usable; this one packs the
			// color and forwards.
			return CreateText(_parent, FONT_DEFAULT, _text, _x, _y, _depth, _fontSize, _pivot, _adjustSize, ToHex(_color));
		}

		//_font 字体路径
		public static RgLabel CreateText(RgContainer _parent, string _font, string _text, float _x, float _y, int _depth, int _fontSize = FONT_SIZE_DEFAULT, UIWidget.Pivot _pivot = UIWidget.Pivot.Center, float _adjustSize = 0f, uint _color = COLOR_DEFAULT)
		{
			RgLabel tLabel = new RgLabel();
			InitView(tLabel, _parent, _x, _y, _depth, _pivot);
			tLabel.Show(_font, _text, _fontSize, _color);
			if (_adjustSize > 0f)
			{
				tLabel.SetWHScale(_adjustSize);
			}
			return tLabel;
		}

		public static RgLabel CreateText(RgContainer _parent, string _font, string _text, float _x, float _y, int _depth, int _fontSize, UIWidget.Pivot _pivot, float _adjustSize, Color32 _color)
		{
			return CreateText(_parent, _font, _text, _x, _y, _depth, _fontSize, _pivot, _adjustSize, ToHex(_color));
		}

		//输入框: _text 初始文字, _limit 最多字数
		public static RgInput CreateInput(RgContainer _parent, string _text, float _x, float _y, int _depth, int _fontSize, int _limit, UIWidget.Pivot _pivot = UIWidget.Pivot.Center)
		{
			RgInput tInput = new RgInput();
			InitView(tInput, _parent, _x, _y, _depth, _pivot);
			// Input boxes always use the default font; the font size is set after Show.
			tInput.Show(FONT_DEFAULT, _text);
			tInput.FontSize = _fontSize;
			tInput.SetMaxLimit(_limit);
			// Called last, after the text, size and limit are set.
			tInput.InitInput();
			return tInput;
		}

		/// <summary>
		/// Depth is read from _parent, so the parent must not be null; alignment is applied after
		/// the position.
		/// </summary>
		static void InitView(RgView _view, RgContainer _parent, float _x, float _y, int _depth, UIWidget.Pivot _pivot)
		{
			_view.SetParent(_parent);
			_view.SetPos(_x, _y, 0f);
			_view.Depth = _parent.Depth + _depth;
			_view.SetAlign(_pivot);
		}

		static void InitContainer(RgContainer _view, Transform _parent, string _name, float _x, float _y, int _depth)
		{
			_view.go.name = _name;
			_view.SetParent(_parent);
			// Local scale and rotation are reset so the new object does not keep values from its
			// creation.
			_view.tf.localPosition = new Vector3(_x, _y, 0f);
			_view.tf.localScale = Vector3.one;
			_view.tf.localRotation = Quaternion.identity;
			// Absolute depth, unlike InitView, which adds the parent's depth.
			_view.Depth = _depth;
		}

		static uint ToHex(Color32 _color)
		{
			// Packs the color as 0xRRGGBBAA: r 255, g 128, b 0, a 255 gives 0xFF8000FF.
			return ((uint)_color.r << 24) | ((uint)_color.g << 16) | ((uint)_color.b << 8) | _color.a;
		}
	}
}
