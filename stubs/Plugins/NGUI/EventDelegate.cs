// Replacement for NGUI's EventDelegate: a callback kept in a list, executed (and dropped if oneShot) by its owner.
using System.Collections.Generic;

public class EventDelegate
{
	public delegate void Callback();

	public bool oneShot;

	Callback mCallback;

	public EventDelegate(Callback _callback)
	{
		mCallback = _callback;
	}

	public bool Execute()
	{
		if (mCallback == null) return false;
		mCallback();
		return true;
	}

	// Runs every delegate of the list; the ones marked oneShot leave it. Callbacks may change the list.
	public static void Execute(List<EventDelegate> _list)
	{
		if (_list == null) return;
		for (int i = 0; i < _list.Count; )
		{
			EventDelegate tDel = _list[i];
			if (tDel == null)
			{
				_list.RemoveAt(i);
				continue;
			}
			// A throwing callback ends the loop here; NGUI logs it and continues.
			tDel.Execute();
			if (i >= _list.Count || _list[i] != tDel) continue;
			if (tDel.oneShot) _list.RemoveAt(i);
			else ++i;
		}
	}

	public static EventDelegate Add(List<EventDelegate> _list, Callback _callback)
	{
		return Add(_list, _callback, false);
	}

	// The same callback is added once.
	public static EventDelegate Add(List<EventDelegate> _list, Callback _callback, bool _oneShot)
	{
		if (_list == null || _callback == null) return null;
		for (int i = 0; i < _list.Count; ++i)
		{
			EventDelegate tDel = _list[i];
			if (tDel != null && tDel.mCallback == _callback) return tDel;
		}
		EventDelegate tNew = new EventDelegate(_callback);
		tNew.oneShot = _oneShot;
		_list.Add(tNew);
		return tNew;
	}
}
