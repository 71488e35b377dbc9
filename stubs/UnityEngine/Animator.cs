// Stand-in for UnityEngine.Animator: holds its controller and settings; animates nothing.
namespace UnityEngine
{
	public class Animator : Behaviour
	{
		public RuntimeAnimatorController runtimeAnimatorController;
		public float speed = 1f;
		public AnimatorUpdateMode updateMode = AnimatorUpdateMode.Normal;

		public void Play(string _stateName) { }
	}
}
