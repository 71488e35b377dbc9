/*
 * Defines the component that makes up one unit in the world and its nested Target record for
 * whatever that unit is aiming at. Create builds the unit's GameObject under the world, adds the
 * unit, MUnit and AUnit components, and links them through the DUnit data object; Init must then
 * be called to set these up in the order data, MUnit, AUnit. Assigning a Target tells the old
 * target's unit it is no longer aimed at and the new one that it is. Calling Target.Update
 * refreshes direction and edge-to-edge distance, keeping the previous values for comparison.
 */
namespace mivitia.VeldeTor {
using UnityEngine;

using System.Collections.Generic;

public class Unit : MonoBehaviour {
	public enum Relation {
		Undefined = 0,
		Friendly 	= 1,
		Hostility 	= 2
	}

	public enum LockedEnum {
		Free = 0, 
		Sleeped = 1,
		Frozen = 2,
		Silence = 3,
		Vertigo = 4,
		Petrifaction = 5,
		Fear = 6
	}

	/// <summary>
	/// Holds one unit's view of another: its camp relation, direction, and distance, each with the
	/// value before its last change.
	/// </summary>
	public class Target {
		public const object NOTHING = null;

		private Unit mSelfUnit;
		private Unit mUnit;
		private Relation mRelation;

		private Target() {
			
		}

		public Unit unit {
			get {
				return mUnit;
			}
			// Relation is Friendly when both units share a camp value and Hostility otherwise;
			// mSelfUnit must already be set because it is read here.
			set {
				mUnit = value;

				// 阵营分析。
				if (mUnit.dCamp.campEnum == mSelfUnit.dCamp.campEnum) {
					
					mRelation = Relation.Friendly;
				} else {
					mRelation = Relation.Hostility;
				}
			}
		}
		public Relation relation {
			get {
				
				return mRelation;
			}
		}

		private float mDistance;
		public float prevDistance;

		public float distance {
			get {
				return mDistance;
			}
			// prevDistance only moves when the value actually changes, e.g. setting 5, 5, then 3
			// leaves prevDistance at 5.
			set {
				if (mDistance != value) {
					prevDistance = mDistance;
					mDistance = value;
				}
			}
		}

		private Vector3 mNormalized = Vector3.zero;
		public Vector3 normalized {
			get {
				return mNormalized;
			}
			set {
				if (mNormalized != value) {
					mNormalized = value;
				}
			}
		}

		public Vector3 prevTargetPos = Vector3.zero;
		private Vector3 mTargetPos = Vector3.zero;
		public Vector3 targetPos {
			get {
				return mTargetPos;
			}
			set {
				if (mTargetPos != value) {
					prevTargetPos = mTargetPos;
					mTargetPos = value;
				}
			}
		}

		public static Target Create(Unit _self, Unit _unit, Vector3 _normalized, float _distance) {
			// The initializer sets mSelfUnit before unit so the camp comparison in the unit setter
			// has both units.
			return new Target {
				mSelfUnit = _self,
				unit = _unit,
				distance = _distance,
				normalized = _normalized,
				targetPos = _unit.tf.position
			};
		}
		
		public void Dispose() {
			
		}
		
		/// <summary>
		/// Forwards to the targeted unit's MUnit so it learns who is (true) or is no longer (false)
		/// targeting it.
		/// </summary>
		public void NotifyTarget(bool _yes) {
			if (this.unit != null) {
				unit.mUnit.ProcessReceivedBeenTargetMsg(mSelfUnit, _yes);
			}
		}

		public void Update() {
			Vector3 vec3 = unit.tf.position - mSelfUnit.tf.position;

			this.normalized = vec3.normalized;
			// Gap between the two contact edges: centers 10 apart with ranges 2 and 1 give 7, and
			// the value goes negative when the units overlap.
			this.distance = vec3.magnitude - unit.dUnit.contactRange - mSelfUnit.dUnit.contactRange;
		}
	}

	public GameObject go;
	public Transform tf;

	// Ref.
	public MUnit mUnit;
	public AUnit aUnit;
	public DUnit dUnit;
	public StateMachine stateMachine;
	public MessageMgr messageMgr;

	private Unit.Target mTarget;
	public Unit.Target target {
		get {
			return this.mTarget;
		}
		set {
			// Only a different reference triggers messages; the old target is released before the
			// new one is notified.
			if (value != mTarget) {
				if (mTarget != null) {
					mTarget.NotifyTarget(false);
				}

				mTarget = value;

				if (mTarget != null) {
					mTarget.NotifyTarget(true);
				}
			}
		}
	}

	// The entire camp.
	public DCamp dCamp;

