// Replacement for NGUI's UISprite: a widget showing one sprite of an atlas.
using UnityEngine;

public class UISprite : UIBasicSprite
{
	public UIAtlas atlas;
	public string spriteName;

	// Simple and filled sprites take the size of their sprite.
	public override void MakePixelPerfect()
	{
		base.MakePixelPerfect();
		if (atlas == null || (type != Type.Simple && type != Type.Filled)) return;
		UISpriteData tData = atlas.GetSprite(spriteName);
		if (tData != null && tData.width > 0 && tData.height > 0) SetSize(tData.width, tData.height);
	}
}
