// Stands in for UnityEngine.Transform: the position, rotation and scale of a GameObject in the scene hierarchy.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform mParent;
		internal List<Transform> mChildren = new List<Transform>();
		internal Vector3 mLocalPosition = Vector3.zero;
		internal Quaternion mLocalRotation = Quaternion.identity;
		internal Vector3 mLocalScale = Vector3.one;

		internal Transform() { }

		public Vector3 localPosition { get { return mLocalPosition; } set { mLocalPosition = value; } }
		public Quaternion localRotation { get { return mLocalRotation; } set { mLocalRotation = value; } }
		public Vector3 localScale { get { return mLocalScale; } set { mLocalScale = value; } }
		public Vector3 localEulerAngles { get { return mLocalRotation.eulerAngles; } set { mLocalRotation = Quaternion.Euler(value); } }

		public Vector3 position
		{
			get { return mParent == null ? mLocalPosition : mParent.TransformPoint(mLocalPosition); }
			set { mLocalPosition = mParent == null ? value : mParent.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return mParent == null ? mLocalRotation : mParent.rotation * mLocalRotation; }
			set { mLocalRotation = mParent == null ? value : Quaternion.Inverse(mParent.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		/// <summary>
		/// Scales multiply axis by axis and ignore rotation; Unity's lossyScale takes rotated,
		/// non-uniformly scaled parents into account and is only approximate there.
		/// </summary>
		public Vector3 lossyScale { get { return mParent == null ? mLocalScale : Mul(mParent.lossyScale, mLocalScale); } }
		public Vector3 forward
		{
			get { return rotation * Vector3.forward; }
			set { rotation = Quaternion.LookRotation(value, Vector3.up); }
		}

		public Vector3 TransformPoint(Vector3 _position)
		{
			Vector3 tP = mLocalPosition + mLocalRotation * Mul(mLocalScale, _position);
			return mParent == null ? tP : mParent.TransformPoint(tP);
		}
		public Vector3 InverseTransformPoint(Vector3 _position)
		{
			Vector3 tP = mParent == null ? _position : mParent.InverseTransformPoint(_position);
			Vector3 tL = Quaternion.Inverse(mLocalRotation) * (tP - mLocalPosition);
			return new Vector3(Div(tL.x, mLocalScale.x), Div(tL.y, mLocalScale.y), Div(tL.z, mLocalScale.z));
		}
		static Vector3 Mul(Vector3 _a, Vector3 _b) { return new Vector3(_a.x * _b.x, _a.y * _b.y, _a.z * _b.z); }
		static float Div(float _a, float _b) { return _b == 0f ? 0f : _a / _b; }

		public Transform parent { get { return mParent; } set { SetParent(value, true); } }
		public Transform root { get { Transform tT = this; while (tT.mParent != null) tT = tT.mParent; return tT; } }
		public int childCount { get { return mChildren.Count; } }

		public void SetParent(Transform _parent) { SetParent(_parent, true); }
		public void SetParent(Transform _parent, bool _worldPositionStays)
		{
			if (_parent == mParent) return;
			for (Transform tT = _parent; tT != null; tT = tT.mParent) if (tT == this) return;
			bool tWasActive = mGameObject.activeInHierarchy;
			Vector3 tPos = position, tScale = lossyScale;
			Quaternion tRot = rotation;
			if (mParent != null) mParent.mChildren.Remove(this);
			mParent = _parent;
			if (_parent != null) _parent.mChildren.Add(this);
			if (_worldPositionStays)
			{
				position = tPos;
				rotation = tRot;
				Vector3 tParentScale = _parent == null ? Vector3.one : _parent.lossyScale;
				mLocalScale = new Vector3(Div(tScale.x, tParentScale.x), Div(tScale.y, tParentScale.y), Div(tScale.z, tParentScale.z));
			}
			bool tNowActive = mGameObject.activeInHierarchy;
			if (tNowActive && !tWasActive) mGameObject.Activate();
			else if (tWasActive && !tNowActive) mGameObject.Deactivate();
		}

		/// <summary>
		/// An index out of range throws the list's ArgumentOutOfRangeException here; Unity throws a
		/// UnityException saying the child is out of bounds.
		/// </summary>
		public Transform GetChild(int _index) { return mChildren[_index]; }
		public void DetachChildren() { foreach (Transform tChild in mChildren.ToArray()) tChild.parent = null; }
		public bool IsChildOf(Transform _parent)
		{
			for (Transform tT = this; tT != null; tT = tT.mParent) if (tT == _parent) return true;
			return false;
		}
		public Transform Find(string _name)
		{
			Transform tT = this;
			foreach (string tPart in _name.Split('/'))
			{
				Transform tNext = null;
				foreach (Transform tChild in tT.mChildren) if (tChild.name == tPart) { tNext = tChild; break; }
				if (tNext == null) return null;
				tT = tNext;
			}
			return tT;
		}
		/// <summary>
		/// The loop walks a copy of the child list, so children reparented or added during a
		/// foreach do not change which children are visited; Unity's enumerator reads the live
		/// children by index, so reparenting inside a foreach skips children there.
		/// </summary>
		public IEnumerator GetEnumerator() { return mChildren.ToArray().GetEnumerator(); }

		public void Translate(float _x, float _y, float _z) { Translate(new Vector3(_x, _y, _z)); }
		public void Translate(Vector3 _translation) { position = position + rotation * _translation; }
		public void Rotate(float _xAngle, float _yAngle, float _zAngle) { mLocalRotation = mLocalRotation * Quaternion.Euler(new Vector3(_xAngle, _yAngle, _zAngle)); }
		public void Rotate(Vector3 _axis, float _angle) { Rotate(_axis, _angle, Space.Self); }
		public void Rotate(Vector3 _axis, float _angle, Space _relativeTo)
		{
			if (_relativeTo == Space.Self) mLocalRotation = mLocalRotation * Quaternion.AngleAxis(_angle, _axis);
			else rotation = Quaternion.AngleAxis(_angle, _axis) * rotation;
		}
		public void RotateAround(Vector3 _point, Vector3 _axis, float _angle)
		{
			Quaternion tQ = Quaternion.AngleAxis(_angle, _axis);
			position = _point + tQ * (position - _point);
			rotation = tQ * rotation;
		}
		public void LookAt(Transform _target)
		{
			Vector3 tDir = _target.position - position;
			if (tDir != Vector3.zero) rotation = Quaternion.LookRotation(tDir, Vector3.up);
		}
	}
}
