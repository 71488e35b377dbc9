/*
 * Final state for a dying unit: the Death message's optional Result goes to the attack component,
 * whose completion callback shows the corpse effect. This state ignores every other message and
 * never switches away.
 */
using UnityEngine;

namespace mivitia.VeldeTor
{
    public class StateDeath : State
    {
        Message mMsg = null;
        private Message mCachedMsg = null;

		public override void Enter ()
		{
            stateEnum = StateEnum.STA_DEATH;
            base.Enter();
		}
		public override void Exit ()
		{
            base.Exit();
		}
		public override State Clone ()
		{
			var _newState = new StateDeath();
			return _newState;
		}
		public override void Update ()
		{

		}

        private void ProcessDeath(Atk.Round.Result _info)
        {
            unit.aUnit.ProcessDeath(_info, delegate()
            {
                unit.mUnit.SetCorpseEffect();
                return;
            });
        }
		public override bool OnMessage (Message _msg)
		{
            switch(_msg.msgEnum)
            {
                case MessageEnum.Death:
                    {
                        mMsg = _msg;

                    Atk.Round.Result _info = null;
                    // The Result is optional: a missing, empty or null first parameter passes null
                    // to ProcessDeath.
                    if (_msg.deleParamList != null && _msg.deleParamList.Length > 0
						&& _msg.deleParamList[0] != null)
					{
						_info = (Atk.Round.Result)_msg.deleParamList[0];
					}
					ProcessDeath(_info);
                    break;
                    }
                default:
                    break;
            }
			return false;
		}
    }
}
