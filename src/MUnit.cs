/*
 * Drives one unit's presentation. Update first fires due timers registered by other code, then
 * steps the transform toward its destination. Awake caches the components, and Init links data,
 * camp, policy center and newly added message and state components, so Init must follow Awake.
 * Animation calls only record the chosen clip and return its duration. The effect, blood bar and
 * float text methods only store state in fields.
 */
using System.Collections.Generic;
using UnityEngine;

namespace mivitia.VeldeTor
{
	// 单位表现层: 计时器(决定命中与攻击结束的时刻), 移动, 动作时长; 特效/血条/飘字只保存状态
	public class MUnit : MonoBehaviour
	{
		public GameObject go;
		public Transform tf;
		public Unit unit;
		public DUnit dUnit;
		public bool effectedByPaused = true;//是否受暂停(Time.timeScale)影响
		public RgContainer mBloodCont;

		/// <summary>
		/// A timer entry. It fires when timeLeft reaches 0 or below, then repeats roundCount more
		/// times, so it runs roundCount + 1 times in all.
		/// </summary>
		public class DeltaListener
		{
			public int roundCount;//到时后还要重复的次数
			public float time;
			public float timeLeft;
			public bool effectedByPause;
			public MDele.MCallbackParams callback;
			public object[] args;
		}

		public class Icon
		{
			public enum State
			{
				Add,
				Update,
				Remove,
			}
			public string name;
			public float rate;
			public SkillEffect.Kind kind;
		}

		List<DeltaListener> mListenerList = new List<DeltaListener>();

		Vector3 mDestPos;
		float mMoveSpeed = 14f;
		float mMoveSpeedScale = 1f;

		Cf.Anim mLastestAnim = Cf.Anim.Undefined;
		string mAnimName = string.Empty;
		float mAnimatorSpeed = 1f;
		AnimatorUpdateMode mAnimatorUpdateMode = AnimatorUpdateMode.Normal;

		string mFloatWord = string.Empty;
		List<SkillProperty.Kind> mParticleList = new List<SkillProperty.Kind>();
		Dictionary<SkillProperty, Icon> mIconDic = new Dictionary<SkillProperty, Icon>();
		List<UCard> mCachedCardList = new List<UCard>();
		List<Unit> mTargetedByList = new List<Unit>();
		float mBloodRate = 1f;
		float mBrightness = 1f;
		uint mEffectColor;
		float mColorFactor;
		bool mVisible = true;
		bool mHUDShow = true;
		bool mEffectFrozen;
		bool mIgnoreDamage;
		bool mHpShield;
		bool mSingleDamageShield;
		bool mDeathWarning;
		bool mCorpse;
		bool mBossBloodBarShow;

		/// <summary>
		/// Setting the destination to the current position keeps Update from moving the unit before
		/// any move order.
		/// </summary>
		void Awake()
		{
			go = gameObject;
			tf = transform;
			unit = GetComponent<Unit>();
			mDestPos = tf.position;
		}

		//单位的连接: 数据, 阵营, 策略中心, 状态机, 消息
		public void Init(UnitBox _unitBox)
		{
			// Units of camp We use the world's own-side policy center; every other camp gets the
			// enemy one.
			dUnit = unit.dUnit;
			dUnit.unitBox = _unitBox;
			unit.dCamp = DCamp.Create(dUnit.campEnum);
			if (dUnit.campEnum == DCamp.CampEnum.We)
			{
				unit.policyCenter = unit.world.policyCenterWe;
			}
			else
			{
				unit.policyCenter = unit.world.policyCenterEnemy;
			}
			unit.messageMgr = go.AddComponent<MessageMgr>();
			unit.stateMachine = go.AddComponent<StateMachine>();
			mMoveSpeed = dUnit.rdunit.moveSpeed;
			mDestPos = tf.position;
		}

