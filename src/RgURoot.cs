/*
 * Scales the UI root so that one UI unit equals one design pixel whatever the screen size. The
 * scale is recomputed every frame so a resolution change takes effect, but it is written only when
 * it differs.
 */
using UnityEngine;

namespace mivitia.VeldeTor
{
	// 界面根: 按设计高度缩放整个界面, 使界面坐标以设计像素为单位(正交 UI 摄像机半高为 Cam.CAMERA_VIEW_PORT_SIZE)
	public class RgURoot : MonoBehaviour
	{
		void Start()
		{
			UpdateScale();
		}

		void Update()
		{
			UpdateScale();
		}

		void UpdateScale()
		{
			// When screenToAppHeight equals twice CAMERA_VIEW_PORT_SIZE the scale is 1; a screen
			// needing twice that value halves it.
			float tScale = 2f * Cam.CAMERA_VIEW_PORT_SIZE / Cf.screenToAppHeight;
			Vector3 tLocalScale = new Vector3(tScale, tScale, tScale);
			// The comparison avoids writing the transform on every frame.
			if (transform.localScale != tLocalScale)
			{
				transform.localScale = tLocalScale;
			}
		}
	}
}
