/*
 * Builds and tears down a test battle from a VeldeTor object, and keeps one live instance in a
 * static field. Create adds the component and calls Init, which fills the shared Dt.inst data with
 * a fixed level, city mode and team, then starts a scene load through ULoading. Load gathers each
 * friendly and enemy unit's animations and effects into per-unit lists, then sets the scene points
 * and initializes the scene UI and the world scene. SetView and Dispose switch back to the home
 * view: the camera returns to the main scene and the home panels and home scene are shown again.
 */
namespace mivitia.VeldeTor {
using UnityEngine;

using System.Collections.Generic;

public class TestFight : MonoBehaviour {
	/// <summary>
	/// Set by the first Awake. Any later TestFight sees it non-null and removes itself.
	/// </summary>
	public static TestFight instance = null;
	public GameObject go;
	public Transform tf;

	/** Cached usually for camera position**/
	private Vector3 mCachedPos = Vector3.zero;
	private Vector3 mCachedRot = Vector3.zero;
	private Vector3 mCachedScale = Vector3.one;

	public VeldeTor veldeTor;
	public UMain rt;

	void Awake() 
	{
		if (instance != null) 
		{
			// Only this component is destroyed, not its GameObject. The early return leaves go and
			// tf unset on the discarded copy.
			Destroy(this);
			return;
		}
		instance = this;
		
		// Caching.
		this.go = this.gameObject;
		this.tf = this.transform;
	}
	
	/// <summary>
	/// AddComponent runs Awake right away, so instance is set before Init runs. veldeTor is
	/// assigned before Init so it is already there when Init executes.
	/// </summary>
	public static TestFight Create(VeldeTor _veldeTor) {
		TestFight tF = _veldeTor.gameObject.AddComponent<TestFight>();
		tF.veldeTor = _veldeTor;
		tF.Init();
		return tF;
	}

	/// <summary>
	/// The shared data is filled before BeginLoadScene is called, so it is ready when the load
	/// starts.
	/// </summary>
	private void Init() {
		this.rt = UI.instance.uMain;

		Dt.inst.currentLevel = RDMap.GetLevelById(100201);

		List<int> idList = new List<int>();

		Dt.inst.mapOrCity = Cf.MapOrCityEnum.City;
		Dt.inst.chooseFightTeamer = RDUnit.GetBaseByKindIds(idList);
		// Marks the first unit of the returned team as leader.
		Dt.inst.chooseFightTeamer[0].leader = true;

		Dt.inst.dCub = new MCub();

		PlayerPrefs.SetInt("BackgroundSound", 0);

		// The scene record is fetched by id, and its two comma-separated point strings are
		// overwritten before the load begins.
		ULoading.destScene = RDScene.GetById(12);
		ULoading.destScene.point0 = "70,0,12";
		ULoading.destScene.point1 = "60,0,12";
		ULoading.BeginLoadScene(ULoading.destScene);

		Cf.IS_GUIDE = false;
	}
	
	/// <summary>
	/// Panels that are null are skipped. The preview unit works the other way round: it is updated
	/// when the panels are hidden and removed when they are shown.
	/// </summary>
	private void SetView(bool _show) {
		if (this.rt.uHomeInfo != null) {
			this.rt.uHomeInfo.active = _show;
		}
		if (this.rt.uHomeMenu != null) {
			this.rt.uHomeMenu.active = _show;
		}

		if (_show == false) {
			this.rt.UpdatePreviewUnit();
		} else {
			this.rt.RemovePreviewUnit();
		}
	}
	
	/// <summary>
	/// World data is initialized first. The friendly list and every enemy list are then merged so
	/// one loop handles both camps.
	/// </summary>
	private void Load() {
		World tWorld = World.instance;
		tWorld.InitData();

		List<DUnit> allDUnitList = new List<DUnit>();
		allDUnitList.AddRange(Dt.inst.weDUnitList);
		foreach(List<DUnit> tList in Dt.inst.enemyDUnitDic) {
			allDUnitList.AddRange(tList);
		}

		foreach(DUnit tD in allDUnitList) {
			RDUnitModel tUnitModel = tD.rdunit.model;
			string tUnitTexId = tD.rdunit.modelTexId;

			string boneID = tUnitModel.boneID;

			string path = "externalModel/Anim/Bone_" + boneID + "/ControlOverride_" + boneID;

			List<RDUnitAnim> unitAnimList = new List<RDUnitAnim>();
			List<RDParticle> unitAnimParticleList = new List<RDParticle>();
			unitAnimList.AddRange(tUnitModel.runAnim);
			unitAnimList.AddRange(tUnitModel.attackAnim);
			unitAnimList.AddRange(tUnitModel.attackIdleAnim);
			unitAnimList.AddRange(tUnitModel.beenAttackedAnim);
			unitAnimList.AddRange(tUnitModel.deathAnim);
			unitAnimList.AddRange(tUnitModel.winAnim);
			unitAnimList.AddRange(tUnitModel.dizzAnim);
			unitAnimList.AddRange(tUnitModel.showTimeAnim);
				
			// START: 配置进UnitAnim.

			foreach(RDUnitAnim tV in unitAnimList) {
				// Contains keeps each model animation effect in the list only once.
				if (!unitAnimParticleList.Contains(tV.effect)) {
					unitAnimParticleList.Add(tV.effect);
				}
			}

			// ~ END.

			// START: Skill.
			foreach(Skill tV in tD.skillList) {
				// Skill animations are appended after the effect scan, so only the barrage, taker
				// and env effects of each skill reach the particle list. These are added without a
				// duplicate check.
				List<RDUnitAnim> tLisnit = tV.rdSkill.animList;
				unitAnimList.AddRange(tLisnit);
				
				// particle.
				unitAnimParticleList.Add(tV.rdSkill.effectBarrage);
				unitAnimParticleList.Add(tV.rdSkill.effectTaker);
				unitAnimParticleList.Add(tV.rdSkill.effectEnv);
			}

			// At the end, allUnitAnimList holds the model animations first, then skill animations,
			// then lib skill animations.
			foreach(Skill tV in tD.libSkillList) {
				List<RDUnitAnim> tLisnit = tV.rdSkill.animList;
				unitAnimList.AddRange(tLisnit);
				
				// particle.
				unitAnimParticleList.Add(tV.rdSkill.effectBarrage);
				unitAnimParticleList.Add(tV.rdSkill.effectTaker);
				unitAnimParticleList.Add(tV.rdSkill.effectEnv);
			}
			// ~ END.

			tD.allUnitAnimList = unitAnimList;
		}

		// The scene points are replaced before the scene UI and the world scene are initialized.
		ULoading.destScene.point0 = "70,-33,-260";
		ULoading.destScene.point1 = "60,-33,-260";
		this.rt.InitSceneUI();

		World.instance.InitScene();
	}
	
	public void Dispose() {
		Cam cam = Cam.instance;
		cam.SetSceneCamToMainScene();

		// Position, rotation and scale come from the cached fields, which default to zero, zero
		// and one.
		cam.cameraSceneTf.position = mCachedPos;
		cam.cameraSceneTf.eulerAngles = mCachedRot;
		cam.cameraSceneTf.localScale = mCachedScale;

		SetView(true);
		
		EHomeScene.instance.gameObject.SetActive(true);
	}
}
}
