/*
 * Scores a card for AI play. InitWeight gives the card one CardWeight per FactorEnum value and
 * computes them, UpdateWeight recomputes each through Calculate, and GetTotalWeightValue sums
 * them. Cure cards are those whose AttackStyle is 2.
 */
using UnityEngine;
using System;

namespace mivitia.VeldeTor
{
	// 卡牌权重: 由AI出牌时(敌方, 或我方自动), 各因素得分之和最高的卡先出, 总分为负的卡暂不出
	public class CardWeight
	{
		public enum FactorEnum
		{
			Consumption,	//耗能越多的卡效果越强
			Cure,			//治疗卡: 友方伤得越重越高, 都没怎么受伤时为负
			Range,			//群体卡: 目标越多越高
			Element,		//攻击卡: 克制敌方前排加分, 被克制减分
			OwnerDanger,	//持有者血少时, 趁他还活着先出
		}

		public FactorEnum factorEnum;
		public int value;

		public static void InitWeight(UCard _ucard)
		{
			// Clearing first keeps exactly one entry per factor when this is called again.
			_ucard.weightDic.Clear();
			foreach (FactorEnum tFactor in Enum.GetValues(typeof(FactorEnum)))
			{
				_ucard.weightDic.Add(tFactor, new CardWeight() { factorEnum = tFactor });
			}
			UpdateWeight(_ucard);
		}

		public static void UpdateWeight(UCard _ucard)
		{
			foreach (CardWeight tWeight in _ucard.weightDic.Values)
			{
				tWeight.value = tWeight.Calculate(_ucard);
			}
		}

		public static int GetTotalWeightValue(UCard _ucard)
		{
			int tTotal = 0;
			foreach (CardWeight tWeight in _ucard.weightDic.Values)
			{
				tTotal += tWeight.value;
			}
			return tTotal;
		}

		int Calculate(UCard _ucard)
		{
			RDSkill tRdSkill = _ucard.dSkill.rdSkill;
			PolicyCenter tCenter = _ucard.policyCardUser.policyCenter;
			bool tCure = tRdSkill.AttackStyle() == 2;
			switch (factorEnum)
			{
			case FactorEnum.Consumption:
				// Three consumption scores 30.
				return tRdSkill.consumption * 10;
			case FactorEnum.Cure:
				if (!tCure)
				{
					return 0;
				}
				float tLost = 0;
				foreach (Unit tUnit in tCenter.unitList)
				{
					if (tUnit.aUnit.ChkAlive() && tUnit.dUnit.hpBase > 0)
					{
						// Keeps the largest lost-hp fraction among living allies with a positive
						// hpBase.
						tLost = Mathf.Max(tLost, 1 - tUnit.dUnit.hpLeft / tUnit.dUnit.hpBase);
					}
				}
				// With under a fifth lost, the card is held back with -100; otherwise a 0.6 loss
				// scores 60.
				return tLost < 0.2f ? -100 : Mathf.RoundToInt(tLost * 100);
			case FactorEnum.Range:
				if (!tRdSkill.AttackRange())
				{
					return 0;
				}
				int tCount = 0;
				foreach (Unit tUnit in (tCure ? tCenter : tCenter.opponentPolicyCenter).unitList)
				{
					if (tUnit.aUnit.ChkAlive())
					{
						tCount++;
					}
				}
				// Four living targets score 30, and a single one scores 0.
				return (tCount - 1) * 10;
			case FactorEnum.Element:
				Unit tFront = tCure ? null : tCenter.opponentPolicyCenter.frontUnit;
				return tFront == null ? 0 : Cf.CheckAdditiveEffect(tRdSkill.element, tFront.dUnit.rdunit.element) * 20;
			case FactorEnum.OwnerDanger:
				DUnit tOwner = _ucard.owner.dUnit;
				// Adds 30 while the owner is below 30% of base hp.
				return tOwner.hpLeft < tOwner.hpBase * 0.3f ? 30 : 0;
			}
			return 0;
		}
	}
}