		void Update()
		{
			// Iterating a copy lets callbacks add or remove timers without breaking the loop.
			// Timers added now first run next frame, and the Contains check skips ones removed by
			// an earlier callback.
			DeltaListener[] tArr = mListenerList.ToArray();
			foreach (DeltaListener tListener in tArr)
			{
				if (!mListenerList.Contains(tListener))
				{
					continue;
				}
				// Scaled time is used only when both the timer and the unit follow pause;
				// otherwise the timer keeps counting while Time.timeScale is 0.
				tListener.timeLeft -= (tListener.effectedByPause && effectedByPaused) ? Time.deltaTime : Time.unscaledDeltaTime;
				if (tListener.timeLeft > 0)
				{
					continue;
				}
				tListener.callback(tListener.args);
				if (tListener.roundCount > 0)
				{
					tListener.roundCount--;
					// Adding the period keeps the overshoot: a period of 1 with timeLeft at -0.2
					// leaves 0.8 until the next call.
					tListener.timeLeft += tListener.time;
				}
				else
				{
					mListenerList.Remove(tListener);
				}
			}

			// Movement always uses scaled time, at move speed times scale per second.
			if (!CheckMoveComplete())
			{
				tf.position = Vector3.MoveTowards(tf.position, mDestPos, mMoveSpeed * mMoveSpeedScale * Time.deltaTime);
			}
		}

		#region 计时
		/// <summary>
		/// Returns the entry so the caller can set roundCount for repeats. A time of 0 fires on the
		/// next Update.
		/// </summary>
		public DeltaListener RegisterDeltaListener(float _time, bool _effectedByPause, MDele.MCallbackParams _callback, params object[] _args)
		{
			DeltaListener t = new DeltaListener();
			t.time = _time;
			t.timeLeft = _time;
			t.effectedByPause = _effectedByPause;
			t.callback = _callback;
			t.args = _args;
			mListenerList.Add(t);
			return t;
		}

		public void RegisterDelay(float _time, bool _effectedByPause, MDele.MCallbackParams _callback)
		{
			RegisterDeltaListener(_time, _effectedByPause, _callback);
		}

		/// <summary>
		/// Turning this off makes every timer of the unit count unscaled time.
		/// </summary>
		public void SetAnimByPause(bool _effected)
		{
			effectedByPaused = _effected;
		}
		#endregion

		#region 目标与移动
		public void SetTarget(Unit _target)
		{
			if (_target == null)
			{
				unit.target = null;
				return;
			}
			// Choosing the current target again keeps the existing Target object.
			if (unit.target != null && unit.target.unit == _target)
			{
				return;
			}
			Vector3 tV3 = _target.tf.position - tf.position;
			// The stored distance is the gap between the contact edges: centers 10 apart with
			// contact ranges 1.5 and 1 give 7.5.
			unit.target = Unit.Target.Create(unit, _target, tV3.normalized, tV3.magnitude - _target.dUnit.contactRange - dUnit.contactRange);
		}

		/// <summary>
		/// Setting both position and destination moves the unit at once, with no movement
		/// afterwards.
		/// </summary>
		public void SetPosition(Vector3 _pos)
		{
			tf.position = _pos;
			mDestPos = _pos;
		}

		public void SetMoveToward(Vector3 _pos)
		{
			mDestPos = _pos;
		}

		public void SetMoveStop()
		{
			mDestPos = tf.position;
		}

		/// <summary>
		/// Complete within 0.01 units of the destination; CheckMoveNearEnd uses 1 unit.
		/// </summary>
		public bool CheckMoveComplete()
		{
			return (tf.position - mDestPos).sqrMagnitude < 0.0001f;
		}

		public bool CheckMoveNearEnd()
		{
			return (tf.position - mDestPos).sqrMagnitude < 1f;
		}

		public void SetMoveSpeed(float _speed)
		{
			mMoveSpeed = _speed;
		}

		public void SetMoveSpeedScale(float _scale)
		{
			mMoveSpeedScale = _scale;
		}

		public void SetRotation(Vector3 _forward)
		{
			if (_forward != Vector3.zero)
			{
				tf.rotation = Quaternion.LookRotation(_forward);
			}
		}

		//走到与目标接触的位置
		public Vector3 GetResultPosBetweenWithTarget()
		{
			if (unit.target == null || unit.target.unit == null)
			{
				return tf.position;
			}
			return tf.position + Unit.GetBetweenUnit(unit, unit.target.unit);
		}

