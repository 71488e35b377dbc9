/*
 * Drives a unit's movement as a state that takes its orders as messages. OnMessage records the
 * kind of move, starts the motion on unit.mUnit and keeps the message, and Update then polls once
 * per frame for the recorded kind until the move ends. Every ending goes through
 * ProcessMoveFinished, which reverts the state machine, raises the message's MoveFinished
 * callback, marks and calls back the Move parameter, and resends any message that was held back
 * meanwhile. Attack and Dizz messages switch state at once, while any other unhandled message is
 * held until the move ends.
 */
using UnityEngine;

namespace mivitia.VeldeTor
{
    public class StateMove : State
    {
        /// <summary>
        /// Chooses which Process method Update runs; Undefined makes Update do nothing, which is
        /// how an ended move stops being polled.
        /// </summary>
        private MoveKindEnum mMoveKind = MoveKindEnum.Undefined;
        private Message mMsg = null;
        /// <summary>
        /// Only one unhandled message is held, so a newer one replaces an older one before the move
        /// ends.
        /// </summary>
        private Message mCachedMsg = null;

        /// <summary>
        /// Cf.VECTOR3_UNREACHABLE serves as the "no value" marker, and a final facing is applied
        /// only when mDestForward differs from it.
        /// </summary>
        private Vector3 mDestPos = Cf.VECTOR3_UNREACHABLE;
        private Vector3 mDestForward = Cf.VECTOR3_UNREACHABLE;
        /// <summary>
        /// Distance at or under which a MoveTowardUnit move stops; it stays 0 when the message
        /// carries no parameter and is reset to 0 after stopping.
        /// </summary>
        private float mThreshold = 0f;
        private Move mMoveParam = null;
        public enum MoveKindEnum
        {
            Undefined = 0,
            MoveTowardPos,
            MoveTowardUnit,
            MoveTowardPosAssault,
            StopMove,
        }
        /// <summary>
        /// Carried as deleParamList[0] of a MoveTowardPos message; on finish, complete is set and
        /// callbackWithParam receives this object as its only argument.
        /// </summary>
        public class Move
        {
            public MoveKindEnum kindEnum = MoveKindEnum.Undefined;
            public Vector3 destination = Vector3.zero;
            public bool complete = false;
            public MDele.MCallbackParams callbackWithParam = null;
            public Unit unit = null;

            private Move(){}
            public static Move Create(Unit _unit, MoveKindEnum _kindEnum, Vector3 _destination, MDele.MCallbackParams _callback = null)
            {
                return new Move() {
                    unit = _unit,
                    kindEnum = _kindEnum,
                    destination = _destination,
                    callbackWithParam = _callback,
                };
            }
        }
        public override void Enter()
        {
            stateEnum = StateEnum.STA_MOVE;
            base.Enter();
        }
        public override void Exit()
        {
            base.Exit();
        }
        /// <summary>
        /// Returns a fresh instance with default fields, so no move in progress is copied.
        /// </summary>
        public override State Clone()
        {
            var _stateMove = new StateMove();
            return _stateMove;
        }

        public override void Update()
        {
            switch (mMoveKind)
            {
                case MoveKindEnum.MoveTowardPos:
                    ProcessMoveTowardPos();
                    break;
                case MoveKindEnum.MoveTowardUnit:
                    ProcessMoveTowardUnit(mThreshold);
                    break;
                case MoveKindEnum.MoveTowardPosAssault:
                    ProcessMoveTowardPosAssault();
                    break;
                case MoveKindEnum.StopMove:
                    ProcessMoveStop();
                    break;
            }
        }
        private void ProcessMoveTowardPos()
        {
            // The kind is reset before the facing and finish steps run, so Update stops calling
            // this once arrival is seen.
            if (unit.mUnit.CheckMoveComplete())
            {
                unit.mUnit.SetMoveStop();
                ResetMoveKind();
                mDestPos = Cf.VECTOR3_UNREACHABLE;
                if (mDestForward != Cf.VECTOR3_UNREACHABLE)
                {
                    unit.mUnit.SetRotation(mDestForward);
                    mDestForward = Cf.VECTOR3_UNREACHABLE;
                }
                ProcessMoveFinished();
            }
        }
        private void ProcessMoveTowardPosAssault()
        {
            if (unit.mUnit.CheckMoveComplete())
            {
                unit.mUnit.SetMoveStop();
                ResetMoveKind();
                mDestPos = Cf.VECTOR3_UNREACHABLE;
                // Restores the base speed that OnMessage multiplied by 6 for the assault.
                unit.mUnit.SetMoveSpeed(unit.dUnit.rdunit.moveSpeed);
                ProcessMoveFinished();
            }
        }

