/*
 * Shows one whole texture that is loaded asynchronously through RgAsset, using the same steps as
 * RgSprite. Show renames the object, drops the earlier texture reference and registers a load-end
 * listener. Only the latest listener assigns the texture, sizes it to its pixels and then applies
 * any width, height, colour, alpha, pivot or scale values stored while loading.
 */
using UnityEngine;

namespace mivitia.VeldeTor
{
	// 一张整图(UITexture); 图异步读完前设的宽高/颜色等先记下, 读完后再用上
	public class RgTexture : RgView
	{
		protected UITexture mUITexture;

		protected override void InitRgView()
		{
			go = new GameObject("RgTexture");
			mUITexture = go.AddComponent<UITexture>();
			base.InitRgView();
		}

		//_path 图的路径, _name 图名(也是物体名)
		public override void Show(string _path, string _name)
		{
			go.name = _name;
			// The reference is released only if the listener already took it. A load still under
			// way is abandoned by nulling mAssetRef, and its late callback fails the check below.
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
			mAssetRef = RgAsset.instance.GetRef(_path, typeof(Texture), AssetType.UITexture);
			mAssetRef.RegisterListener(RgAsset.ListenerType.End, delegate(RgAsset.Ref _ref)
				{
					if (go == null || mAssetRef != _ref)
					{
						return;
					}
					// A missing texture is logged but not treated as fatal; mHasView still becomes
					// true, so later setters apply directly.
					mUITexture.mainTexture = _ref.GetAsset(true) as Texture;
					mAddedRef = true;
					if (mUITexture.mainTexture == null)
					{
						UtilG.Log("图不存在, _path = " + _path + ", _name = " + _name);
					}
					mHasView = true;
					// Sizing to the texture's pixels comes first, so that stored width and height
					// override it.
					mUITexture.MakePixelPerfect();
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
			return mUITexture;
		}

		//_border 九宫格的左, 下, 右, 上边宽
		public void SetStyle(UIBasicSprite.Type _type, Vector4 _border)
		{
			mUITexture.type = _type;
			// The border matters only for the Sliced and Tiled types; it is set here together with
			// the type.
			mUITexture.border = _border;
		}
	}
}
