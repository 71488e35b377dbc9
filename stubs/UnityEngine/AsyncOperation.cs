// Stands in for UnityEngine.AsyncOperation: a background operation (a scene load) a coroutine can wait for.
namespace UnityEngine
{
	public class AsyncOperation : YieldInstruction
	{
		internal float mProgress;
		internal bool mIsDone;
		internal string mScene;

		public bool isDone { get { return mIsDone; } }
		public float progress { get { return mProgress; } }
		public bool allowSceneActivation { get; set; } = true;
	}
}
