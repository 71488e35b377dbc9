/*
 * Builds and fronts a PolicyCardUser component for one camp. Create stores the PolicyCenter and
 * then runs Init, which adds the component to the center's GameObject when the camp is We or
 * Enemy. Every other public method forwards to that component. For any other camp no component is
 * added, and only Dispose checks for that.
 */
using UnityEngine;
using mivitia.VeldeTor;

namespace mivitia.VeldeTor
{
	/// <summary>
	/// 卡牌策略
	/// </summary>
	public class PolicyCard 
	{
		private PolicyCenter mPolicyCenter;
		
		public PolicyCardUser policyCardUser;

		private PolicyCard()
		{
		}

		public static PolicyCard Create(PolicyCenter _policyCenter)
		{
			PolicyCard r = new PolicyCard();

			// The center must be stored before Init, which reads its camp and GameObject.
			r.mPolicyCenter = _policyCenter;
			
			r.Init();

			return r;
		}

		private void Init()
		{
			DCamp.CampEnum v_campEnum = mPolicyCenter.campEnum;
			
			switch (v_campEnum) 
			{
				case DCamp.CampEnum.We:
					policyCardUser = mPolicyCenter.go.AddComponent<PolicyCardUser>();
					policyCardUser.Init(mPolicyCenter);

					break;
				case DCamp.CampEnum.Enemy:
					Cf.MapOrCityEnum v_mapOrCity = Dt.inst.mapOrCity;
					switch (v_mapOrCity) 
					{
						case Cf.MapOrCityEnum.Map:
						case Cf.MapOrCityEnum.City:
						case Cf.MapOrCityEnum.PVC:
							policyCardUser = mPolicyCenter.go.AddComponent<PolicyCardUser>();
							policyCardUser.Init(mPolicyCenter);

							break;
						default:
							policyCardUser = mPolicyCenter.go.AddComponent<PolicyCardUser>();
							policyCardUser.Init(mPolicyCenter);

							break;
					}
					break;
				default:
					break;
			}
		}





		public void Dispose()
		{
			if(policyCardUser != null)
			{
				GameObject.Destroy(policyCardUser);
			}
		}

		public void InitCard()
		{
			policyCardUser.InitCard();
		}


		public void SendCardFromLib()
		{
			policyCardUser.SendCardFromLib();
		}


		public void UpdateLockedBySameUnit(Unit _unit, Atk _attack)
		{
			policyCardUser.UpdateLockedBySameUnit(_unit, _attack);
		}

		public void UpdatePowerOffset(int _offset)
		{
			policyCardUser.UpdatePowerOffset(_offset);
		}

		public void UpdatePowerLimited(int _offset)
		{
			policyCardUser.UpdatePowerLimited(_offset);
		}

		public void UpdatePowerSpeed(float _rateOffset)
		{
			// The percentage is scaled to a fraction before it is added to the rate: 20 becomes
			// 0.2, so a rate of 1 grows to 1.2.
			policyCardUser.UpdatePowerSpeed(_rateOffset / 100);
		}
	}
}
