/*
 * Places one home-city building. Create makes an object named after the building id at the scene
 * origin, adds a click collider, and builds the model through ChangeBuildModel. UpdateCont hangs a
 * name plate over the model and, for some buildings, a collect counter or a flag sprite, which
 * UpdateCollect and FreeSummon show or hide. Clicks, collect taps and upgrade results go back to
 * the owning EHomeScene.
 */
using System.Collections.Generic;
using UnityEngine;

namespace mivitia.VeldeTor
{
	// 主城建筑: 以建筑名命名的物体(原点), 模型在建筑位置, 点击打开建筑的环形菜单
	public class EHomeAIHouse : MonoBehaviour
	{
		//各建筑在主城中的位置
		static Dictionary<Cf.BuildEnum, Vector3> mPosDic = new Dictionary<Cf.BuildEnum, Vector3>()
		{
			{ Cf.BuildEnum.Hospital, new Vector3(-150f, 0f, -30f) },
			{ Cf.BuildEnum.Transport, new Vector3(-420f, 0f, 120f) },
			{ Cf.BuildEnum.Summon, new Vector3(-276.7f, 0f, 16.5f) },
			{ Cf.BuildEnum.MagicShop, new Vector3(-200f, 0f, 150f) },
			{ Cf.BuildEnum.Pool, new Vector3(-380f, 0f, -60f) },
			{ Cf.BuildEnum.Strength, new Vector3(-288.7f, 0f, -148f) },
			{ Cf.BuildEnum.Pubs, new Vector3(-100f, 0f, 100f) },
			{ Cf.BuildEnum.Mined, new Vector3(-420f, 0f, -200f) },
			{ Cf.BuildEnum.YuShenTan, new Vector3(-180f, 0f, -240f) },
			{ Cf.BuildEnum.ShiLianTa, new Vector3(-60f, 0f, -120f) },
			{ Cf.BuildEnum.JingJiChang, new Vector3(-40f, 0f, 40f) },
		};

		public Cf.BuildEnum mBuildEnum;
		/// <summary>
		/// Null until the first ChangeBuildModel, so building creation never shows the level-up
		/// prompt.
		/// </summary>
		public RDBuild.RDBuildItem data;
		public GameObject mModelGo;
		public Transform mModelTf;
		public RgContainer cont;                  //建筑上方的名牌与提示

		/// <summary>
		/// Null when the building hangs under an ESummon; clicks and collect taps then do nothing.
		/// </summary>
		EHomeScene mScene;
		RgLabel mNameLabel;
		RgContainer mCollectCont;                 //可收取的水晶/铜币
		RgLabel mCollectLabel;
		RgSprite mFlag;                           //免费召唤/免费许愿/竞技场提示

		public static EHomeAIHouse Create(EHomeScene _scene, RDBuild.RDBuildItem _data, ESummon _summon)
		{
			GameObject tGo = new GameObject(_data.idEnum.ToString());
			if (_scene != null)
			{
				tGo.transform.parent = _scene.transform;
			}
			else if (_summon != null)
			{
				tGo.transform.parent = _summon.transform;
			}
			tGo.transform.localPosition = Vector3.zero;
			EHomeAIHouse tHouse = tGo.AddComponent<EHomeAIHouse>();
			tHouse.mScene = _scene;
			tHouse.mBuildEnum = _data.idEnum;
			// The box is centred on GetPos, over the model that ChangeBuildModel puts at the same
			// spot, while the root itself stays at the origin.
			BoxCollider tBox = tGo.AddComponent<BoxCollider>();
			tBox.center = GetPos(_data.idEnum);
			tBox.size = new Vector3(80f, 80f, 80f);
			tHouse.ChangeBuildModel(_data, false);
			return tHouse;
		}

		public static Vector3 GetPos(Cf.BuildEnum _build)
		{
			Vector3 tPos;
			if (mPosDic.TryGetValue(_build, out tPos))
			{
				return tPos;
			}
			// Ids missing from the table sit on a circle of radius 260 around x = -280, 0.7
			// radians apart; id 0 gives angle 0 and (-20, 0, 0).
			float tAngle = (int)_build * 0.7f;
			return new Vector3(-280f + Mathf.Cos(tAngle) * 260f, 0f, Mathf.Sin(tAngle) * 260f);
		}

		//换成该等级的建筑模型
		public void ChangeBuildModel(RDBuild.RDBuildItem _data, bool _effect)
		{
			// Compared before data is replaced; a missing old value or a level that did not rise
			// shows no prompt.
			bool tLvUp = data != null && _data.lv > data.lv;
			data = _data;
			if (mModelGo != null)
			{
				Destroy(mModelGo);
			}
			mModelGo = new GameObject("model_" + (int)_data.idEnum + "_" + _data.lv);
			mModelTf = mModelGo.transform;
			mModelTf.parent = transform;
			mModelTf.localPosition = GetPos(_data.idEnum);
			UpdateCont();
			if (_effect && tLvUp)
			{
				UWinTool.ShowTextPrompt(UI.instance.uMain, data.name + " Lv." + data.lv, 20);
			}
		}

		bool IsLocked()
		{
			// Counts as unlocked while dCub is not loaded.
			return Dt.inst.dCub != null && Dt.inst.dCub.l < data.unlockLv;
		}

