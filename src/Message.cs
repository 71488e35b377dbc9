/*
 * Carries a command between units: a kind, an optional delay, a positional parameter array and a
 * list of callbacks keyed by delegate and kind. Send hands the message to the sender's state
 * machine, and states later call ProcessCallback to notify listeners that a destination changed or
 * a move finished. ProcessCallback reaches only the callbacks present at that moment, so listeners
 * must be registered before the state fires them.
 */
using System;
using System.Collections.Generic;

namespace mivitia.VeldeTor
{
    public class Message
    {
        public MessageEnum msgEnum = MessageEnum.Undefined;
        public string name = null;
        public Unit sender = null;
        public Unit receiver = null;
        /// <summary>
        /// Seconds left before a queued message is sent; MessageMgr counts it down to zero.
        /// </summary>
        public float delay = 0;
        /// <summary>
        /// Payload read by position in the states, for example element 0 as an Atk, a Move, a
        /// Vector3 or a float threshold, so the cast must match the message kind.
        /// </summary>
        public object[] deleParamList = null;
        /// <summary>
        /// Incremented by each Send; MessageMgr drops a queued message whose count is already above
        /// zero instead of sending it again.
        /// </summary>
        public int sendedCounter = 0;

        public Message(params object[] _paramList)
        {
            deleParamList = _paramList;
        }
        /// <summary>
        /// Avoids duplicates: if a callback with an equal delegate (same target and method) and the
        /// same kind exists, that instance is returned and nothing is added.
        /// </summary>
        public Callback AddCallback(Callback.Dele _dele, Callback.Kind _kind)
        {
            foreach (Callback _c in callbackList)
            {
                if (_c.Compare(_dele, _kind))
                {
                    return _c;
                }
            }
            Callback _c2 = new Callback(_dele, _kind);
            callbackList.Add(_c2);
            return _c2;
        }
        public Callback AddCallback(Callback _callback)
        {
            if (!callbackList.Contains(_callback))
            {
                callbackList.Add(_callback);
            }
            return _callback;
        }
        /// <summary>
        /// Scans the whole list and removes only the last matching entry.
        /// </summary>
        public void RemoveCallback(Callback.Dele _dele, Callback.Kind _kind)
        {
            Callback _old = null;
            foreach (Callback _c in callbackList)
            {
                if (_c.Compare(_dele, _kind))
                {
                    _old = _c;
                }
            }
            if (_old != null)
            {
                callbackList.Remove(_old);
            }
        }
        public void RemoveCallback(Callback _callback)
        {
            if (callbackList.Contains(_callback))
            {
                callbackList.Remove(_callback);
            }
        }
        public void Send()
        {
            sendedCounter++;
            sender.stateMachine.OnMessage(this);
        }
        /// <summary>
        /// Runs matching callbacks in the order they were added; a callback must not add or remove
        /// callbacks on this message meanwhile, because List enumeration throws when the list
        /// changes.
        /// </summary>
        public void ProcessCallback(Callback.Kind _kind)
        {
            foreach (Callback _c in callbackList)
            {
                if (_c.kind == _kind)
                {
                    _c.dele(this);
                }
            }
        }
        List<Callback> callbackList = new List<Callback>();
        public class Callback
        {
            public delegate void Dele(Message _msg);
            public Dele dele = null;
            public enum Kind
            {
                DestinationChange = 1,
                MoveFinished,
            }
            public Kind kind;
            public Callback(Dele _dele, Kind _kind)
            {
                dele = _dele;
                kind = _kind;
            }
            public bool Compare(Dele _dele, Kind _kind)
            {
                if (_dele == dele && _kind == kind)
                {
                    return true;
                }
                return false;
            }
        }
    }
}
