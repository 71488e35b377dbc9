/*
 * Keeps a 5 by 5 grid of formation boxes for each camp in static dictionaries keyed by (column,
 * row), with both values from 1 to 5. Each box stores its scaled center, a reach along the columns
 * (castRangeX) and a position on one x axis shared by both camps. That position starts from a
 * cached value and is shifted by StartMoving and restored by Reset. Sort rebuilds a camp's grid,
 * orders units by castRange and gives each one a slot. GetNeedMoveDist compares two boxes' current
 * positions to find how far a unit must move to reach its target.
 */
namespace mivitia.VeldeTor {
using UnityEngine;

using System.Collections.Generic;

public class UnitBox {
	/// <summary>
	/// Shared by every caller, and cleared and refilled by Init for the given camp.
	/// </summary>
	public static Dictionary<Vector2, UnitBox> weUnitBoxDic = new Dictionary<Vector2, UnitBox>();
	public static Dictionary<Vector2, UnitBox> enemyUnitBoxDic = new Dictionary<Vector2, UnitBox>();

	public Vector2 index = Vector2.zero;
	public Vector2 center = Vector2.zero;

	/// <summary>
	/// center is index times scaleFactor. For example, index (2,3) with SCALE_1 gives (2.78,6).
	/// </summary>
	public static Vector2 SCALE_1 = new Vector2(1.39f, 2);
	public static Vector2 SCALE_2 = new Vector2(1.7f, 3.5f);
	public static Vector2 scaleFactor = SCALE_1;


	/// <summary>
	/// mTempIndexX is the current column on the shared axis. It stays 0 until Reset or StartMoving
	/// changes it.
	/// </summary>
	private int mCachedIndexX;
	private int mTempIndexX;

	public int castRangeX;

	/** 当前盒正在行动(前后移动)*/
	public bool isMoving = false;

	private UnitBox() {
		
	}
	
	public static UnitBox Create(Vector2 _index) {
		UnitBox unitBox = new UnitBox();
		unitBox.index = _index;

		unitBox.Init();

		return unitBox;
	}

	private void Init() {
		this.center = new Vector2(index.x * scaleFactor.x, index.y * scaleFactor.y);

		// Columns 1 and 2 get a reach of 1, column 4 gets 4 and column 5 gets 5. Column 3 keeps 0.
		if (index.x == 1 || index.x == 2) {
			this.castRangeX = 1;
		} else if (index.x == 4) {
			this.castRangeX = 4;
		} else if (index.x == 5) {
			this.castRangeX = 5;
		}
	}

	// 在Unit初始化时调用.
	public static void Init(DCamp.CampEnum _campEnum) {
		// Friendly columns 1 to 5 map to 5 down to 1, and enemy columns 1 to 5 map to 6 to 10.
		// This puts both front columns next to each other, at 5 and 6. Any other camp value does
		// nothing.
		switch (_campEnum) {
			case DCamp.CampEnum.We:
				weUnitBoxDic.Clear();
				for(int i = 1; i < 6; i++) {
					for(int j = 1; j < 6; j++) {
						Vector2 key = new Vector2(i, j);
						UnitBox unitBox = UnitBox.Create(key);
						weUnitBoxDic.Add(key, unitBox);

						// 进入靠近中心的盒子设置索引值.
						unitBox.mCachedIndexX = 6 - i;
					}
				}
				break;
			case DCamp.CampEnum.Enemy:
				enemyUnitBoxDic.Clear();
				for(int i = 1; i < 6; i++) {
					for(int j = 1; j < 6; j++) {
						Vector2 key = new Vector2(i, j);
						UnitBox unitBox = UnitBox.Create(key);
						enemyUnitBoxDic.Add(key, unitBox);

						// 进入靠近中心的盒子设置索引值.
						unitBox.mCachedIndexX = i + 5;
					}
				}
				break;
			default:
				break;
		}
	}

