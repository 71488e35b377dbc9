// Stands in for UnityEngine.Coroutine: a running coroutine (a stack of nested IEnumerators) and what it waits for.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour mOwner;
		internal IEnumerator mRoutine;
		internal Stack<IEnumerator> mStack = new Stack<IEnumerator>();
		internal object mWait;
		internal int mWaitFrame;
		internal float mWaitUntil;
		internal bool mDone;

		internal Coroutine(MonoBehaviour _owner, IEnumerator _routine)
		{
			mOwner = _owner;
			mRoutine = _routine;
			mStack.Push(_routine);
		}
	}
}
