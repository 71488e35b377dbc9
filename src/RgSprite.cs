/*
 * Shows one sprite from an atlas that is loaded asynchronously through RgAsset. Show sets the
 * sprite name at once, drops the earlier atlas reference and registers a load-end listener. When
 * the load ends, the listener assigns the atlas and sizes the sprite to its own pixels. It then
 * applies each width, height, colour, alpha, pivot and scale value stored earlier in a ds* pair
 * whose value flag is true, and clears that flag. The chained setters return this RgSprite so
 * calls can be strung together.
 */
using UnityEngine;

namespace mivitia.VeldeTor
{
	// 图集中的一张图(UISprite); 图集异步读完前设的宽高/颜色等先记下, 读完后再用上
	public class RgSprite : RgView
	{
		protected UISprite mUISprite;

		protected override void InitRgView()
		{
			go = new GameObject("RgSprite");
			mUISprite = go.AddComponent<UISprite>();
			base.InitRgView();
		}

		//_path 图集路径, _name 图名(也是物体名)
		public override void Show(string _path, string _name)
		{
			go.name = _name;
			// The name is set before the atlas arrives. Once the atlas is assigned, the sprite
			// with this name is drawn.
			mUISprite.spriteName = _name;
			// The old reference is released only when its listener has already taken it; a load
			// still under way is simply abandoned by nulling mAssetRef.
			if (mAssetRef != null && mAddedRef)
			{
				mAddedRef = false;
				mAssetRef.Release();
			}
			mAssetRef = null;
			// With an empty path the old atlas stays on the UISprite, mAssetRef stays null and no
			// listener is registered.
			if (string.IsNullOrEmpty(_path))
			{
				UtilG.Log("路径有问题. _path = " + _path + ", _name = " + _name);
				return;
			}
			mAssetRef = RgAsset.instance.GetRef(_path, typeof(GameObject), AssetType.UIAtlas);
			mAssetRef.RegisterListener(RgAsset.ListenerType.End, delegate(RgAsset.Ref _ref)
				{
					// A later Show changes mAssetRef, so a load that ends late cannot overwrite
					// the newer atlas.
					if (go == null || mAssetRef != _ref)
					{
						return;
					}
					GameObject tAtlasGo = _ref.GetAsset(true) as GameObject;
					mAddedRef = true;
					UIAtlas tAtlas = tAtlasGo != null ? tAtlasGo.GetComponent<UIAtlas>() : null;
					// A missing UIAtlas is only logged; a null atlas is still assigned and
					// mHasView still becomes true.
					if (tAtlas == null)
					{
						UtilG.Log("tAtlas组件不存在, _path = " + _path + ", _name = " + _name);
					}
					mUISprite.atlas = tAtlas;
					mHasView = true;
					// MakePixelPerfect must come before the stored sizes, otherwise it would reset
					// a width or height that was set while loading.
					mUISprite.MakePixelPerfect();
					if ((bool)dsWidth.value) { Width = (float)dsWidth.key; dsWidth.value = false; }
					if ((bool)dsHeight.value) { Height = (float)dsHeight.key; dsHeight.value = false; }
					if ((bool)dsColor.value) { SetColor((Color)dsColor.key); dsColor.value = false; }
					if ((bool)dsAlpha.value) { SetAlpha((float)dsAlpha.key); dsAlpha.value = false; }
					if ((bool)dsAlign.value) { SetAlign((UIWidget.Pivot)dsAlign.key); dsAlign.value = false; }
					if ((bool)dsWHScale.value) { SetWHScale((float)dsWHScale.key); dsWHScale.value = false; }
				});
			mAssetRef.BeginLoad();
		}

		protected override UIWidget GetUIWidget()
		{
			return mUISprite;
		}

		public RgSprite SetStyle(UIBasicSprite.Type _type)
		{
			mUISprite.type = _type;
			return this;
		}

		public new RgSprite SetWH(float _width, float _height)
		{
			base.SetWH(_width, _height);
			return this;
		}

		public new RgSprite SetColor(uint _color)
		{
			base.SetColor(_color);
			return this;
		}

		public new RgSprite SetAlpha(float _alpha)
		{
			base.SetAlpha(_alpha);
			return this;
		}

		public void SetFillAmount(float _amount)
		{
			mUISprite.fillAmount = _amount;
		}

		public void SetFillAmountDir(UIBasicSprite.FillDirection _dir)
		{
			mUISprite.fillDirection = _dir;
		}

		//从 _from 填充到 _to, _duration 为 0 时立即到位
		public RgTweenFillAmount SetFillAmount(float _from, UIBasicSprite.FillDirection _dir, float _duration, float _to)
		{
			// The type is forced to Filled, because fillAmount has no visible effect on other
			// sprite types.
			mUISprite.type = UIBasicSprite.Type.Filled;
			mUISprite.fillDirection = _dir;
			mUISprite.fillAmount = _from;
			return RgTweenFillAmount.Begin(this, _duration, _to);
		}

		//从当前填充量开始
		public RgTweenFillAmount SetFillAmount(UIBasicSprite.FillDirection _dir, float _duration, float _to)
		{
			return SetFillAmount(mUISprite.fillAmount, _dir, _duration, _to);
		}
	}
}
