// Stand-in for UnityEngine.ParticleSystem: holds its settings; emits nothing.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		public bool loop = true;
		public bool enableEmission = true;
	}
}