        private void ProcessMoveTowardUnit(float _threshold)
        {
            bool _stop = false;
            if (unit.target != null)
            {
                var _targetUnit = unit.target.unit;
                float _newDis = unit.target.distance;
                float _prevDis = unit.target.prevDistance;
                // Re-aims only when the target distance changed since the last measurement. With
                // threshold 2, a distance going from 6 to 5 re-aims and raises DestinationChange,
                // while a distance of 1.5 stops the unit.
                if (_newDis != _prevDis)
                {
                    if (_newDis > _threshold)
                    {
                        unit.mUnit.SetMoveToward(unit.mUnit.GetResultPosBetweenWithTarget());
                        
                        mMsg.ProcessCallback(Message.Callback.Kind.DestinationChange);
                    } else {
                        _stop = true;
                    }
                }
            } else {
                // A missing target ends the move the same way as reaching it.
                _stop = true;
            }
            if (_stop)
            {
                unit.mUnit.SetMoveStop();
                ResetMoveKind();

                mThreshold = 0f;
                ProcessMoveFinished();
            }
        }
        private void StartMoveForward()
        {
            // Aims at a point two units ahead along the unit's current forward direction.
            Vector3 _dest = unit.tf.position + 2 * unit.tf.forward;
            unit.mUnit.SetMoveToward(_dest);
        }
        private void ProcessMoveForward()
        {
            if (unit.mUnit.CheckMoveNearEnd())
            {
                StartMoveForward();
            }
        }
        private void ProcessMoveStop()
        {
            unit.mUnit.SetMoveStop();
            ResetMoveKind();
            mDestPos = Cf.VECTOR3_UNREACHABLE;
            ProcessMoveFinished();
        }
        private void ProcessMoveFinished()
        {
            // The state is reverted first, then the callbacks run, and the held message is sent
            // last.
            stateMachine.ReversalState();
            if (mMsg != null)
            {
                mMsg.ProcessCallback(Message.Callback.Kind.MoveFinished);
            }
            if (mMoveParam != null)
            {
                mMoveParam.complete = true;

                if (mMoveParam.callbackWithParam != null)
                {
                    mMoveParam.callbackWithParam.Invoke(new object[] { mMoveParam });
                }
            }
            // Cleared so that a later move without a Move parameter cannot complete or call back
            // this one again.
            mMoveParam = null;
            if (mCachedMsg != null)
            {
                mCachedMsg.Send();
                mCachedMsg = null;
            }
        }
        public override bool OnMessage(Message _msg)
        {
            switch (_msg.msgEnum)
            {
                case MessageEnum.MoveTowardPos:
                    SetMoveKind(MoveKindEnum.MoveTowardPos);

                    // The cast requires the first parameter to be a Move instance; its destination
                    // becomes the movement target.
                    mMoveParam = (Move)_msg.deleParamList[0];
                    mDestPos = mMoveParam.destination;
                    unit.mUnit.SetMoveToward(mDestPos);

                    _msg.ProcessCallback(Message.Callback.Kind.DestinationChange);
                    mMsg = _msg;
                    break;
                case MessageEnum.MoveTowardUnit:
                    SetMoveKind(MoveKindEnum.MoveTowardUnit);
                    // The threshold is optional; without it the unit stops only when the distance
                    // drops to 0 or below.
                    if (_msg.deleParamList.Length > 0)
                    {
                        mThreshold = (float)_msg.deleParamList[0];
                    }
                    mMsg = _msg;
                    break;
                case MessageEnum.MoveTowardPosAssault:
                    SetMoveKind(MoveKindEnum.MoveTowardPosAssault);
					mDestPos = (Vector3)_msg.deleParamList[0];
                    unit.mUnit.SetMoveToward(mDestPos);
                    
                    mMsg = _msg;

                    // An assault runs at six times the base speed, for example 3 becomes 18, until
                    // arrival restores it.
                    unit.mUnit.SetMoveSpeed(unit.dUnit.rdunit.moveSpeed * 6);
                    break;
                case MessageEnum.StopMove:
                    // The stop is not done here; the next Update call performs it and runs the
                    // finish steps.
                    SetMoveKind(MoveKindEnum.StopMove);

                    mMsg = _msg;
                    break;

                case MessageEnum.AttackSkill:
                    stateMachine.SwitchState(StateEnum.STA_ATTACK, _msg);
                    break;
                case MessageEnum.Dizz:
                    stateMachine.SwitchState(StateEnum.STA_DIZZ, _msg);
                    break;
                // Messages this state does not handle are held rather than dropped, and resent
                // when the move finishes.
                default:
                    UtilG.Log(unit + " : 收到了其他的消息 = " + _msg.msgEnum);
                    mCachedMsg = _msg;
                    break;
            }
            // Returns false for every message, including those it handles.
            return false;
        }
        public void SetMoveKind(MoveKindEnum _enum)
        {
            mMoveKind = _enum;
        }
        private void ResetMoveKind()
        {
            SetMoveKind(MoveKindEnum.Undefined);
        }
    }
}