		public Vector3 GetPositionByBlindingPos(Cf.BlindingPosition _pos)
		{
			// Offsets scale with the config model scale, falling back to 1 when it is 0 or less.
			// At scale 2 the chest point is 2 units above the feet, and the mouth is 3 up and 1
			// forward.
			float tScale = (dUnit != null && dUnit.rdunit.modelScale > 0) ? dUnit.rdunit.modelScale : 1f;
			switch (_pos)
			{
				case Cf.BlindingPosition.Mouth:
					return tf.position + (Vector3.up * 1.5f + tf.forward * 0.5f) * tScale;
				case Cf.BlindingPosition.ChestPoint:
					return tf.position + Vector3.up * tScale;
				default:
					return tf.position;
			}
		}

		public GameObject GetGameObjectByBlindingPos(Cf.BlindingPosition _pos)
		{
			// A child named after the position is created once at the computed point and reused
			// afterwards. As a child, it follows the unit.
			string tName = "BlindingPos_" + _pos;
			Transform tPoint = tf.Find(tName);
			if (tPoint == null)
			{
				tPoint = new GameObject(tName).transform;
				tPoint.parent = tf;
				tPoint.position = GetPositionByBlindingPos(_pos);
			}
			return tPoint.gameObject;
		}
		#endregion

		#region 动作
		//播放动作, 返回动作时长
		public float PlayAnim(Cf.Anim _anim)
		{
			return PlayAnim(_anim, null, 1f, -1, 0);
		}

		public float PlayAnim(Cf.Anim _anim, float _speed, int _loop, int _layer)
		{
			return PlayAnim(_anim, null, _speed, _loop, _layer);
		}

		public float PlayAnim(Cf.Anim _anim, string _name, float _speed, int _loop, int _layer)
		{
			RDUnitAnim tAnim = GetAnim(_anim);
			mLastestAnim = _anim;
			// An explicit name overrides the clip name; with neither, the name is empty.
			mAnimName = _name ?? (tAnim == null ? string.Empty : tAnim.name);
			mAnimatorSpeed = _speed > 0 ? _speed : 1f;
			// Duration is clip length over speed: length 1.2 at speed 2 gives 0.6. A speed of 0 or
			// less counts as 1, and a missing clip gives 0.
			return tAnim == null ? 0 : tAnim.length / mAnimatorSpeed;
		}

		//播放一个动作, 结束后接着播放_after; 返回第一个动作的时长
		public float PlayAnimAndAfter(Cf.Anim _anim, Cf.Anim _after, float _crossFade = -1f, float _speed = 1f, bool _unscaled = false, float _startTime = 0f)
		{
			float tTime = PlayAnim(_anim, null, _speed, -1, 0);
			// The delay counts scaled time unless the animator is in UnscaledTime mode. _after
			// plays only if no other animation was started meanwhile.
			RegisterDelay(tTime, mAnimatorUpdateMode != AnimatorUpdateMode.UnscaledTime, (_objs) =>
			{
				if (mLastestAnim == _anim)
				{
					PlayAnim(_after);
				}
			});
			return tTime;
		}

		public bool CheckLastestAnimEnum(Cf.Anim _anim)
		{
			return mLastestAnim == _anim;
		}

		public void SetAnimatorUpdateMode(AnimatorUpdateMode _mode)
		{
			mAnimatorUpdateMode = _mode;
		}

		public void SetAnimatorSpeed(float _speed)
		{
			mAnimatorSpeed = _speed;
		}

