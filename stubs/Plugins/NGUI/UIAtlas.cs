// Replacement for NGUI's UIAtlas: a plain asset holding its sprites and texture.
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
	public List<UISpriteData> spriteList = new List<UISpriteData>();
	public Texture texture;

	internal UISpriteData GetSprite(string _name)
	{
		for (int i = 0; i < spriteList.Count; ++i)
		{
			if (spriteList[i].name == _name) return spriteList[i];
		}
		return null;
	}
}
