// Stands in for UnityEngine.GameObject: a named node of the scene holding a Transform and components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal List<Component> mComponents = new List<Component>();
		internal bool mActiveSelf = true;
		internal bool mIsAsset;
		Transform mTransform;

		public int layer;
		/// <summary>
		/// Any string is accepted as a tag here; Unity throws when the tag is not defined.
		/// </summary>
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string _name) : this(_name, false) { }
		internal GameObject(string _name, bool _asAsset)
		{
			mName = _name;
			mIsAsset = _asAsset;
			mTransform = new Transform();
			mTransform.mGameObject = this;
			mTransform.mAwoken = true;
			mComponents.Add(mTransform);
			if (!_asAsset) Engine.sObjects.Add(this);
		}

		public Transform transform { get { return mTransform; } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		public bool activeSelf { get { return mActiveSelf; } }
		public bool activeInHierarchy
		{
			get
			{
				if (mIsAsset || mDestroyed) return false;
				for (Transform tTf = mTransform; tTf != null; tTf = tTf.mParent) if (!tTf.mGameObject.mActiveSelf) return false;
				return true;
			}
		}
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

		public void SetActive(bool _value)
		{
			if (mActiveSelf == _value) return;
			bool tWas = activeInHierarchy;
			mActiveSelf = _value;
			bool tNow = activeInHierarchy;
			if (tNow && !tWas) Activate();
			else if (tWas && !tNow) Deactivate();
		}

		// 对自己和子孙中由此变为激活的组件发 Awake/OnEnable
		internal void Activate()
		{
			foreach (Component tC in mComponents.ToArray()) Wake(tC);
			foreach (Transform tChild in mTransform.mChildren.ToArray()) if (tChild.mGameObject.mActiveSelf) tChild.mGameObject.Activate();
		}
		internal void Deactivate()
		{
			foreach (Component tC in mComponents.ToArray())
			{
				Behaviour tB = tC as Behaviour;
				if (tB == null || tC.mDestroyed) continue;
				if (tB.mEnabled && tB.mAwoken) Engine.Message(tB, "OnDisable");
				MonoBehaviour tMb = tB as MonoBehaviour;
				if (tMb != null) tMb.StopAllCoroutines();
			}
			foreach (Transform tChild in mTransform.mChildren.ToArray()) if (tChild.mGameObject.mActiveSelf) tChild.mGameObject.Deactivate();
		}
		static void Wake(Component _c)
		{
			if (_c.mDestroyed) return;
			if (!_c.mAwoken)
			{
				_c.mAwoken = true;
				Engine.Message(_c, "Awake");
			}
			Behaviour tB = _c as Behaviour;
			if (tB != null && tB.mEnabled && !_c.mDestroyed && _c.mGameObject.activeInHierarchy) Engine.Message(tB, "OnEnable");
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type _type) { return AddComponentInternal(_type, true); }
		internal Component AddComponentInternal(Type _type, bool _wake)
		{
			if (_type == typeof(Transform)) return mTransform;
			Component tC = (Component)Activator.CreateInstance(_type, true);
			tC.mGameObject = this;
			mComponents.Add(tC);
			MonoBehaviour tMb = tC as MonoBehaviour;
			if (tMb != null && !mIsAsset) Engine.sBehaviours.Add(tMb);
			if (_wake && activeInHierarchy) Wake(tC);
			return tC;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type _type)
		{
			foreach (Component tC in mComponents) if (_type.IsInstanceOfType(tC) && !tC.mDestroyed) return tC;
			return null;
		}
		public T[] GetComponents<T>()
		{
			List<T> tList = new List<T>();
			Collect(typeof(T), tList, false, true);
			return tList.ToArray();
		}
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool _includeInactive)
		{
			List<T> tList = new List<T>();
			Collect(typeof(T), tList, _includeInactive, false);
			return tList.ToArray();
		}
		void Collect<T>(Type _type, List<T> _list, bool _includeInactive, bool _selfOnly)
		{
			if (!_selfOnly && !_includeInactive && !activeInHierarchy) return;
			foreach (Component tC in mComponents) if (_type.IsInstanceOfType(tC) && !tC.mDestroyed) _list.Add((T)(object)tC);
			if (_selfOnly) return;
			foreach (Transform tChild in mTransform.mChildren) tChild.mGameObject.Collect(_type, _list, _includeInactive, false);
		}

		public static GameObject Find(string _name)
		{
			bool tPath = _name.IndexOf('/') >= 0;
			foreach (GameObject tGo in Engine.sObjects)
			{
				if (tGo.mDestroyed || !tGo.activeInHierarchy) continue;
				if (!tPath) { if (tGo.mName == _name) return tGo; continue; }
				string tRel = _name.StartsWith("/") ? _name.Substring(1) : _name;
				if (tGo.mTransform.mParent != null) continue;
				string tFirst = tRel.Split('/')[0];
				if (tGo.mName != tFirst) continue;
				Transform tFound = tRel.Length == tFirst.Length ? tGo.mTransform : tGo.mTransform.Find(tRel.Substring(tFirst.Length + 1));
				if (tFound != null && tFound.mGameObject.activeInHierarchy) return tFound.mGameObject;
			}
			return null;
		}

		public void SendMessage(string _methodName) { SendMessage(_methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string _methodName, object _value) { SendMessage(_methodName, _value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string _methodName, SendMessageOptions _options) { SendMessage(_methodName, null, _options); }
		public void SendMessage(string _methodName, object _value, SendMessageOptions _options)
		{
			if (!Deliver(_methodName, _value) && _options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + _methodName + " has no receiver!");
		}
		/// <summary>
		/// Messages reach the components even when the object is inactive, whereas Unity does not
		/// send messages to inactive objects.
		/// </summary>
		bool Deliver(string _methodName, object _value)
		{
			bool tGot = false;
			foreach (Component tC in mComponents.ToArray())
			{
				if (tC.mDestroyed) continue;
				if (Engine.Has(tC, _methodName)) { tGot = true; Engine.Call(tC, _methodName, _value); }
			}
			return tGot;
		}

		internal override void DestroyNow()
		{
			if (mDestroyed) return;
			if (activeInHierarchy) Deactivate();
			DestroyTree();
			Transform tParent = mTransform.mParent;
			if (tParent != null) { tParent.mChildren.Remove(mTransform); mTransform.mParent = null; }
		}
		void DestroyTree()
		{
			foreach (Component tC in mComponents.ToArray())
			{
				if (tC.mAwoken && !(tC is Transform) && !tC.mDestroyed) Engine.Message(tC, "OnDestroy");
				tC.Forget();
			}
			foreach (Transform tChild in mTransform.mChildren.ToArray()) tChild.mGameObject.DestroyTree();
			mDestroyed = true;
			Engine.sObjects.Remove(this);
		}
	}
}
