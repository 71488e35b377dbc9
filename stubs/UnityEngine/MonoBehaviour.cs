// Stands in for UnityEngine.MonoBehaviour: script messages, coroutines and Invoke, run by Engine's frame loop.
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool mStarted;

		public Coroutine StartCoroutine(IEnumerator _routine)
		{
			if (!mGameObject.activeInHierarchy) { Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!"); return null; }
			Coroutine tCo = new Coroutine(this, _routine);
			Engine.sCoroutines.Add(tCo);
			Engine.Step(tCo);
			return tCo;
		}

		public void StopCoroutine(Coroutine _routine) { if (_routine != null && _routine.mOwner == this) _routine.mDone = true; }
		public void StopCoroutine(IEnumerator _routine)
		{
			foreach (Coroutine tCo in Engine.sCoroutines) if (tCo.mOwner == this && tCo.mRoutine == _routine) tCo.mDone = true;
		}
		public void StopAllCoroutines()
		{
			foreach (Coroutine tCo in Engine.sCoroutines) if (tCo.mOwner == this) tCo.mDone = true;
		}

		public void Invoke(string _methodName, float _time) { Engine.sInvokes.Add(new Engine.Invocation(this, _methodName, Time.time + _time, -1f)); }
		public void InvokeRepeating(string _methodName, float _time, float _repeatRate) { Engine.sInvokes.Add(new Engine.Invocation(this, _methodName, Time.time + _time, _repeatRate)); }
		public void CancelInvoke() { Engine.sInvokes.RemoveAll(_i => _i.mOwner == this); }
		public void CancelInvoke(string _methodName) { Engine.sInvokes.RemoveAll(_i => _i.mOwner == this && _i.mMethod == _methodName); }
		public bool IsInvoking(string _methodName) { return Engine.sInvokes.Exists(_i => _i.mOwner == this && _i.mMethod == _methodName); }

		public static void print(object _message) { Debug.Log(_message); }
	}
}
