/*
 * Drives a unit's behaviour as a state machine on its GameObject. Awake builds one prototype per
 * state, and each switch clones the prototype, so a state's fields start fresh every time it is
 * entered. OnMessage handles being attacked and death itself and forwards the rest to the current
 * state, while Update ticks the current state each frame. Switched-to states are pushed onto a
 * bounded history so a finished move can return to the state before it.
 */
using UnityEngine;
using System.Collections.Generic;

namespace mivitia.VeldeTor
{
    public class StateMachine : MonoBehaviour
    {
        public State currentState = null;
        public Unit unit = null;
        public AUnit aUnit = null;
        public MUnit mUnit = null;
        public Dictionary<StateEnum, State> stateMap = new Dictionary<StateEnum, State>();
        public List<State> stateStack = new List<State>();

        private void Awake()
        {
            unit = GetComponent<Unit>();
            aUnit = GetComponent<AUnit>();
            mUnit = GetComponent<MUnit>();

            stateMap.Add(StateEnum.STA_STAND, State.Create<StateStand>(unit, this));
            stateMap.Add(StateEnum.STA_MOVE, State.Create<StateMove>(unit, this));
            stateMap.Add(StateEnum.STA_ATTACK, State.Create<StateAttack>(unit, this));
            stateMap.Add(StateEnum.STA_DIZZ, State.Create<StateDizz>(unit, this));
            stateMap.Add(StateEnum.STA_DEATH, State.Create<StateDeath>(unit, this));
        }

        private void Start()
        {
        }

        public void Init(StateEnum _enum)
        {
            
        }
        public State GetState(StateEnum _enum)
        {
            // Throws KeyNotFoundException for a state not registered in Awake. The clone copies
            // only unit and machine, so other fields and event subscribers do not carry over.
            State _cloneState = stateMap[_enum];
            State _stateCopy = _cloneState.Clone();
            _stateCopy.unit = _cloneState.unit;
            _stateCopy.stateMachine = _cloneState.stateMachine;
            return _stateCopy;
        }

        private void Update()
        {
            if (currentState != null)
            {
                currentState.Update();
            }
        }

        public bool OnMessage(Message _msg)
        {
            switch(_msg.msgEnum)
            {
                // Handled here whatever the current state, including while dead or stunned.
                case MessageEnum.BeenAttacked:
                    Atk.Round.Result _result = (Atk.Round.Result)_msg.deleParamList[0];
					unit.aUnit.ProcessBeenAttacked(_result);
                    break;
                case MessageEnum.Death:
                    SwitchState(StateEnum.STA_DEATH, _msg);
                    break;
                default:
                    if(currentState != null)
                    {
                        currentState.OnMessage(_msg);
                    }
                    break;
            }
            
            // Returns true for every message.
            return true;
        }
        public void SwitchState(StateEnum _dest)
        {
            if(currentState != null)
            {
                currentState.Exit();
                currentState = null;
            }
            currentState = GetState(_dest);
            PushStateStack(currentState);
            currentState.Enter();
            
        }
        /// <summary>
        /// Sends the triggering message to the new state right after Enter, which is how the move,
        /// attack, dizz and death states receive their parameters.
        /// </summary>
        public void SwitchState(StateEnum _dest, Message _msg)
        {
            if(currentState != null)
            {
                currentState.Exit();
            }
			currentState = GetState(_dest);
            PushStateStack(currentState);
            currentState.Enter();
            currentState.OnMessage(_msg);
        }
        /// <summary>
        /// Does not push onto the history, so returning to an earlier state leaves the stack as it
        /// is.
        /// </summary>
        public void SwitchState(State _state)
        {
            if(currentState != null)
            {
                currentState.Exit();
            }
			currentState = _state;
			currentState.Enter();
        }
        /// <summary>
        /// Drops the current entry and re-enters the previous instance itself, keeping its fields.
        /// Example: stack [stand, move] becomes [stand] and that same stand object is entered
        /// again. Needs at least two entries.
        /// </summary>
        public void ReversalState()
        {
            stateStack.RemoveAt(stateStack.Count - 1);
            State _state = stateStack[stateStack.Count - 1];
            SwitchState(_state);
        }
        private void PushStateStack(State _state)
        {
            stateStack.Add(_state);
            // Only the ten newest states are kept; the eleventh push drops the oldest.
            int _maxStack= 10;
            while(stateStack.Count > _maxStack)
            {
                stateStack.RemoveAt(0);
            }
        }
    }
}
