/*
 * Runs one attack: on AttackSkill it hands the Atk to the attack component and, when the caster
 * callback fires, returns the unit to standing. A plain MoveTowardPos arriving mid-attack is held
 * and sent after the attack, while assault moves and Dizz switch state at once.
 */
using UnityEngine;

namespace mivitia.VeldeTor
{
    public class StateAttack : State
    {
        private Message mMsg = null;
        private Message mCachedMsg = null;

        public override void Enter()
        {
            stateEnum = StateEnum.STA_ATTACK;
            base.Enter();
        }
        public override void Exit()
        {
            base.Exit();
        }
        public override State Clone()
        {
            var _stateAttack = new StateAttack();
            return _stateAttack;
        }
        public override void Update()
        {

        }
        private void ProcessAttackSkill(Atk _attack)
        {
            // Animator speed is reset first; the rest runs only if this instance is still current,
            // because after Exit isIn is false and a later switch creates a new instance.
            _attack.casterAtkCallback = delegate() {
                unit.mUnit.SetAnimatorSpeed(1);
                if (!isIn)
                {
                    return;
                }
                // Switching before sending means the cached move is handled by the new standing
                // state, which turns it into a move.
                stateMachine.SwitchState(StateEnum.STA_STAND);
                if (mCachedMsg != null)
                {
                    mCachedMsg.Send();
                    mCachedMsg = null;
                }
            };
            unit.aUnit.ProcessAttack(_attack);
        }
        public override bool OnMessage(Message _msg)
        {
            switch (_msg.msgEnum)
            {
                case MessageEnum.AttackSkill:
                    mMsg = _msg;
				    var _attack = (Atk)_msg.deleParamList[0];
                    ProcessAttackSkill(_attack);
                    break;
                case MessageEnum.MoveTowardPosAssault:
                    stateMachine.SwitchState(StateEnum.STA_MOVE, _msg);
                    break;
                case MessageEnum.MoveTowardPos:
                    // Only the latest move is kept; an earlier cached one is replaced.
                    mCachedMsg = _msg;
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