		//名牌, 收取数量, 提示标记
		void UpdateCont()
		{
			// Made on the first call only and turned to the scene camera's rotation; later calls
			// reuse it.
			if (cont == null)
			{
				cont = RgCreator.CreateContainer(mModelTf, "cont_" + mBuildEnum, 0f, 90f);
				cont.SetScale(new Vector3(0.5f, 0.5f, 0.5f));
				if (Cam.instance != null && Cam.instance.cameraSceneTf != null)
				{
					cont.tf.rotation = Cam.instance.cameraSceneTf.rotation;
				}
			}
			else
			{
				cont.SetParent(mModelTf);   //旧模型销毁前移到新模型下
				cont.SetPos(0f, 90f, 0f);
			}
			if (mNameLabel == null)
			{
				RgCreator.CreateSprite(cont, "internalNGUI/Atlas/Base/Base", "panel_name_bg", 0, 0, 1, UIWidget.Pivot.Center);
				mNameLabel = RgCreator.CreateText(cont, string.Empty, 0, 0, 2, 24, UIWidget.Pivot.Center, 0, 0xFAECBBFF);
			}
			// Widgets are made once, but this text is refreshed on every call; a locked building
			// shows its unlock level instead of its own.
			mNameLabel.Text = IsLocked() ? data.name + " " + Lang.inst().Get(2, 251, data.unlockLv) : data.name + " Lv." + data.lv;
			// Only Pool and Mined get a collect counter, with a crystal icon for Pool and gold for
			// Mined; it stays hidden until UpdateCollect gets a positive count.
			if (mBuildEnum == Cf.BuildEnum.Pool || mBuildEnum == Cf.BuildEnum.Mined)
			{
				if (mCollectCont == null)
				{
					mCollectCont = RgCreator.CreateContainer(cont, "mCollectCont", 0, 50, 3);
					RgSprite tIcon = RgCreator.CreateSprite(mCollectCont, "internalNGUI/Atlas/Base/Base", UtilUI.GetPngByIdSmall(mBuildEnum == Cf.BuildEnum.Pool ? (int)Cf.DropInfoTypeEnum.crystal : (int)Cf.DropInfoTypeEnum.gold), -20, 0, 1, UIWidget.Pivot.Center);
					tIcon.go.name = "collect_" + mBuildEnum;
					mCollectLabel = RgCreator.CreateText(mCollectCont, "NGUI/Font/num", string.Empty, 0, 0, 2, 22, UIWidget.Pivot.Left, 0, 0xFAECBBFF);
					tIcon.GetEventLis(true, false).onClick += delegate (GameObject _go)
					{
						if (mScene == null) return;
						if (mBuildEnum == Cf.BuildEnum.Pool) mScene.GetGold(_go);
						else mScene.GetSilver(_go);
					};
					mCollectCont.active = false;
				}
			}
			// Summon, Pubs and JingJiChang each get one hidden flag sprite, which FreeSummon,
			// FreePub and JJCUpdateIcon all toggle.
			if (mFlag == null && (mBuildEnum == Cf.BuildEnum.Summon || mBuildEnum == Cf.BuildEnum.Pubs || mBuildEnum == Cf.BuildEnum.JingJiChang))
			{
				mFlag = RgCreator.CreateSprite(cont, "internalNGUI/Atlas/Base/Base", mBuildEnum == Cf.BuildEnum.JingJiChang ? "pvp_icon" : "flag_free", 0, 50, 3, UIWidget.Pivot.Center);
				mFlag.active = false;
			}
		}

		//显示可收取数量(>0 时)
		public void UpdateCollect(int _num)
		{
			if (mCollectCont == null) return;
			// Hidden for counts of zero or less, for locked buildings and in a friend's home; the
			// label still updates, e.g. 12 shows +12.
			mCollectCont.active = _num > 0 && !IsLocked() && !EHomeScene.friendHome;
			mCollectLabel.Text = "+" + _num;
		}

		public void FreeSummon(bool _show)
		{
			if (mFlag != null) mFlag.active = _show && !EHomeScene.friendHome;
		}

		public void FreePub(bool _show)
		{
			FreeSummon(_show);
		}

		public void JJCUpdateIcon(bool _show)
		{
			FreeSummon(_show);
		}

		//点击建筑
		void OnClick()
		{
			if (mScene != null)
			{
				mScene.ClickHouse(this);
			}
		}

		//升级建筑: 已满级提示, 铜币不足提示, 否则确认后发送 b3
		public void UpLeave(UMain _rt)
		{
			if (data.lv >= data.maxLv)
			{
				UWinTool.ShowTextPrompt(_rt, data.name + " Lv." + data.lv + "/" + data.maxLv);
				return;
			}
			// The cost is read when the dialog opens, but it is checked against dCub.s only on
			// confirm; for JingJiChang the request is &key=b3&a=11.
			int tCost = RDBuild.GetBuildUpdateGoldCost(data);
			UWinTool.ShowSubmitAlert(_rt, Lang.inst().Get(2, 758, data.name), 20, delegate ()
			{
				if (Dt.inst.dCub.s < tCost)
				{
					UWinTool.ShowSubmitAlert(_rt, Lang.inst().Get(2, 116), 20);
					return;
				}
				RgNetwork.SendHttp(_rt, "action", "&key=b3&a=" + (int)mBuildEnum);
			});
		}

		//升级结果: 用新的建筑数据换模型
		public void ProcessLvUpResult(bool _updated, UMain _rt)
		{
			if (_updated && Dt.inst.dBuild != null)
			{
				// Passing true lets ChangeBuildModel show the prompt only if the fresh entry's
				// level rose.
				RDBuild.RDBuildItem tItem = Dt.inst.dBuild.buildList.Find(delegate (RDBuild.RDBuildItem _b) { return _b.idEnum == mBuildEnum; });
				if (tItem != null)
				{
					ChangeBuildModel(tItem, true);
				}
			}
			if (_rt != null && _rt.uHomeInfo != null)
			{
				_rt.uHomeInfo.UpdateGoldAndGem();
			}
		}

		void OnDestroy()
		{
			cont = UtilG.Destory(cont);
		}
	}
}
