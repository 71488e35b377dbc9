// Stands in for UnityEngine.Component: a part of a GameObject, reaching its siblings and its messages.
namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject mGameObject;
		internal bool mAwoken;

		public GameObject gameObject { get { return mGameObject; } }
		public Transform transform { get { return mGameObject.transform; } }
		public string tag { get { return mGameObject.tag; } set { mGameObject.tag = value; } }
		public Camera camera { get { return mGameObject.camera; } }

		public T GetComponent<T>() { return mGameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() { return mGameObject.GetComponents<T>(); }
		public T[] GetComponentsInChildren<T>() { return mGameObject.GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool _includeInactive) { return mGameObject.GetComponentsInChildren<T>(_includeInactive); }

		internal override void DestroyNow()
		{
			if (mDestroyed) return;
			// Destroying a Transform removes its whole GameObject here, where Unity refuses and
			// logs an error.
			if (this is Transform) { mGameObject.DestroyNow(); return; }
			Behaviour tB = this as Behaviour;
			if (tB != null && tB.mEnabled && mAwoken && mGameObject.activeInHierarchy) Engine.Message(this, "OnDisable");
			if (mAwoken) Engine.Message(this, "OnDestroy");
			Forget();
			mGameObject.mComponents.Remove(this);
		}

		internal void Forget()
		{
			mDestroyed = true;
			MonoBehaviour tMb = this as MonoBehaviour;
			if (tMb != null) { tMb.StopAllCoroutines(); tMb.CancelInvoke(); }
		}
	}
}
