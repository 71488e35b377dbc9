/*
 * Runs a scripted intro. Create parents a new object under the summon object and snaps the scene
 * camera to a start pose. Update then flies the camera to an end pose while blending its rotation,
 * and shows the pet once the camera arrives. After SHOW_TIME seconds it calls the finish callback,
 * disposes the pet and destroys itself. mShowTime below zero marks the flying phase; zero or above
 * marks the showing phase.
 */
using UnityEngine;

namespace mivitia.VeldeTor
{
	// 新手开场(随召唤场景一起销毁): 镜头从主城外飞到召唤阵, 引导宠物在召唤阵现身, 然后回调
	public class ESenceGuide : MonoBehaviour
	{
		static readonly Vector3 CAM_FROM_POS = new Vector3(-620f, 25f, 361f);
		static readonly Vector3 CAM_FROM_ROT = new Vector3(2f, 125f, 0f);
		static readonly Vector3 CAM_TO_POS = new Vector3(-619.4f, 175.4f, 48.4f);
		static readonly Vector3 CAM_TO_ROT = new Vector3(22.7f, 92.9f, 0f);
		static readonly Vector3 PET_POS = new Vector3(-276.7f, 2.7f, 15f);
		static readonly Vector3 PET_ROT = new Vector3(-20f, -145f, 0f);
		const float PET_SCALE = 15f;
		const float FLY_SPEED = 200f;
		const float SHOW_TIME = 2f;

		RDUnit mUnit;
		MDele.MCallback mFinish;
		EPreFightUnit mPet;
		Transform mCamTf;
		float mShowTime = -1f;

		public static ESenceGuide Create(ESummon _summon, RDUnit _unit, MDele.MCallback _finish)
		{
			GameObject tGo = new GameObject("ESenceGuide");
			if (_summon != null)
			{
				// Parenting to the summon object means destroying that object also destroys this
				// guide and its Update.
				tGo.transform.parent = _summon.transform;
			}
			ESenceGuide tGuide = tGo.AddComponent<ESenceGuide>();
			tGuide.mUnit = _unit;
			tGuide.mFinish = _finish;
			tGuide.mCamTf = Cam.instance.cameraSceneTf;
			tGuide.mCamTf.position = CAM_FROM_POS;
			tGuide.mCamTf.localEulerAngles = CAM_FROM_ROT;
			return tGuide;
		}

		void Update()
		{
			if (mShowTime < 0f)
			{
				mCamTf.position = Vector3.MoveTowards(mCamTf.position, CAM_TO_POS, Time.deltaTime * FLY_SPEED);
				// Rate is the fraction of the path already covered, so the rotation lands on
				// CAM_TO_ROT when the position does. The path is about 346.9 units long, so at 200
				// units per second the flight takes about 1.7 seconds and the rate is about 0.5
				// after 0.87 seconds. The rate starts at 0 only because Create placed the camera
				// at CAM_FROM_POS.
				float tRate = 1f - Vector3.Distance(mCamTf.position, CAM_TO_POS) / Vector3.Distance(CAM_FROM_POS, CAM_TO_POS);
				mCamTf.rotation = Quaternion.Slerp(Quaternion.Euler(CAM_FROM_ROT), Quaternion.Euler(CAM_TO_ROT), tRate);
				if (EHomeScene.Precision(mCamTf.position, CAM_TO_POS))
				{
					// Snapping to the exact end rotation removes whatever the blend left over.
					mCamTf.localEulerAngles = CAM_TO_ROT;
					mShowTime = 0f;
					ShowPet();
				}
				return;
			}
			mShowTime += Time.deltaTime;
			if (mShowTime >= SHOW_TIME)
			{
				// The callback runs before the pet is disposed and the object destroyed. With no
				// unit, mPet stays null and only the callback and the destroy happen.
				if (mFinish != null)
				{
					mFinish();
				}
				if (mPet != null)
				{
					mPet.Dispose();
				}
				Destroy(gameObject);
			}
		}

		//引导宠物在召唤阵现身并播放胜利动作
		void ShowPet()
		{
			if (mUnit == null) return;
			mPet = EPreFightUnit.Create(Vector3.zero, null, null, mUnit, true, PET_POS.x, PET_POS.y, PET_POS.z, PET_SCALE / 100f, false, true, false);
			MDele.MCallback tPlace = delegate ()
			{
				UtilG.SetTreeLayer(mPet.tf, "Layer_Unit");
				mPet.tf.position = PET_POS;
				mPet.tf.localScale = new Vector3(PET_SCALE, PET_SCALE, PET_SCALE);
				mPet.tf.localEulerAngles = PET_ROT;
				mPet.SetWinAnim();
			};
			// If the model has not finished loading, placement is deferred to initCallBack instead
			// of running now.
			if (mPet.loadCompleted)
			{
				tPlace();
			}
			else
			{
				mPet.initCallBack += tPlace;
			}
		}
	}
}