	/** 不破坏原来的队形，在原来的队形之上添加新的指向阵型落位 */
	public static List<RDUnit> Sort(List<RDUnit> _unitList, DCamp.CampEnum _campEnum) {
		// 默认按castRange进行排序，castRange近的在前面
		List<RDUnit> tUnitList1 = new List<RDUnit>();
		// The loop is a selection sort by ascending castRange. The strict < keeps equal units in
		// their original order, and _unitList is emptied and refilled in place.
		tUnitList1.AddRange(_unitList);
		_unitList.Clear();
		while (tUnitList1.Count > 0) {
			RDUnit tRDUnit = null;
			foreach (RDUnit _RDUnit in tUnitList1) {
				if (tRDUnit == null) {
					tRDUnit = _RDUnit;
				}
				if (_RDUnit.castRange < tRDUnit.castRange) {
					tRDUnit = _RDUnit;
				}
			}
			_unitList.Add(tRDUnit);
			tUnitList1.Remove(tRDUnit);
		}
		// 至此为止，_unitList已经按castRange进行了排序
		
		// castRange == 1 的放在一起，其他的放在一起
		List<RDUnit> tFrontUnitList = new List<RDUnit>();
		List<RDUnit> tBackUnitList = new List<RDUnit>();
		for (int i = 0; i < _unitList.Count; i++) {
			RDUnit tUnit = _unitList[i];
			// For example, castRanges 3, 1, 1, 5 sort to 1, 1, 3, 5. The two 1s take slots (1,3)
			// and (2,4), and the 3 and 5 take (4,3) and (5,4).
			if (tUnit.castRange > 1) {
				tBackUnitList.Add(tUnit);
			} else {
				tFrontUnitList.Add(tUnit);
			}
		}

		// The grid for this camp is rebuilt before slots are handed out. Each slot array holds
		// five entries, so each group must have at most five units.
		UnitBox.Init(_campEnum);
		Vector2[] unitBoxP1 = {
			new Vector2(1, 3),new Vector2(2, 4),new Vector2(2, 2), new Vector2(1, 5), new Vector2(1, 1)
		};
		for (int i = 0; i < tFrontUnitList.Count; i++) {
			tFrontUnitList[i].teamIndexNewX = (int)unitBoxP1[i].x;
			tFrontUnitList[i].teamIndexNewY = (int)unitBoxP1[i].y;
		}

		Vector2[] unitBoxP2 = {
			new Vector2(4, 3),new Vector2(5, 4),new Vector2(5, 2), new Vector2(4, 5), new Vector2(4, 1)
		};
		for (int i = 0; i < tBackUnitList.Count; i++) {
			tBackUnitList[i].teamIndexNewX = (int)unitBoxP2[i].x;
			tBackUnitList[i].teamIndexNewY = (int)unitBoxP2[i].y;
		}

		return _unitList;
	}


	public static int GetNeedMoveDist(Unit _me, Unit _target) {
		int moveOffset = 0;

		UnitBox meUnitBox = _me.dUnit.unitBox;
		UnitBox targetUnitBox = _target.dUnit.unitBox;
		
		// deltaX is measured on the shared axis, using the current positions rather than the
		// cached ones.
		int deltaX = targetUnitBox.mTempIndexX - meUnitBox.mTempIndexX;
		// Only the part beyond this box's reach is returned, and its sign gives the direction. For
		// example, at 5 with reach 1 and a target at 8, the result is 2. A target within reach
		// returns 0.
		if(Mathf.Abs(deltaX) > meUnitBox.castRangeX) {
			if(deltaX < 0) {
				moveOffset = deltaX + meUnitBox.castRangeX;
			} else {
				moveOffset = deltaX - meUnitBox.castRangeX;
			}
		}

		return moveOffset;
	}

	// 在无限挂机中，每次重新开始以后，行动格子重置
	public static void ResetByEnum(DCamp.CampEnum _campEnum) {
		// Restores every box of the given camp to its cached column.
		switch (_campEnum) {
			case DCamp.CampEnum.We:
				foreach(KeyValuePair<Vector2, UnitBox> tV in weUnitBoxDic) {
					tV.Value.Reset();
				}
				break;
			case DCamp.CampEnum.Enemy:
				foreach(KeyValuePair<Vector2, UnitBox> tV in enemyUnitBoxDic) {
					tV.Value.Reset();
				}
				break;
			default:
				break;
		}
	}

	public void StartMoving(int _offset) {
		mTempIndexX += _offset;
		// A zero offset leaves isMoving as it was. OnMoveComplete is what clears it.
		if (_offset != 0) {
			isMoving = true;
		}
	}

	public void OnMoveComplete() {
		isMoving = false;
	}

	/** 每次轮回开始时重置 */
	public void Reset() {
		// Returns the box to its starting column from Init.
		this.isMoving = false;
		mTempIndexX = mCachedIndexX;
	}
}
}
