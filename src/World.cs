/*
 * Runs one battle. Init creates the World object and its light, and InitData and InitPreLoadRes
 * prepare Dt and assets. InitScene then builds two PolicyCenter components that point at each
 * other and starts play. Update casts each new enemy wave's passive and leader skills.
 * SetBattleResult stops both sides and then reports the result or shows it directly. DisposeFight
 * and Reset tear the battle down.
 */
using UnityEngine;
using System.Collections.Generic;

namespace mivitia.VeldeTor
{
	// 战斗世界: 由 Dt 建立双方, 连接两个策略中心, 开始波次, 结束时上报战果并显示结算
	public class World : MonoBehaviour
	{
		public enum Result
		{
			none,
			Win,
			Lose,
		}

		/// <summary>
		/// This is set in Awake, so it always refers to the most recently created World.
		/// </summary>
		public static World instance = null;
		public static GameObject mLight;		//场景主光源
		public static string mProStr = string.Empty;	//开战时服务器给的 mcid 进度

		public GameObject go;
		public Transform tf;

		public PolicyCenterWe policyCenterWe;
		public PolicyCenterEnemy policyCenterEnemy;
		public RgContainer sceneUMain;			//场景里的3D界面(掉落物)
		public Vector3 camWithPointAsCenter;
		public bool fightingWithBoss;
		public bool inBattle;

		List<RgAsset.Ref> mPreLoadRefList;
		/// <summary>
		/// This is reset to 0 in InitScene, and Update casts once whenever the enemy counter
		/// differs from it.
		/// </summary>
		int mEnemyCastedCounter;				//已施放过被动技能的敌方波次

		public static World Init(VeldeTor _veldeTor)
		{
			GameObject tGo = new GameObject("World");
			tGo.transform.parent = _veldeTor.tf;
			World tWorld = tGo.AddComponent<World>();

			// AddComponent has already run Awake, so tWorld.tf is set before the light is parented
			// under it.
			mLight = new GameObject("Light");
			mLight.transform.parent = tWorld.tf;

			Cam.instance.InitCameraScene(tWorld);
			return tWorld;
		}

		void Awake()
		{
			instance = this;
			go = gameObject;
			tf = transform;
		}

		void Update()
		{
			//新一波敌人出场后, 施放他们的被动和主将技能
			if (policyCenterEnemy != null && policyCenterEnemy.currentCounter != mEnemyCastedCounter && policyCenterEnemy.unitList.Count > 0)
			{
				mEnemyCastedCounter = policyCenterEnemy.currentCounter;
				policyCenterEnemy.CastePassivityAndLeaderCommonSkill();
			}
		}

		#region 开战
		public void InitData()
		{
			Dt.inst.isWinOrLoser = Result.none;
			Dt.inst.InitFightData();
		}

		public void InitPreLoadRes(List<RgAsset.Ref> _refList)
		{
			// The previous list's refs are released first. The World then holds the new refs until
			// the next call or DisposeFight.
			ReleasePreLoadRes();
			mPreLoadRefList = _refList;
		}

		public void InitScene()
		{
			Time.timeScale = 1;
			mEnemyCastedCounter = 0;

			// The old container is destroyed before a new one is made, so only one sceneUMain
			// exists.
			sceneUMain = UtilG.Destory(sceneUMain);
			sceneUMain = RgCreator.CreateContainer(tf, "sceneUMain");
			sceneUMain.SetPanel();

			policyCenterWe = PolicyCenter.Create<PolicyCenterWe>(this);
			policyCenterEnemy = PolicyCenter.Create<PolicyCenterEnemy>(this);
			// The two sides are linked to each other before either side's Init runs.
			policyCenterWe.opponentPolicyCenter = policyCenterEnemy;
			policyCenterEnemy.opponentPolicyCenter = policyCenterWe;
			policyCenterWe.Init();
			policyCenterEnemy.Init();

			foreach (Unit tUnit in policyCenterWe.unitList)
			{
				tUnit.mUnit.SetVisible(true);
			}
			// Only our side casts here; the enemy's passive and leader skills wait for Update.
			policyCenterWe.CastePassivityAndLeaderCommonSkill();

			//发第一手牌, 开始积攒能量, 敌人开始激怒计时
			policyCenterWe.policyCard.SendCardFromLib();
			policyCenterWe.policyCard.policyCardUser.SetPowerGrowUp(true);
			policyCenterEnemy.policyCard.policyCardUser.SetPowerGrowUp(true);
			policyCenterEnemy.franticTicking = true;

			UMenu tMenu = UI.instance.uMain.uMenu;
			if (tMenu != null)
			{
				tMenu.SetBtnShow(true);
			}

			policyCenterWe.StartNextBattle();
		}
		#endregion

