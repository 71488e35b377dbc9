// Stands in for UnityEngine.ResourceRequest: an asynchronous Resources load; here done at once.
namespace UnityEngine
{
	public class ResourceRequest : AsyncOperation
	{
		internal Object mAsset;

		public Object asset { get { return mAsset; } }
	}
}
