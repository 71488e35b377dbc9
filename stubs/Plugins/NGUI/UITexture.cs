// Replacement for NGUI's UITexture: a widget showing a whole texture.
using UnityEngine;

public class UITexture : UIBasicSprite
{
	public Texture mainTexture;

	// Simple and filled textures take the size of their texture.
	public override void MakePixelPerfect()
	{
		base.MakePixelPerfect();
		if (mainTexture == null || (type != Type.Simple && type != Type.Filled)) return;
		if (mainTexture.width > 0 && mainTexture.height > 0) SetSize(mainTexture.width, mainTexture.height);
	}
}
