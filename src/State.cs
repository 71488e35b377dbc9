/*
 * Base for a unit's states: holds the owning unit and state machine, and an isIn flag that Enter
 * sets and Exit clears. Subclasses call base.Enter and base.Exit so the flag stays right, handle
 * commands in OnMessage and return a fresh instance from Clone.
 */
using UnityEngine;

namespace mivitia.VeldeTor
{
    public abstract class State
    {
        public Unit unit = null;
        public StateMachine stateMachine = null;
        public StateEnum stateEnum = StateEnum.Null;
        public bool isIn = false;

        /// <summary>
        /// Requires a parameterless constructor; the machine keeps these as prototypes and clones
        /// them on each switch.
        /// </summary>
        public static T Create<T>(Unit _entity, StateMachine _stateMachine) where T : State, new()
        {
            T _result = new T();
            _result.unit = _entity;
            _result.stateMachine = _stateMachine;
            return _result;
        }
        protected State()
        {
            
        }
        public virtual void Enter ()
        {
            isIn = true;
        }
        public virtual void Exit ()
        {
            isIn = false;
        }

        public abstract void Update ();

        public abstract bool OnMessage (Message _msg);

        public abstract State Clone ();
    }
}
