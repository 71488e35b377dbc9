/*
 * Each rendered frame, it pushes the desaturation amount and the three ramp offsets into the
 * shader material, then blits the source image through that material into the destination.
 */
using UnityEngine;

namespace mivitia.VeldeTor
{
	// 摄像机去色特效: desaturateAmount 为去色程度(0 原色, 1 全灰), rampOffsetR/G/B 为灰度渐变图各色的偏移
	public class DesaturateEffect : ImageEffectBase
	{
		public Texture textureRamp;
		public float desaturateAmount;
		public float rampOffsetR;
		public float rampOffsetG;
		public float rampOffsetB;

		void OnRenderImage(RenderTexture _source, RenderTexture _destination)
		{
			material.SetFloat("_Desat", desaturateAmount);
			material.SetFloat("_RampOffsetR", rampOffsetR);
			material.SetFloat("_RampOffsetG", rampOffsetG);
			material.SetFloat("_RampOffsetB", rampOffsetB);
			Graphics.Blit(_source, _destination, material);
		}
	}
}
