/*
 * Create attaches the component. Each Update applies that frame's fraction of the total yaw, pitch
 * and rise, and when DURATION has passed the component removes itself and then calls the callback.
 */
using UnityEngine;

namespace mivitia.VeldeTor
{
	// 物体(摄像机)绕一点转动: 水平转 _angleY 度, 俯仰 _angleX 度, 同时升高 _distY, 用时 DURATION 秒, 完成后回调
	public class ERot : MonoBehaviour
	{
		const float DURATION = 1f;

		Vector3 mCenter;
		float mAngleY;
		float mAngleX;
		float mDistY;
		float mLeftTime = DURATION;
		MDele.MCallback mCallback;

		public static ERot Create(Transform _tf, Vector3 _center, float _angleY, float _angleX, float _distY, MDele.MCallback _callback)
		{
			ERot tRot = _tf.gameObject.AddComponent<ERot>();
			tRot.mCenter = _center;
			tRot.mAngleY = _angleY;
			tRot.mAngleX = _angleX;
			tRot.mDistY = _distY;
			tRot.mCallback = _callback;
			return tRot;
		}

		void Update()
		{
			// The last step is cut to the time left, so the steps sum to exactly DURATION: with
			// 0.01 s left and a 0.02 s frame, only 0.01 s is applied.
			float tStep = Mathf.Min(Time.deltaTime, mLeftTime);
			mLeftTime -= tStep;
			float tRate = tStep / DURATION;
			Transform tTf = transform;
			tTf.RotateAround(mCenter, Vector3.up, mAngleY * tRate);
			// Pitch turns about the object's right axis as it stands after this frame's yaw.
			tTf.RotateAround(mCenter, tTf.rotation * Vector3.right, mAngleX * tRate);
			tTf.position = tTf.position + Vector3.up * (mDistY * tRate);
			if (mLeftTime <= 0f)
			{
				Destroy(this);
				if (mCallback != null)
				{
					mCallback();
				}
			}
		}
	}
}
