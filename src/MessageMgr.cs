/*
 * Queues messages that should be sent after a delay and counts them down each frame on the unit's
 * GameObject. Create builds a message and adds it to the queue when the delay is positive;
 * otherwise the caller gets an unsent message and must call Send itself.
 */
using System.Collections.Generic;

using UnityEngine;

namespace mivitia.VeldeTor
{
    public class MessageMgr : MonoBehaviour
    {
        public Unit entity = null;
        public List<Message> delayedMsgList = new List<Message>();

        public void Init()
        {
            
        }
		private void Awake()
		{
			entity = GetComponent<Unit>();
		}
		private void Update()
		{
			for(var i = 0; i < delayedMsgList.Count; i++)
			{
                Message _msg = delayedMsgList[i];

                // A queued message that was already sent by hand before its delay ran out is
                // discarded rather than sent twice.
                if (_msg.sendedCounter > 0) {
                    delayedMsgList.RemoveAt(i);
                    continue;
                }
				// Clamped at zero; for a delay of 0.5 with frames of 0.2 seconds the value goes
				// 0.3, 0.1, then 0, and the message is sent on the third frame.
				_msg.delay = Mathf.Max(0, _msg.delay - Time.deltaTime);
				if(_msg.delay <= 0) 
				{
    				delayedMsgList.RemoveAt(i);
                    _msg.Send();
				}
			}
		}
		public Message Create (MessageEnum _enum, float _delay, Unit _sender, Unit _receiver, params object[] _deleParamList)
		{
			var _newMsg = new Message();
            _newMsg.msgEnum = _enum;
            _newMsg.sender = _sender;
            _newMsg.receiver = _receiver;
            _newMsg.deleParamList = _deleParamList;

			if(_delay > 0f) 
            {
				_newMsg.delay = _delay;
				delayedMsgList.Add(_newMsg);
			}
			return _newMsg;

		}
		/// <summary>
		/// Same as the other overload, but sender and receiver are both the unit found in Awake.
		/// </summary>
		public Message Create (MessageEnum _enum, float _delay = 0, params object[] _deleParamList)
		{
			var _newMsg = new Message();
            _newMsg.msgEnum = _enum;
            _newMsg.sender = entity;
            _newMsg.receiver = entity;
            _newMsg.deleParamList = _deleParamList;
			if(_delay > 0f) 
            {
				_newMsg.delay = _delay;
				delayedMsgList.Add(_newMsg);
			}
			return _newMsg;

		}
    }
}
