// Replacement for NGUI's UITexture: a widget showing a whole texture.
using UnityEngine;

public class UITexture : UIBasicSprite
{
	public Texture mainTexture;
	// Left, bottom, right and top widths of a sliced texture's nine-slice border.
	public Vector4 border;

	// Simple and filled textures take the size of their texture.
	public override void MakePixelPerfect()
	{
		base.MakePixelPerfect();
		if (mainTexture == null || (type != Type.Simple && type != Type.Filled)) return;
		if (mainTexture.width > 0 && mainTexture.height > 0) SetSize(mainTexture.width, mainTexture.height);
	}
}
