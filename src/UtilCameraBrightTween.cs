/*
 * Camera image effect that blits each frame through a material whose _Brightness is the public
 * brightness. It animates that value from src to dest over during seconds of unscaled time and
 * calls the callback once when finished.
 */
using UnityEngine;


namespace mivitia.VeldeTor
{
	[AddComponentMenu("Rg/UtilCameraBrightTween")]
    [RequireComponent(typeof(Camera))]
	public class UtilCameraBrightTween : ImageEffectBase
	{
		public float brightness = 1.0f;
		
		private float src = 1.0f;
		private float dest = 1.0f;
		private float during = 0.5f;
		
		private float deltaTime;
		private MDele.MCallback callback;

		// Do not remove this function, it is called by Unity.
		void Start ()
		{
			shader = Shader.Find("Rg/CameraShader");
		}

	    void OnRenderImage(RenderTexture source, RenderTexture destination)
	    {
	    	material.SetFloat("_Brightness", brightness);
	        Graphics.Blit(source, destination, material);
	    }
		
		public void Tween( float _src, float _dest, float _during, MDele.MCallback _callback ) {
			// Remaining time is chosen so the tween resumes from the current brightness:
			// brightness 0.5, src 0, dest 1 and during 2 give deltaTime 1. When src equals dest,
			// the division yields NaN or infinity, which the > 0 test also catches.
			src = _src;
			dest = _dest;
			during = _during;
			callback = _callback;
			enabled = true;
			
			// Z = during * (1 - (当前亮度 - 源亮度) / 目标亮度 - 源亮度)
			deltaTime = during * ( 1 - ( brightness - _src) / ( _dest - src ) );
			// 已在目标亮度: 由下一帧的 Update 结束并回调
			if( !( deltaTime > 0 ) ) {
				deltaTime = float.Epsilon;
			}
		}

		void Update ()
		{
			if( deltaTime > 0 ) {
				deltaTime -= Time.unscaledDeltaTime;
				// Mathf.Lerp clamps t to 0..1, so the last step lands on dest. Once deltaTime is ≤
				// 0 this block is skipped, so the callback fires once.
				brightness = Mathf.Lerp( src, dest, ( 1 - ( deltaTime / during ) ) );
				
				if( deltaTime <= 0 && callback != null  ) {
					callback();
				}
			}
		}
	}
}
