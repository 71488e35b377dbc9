// Stand-in for Unity Standard Assets' ImageEffectBase: holds the effect's shader and the material made from it.
using UnityEngine;

public class ImageEffectBase : MonoBehaviour
{
	public Shader shader;
	private Material mMaterial;

	protected Material material
	{
		get
		{
			if (mMaterial == null)
			{
				mMaterial = new Material(shader);
			}
			return mMaterial;
		}
	}

	protected virtual void OnDisable()
	{
		if (mMaterial != null)
		{
			DestroyImmediate(mMaterial);
		}
	}
}