		#region 结束
		public void SetBattleResult(Cf.FightResultEnum _result)
		{
			// Any result other than FightWin is handled as a loss.
			bool tWin = _result == Cf.FightResultEnum.FightWin;

			// Both sides are stopped before ProcessWhenCompleted, and the speed is restored to 1.
			policyCenterEnemy.franticTicking = false;
			policyCenterWe.StopFightImmediately();
			policyCenterEnemy.StopFightImmediately();
			policyCenterWe.ProcessWhenCompleted();
			policyCenterEnemy.ProcessWhenCompleted();
			PolicyCenter.Preview.cachedPreviewList.Clear();
			Time.timeScale = 1;

			UMain tMain = UI.instance.uMain;
			if (tMain.uMenu != null)
			{
				tMain.uMenu.SetBtnShow(false);
			}
			if (!tWin)
			{
				Sound.instance.PlayFightResult(false);
			}

			// Modes missing from GetResultKey give null and are not reported.
			string tKey = GetResultKey();
			if (tKey == null)
			{
				//试炼塔不上报, 奖励在塔里的宝箱领取
				if (tWin)
				{
					// A win without a report gets an empty reward record before the result is
					// shown.
					Dt.inst.dReceive = new RDReceive();
				}
				Invoke("ShowFightResultCallback", 1f);
				return;
			}

			//胜利等服务器返回奖励后显示(RgDataGet.SetFightResult), 失败直接显示
			RgNetwork.SendHttp(tMain, "action", GetResultParam(tKey, tWin), tWin ? 0 : 5);
			if (!tWin)
			{
				Invoke("ShowFightResultCallback", 1f);
			}
		}

		string GetResultKey()
		{
			// Map, City, PVC, PVP and PVPB each have a key; every other mode returns null.
			switch (Dt.inst.mapOrCity)
			{
			case Cf.MapOrCityEnum.Map:
				return "f1";
			case Cf.MapOrCityEnum.City:
				return "f2";
			case Cf.MapOrCityEnum.PVC:
				return "g1";
			case Cf.MapOrCityEnum.PVP:
				return "g4";
			case Cf.MapOrCityEnum.PVPB:
				return "g5";
			default:
				return null;
			}
		}

		//开战时记下的参数, r 胜负, drop 拾取的掉落 "种类,数量;..."
		string GetResultParam(string _key, bool _win)
		{
			// For example, key "f1" with a win starts as "&key=f1&r=1". The values of
			// fightResultDict are escaped, but its keys are added as they stand.
			string tParam = "&key=" + _key + "&r=" + (_win ? 1 : 0);
			if (Dt.inst.fightResultDict != null)
			{
				foreach (KeyValuePair<string, string> tKV in Dt.inst.fightResultDict)
				{
					tParam += "&" + tKV.Key + "=" + WWW.EscapeURL(tKV.Value);
				}
			}

			string tDrop = string.Empty;
			foreach (KeyValuePair<int, int> tKV in Dt.inst.dropInfoMap)
			{
				// For example, entries 101→2 and 205→1 join as "101,2;205,1". An empty map sends
				// no drop parameter.
				tDrop += (tDrop.Length > 0 ? ";" : string.Empty) + tKV.Key + "," + tKV.Value;
			}
			if (tDrop.Length > 0)
			{
				tParam += "&drop=" + WWW.EscapeURL(tDrop);
			}
			if (!string.IsNullOrEmpty(mProStr))
			{
				tParam += "&mcid=" + WWW.EscapeURL(mProStr);
			}
			return tParam;
		}

		/// <summary>
		/// Invoke calls this method by its name string, so renaming it breaks those calls.
		/// </summary>
		public void ShowFightResultCallback()
		{
			UI.instance.uMain.UpdateFightResult();
		}
		#endregion

		#region 清理
		//回主城时销毁战斗物体
		public void DisposeFight()
		{
			// This cancels a pending ShowFightResultCallback so the result screen is not refreshed
			// after the battle is disposed.
			CancelInvoke();
			DisposePolicyCenter(policyCenterWe);
			DisposePolicyCenter(policyCenterEnemy);
			policyCenterWe = null;
			policyCenterEnemy = null;

			sceneUMain = UtilG.Destory(sceneUMain);
			ReleasePreLoadRes();
			PolicyCenter.Preview.cachedPreviewList.Clear();
			Time.timeScale = 1;
			Dt.inst.DisposeFightData(false);
		}

		/// <summary>
		/// Besides DisposeFight, this clears the boss flag, the camera point and mProStr. Unity
		/// also calls a MonoBehaviour's Reset in the editor.
		/// </summary>
		public void Reset()
		{
			DisposeFight();
			fightingWithBoss = false;
			camWithPointAsCenter = Vector3.zero;
			mProStr = string.Empty;
		}

		void DisposePolicyCenter(PolicyCenter _center)
		{
			if (_center == null)
			{
				return;
			}
			// ProcessWhenCompleted runs only when the card policy and its user exist.
			if (_center.policyCard != null && _center.policyCard.policyCardUser != null)
			{
				_center.ProcessWhenCompleted();
			}
			Destroy(_center);
		}

		void ReleasePreLoadRes()
		{
			// The list is set to null after release, so calling this again does nothing.
			if (mPreLoadRefList != null)
			{
				foreach (RgAsset.Ref tRef in mPreLoadRefList)
				{
					tRef.Release();
				}
				mPreLoadRefList = null;
			}
		}
		#endregion
	}
}
