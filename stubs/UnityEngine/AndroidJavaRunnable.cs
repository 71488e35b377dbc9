// Stands in for UnityEngine.AndroidJavaRunnable: code handed to the Java side to run (runOnUiThread).
namespace UnityEngine
{
	public delegate void AndroidJavaRunnable();
}