		RDUnitAnim GetAnim(Cf.Anim _anim)
		{
			RDUnitModel tModel = dUnit == null ? null : dUnit.rdunit.model;
			if (tModel == null)
			{
				return null;
			}
			List<RDUnitAnim> tList = null;
			switch (_anim)
			{
				case Cf.Anim.ATTACK_IDLE: tList = tModel.attackIdleAnim; break;
				case Cf.Anim.WIN: tList = tModel.winAnim; break;
				case Cf.Anim.ATTACK: tList = tModel.attackAnim; break;
				case Cf.Anim.DEATH: tList = tModel.deathAnim; break;
				case Cf.Anim.BEENATTACKED: tList = tModel.beenAttackedAnim; break;
				case Cf.Anim.DIZZ: tList = tModel.dizzAnim; break;
				case Cf.Anim.SHOWTIME: tList = tModel.showTimeAnim; break;
			}
			// Takes the first non-null clip in the list. Any other animation kind, or a missing
			// model, gives null.
			return tList == null ? null : tList.Find(_a => _a != null);
		}
		#endregion

		#region 表现(只保存状态)
		public void ShowFloatWord(string _word, bool _small, uint _color, uint _outlineColor, uint _critColor, bool _crit = false, bool _big = false)
		{
			mFloatWord = _word;
		}

		public void SetSkillEffectParticle(SkillProperty.Kind _kind, bool _show, bool _add = true)
		{
			// Removing before adding keeps at most one entry per kind and moves a re-shown kind to
			// the end.
			mParticleList.Remove(_kind);
			if (_show)
			{
				mParticleList.Add(_kind);
			}
		}

		public void UpdateSkillPropertyIcon(SkillProperty _sp, Icon.State _state, float _rate, string _icon, SkillEffect.Kind _kind)
		{
			switch (_state)
			{
				// Add replaces any icon for the same property. Update changes only the rate and
				// does nothing for an unknown property.
				case Icon.State.Add:
					mIconDic[_sp] = new Icon() { name = _icon, rate = _rate, kind = _kind };
					break;
				case Icon.State.Update:
					if (mIconDic.ContainsKey(_sp)) mIconDic[_sp].rate = _rate;
					break;
				case Icon.State.Remove:
					mIconDic.Remove(_sp);
					break;
			}
		}

		public void UpdateBloodBar()
		{
			// Zero when hpBase is 0 or less, so no division by zero happens.
			mBloodRate = dUnit.hpBase > 0 ? dUnit.hpLeft / dUnit.hpBase : 0;
		}

		public void SetHUDShow(bool _show) { mHUDShow = _show; }
		public void SetEffectBrightness(float _brightness) { mBrightness = _brightness; }
		public void SetEffectColor(uint _color) { mEffectColor = _color; }
		public void SetEffectFrozen(bool _frozen) { mEffectFrozen = _frozen; }
		public void SetIgnoreDamage(bool _ignore) { mIgnoreDamage = _ignore; }
		public void SetHpShield(bool _shield) { mHpShield = _shield; }
		public void SetSingleDamageShield(bool _shield) { mSingleDamageShield = _shield; }
		public void SetVisible(bool _visible) { mVisible = _visible; }
		public void SetDeathWarning(bool _warning) { mDeathWarning = _warning; }
		public void SetCorpseEffect() { mCorpse = true; }
		public void SetBossBloodBarShow(bool _show) { mBossBloodBarShow = _show; }

		public void SetEffectColorFactorTween(float _factor, float _time, UITweener.Style _style, MDele.MCallback _callback = null)
		{
			mColorFactor = _factor;
			if (_callback != null)
			{
				// The callback runs after _time seconds of unscaled time, even while paused; the
				// factor itself is set at once.
				RegisterDelay(_time, false, (_objs) => _callback());
			}
		}

		public void SetCachedCardCont(UCard _card, bool _cached)
		{
			mCachedCardList.Remove(_card);
			if (_cached)
			{
				mCachedCardList.Add(_card);
			}
		}

		public void RemoveEffectWhenDead()
		{
			mParticleList.Clear();
			mIconDic.Clear();
			mCachedCardList.Clear();
		}

		//被其他单位选为目标(或取消)
		public void ProcessReceivedBeenTargetMsg(Unit _from, bool _yes)
		{
			// Same remove-then-add pattern: one entry per unit, moved to the end when it is
			// selected again.
			mTargetedByList.Remove(_from);
			if (_yes)
			{
				mTargetedByList.Add(_from);
			}
		}
		#endregion
	}
}
