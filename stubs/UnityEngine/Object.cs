// Stands in for UnityEngine.Object: names, destruction (== null after Destroy), Instantiate, DontDestroyOnLoad.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Instantiate here copies component fields by reflection rather than by Unity's serialization,
	/// and copies other objects shallowly.
	/// </summary>
	public class Object
	{
		internal string mName = "";
		internal bool mDestroyed;
		internal bool mDontDestroyOnLoad;

		public string name
		{
			get { Component tC = this as Component; return tC != null && tC.mGameObject != null ? tC.mGameObject.mName : mName; }
			set { Component tC = this as Component; if (tC != null && tC.mGameObject != null) tC.mGameObject.mName = value; else mName = value; }
		}

		public override string ToString() { return IsNull(this) ? "null" : name + " (" + GetType().FullName + ")"; }

		static bool IsNull(Object _o) { return (object)_o == null || _o.mDestroyed; }

		public static bool operator ==(Object _x, Object _y)
		{
			bool tXNull = IsNull(_x), tYNull = IsNull(_y);
			if (tXNull || tYNull) return tXNull && tYNull;
			return ReferenceEquals(_x, _y);
		}
		public static bool operator !=(Object _x, Object _y) { return !(_x == _y); }
		public static implicit operator bool(Object _exists) { return !IsNull(_exists); }

		public static void Destroy(Object _obj) { Destroy(_obj, 0f); }
		public static void Destroy(Object _obj, float _t)
		{
			if (IsNull(_obj)) return;
			Engine.QueueDestroy(_obj, Time.time + _t);
		}
		public static void DestroyObject(Object _obj) { Destroy(_obj, 0f); }
		public static void DestroyImmediate(Object _obj)
		{
			if (IsNull(_obj)) return;
			_obj.DestroyNow();
		}

		internal virtual void DestroyNow() { mDestroyed = true; }

		public static void DontDestroyOnLoad(Object _target)
		{
			if (IsNull(_target)) return;
			Component tC = _target as Component;
			GameObject tGo = tC != null ? tC.gameObject : _target as GameObject;
			if (tGo != null) tGo.transform.root.gameObject.mDontDestroyOnLoad = true;
			else _target.mDontDestroyOnLoad = true;
		}

		public static Object[] FindObjectsOfType(Type _type)
		{
			List<Object> tList = new List<Object>();
			foreach (GameObject tGo in Engine.sObjects)
			{
				if (tGo.mDestroyed || !tGo.activeInHierarchy) continue;
				if (_type.IsAssignableFrom(typeof(GameObject))) tList.Add(tGo);
				foreach (Component tC in tGo.mComponents)
				{
					Behaviour tB = tC as Behaviour;
					if (_type.IsInstanceOfType(tC) && (tB == null || tB.enabled)) tList.Add(tC);
				}
			}
			return tList.ToArray();
		}

		public static T Instantiate<T>(T _original) where T : Object { return (T)Instantiate((Object)_original); }
		public static Object Instantiate(Object _original)
		{
			if (IsNull(_original)) throw new ArgumentException("The Object you want to instantiate is null.");
			Component tComp = _original as Component;
			GameObject tGo = tComp != null ? tComp.gameObject : _original as GameObject;
			if (tGo == null)
			{
				// MemberwiseClone shares reference fields, so a cloned Material keeps its source's
				// float table and SetFloat on either changes both; Unity gives the copy its own
				// values.
				Object tCopy = (Object)_original.MemberwiseClone();
				tCopy.mName = _original.mName + "(Clone)";
				tCopy.mDontDestroyOnLoad = false;
				return tCopy;
			}
			Dictionary<Object, Object> tMap = new Dictionary<Object, Object>();
			GameObject tNew = CloneTree(tGo, null, tMap);
			tNew.mName = tGo.mName + "(Clone)";
			tNew.transform.mLocalPosition = tGo.transform.position;
			tNew.transform.mLocalRotation = tGo.transform.rotation;
			foreach (KeyValuePair<Object, Object> tPair in tMap)
			{
				if (tPair.Key is Component && !(tPair.Key is Transform)) CopyFields(tPair.Key, tPair.Value, tMap);
			}
			if (tNew.activeInHierarchy) tNew.Activate();
			return tComp != null ? tMap[tComp] : tNew;
		}

		static GameObject CloneTree(GameObject _src, Transform _parent, Dictionary<Object, Object> _map)
		{
			GameObject tGo = new GameObject(_src.mName, false);
			_map[_src] = tGo;
			tGo.layer = _src.layer;
			tGo.tag = _src.tag;
			tGo.mActiveSelf = _src.mActiveSelf;
			Transform tTf = tGo.transform, tSrcTf = _src.transform;
			_map[tSrcTf] = tTf;
			tTf.mLocalPosition = tSrcTf.mLocalPosition;
			tTf.mLocalRotation = tSrcTf.mLocalRotation;
			tTf.mLocalScale = tSrcTf.mLocalScale;
			if (_parent != null) { tTf.mParent = _parent; _parent.mChildren.Add(tTf); }
			foreach (Component tC in _src.mComponents)
			{
				if (tC is Transform) continue;
				_map[tC] = tGo.AddComponentInternal(tC.GetType(), false);
			}
			foreach (Transform tChild in tSrcTf.mChildren) CloneTree(tChild.gameObject, tTf, _map);
			return tGo;
		}

		// 复制组件的字段(引擎基类自己的字段除外)，指向原层级内对象的引用改指克隆
		static void CopyFields(Object _src, Object _dst, Dictionary<Object, Object> _map)
		{
			Behaviour tB = _src as Behaviour;
			if (tB != null) ((Behaviour)_dst).mEnabled = tB.mEnabled;
			for (Type tT = _src.GetType(); tT != typeof(MonoBehaviour) && tT != typeof(Behaviour) && tT != typeof(Component); tT = tT.BaseType)
			{
				foreach (FieldInfo tF in tT.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// All instance fields are copied, private and non-serialized ones too, except
					// readonly and delegate ones; Unity copies only serialized fields and copies
					// serializable plain classes by value, which stay shared here.
					if (tF.IsInitOnly || typeof(Delegate).IsAssignableFrom(tF.FieldType)) continue;
					tF.SetValue(_dst, CopyValue(tF.GetValue(_src), _map));
				}
			}
		}

		static object CopyValue(object _v, Dictionary<Object, Object> _map)
		{
			Object tO = _v as Object;
			if (tO != null) { Object tMapped; return _map.TryGetValue(tO, out tMapped) ? tMapped : _v; }
			Array tArr = _v as Array;
			if (tArr != null)
			{
				Array tNew = (Array)tArr.Clone();
				for (int i = 0; i < tNew.Length; i++) tNew.SetValue(CopyValue(tArr.GetValue(i), _map), i);
				return tNew;
			}
			IList tList = _v as IList;
			if (tList != null && _v.GetType().IsGenericType)
			{
				IList tNew = (IList)Activator.CreateInstance(_v.GetType());
				foreach (object tItem in tList) tNew.Add(CopyValue(tItem, _map));
				return tNew;
			}
			return _v;
		}
	}
}
