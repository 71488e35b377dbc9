using UnityEngine;

namespace mivitia.VeldeTor
{
	// 场景摄像机上的过渡混合效果; 摄像机回到主场景时移除(Cam.SetSceneCamToMainScene)
	public class RgCameraBlend : MonoBehaviour
	{
	}
}
