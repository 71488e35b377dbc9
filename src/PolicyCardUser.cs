/*
 * Runs one camp's card play during a fight: it builds a card library from the units' skills, deals
 * cards into hand slots, grows an energy pool each frame and, when the camp is not played by hand,
 * lets an AI play the highest-weighted card on a timer. Init must run first, then InitCard, then
 * SendCardFromLib to fill empty slots. Playing a card spends energy through UpdatePower and frees
 * its slot through OnCardAfterUse, while the PolicyCenter's team state decides whether affordable
 * cards are enabled.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using mivitia.VeldeTor;

namespace mivitia.VeldeTor
{
	/// <summary>
	/// 卡牌使用者
	/// </summary>
	public class PolicyCardUser : MonoBehaviour 
	{
		public DCamp.CampEnum campEnum = DCamp.CampEnum.We;

		/// <summary>
		/// 卡牌列表
		/// </summary>
		public List<UCard> cardList = new List<UCard>();
		/// <summary>
		/// 未使用的卡牌
		/// </summary>
		public List<UCard> cardInLibList = new List<UCard>();


		/// <summary>
		/// 能量值
		/// </summary>
		public float allPower = 10;
		/// <summary>
		/// 累加速度
		/// </summary>
		private float mAddSpeed = 0.6f;
		/// <summary>
		/// Effective growth per second is the base 0.6 times the rate, so a rate of 1.5 adds 0.9
		/// energy each second.
		/// </summary>
		private float addSpeed
		{
			get
			{
				return mAddSpeed * mAddSpeedRate;
			}
		}
		private float mAddSpeedRate = 1f;
		
		private float mTimeDeltaForOneSec;
		private float mTimeDeltaForAI;

		/// <summary>
		/// 用于强制战斗卡牌可用
		/// </summary>
		private bool mIsPowerGrowGuide = true;

		public PolicyCenter policyCenter;

		public bool usable;

		/// <summary>
		/// Hand slots, one per unit; a null entry is an empty slot that SendCardFromLib refills.
		/// </summary>
		public UCard[] cardInUseArr;

		private UMenu mMenu;
		
		public UCard selectedCard;
		
		public float curPower;

		private float mCachedCurPower;

		private bool mEnabledPowerGrow;
		public bool enabledPowerGrow
		{
			get
			{
				return mEnabledPowerGrow;
			}
			set
			{
				mEnabledPowerGrow = value;
			}
		}

		/// <summary>
		/// Set by UpdatePowerOffset(-1); makes the next card cost nothing and is cleared by
		/// UpdatePower.
		/// </summary>
		private bool mNextCardFreePower = false;

		
		void Update()
		{
			UpdateCardStateByPower();

			if(mEnabledPowerGrow)
			{
				if(Cf.IS_GUIDE)
				{
					// Growth pauses in this guide step up to index 6 and resumes after it; outside
					// the guide the flag keeps its last value.
					if(Cf.GUIDE_STEP == Cf.GuideStep.Step_one_one)
					{
						if(Cf.GUIDE_STEP_IDX <= 6)
						{
							mIsPowerGrowGuide = false;
						}
						else
						{
							mIsPowerGrowGuide = true;
						}
					}
					else
					{
						mIsPowerGrowGuide = true;
					}

				}
				
				if(mIsPowerGrowGuide)
				{
					// Growth is capped at allPower; at 60 frames per second and 0.6 per second,
					// each frame adds about 0.01.
					curPower = Mathf.Min(allPower, curPower + addSpeed * Time.deltaTime);
					
					// The menu is refreshed only when the integer part changes, for example from
					// 3.98 to 4.01, not on every frame.
					if(Mathf.FloorToInt(curPower) != Mathf.FloorToInt(mCachedCurPower))
					{
						if(campEnum == DCamp.CampEnum.We)
						{
							mMenu.UpdatePower(curPower, allPower);
						}
					}
					
					mCachedCurPower = curPower;
				}
			}

			if(!usable)
			{
				if(Time.frameCount % 5 == 0)
				{
					UpdateCardWeight();
				}
				
				mTimeDeltaForAI += Time.deltaTime;
				if(mTimeDeltaForAI >= mDeltaForAI)
				{
					// Subtracting the interval keeps the overshoot, so with an interval of 2 and
					// 2.3 seconds gathered, the next play comes 1.7 seconds later.
					mTimeDeltaForAI -= mDeltaForAI;
					
					if(!usable)
					{
						UseCardByAI();
					}
				}
			}
		}

		private float mDeltaForAI = 2f;
		
		
		public void Init(PolicyCenter _policyCenter) 
		{
			policyCenter = _policyCenter;
			
			campEnum = policyCenter.campEnum;
			
			if(campEnum == DCamp.CampEnum.We)
			{
				// The auto battle state is inverted: with auto on, the player does not play cards
				// and the AI takes over at a one-second pace.
				usable = !Dt.inst.cachedFightAutoState;
				
				UI.instance.uMain.uMenu.SetGameAuto();
				
				mDeltaForAI = 1;
			}
			else
			{
				usable = false;
				
				mDeltaForAI = 2;
			}
			
			mMenu = UI.instance.uMain.uMenu;
			
			for(int i=0; i<mMenu.mPointList.Count; i++)
			{
				float v_offsetX = 0;
				// Points are spread from -222 to 274: with allPower 10 the step is 496/9, about
				// 55.1, and index 9 lands at 274. This uses allPower before the We bonus below is
				// added.
				mMenu.mPointList[i].ChangePos(-222 + i * (496 / (allPower - 1)) + v_offsetX);
				
				if(i < allPower)
				{
					mMenu.mPointList[i].cont.active = true;
				}
				else
				{
					mMenu.mPointList[i].cont.active = false;
				}
			}
			
			
			if(campEnum == DCamp.CampEnum.We)
			{
				allPower = allPower + Dt.inst.dCub.powmax;
				
			}
		}
		
		public void InitCard()
		{
			InitCardLib();
			
			// One slot per unit, with at least one, so a team with no units still gets a single
			// slot.
			int v_cardInUseNum = Mathf.Max(1, policyCenter.unitList.Count);
			cardInUseArr = new UCard[v_cardInUseNum];
			
			if(campEnum == DCamp.CampEnum.We)
			{
				mMenu.InitCard();
			}
		}
		
		public void SendCardFromLib()
		{
			if(cardInLibList.Count == 0)
			{
				return;
			}

			Dictionary<UCard, int> v_dic = new Dictionary<UCard, int>();
			for(int i=0; i<cardInUseArr.Length; i++)
			{
				UCard v_ucard = cardInUseArr[i];
				
				if(v_ucard == null)
				{
					if(cardInLibList.Count == 0)
					{
						break;
					}
					
					v_ucard = cardInLibList[UnityEngine.Random.Range(0,cardInLibList.Count)];
					// Removing the last library card rebuilds the library, so the count check
					// above can find it refilled.
					RemoveCardFromLib(v_ucard);
					cardInUseArr[i] = v_ucard;
					v_dic.Add(v_ucard, i);
				}
				
			}
			
			int v_orderIndex = 0;
			foreach(KeyValuePair<UCard, int> keyValue in v_dic)
			{
				// Each new card is shown 0.1 seconds after the previous one, so three dealt cards
				// appear at 0, 0.1 and 0.2 seconds. The card and its slot index travel as callback
				// arguments.
				mMenu.RegisterDelay(delegate(object[] _params) {
					UCard v_card = (UCard)_params[0];
					int v_idx = (int)_params[1];
					
					CardWeight.InitWeight(v_card);
					
					if(campEnum == DCamp.CampEnum.We)
					{
						v_card.ShowCardView(mMenu.mCardInUseContArr[v_idx], v_idx);
					}
				}, 0.1f * v_orderIndex, keyValue.Key, keyValue.Value);
				
				v_orderIndex ++;
			}
		}
		
		private UCard GetCardInLibList(int _consumption)
		{
			UCard v_ucard = null;

			for(int i=0,imax=cardInLibList.Count; i<imax; i++)
			{
				if(cardInLibList[i].dSkill.rdSkill.consumption == _consumption)
				{
					v_ucard = cardInLibList[i];
					break;
				}
			}

			return v_ucard;
		}

		public void OnCardAfterUse(UCard _ucard)
		{
			// Frees every slot holding the used card and clears any selection highlight. It then
			// uncovers the card in the We menu and destroys its view.
			for(int i=0; i<cardInUseArr.Length; i++)
			{
				if(cardInUseArr[i] == _ucard)
				{
					cardInUseArr[i] = null;
					
					if(_ucard == selectedCard)
					{
						_ucard.SetSelectedState(false, false);
					}
				}
			}
			
			if(_ucard != selectedCard && selectedCard != null)
			{
				selectedCard.SetSelectedState(false, false);
			}

			if(campEnum == DCamp.CampEnum.We)
			{
				mMenu.SetCover(_ucard, false);
			}

			_ucard.DistroyCardView(0);
		}




		/// <summary>
		/// 当使用武将导致武将死亡的时候
		/// </summary>
		public void OnCardUnitDeath(UCard _ucard)
		{
			if(cardInLibList.Contains(_ucard))
			{
				RemoveCardFromLib(_ucard);
			}

			for(int i=0; i<cardInUseArr.Length; i++)
			{
				if(cardInUseArr[i] == _ucard)
				{
					cardInUseArr[i] = null;
				}
			}

			_ucard.SetDestoryCardByDeath();


			if(_ucard == selectedCard)
			{
				selectedCard = null;
			}
		}



		public void UpdatePower(UCard _ucard)
		{
			// A free card consumes the flag and skips both the cost and the power-consumption
			// triggers.
			if(mNextCardFreePower == true)
			{
				mNextCardFreePower = false;
			}
			else
			{
				// With 5.4 power and a cost of 3, power drops to 2.4. Each unit then gets a result
				// carrying that cost for its power-use skills.
				curPower -= _ucard.dSkill.rdSkill.consumption;


				List<Unit> v_unitList = policyCenter.unitList;
				foreach(Unit v_unit in v_unitList)
				{
					if(v_unit != null)
					{
						Atk.Round.Result v_result = Atk.Round.Result.Create(null, null);
						v_result.consumpPowerCnt = _ucard.dSkill.rdSkill.consumption;
						v_unit.aUnit.CastPassivityAndLeaderSkill(RDSkillEvent.ConditionValid.ConsumeCampPower, v_result);
						v_unit.aUnit.CastPassivityAndLeaderSkill(RDSkillEvent.ConditionValid.ConsumeCampPowerMoreThanXXX, v_result);
					}
				}
			}

			if(campEnum == DCamp.CampEnum.We)
			{
				mMenu.UpdatePower(curPower, allPower);
			}
		}
		
		private void UpdateCardStateByPower()
		{
			if(cardInUseArr != null)
			{
				for(int i=0; i<cardInUseArr.Length; i++)
				{
					UCard v_ucard = cardInUseArr[i];
					if(v_ucard != null)
					{
						if(mNextCardFreePower == true)
						{
							v_ucard.SetShowByPower(0);
						}
						else
						{
							v_ucard.SetShowByPower(v_ucard.dSkill.rdSkill.consumption);
						}
						

						// Cards are enabled only in battle and when power covers the cost, which
						// counts as 0 when the next card is free. In the enabled case the We camp
						// passes the slot index.
						if(policyCenter.teamState == PolicyCenter.TeamState.InBattle)
						{
							int v_cost_power = v_ucard.dSkill.rdSkill.consumption;
							if(mNextCardFreePower == true)
							{
								v_cost_power = 0;
							}
							
							if(curPower >= v_cost_power)
							{
								if(campEnum == DCamp.CampEnum.We)
								{
									v_ucard.SetEnabledByPower(true, i);
								}
								else
								{
									v_ucard.SetEnabledByPower(true, -1);
								}
								
							}
							else
							{
								v_ucard.SetEnabledByPower(false, -1);
							}
						}
						else
						{
							v_ucard.SetEnabledByPower(false, -1);
						}
					}
				}
			}
		}

		public void SetPowerGrowUp(bool _enabled)
		{
			mEnabledPowerGrow = _enabled;
		}


		public void UpdatePowerOffset(int _offset)
		{
			// -1 is a marker for a free next card, not a power change.
			if(_offset == -1)
			{
				mNextCardFreePower = true;
			}
			else if(mEnabledPowerGrow)
			{
				// Other offsets apply only while growth is enabled and are clamped to 0..allPower:
				// 8 + 5 with a cap of 10 gives 10, and 2 - 3 gives 0.
				curPower = Mathf.Max(0, Mathf.Min(allPower, curPower + _offset));
				

				if(campEnum == DCamp.CampEnum.We)
				{
					mMenu.UpdatePower(curPower, allPower);
				}
			}
		}

		public void UpdatePowerLimited(int _offset)
		{
			// Cap and current power move together: cap 10 and power 4 with +2 become 12 and 6, and
			// with -2 become 8 and 2.
			allPower += _offset;
				
			curPower = Mathf.Max(0, Mathf.Min(allPower, curPower + _offset));
				
			if(campEnum == DCamp.CampEnum.We)
			{
				mMenu.UpdatePower(curPower, allPower);
			}
		}

		public void UpdatePowerSpeed(float _rateOffset)
		{
			// Offsets add up, so two calls of 0.2 raise the rate from 1 to 1.4.
			mAddSpeedRate += _rateOffset;
		}


		/// <summary>
		/// 是否存在相同兵种
		/// </summary>
		public void UpdateLockedBySameUnit(Unit _unit, Atk _attack)
		{
			foreach(UCard v_ucard in cardInUseArr)
			{
				if(v_ucard != null && v_ucard.owner == _unit)
				{
					v_ucard.SetLockedWhenSameUnit(_attack.estimateTime);
				}
			}
		}


		/// <summary>
		/// 由AI产生使用的卡牌
		/// </summary>
		private void UseCardByAI()
		{
			// Keeps every enabled card tied for the highest weight; the start value 0 admits
			// zero-weight cards but not negative ones. Weights 5, 3 and 5 leave the two 5s, and
			// one is picked at random.
			List<UCard> v_candidateCardList = new List<UCard>();
			int v_maxWeigth = 0;
			if(cardInUseArr != null)
			{
				for(int i=0; i<cardInUseArr.Length; i++)
				{
					UCard v_ucard = cardInUseArr[i];
					if(v_ucard != null && v_ucard.ChkEnabledByAI())
					{
						int v_weight = CardWeight.GetTotalWeightValue(v_ucard);
						
						if(v_weight > v_maxWeigth)
						{
							v_candidateCardList.Clear();
							v_candidateCardList.Add(v_ucard);
							v_maxWeigth = v_weight;
						}
						else if(v_weight == v_maxWeigth)
						{
							v_candidateCardList.Add(v_ucard);
						}
					}
				}
			}

			int v_count = v_candidateCardList.Count;
			if(v_count > 0)
			{
				UCard v_ucard = v_candidateCardList[UnityEngine.Random.Range(0, v_count)];
				if(v_ucard != null)
				{
					v_ucard.UseCardByAI();
				}
			}
		}

		private void UpdateCardWeight()
		{
			if(cardInUseArr != null)
			{
				for(int i=0; i<cardInUseArr.Length; i++)
				{
					UCard v_ucard = cardInUseArr[i];
					if(v_ucard != null)
					{
						CardWeight.UpdateWeight(v_ucard);
					}
				}
			}
		}
		
		public void ChangePowerExt(float _offset)
		{
		}


		private void RemoveCardFromLib(UCard _ucard)
		{
			cardInLibList.Remove(_ucard);

			if(cardInLibList.Count == 0)
			{
				//刷新技能包
				
				List<Unit> v_unitList = policyCenter.unitList;
				// An empty library is refilled: each unit resets its skill library and new cards
				// are built from it.
				for(int i=0,imax =v_unitList.Count; i<imax; i++)
				{
					Unit v_unit = v_unitList[i];
					
					v_unit.dUnit.ResetSkillLib();
				}
				
				InitCardLib();
			}
		}


		private void InitCardLib()
		{
			List<Unit> v_unitList = policyCenter.unitList;
			for(int i=0,imax =v_unitList.Count; i<imax; i++)
			{
				Unit v_unit = v_unitList[i];

				List<Skill> v_lib = v_unit.dUnit.libSkillList;
				for(int j=0; j<v_lib.Count; j++)
				{
					Skill v_per = v_lib[j];
					// Each build creates new card objects and appends them to both lists, so
					// cardList keeps growing across rebuilds.
					UCard v_ucard = UCard.Create(this, v_unit, v_per);
					cardList.Add(v_ucard);
					cardInLibList.Add(v_ucard);
				}
			}
		}
	}
}
