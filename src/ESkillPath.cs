/*
 * Moves an effect object toward a target's chest point every frame and fires the callback once on
 * arrival, after which Update returns at once.
 */
using UnityEngine;

namespace mivitia.VeldeTor
{
	// 弹道: 特效从施放者飞向目标, 到达时回调(远程攻击的伤害在此时结算)
	public class ESkillPath : MonoBehaviour
	{
		public Unit mTargetUnit;
		public Atk.Round.Result beenAttackedInfo;

		float mSpeed;
		bool mEffectedByPause;
		bool mArrived;
		Vector3 mTargetPos;
		MDele.MCallbackObj mCallback;

		public static ESkillPath Create(GameObject _go, Unit _from, Unit _to, float _speed, bool _effectedByPause, MDele.MCallbackObj _callback)
		{
			ESkillPath t = _go.AddComponent<ESkillPath>();
			t.mTargetUnit = _to;
			t.mSpeed = _speed;
			t.mEffectedByPause = _effectedByPause;
			t.mCallback = _callback;
			// With no target unit this starting position is the destination, so the path arrives
			// on its first Update.
			t.mTargetPos = _go.transform.position;
			return t;
		}

		void Update()
		{
			if (mArrived)
			{
				return;
			}
			if (mTargetUnit != null)
			{
				mTargetPos = mTargetUnit.mUnit.GetPositionByBlindingPos(Cf.BlindingPosition.ChestPoint);
			}
			// Pause-affected paths use scaled time; others keep moving while Time.timeScale is 0.
			// A speed of 0 or less jumps straight to the target.
			float tDelta = mEffectedByPause ? Time.deltaTime : Time.unscaledDeltaTime;
			Vector3 tPos = mSpeed > 0 ? Vector3.MoveTowards(transform.position, mTargetPos, mSpeed * tDelta) : mTargetPos;
			transform.position = tPos;
			if ((tPos - mTargetPos).sqrMagnitude < 0.0001f)
			{
				mArrived = true;
				if (mCallback != null)
				{
					mCallback(this);
				}
			}
		}
	}
}
