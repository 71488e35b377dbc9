/*
 * Stuns the unit: Dizz plays the stun animation on unscaled time, so it keeps animating regardless
 * of Time.timeScale, and UnDizz restores normal update mode and returns to standing. Move and
 * attack commands received meanwhile are dropped.
 */
using UnityEngine;

namespace mivitia.VeldeTor
{
    public class StateDizz : State
    {
		public override void Enter ()
		{
            stateEnum = StateEnum.STA_DIZZ;
            base.Enter();
		}
		public override void Exit ()
		{
            base.Exit();
		}
		public override State Clone ()
		{
			var _newState = new StateDizz();
			return _newState;
		}
		public override void Update ()
		{

		}

        private void PlayDizz()
        {
            unit.mUnit.SetAnimatorUpdateMode(AnimatorUpdateMode.UnscaledTime);
            unit.mUnit.PlayAnim(Cf.Anim.DIZZ);
        }
        private void LeaveDizz()
        {
            unit.mUnit.SetAnimatorUpdateMode(AnimatorUpdateMode.Normal);
            stateMachine.SwitchState(StateEnum.STA_STAND);
        }
		public override bool OnMessage (Message _msg)
		{
            switch(_msg.msgEnum)
            {
                // These commands are swallowed; unlike the move state, nothing is cached for
                // later.
                case MessageEnum.MoveTowardPos:case MessageEnum.MoveTowardUnit:case MessageEnum.MoveForward:case MessageEnum.AttackSkill:case MessageEnum.MoveTowardPosAssault:
					break;
                case MessageEnum.Dizz:
                    PlayDizz();
                    break;
                case MessageEnum.UnDizz:
                    LeaveDizz();
                    break;
            }
			return false;
		}
    }
}
