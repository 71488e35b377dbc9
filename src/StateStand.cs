/*
 * Idle state: each frame it keeps the idle animation playing unless a hit, win or show animation
 * is the latest, then raises eventIdle. Move, attack, assault and dizz commands switch to the
 * matching state and pass the message along; other kinds are ignored.
 */
using UnityEngine;
using System;

namespace mivitia.VeldeTor
{
    public class StateStand : State
    {
        public delegate void DeleIdle();
        /// <summary>
        /// Raised every frame while this state updates; since each switch clones a new instance,
        /// subscribers attached to one instance are not copied to the next.
        /// </summary>
        public event DeleIdle eventIdle;

        private float mDeltaTime = 0;
        private Cf.Anim mPlayingAnim = Cf.Anim.Undefined;

        private float mOffsetTime = 0;

        public override void Enter()
        {
            mDeltaTime = 0;
            // Random.Range with floats returns a value from 3 to 15 inclusive, drawn afresh on
            // every entry.
            mOffsetTime = UnityEngine.Random.Range(3f, 15f);
            stateEnum = StateEnum.STA_STAND;
            base.Enter();
        }
        public override void Exit()
        {
            mDeltaTime = 0;
            mOffsetTime = 0;
            base.Exit();
        }

        public override State Clone()
        {
            var _stateStand = new StateStand();
            return _stateStand;
        }

        public override void Update()
        {
            if (unit != null && unit.mUnit != null)
            {
                Cf.Anim _anim = Cf.Anim.ATTACK_IDLE;
                bool _chkBeenAttackedStep0 = unit.mUnit.CheckLastestAnimEnum(Cf.Anim.BEENATTACKED);
                bool _chkWin = unit.mUnit.CheckLastestAnimEnum(Cf.Anim.WIN);
                bool _chkShowTime = unit.mUnit.CheckLastestAnimEnum(Cf.Anim.SHOWTIME);
                bool _chkIdle = unit.mUnit.CheckLastestAnimEnum(_anim);
                // PlayAnim runs only when none of these is the latest animation, so a hit, win or
                // show animation is not replaced and the idle animation is not restarted every
                // frame.
                if (!_chkBeenAttackedStep0 && !_chkWin && !_chkShowTime && !_chkIdle)
                {
                    unit.mUnit.PlayAnim(_anim);
                }
            }
			if(eventIdle != null)
			{
				eventIdle();
			}
        }

        public override bool OnMessage(Message _msg)
        {
            switch (_msg.msgEnum)
            {
                case MessageEnum.MoveTowardPos:
                    stateMachine.SwitchState(StateEnum.STA_MOVE, _msg);
                    break;
                case MessageEnum.MoveTowardUnit:
                    stateMachine.SwitchState(StateEnum.STA_MOVE, _msg);
                    break;
                // MoveForward also goes to the move state, which has no case of its own for it and
                // takes that state's default branch.
                case MessageEnum.MoveForward:
                    stateMachine.SwitchState(StateEnum.STA_MOVE, _msg);
                    break;
                case MessageEnum.AttackSkill:
                    stateMachine.SwitchState(StateEnum.STA_ATTACK, _msg);
                    break;
                case MessageEnum.MoveTowardPosAssault:
                    stateMachine.SwitchState(StateEnum.STA_MOVE, _msg);
                    break;
                case MessageEnum.Dizz:
                    stateMachine.SwitchState(StateEnum.STA_DIZZ, _msg);
                    break;
                default:
                    break;
            }
            return false;
        }
    }
}