	public World world;

	// 各单位自己的策略中心.
	public PolicyCenter policyCenter;

	public List<Unit> enemyList = new List<Unit>();
	public List<Unit> beenAttackedList = new List<Unit>();

	// Caching.
	private void Awake() {
		// AddComponent in Create runs Awake right away, so go and tf are cached before Create and
		// Init use them.
		this.go = this.gameObject;
		this.tf = this.transform;
	}
	
	private void Start() {

	}
	
	private void OnDestroy() {
		Dispose();
	}
	
	// Unit生长过程中使用.
	public void Init(UnitBox tUnitBox) {
		name = this.GetType().ToString();

		// Unit data initing.
		this.dUnit.Init();

		// M Init.
		this.mUnit.Init(tUnitBox);

		// A Init.
		this.aUnit.Init(); // 一定要将这一句放在mUnit.Init()后边， 原因是因为AUnit里面会引用mUnit.
	}
	
	/*[ Jobs:
			Destroy self itself.
	].*/
	public void Dispose() {
		GameObject.Destroy(this.go);
	}
	
	#region Transform.

	public float X {
		get { 
			return this.tf.position.x;
		}
		set {
			if (tf.position.x != value) {
				// Transform.position returns a copy, so the changed vector has to be assigned
				// back.
				Vector3 vec3 = tf.position;
				vec3.x = value;
				tf.position = vec3;
			}
		}
	}
	
	public float Y {
		get { 
			return this.tf.position.y;
		}
		set {
			if (tf.position.y != value) {
				Vector3 vec3 = tf.position;
				vec3.y = value;
				tf.position = vec3;
			}
		}
	}
	
	public float Z {
		get { 
			return this.tf.position.z;
		}
		set {
			if (tf.position.z != value) {
				Vector3 vec3 = tf.position;
				vec3.z = value;
				tf.position = vec3;
			}
		}
	}
	
	public float RX {
		get { 
			return this.tf.rotation.eulerAngles.x;
		}
		set {
			// eulerAngles reports angles in 0 to 360, so a value such as -90 never matches and
			// always rewrites the rotation.
			if (tf.rotation.eulerAngles.x != value) {
				Vector3 vec3 = tf.rotation.eulerAngles;
				vec3.x = value;
				tf.rotation = Quaternion.Euler(vec3);
			}
		}
	}
	
	public float RY {
		get { 
			return this.tf.rotation.eulerAngles.y;
		}
		set {
			if (tf.rotation.eulerAngles.y != value) {
				Vector3 vec3 = tf.rotation.eulerAngles;
				vec3.y = value;
				tf.rotation = Quaternion.Euler(vec3);
			}
		}
	}
	
	public float RZ {
		get { 
			return this.tf.rotation.eulerAngles.z;
		}
		set {
			if (tf.rotation.eulerAngles.z != value) {
				Vector3 vec3 = tf.rotation.eulerAngles;
				vec3.z = value;
				tf.rotation = Quaternion.Euler(vec3);
			}
		}
	}
	
	#endregion

	#region Static.
	// Jobs: It's a very important method for creating instance of Unit.
	public static T Create<T, T1, T2>(World _world, DUnit _data) where T : Unit where T1 : MUnit where T2 : AUnit {
		GameObject unitGo = new GameObject();
		unitGo.transform.parent = _world.tf;

		T tU = unitGo.AddComponent<T>() as T;
		tU.world = _world;
		tU.dUnit  = _data;
		
		// START: Add complement Class of Unit.
		tU.mUnit = unitGo.AddComponent<T1>();
		tU.aUnit = unitGo.AddComponent<T2>();

		// These back-links let the DUnit data reach the unit and both of its added components.
		tU.dUnit.aUnit = tU.aUnit;
		tU.dUnit.unit = tU;
		tU.dUnit.mUnit = tU.mUnit;
		// ~ END.

		// Layer
		UtilG.SetTreeLayer(unitGo.transform, "Layer_Unit");
	
		return tU;
	}
	
	public static Vector3 GetBetweenUnit(Unit _from, Unit _to) {
		Vector3 vec3 = Vector3.zero;
		
		float distance = Vector3.Distance(_to.tf.position, _from.tf.position);
		distance = distance - _to.dUnit.contactRange - _from.dUnit.contactRange;
		// Vector from _from toward _to whose length is the edge gap; from (0,0,0) to (10,0,0) with
		// ranges 1 and 2 it is (7,0,0), and it points back toward _from when the units overlap.
		vec3 = distance * (_to.tf.position - _from.tf.position).normalized;
		
		return vec3;
	}
	#endregion
}
}
