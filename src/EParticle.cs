/*
 * Create attaches this component. At Start it sets every child Animator, inactive ones included,
 * to speed and to scaled or unscaled updating. While leftTime is positive it counts down in the
 * matching time and destroys the whole GameObject at zero.
 */
using UnityEngine;

namespace mivitia.VeldeTor
{
	// 粒子特效物体的寿命与播放速度: leftTime 大于 0 时倒数, 到时删除特效物体
	public class EParticle : MonoBehaviour
	{
		/// <summary>
		/// Zero or a negative value disables the countdown, so the effect lives until removed
		/// elsewhere.
		/// </summary>
		public float leftTime = -1f;
		public float speed = 1f;

		bool mEffectedByTimeScale = true;

		//_effectedByTimeScale 为 false 时不受 Time.timeScale 影响(如暂停时的界面特效)
		public static EParticle Create(GameObject _go, bool _effectedByTimeScale)
		{
			EParticle tParticle = _go.AddComponent<EParticle>();
			tParticle.mEffectedByTimeScale = _effectedByTimeScale;
			return tParticle;
		}

		void Start()
		{
			foreach (Animator tAnimator in GetComponentsInChildren<Animator>(true))
			{
				tAnimator.speed = speed;
				tAnimator.updateMode = mEffectedByTimeScale ? AnimatorUpdateMode.Normal : AnimatorUpdateMode.UnscaledTime;
			}
		}

		void Update()
		{
			if (leftTime <= 0f)
			{
				return;
			}
			leftTime -= mEffectedByTimeScale ? Time.deltaTime : Time.unscaledDeltaTime;
			if (leftTime <= 0f)
			{
				Destroy(gameObject);
			}
		}
	}
}
