/*
 * Singleton component for the home scene. It builds the buildings from config merged with own or
 * friend build data, tracks the selected building with a halo, flies the scene camera to
 * buildings, shows collectable crystal and coin amounts, and places defence pets. Create makes or
 * reuses the instance and rebuilds everything. Building clicks go through ClickHouse to
 * ClickGuideHouse and SetSceneBuildCamPos, which share mCamMove so only one camera move runs at a
 * time. The static friendHome flag switches the data sources and stops clicks from opening menus.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace mivitia.VeldeTor
{
	// 主城场景: 建筑(按 Cf.BuildEnum), 选中光圈, 镜头移动, 主城里的防守宠物; 点地面回到地面菜单
	public class EHomeScene : MonoBehaviour
	{
		/// <summary>
		/// Set by Create and cleared in OnDestroy only while it still points at the destroyed
		/// object.
		/// </summary>
		public static EHomeScene instance;
		public static bool friendHome;                //正在拜访好友的主城

		public Dictionary<Cf.BuildEnum, EHomeAIHouse> mBuildDic = new Dictionary<Cf.BuildEnum, EHomeAIHouse>();
		public EHomeAIHouse mSelectedBuild;
		public GameObject buildHaloEffect;            //选中建筑的光圈

		UMain mRt;
		int mGoldNum;                                 //水晶矿当前可收取
		int mSilverNum;                               //金矿当前可收取
		List<GameObject> mPetList = new List<GameObject>();
		bool mPetsActive = true;
		Coroutine mCamMove;

		/// <summary>
		/// Reuses an existing instance, so every call only rebuilds buildings and pets; collect
		/// counts apply only when dCsb exists, and _finish runs before returning.
		/// </summary>
		public static void Create(UMain _rt, MDele.MCallback _finish = null)
		{
			if (instance == null)
			{
				GameObject tGo = new GameObject("EHomeScene");
				instance = tGo.AddComponent<EHomeScene>();
			}
			instance.mRt = _rt;
			instance.InitBuilds();
			instance.UpdatePets();
			if (Dt.inst.dCsb != null)
			{
				instance.UpdateGoldInBuild(Dt.inst.dCsb.g);
				instance.UpdateSilverInBuild(Dt.inst.dCsb.s);
			}
			if (_finish != null)
			{
				_finish();
			}
		}

		void Awake()
		{
			// The large box gives the scene object a collider, so taps on the ground reach
			// OnClick.
			BoxCollider tGround = gameObject.AddComponent<BoxCollider>();
			tGround.center = new Vector3(-280f, -1f, 0f);
			tGround.size = new Vector3(1200f, 1f, 1200f);
			buildHaloEffect = new GameObject("buildHaloEffect");
			buildHaloEffect.transform.parent = transform;
			buildHaloEffect.SetActive(false);
		}

		void OnDestroy()
		{
			if (instance == this)
			{
				instance = null;
			}
		}

		//建筑: 配置表里的全部建筑, 等级取自己(或好友)的建筑数据
		void InitBuilds()
		{
			foreach (EHomeAIHouse tHouse in mBuildDic.Values)
			{
				// Hidden at once because Destroy takes effect only at the end of the frame, while
				// new buildings are created now.
				tHouse.gameObject.SetActive(false);
				Destroy(tHouse.gameObject);
			}
			mBuildDic.Clear();
			mSelectedBuild = null;
			Dictionary<Cf.BuildEnum, RDBuild.RDBuildItem> tDic = new Dictionary<Cf.BuildEnum, RDBuild.RDBuildItem>();
			List<RDBuild.RDBuildItem> tAll = RDBuild.GetAllBuildData();
			if (tAll != null)
			{
				// Config entries go in first and own or friend entries overwrite the same idEnum,
				// so every configured building appears, with the player's level where data exists.
				foreach (RDBuild.RDBuildItem tItem in tAll) tDic[tItem.idEnum] = tItem;
			}
			// Friend data is used only when friendHome is set and it is loaded; otherwise the own
			// dBuild list is used, and with neither there are only config entries.
			List<RDBuild.RDBuildItem> tMine = friendHome && Dt.inst.dFriendHome != null ? Dt.inst.dFriendHome.buildList : Dt.inst.dBuild != null ? Dt.inst.dBuild.buildList : null;
			if (tMine != null)
			{
				foreach (RDBuild.RDBuildItem tItem in tMine) tDic[tItem.idEnum] = tItem;
			}
			foreach (RDBuild.RDBuildItem tItem in tDic.Values)
			{
				mBuildDic.Add(tItem.idEnum, EHomeAIHouse.Create(this, tItem, null));
			}
			if (mBuildDic.ContainsKey(Cf.BuildEnum.Pubs))
			{
				mBuildDic[Cf.BuildEnum.Pubs].FreePub(Dt.inst.dCub != null && Dt.inst.dCub.GetTipNum(8) > 0);
			}
			if (mBuildDic.ContainsKey(Cf.BuildEnum.Summon))
			{
				mBuildDic[Cf.BuildEnum.Summon].FreeSummon(Dt.inst.dSummon != null && Dt.inst.dSummon.timejesu <= 0);
			}
			if (mBuildDic.ContainsKey(Cf.BuildEnum.JingJiChang))
			{
				mBuildDic[Cf.BuildEnum.JingJiChang].JJCUpdateIcon(Dt.inst.dCub != null && Dt.inst.dCub.pnum > 0 && Dt.inst.dCub.l >= RDBuild.GetFunctionUnlockLv(2));
			}
		}

		//竞技场的菜单在主殿(战斗记录)
		static int MenuIndex(Cf.BuildEnum _build)
		{
			// For example, JingJiChang opens Hospital's menu index.
			return _build == Cf.BuildEnum.JingJiChang ? (int)Cf.BuildEnum.Hospital : (int)_build;
		}

		//点击建筑: 未开启时提示, 否则选中并打开菜单
		public void ClickHouse(EHomeAIHouse _house)
		{
			// In a friend's home a click only shows the halo, with no menu.
			if (friendHome)
			{
				ShowHalo(_house);
				return;
			}
			// Below the unlock level the player gets a prompt and nothing is selected.
			if (Dt.inst.dCub != null && Dt.inst.dCub.l < _house.data.unlockLv)
			{
				UWinTool.ShowTextPrompt(mRt, Lang.inst().Get(2, 251, _house.data.unlockLv));
				return;
			}
			ClickGuideHouse(_house.mBuildEnum, false, false);
		}

		//点击地面: 回到地面菜单
		void OnClick()
		{
			if (friendHome) return;
			mSelectedBuild = null;
			buildHaloEffect.SetActive(false);
			if (mRt != null && mRt.uHomeMenu != null)
			{
				mRt.uHomeMenu.ChangeMenu((int)Cf.BuildEnum.Undefined);
			}
		}

		void ShowHalo(EHomeAIHouse _house)
		{
			buildHaloEffect.transform.position = _house.mModelTf.position;
			buildHaloEffect.SetActive(true);
		}

		// 选中建筑并打开菜单; _moveCam 镜头飞到建筑; _guide 引导中则进入下一小步并引导点菜单
		public void ClickGuideHouse(Cf.BuildEnum _build, bool _moveCam = false, bool _guide = true, MDele.MCallback _finish = null)
		{
			EHomeAIHouse tHouse;
			// An unknown building returns at once, and _finish is not called.
			if (!mBuildDic.TryGetValue(_build, out tHouse))
			{
				return;
			}
			mSelectedBuild = tHouse;
			ShowHalo(tHouse);
			if (mRt != null && mRt.uHomeMenu != null)
			{
				mRt.uHomeMenu.ChangeMenu(MenuIndex(_build));
			}
			// Runs after the camera arrives, or at once; an index of 1 is advanced to 2 before the
			// compulsory guide is shown.
			MDele.MCallback tDone = delegate ()
			{
				if (_guide && Cf.IS_GUIDE && mRt != null && mRt.uHomeMenu != null)
				{
					if (Cf.GUIDE_STEP_IDX == 1)
					{
						Cf.GUIDE_STEP_IDX = 2;
					}
					GuideManager.DoCompulsionGuide(mRt.uHomeMenu, mRt);
				}
				if (_finish != null)
				{
					_finish();
				}
			};
			if (_moveCam)
			{
				SetSceneBuildCamPos(_build, false, tDone);
			}
			else
			{
				tDone();
			}
		}

		// 镜头飞向建筑; _high 更高更远的视角; _tween 否则直接到位; _select 选中并打开菜单; _halo 显示光圈
		public void SetSceneBuildCamPos(Cf.BuildEnum _build, bool _high, MDele.MCallback _finish = null, bool _tween = true, bool _select = true, bool _halo = true)
		{
			EHomeAIHouse tHouse;
			// With no such building or no camera, _finish still runs, so callers carry on.
			if (!mBuildDic.TryGetValue(_build, out tHouse) || Cam.instance == null)
			{
				if (_finish != null) _finish();
				return;
			}
			if (_select)
			{
				mSelectedBuild = tHouse;
				if (mRt != null && mRt.uHomeMenu != null)
				{
					mRt.uHomeMenu.ChangeMenu(MenuIndex(_build));
				}
			}
			if (_halo)
			{
				ShowHalo(tHouse);
			}
			Vector3 tTarget = tHouse.mModelTf.position;
			// For a building at the origin, the low view puts the camera at (-220, 200, -95) and
			// the high view at (-300, 320, -130).
			Vector3 tPos = tTarget + (_high ? new Vector3(-300f, 320f, -130f) : new Vector3(-220f, 200f, -95f));
			Quaternion tRot = Quaternion.LookRotation(tTarget - tPos);
			// Stopping the running move lets the newest request win; the stopped move's _finish
			// never runs.
			if (mCamMove != null)
			{
				StopCoroutine(mCamMove);
			}
			// With _tween false the time is 0, so the coroutine finishes inside StartCoroutine and
			// _finish runs before this method returns.
			mCamMove = StartCoroutine(MoveCam(tPos, tRot, _tween ? 1f : 0f, _finish));
		}

		IEnumerator MoveCam(Vector3 _pos, Quaternion _rot, float _time, MDele.MCallback _finish)
		{
			Transform tCam = Cam.instance.cameraSceneTf;
			Vector3 tFromPos = tCam.position;
			Quaternion tFromRot = tCam.rotation;
			float tPass = 0f;
			while (tPass < _time)
			{
				tPass += Time.deltaTime;
				// After 0.25 s of a 1 s move the rate is 0.25; the clamp keeps an overshooting
				// frame from passing the target.
				float tRate = Mathf.Clamp01(tPass / _time);
				tCam.position = Vector3.Lerp(tFromPos, _pos, tRate);
				tCam.rotation = Quaternion.Slerp(tFromRot, _rot, tRate);
				yield return null;
			}
			// The final assignment lands exactly on the target even when the loop is skipped.
			tCam.position = _pos;
			tCam.rotation = _rot;
			// Cleared before _finish, so _finish may start a new move.
			mCamMove = null;
			if (_finish != null)
			{
				_finish();
			}
		}

		// 新建筑开启的镜头移动结束: 完成当前引导步骤, 刷新主城界面以进入下一步引导
		public void GuideBuildingTweenEnd()
		{
			Cf.GuideStep tStep = Cf.GUIDE_STEP;
			// Reports the current guide step to the server, then clears it locally and resets the
			// camera before the home UI rebuilds the guide.
			RgNetwork.SendHttp(mRt, "guide", "&a=" + UtilG.Int(tStep));
			Cf.RemoveGuideInfo(tStep);
			GuideManager.RemoveGuideCont();
			if (Cam.instance != null)
			{
				Cam.instance.InitSenceCamPos();
			}
			mRt.UpdateInitial(false);
		}

		#region 水晶与铜币
		public void UpdateGoldInBuild(int _num)
		{
			// The count is kept so GetGoldResult can animate the amount that was there before the
			// refresh.
			mGoldNum = _num;
			if (mBuildDic.ContainsKey(Cf.BuildEnum.Pool))
			{
				mBuildDic[Cf.BuildEnum.Pool].UpdateCollect(_num);
			}
		}

		public void UpdateSilverInBuild(int _num)
		{
			mSilverNum = _num;
			if (mBuildDic.ContainsKey(Cf.BuildEnum.Mined))
			{
				mBuildDic[Cf.BuildEnum.Mined].UpdateCollect(_num);
			}
		}

		//点水晶矿上的水晶收取
		public void GetGold(GameObject _go)
		{
			// Collects only when some crystal is waiting; otherwise an alert is shown and nothing
			// is sent.
			if (Dt.inst.dCsb != null && Dt.inst.dCsb.g > 0)
			{
				Cf.IS_GET_GEM_OR_GOLD_CLICK_MENU = false;
				RgNetwork.SendHttp(mRt, "action", "&key=b1");
			}
			else
			{
				UWinTool.ShowSubmitAlert(mRt, Lang.inst().Get(2, 691), 20, null, null, 1, true);
			}
		}

		//点金矿上的铜币收取
		public void GetSilver(GameObject _go)
		{
			if (Dt.inst.dCsb != null && Dt.inst.dCsb.s > 0)
			{
				Cf.IS_GET_GEM_OR_GOLD_CLICK_MENU = false;
				RgNetwork.SendHttp(mRt, "action", "&key=b2");
			}
			else
			{
				UWinTool.ShowSubmitAlert(mRt, Lang.inst().Get(2, 692), 20, null, null, 1, true);
			}
		}

		//b1 返回: 水晶从水晶矿飞向资源条
		public void GetGoldResult()
		{
			// ShowCollect must read mGoldNum before UpdateGoldInBuild overwrites it with the new
			// count.
			ShowCollect(Cf.BuildEnum.Pool, Cf.ItemKindEnum.Gem, mGoldNum);
			UpdateGoldInBuild(Dt.inst.dCsb.g);
		}

		//b2 返回: 铜币从金矿飞向资源条
		public void GetSilverResult(int _num)
		{
			// Unlike the crystal path, the animated amount comes from the argument, not
			// mSilverNum.
			ShowCollect(Cf.BuildEnum.Mined, Cf.ItemKindEnum.Gold, _num);
			UpdateSilverInBuild(Dt.inst.dCsb.s);
			//引导第一步收完铜币: 完成, 下一步去召唤
			if (Cf.IS_GUIDE && Cf.GUIDE_STEP == Cf.GuideStep.Step_one && Cf.GUIDE_STEP_IDX == 2)
			{
				RgNetwork.SendHttp(mRt, "guide", "&a=" + (int)Cf.GuideStep.Step_one);
				Cf.RemoveGuideInfo(Cf.GuideStep.Step_one);
				Cf.GUIDE_STEP = Cf.GuideStep.Step_one_one;
				Cf.GUIDE_STEP_IDX = 1;
				mRt.UpdateGuide();
			}
		}

		void ShowCollect(Cf.BuildEnum _build, Cf.ItemKindEnum _kind, int _num)
		{
			if (mRt != null && mRt.uHomeInfo != null && mBuildDic.ContainsKey(_build))
			{
				mRt.uHomeInfo.UpdateCollectTween(_kind, mBuildDic[_build].mModelTf.position, _num);
			}
			// Cleared even when no animation could be shown.
			Cf.IS_GET_GEM_OR_GOLD_CLICK_MENU = false;
		}
		#endregion

		#region 主城宠物
		//防守阵容的宠物站在主殿前
		public void UpdatePets()
		{
			// Previous pets are destroyed first, so repeated calls never stack duplicates.
			foreach (GameObject tGo in mPetList)
			{
				Destroy(tGo);
			}
			mPetList.Clear();
			List<RDUnit> tUnits = null;
			// When visiting without loaded friend data, this falls back to the own dPetTest list.
			if (friendHome && Dt.inst.dFriendHome != null)
			{
				tUnits = Dt.inst.dFriendHome.ts;
			}
			else if (Dt.inst.dPetTest != null)
			{
				tUnits = Dt.inst.dPetTest.unitList;
			}
			if (tUnits == null) return;
			Vector3 tCenter = EHomeAIHouse.GetPos(Cf.BuildEnum.Hospital);
			foreach (RDUnit tUnit in tUnits)
			{
				if (!tUnit.defence) continue;
				GameObject tGo = new GameObject("pet_" + tUnit.name);
				tGo.transform.parent = transform;
				// Pets line up 25 apart along z: the first at z offset -40, the second at -15, the
				// third at 10.
				tGo.transform.position = tCenter + new Vector3(-60f, 0f, -40f + mPetList.Count * 25f);
				// Takes the current mPetsActive, so pets made while hidden stay hidden.
				tGo.SetActive(mPetsActive);
				mPetList.Add(tGo);
			}
		}

		public void AIPetsActive(bool _active)
		{
			mPetsActive = _active;
			foreach (GameObject tGo in mPetList)
			{
				tGo.SetActive(_active);
			}
		}
		#endregion

		//两点是否已足够接近
		public static bool Precision(Vector3 _a, Vector3 _b)
		{
			// True when the points are less than 1 unit apart.
			return Vector3.Distance(_a, _b) < 1f;
		}
	}
}
