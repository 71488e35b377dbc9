// Stand-in for UnityEngine.Camera: keeps its settings and projects points with a plain full-screen projection; draws nothing.
using System;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;
		public float orthographicSize = 5f;
		public bool isOrthoGraphic;
		public float depth;
		public int cullingMask = -1;
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);

		float aspect { get { return (float)Screen.width / Screen.height; } }

		public static Camera[] allCameras
		{
			get { return Array.ConvertAll(FindObjectsOfType(typeof(Camera)), _o => (Camera)_o); }
		}

		// 视口坐标: x,y 为 0..1, z 为到摄像机的距离
		public Vector3 WorldToViewportPoint(Vector3 _position)
		{
			Vector3 tLocal = Quaternion.Inverse(transform.rotation) * (_position - transform.position);
			float tHalfH = HalfHeightAt(tLocal.z);
			return new Vector3(0.5f + tLocal.x / (tHalfH * aspect) * 0.5f, 0.5f + tLocal.y / tHalfH * 0.5f, tLocal.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 _position)
		{
			float tHalfH = HalfHeightAt(_position.z);
			Vector3 tLocal = new Vector3((_position.x - 0.5f) * 2f * tHalfH * aspect, (_position.y - 0.5f) * 2f * tHalfH, _position.z);
			return transform.position + transform.rotation * tLocal;
		}

		/// <summary>
		/// Screen points span the whole screen; Unity uses the camera's pixel rect, so a camera
		/// with a partial viewport maps differently there.
		/// </summary>
		public Vector3 WorldToScreenPoint(Vector3 _position)
		{
			Vector3 tV = WorldToViewportPoint(_position);
			return new Vector3(tV.x * Screen.width, tV.y * Screen.height, tV.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 _position)
		{
			return ViewportToWorldPoint(new Vector3(_position.x / Screen.width, _position.y / Screen.height, _position.z));
		}

		float HalfHeightAt(float _distance)
		{
			if (isOrthoGraphic) return orthographicSize;
			return _distance * (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
		}
	}
}
