/*
 * World map window: a draggable map with eight block slots and up to two cities, plus a top
 * resource bar and a back button. Init builds the static parts and rebuilds blockList and the
 * markers from Dt.inst.dMapTest. It then centers the map on the newest block and starts the guide
 * if needed. Open blocks lead to level selection by setting UtilValueClass.tBlock and the map/city
 * mode before the next window opens; cities do the same with tCity. blockList, sorted by id, is
 * read by NewsetRegion, AddBlock and SelectClick.
 */
using System.Collections.Generic;
using UnityEngine;

namespace mivitia.VeldeTor
{
	//世界地图: 各区块与城市的入口, 选区块后打开选关
	public class UWorldMap : UWin
	{
		//地图上的区块位置, 值即区块id
		public enum MapPart { Block1 = 1, Block2, Block3, Block4, Block5, Block6, Block7, Block8 }

		/// <summary>
		/// Map texture width; SlideMap uses it to limit how far the map may shift.
		/// </summary>
		private const float MAP_WIDTH = 1920f;
		/// <summary>
		/// Slot i holds block id i+1, so the order here must match MapPart.
		/// </summary>
		private static readonly Vector2[] BLOCK_POS = {
			new Vector2(-780, -120), new Vector2(-560, 60), new Vector2(-330, -90), new Vector2(-100, 110),
			new Vector2(130, -100), new Vector2(350, 80), new Vector2(570, -110), new Vector2(790, 70)
		};
		/// <summary>
		/// There are only two city slots; cities beyond them are not drawn.
		/// </summary>
		private static readonly Vector2[] CITY_POS = { new Vector2(-640, -250), new Vector2(240, 240) };

		public UMain mRt;
		public RgContainer mWorldMap;
		//已开启的区块, 按id排列
		public List<RDMap.Block> blockList = new List<RDMap.Block>();

		private RgContainer mMapCont;
		private RgContainer mBlockCont;
		private RgContainer mEffectCont;
		private RgContainer mPanelCont;

		public override void Init(UMain _uMain)
		{
			mRt = _uMain;
			AddStatic();
			ReceiveData();
			// NewsetRegion reads blockList, so ReceiveData must run first; with no open blocks the
			// map centers on block 1.
			SlideMap((MapPart)NewsetRegion(), false);
			InitGuide();
		}

		private void AddStatic()
		{
			mWorldMap = RgCreator.CreateContainer(this, "mWorldMap", 0, 0, 0);
			mWorldMap.SetPanel(false).depth = 2;

			mMapCont = RgCreator.CreateContainer(mWorldMap, "mMapCont", 0, 0, 0);
			RgTexture tMap = RgCreator.CreateTexture(mMapCont, Cf.Path_ExternalTextures + "world_map", "world_map", 0, 0, 1);
			tMap.SetWH(MAP_WIDTH, 640);
			// Dragging moves mMapCont along the (1,0,0) axis, carrying the blocks and the
			// highlight, which are its children.
			tMap.SetDrag(mMapCont.tf, new Vector3(1, 0, 0));

			// At depth 20 this container sits above the map; HidePanel toggles it.
			mPanelCont = RgCreator.CreateContainer(mWorldMap, "mPanelCont", 0, 0, 20);
			RgContainer tTop = RgCreator.CreateContainer(mPanelCont, "tTop", 0, 0, 0);
			tTop.RegulateAdapter(UIWidget.Pivot.Top);
			UtilIcon.GetResourceIcon(tTop, -160, 290, 1, Cf.ItemKindEnum.Power);
			UtilIcon.GetResourceIcon(tTop, 20, 290, 1, Cf.ItemKindEnum.Gold);
			UtilIcon.GetResourceIcon(tTop, 200, 290, 1, Cf.ItemKindEnum.Gem);

			//返回主城
			RgContainer tBottom = RgCreator.CreateContainer(mPanelCont, "tBottom", 0, 0, 0);
			tBottom.RegulateAdapter(UIWidget.Pivot.BottomLeft);
			RgSprite tBack = RgCreator.CreateSprite(tBottom, Cf.ATLAS_BASE, Cf.BG_3, -390, -280, 1);
			tBack.SetStyle(UIBasicSprite.Type.Sliced);
			tBack.SetWH(146, 72);
			tBack.go.name = "btnBack";
			RgCreator.CreateSprite(tBottom, Cf.ATLAS_TEXT, "fanhui", -390, -280, 2);
			tBack.GetEventLis(false, true).onClick += BackClick;
		}

		//按服务器的关卡进度重建区块与城市
		public void ReceiveData()
		{
			blockList.Clear();
			if (Dt.inst.dMapTest != null && Dt.inst.dMapTest.mapList.Count > 0)
			{
				// Only the first map's blocks count; the sort makes NewsetRegion's last element
				// the highest open id.
				blockList.AddRange(Dt.inst.dMapTest.mapList[0].blockDic.Values);
				blockList.Sort(delegate (RDMap.Block _a, RDMap.Block _b) { return _a.id.CompareTo(_b.id); });
			}

			mBlockCont = UtilG.Destory(mBlockCont);
			mBlockCont = RgCreator.CreateContainer(mMapCont, "mBlockCont", 0, 0, 2);
			// Every slot is tried, but a block id that is neither open nor in the table draws
			// nothing.
			for (int i = 0; i < BLOCK_POS.Length; i++)
			{
				AddBlock(i + 1, BLOCK_POS[i]);
			}
			if (Dt.inst.dMapTest != null && Dt.inst.dMapTest.cityList.Count > 0)
			{
				int tIdx = 0;
				foreach (RDMap.City tCity in Dt.inst.dMapTest.cityList[0].cityDic.Values)
				{
					if (tIdx < CITY_POS.Length)
					{
						// Cities fill the slots in dictionary enumeration order, and tIdx stops at
						// 2.
						AddCity(tCity, CITY_POS[tIdx++]);
					}
				}
			}

			//最新区块上的提示
			mEffectCont = UtilG.Destory(mEffectCont);
			mEffectCont = RgCreator.CreateContainer(mMapCont, "mEffectCont", 0, 0, 8);
			int tNew = NewsetRegion();
			// Ids outside 1 to 8 get no highlight.
			if (tNew >= 1 && tNew <= BLOCK_POS.Length)
			{
				RgSprite tLight = RgCreator.CreateSprite(mEffectCont, Cf.ATLAS_BASE, "frame_15", BLOCK_POS[tNew - 1].x, BLOCK_POS[tNew - 1].y, 1);
				tLight.SetTweenTowardAlpha(0.3f, 0.8f);
			}
		}

		private void AddBlock(int _id, Vector2 _pos)
		{
			RDMap.Block tBlock = blockList.Find(delegate (RDMap.Block _b) { return _b.id == _id; });
			// Open blocks use server data; otherwise the table entry supplies the name for a
			// locked slot.
			RDMap.Block tDbBlock = tBlock != null ? tBlock : RDMap.GetBlockById(_id);
			if (tDbBlock == null)
			{
				return;
			}
			RgSprite tIcon = RgCreator.CreateSprite(mBlockCont, Cf.ATLAS_BASE, "map_block_" + _id, _pos.x, _pos.y, 1);
			RgLabel tName = RgCreator.CreateText(mBlockCont, tDbBlock.name, _pos.x, _pos.y - 50, 3, 22, UIWidget.Pivot.Center, 0, 0xFAECBBFF);
			tName.SetOutline(0x41322DFF, 1, 1);
			// Locked blocks show a lock and get no click handler.
			if (tBlock == null)
			{
				RgCreator.CreateSprite(mBlockCont, Cf.ATLAS_BASE, Cf.LOCK_3, _pos.x, _pos.y, 2);
				return;
			}
			int tStar = GetMapBlockStar(tBlock);
			for (int i = 0; i < tStar; i++)
			{
				// Stars sit 24 apart, starting 24 left of center, so 3 stars land at -24, 0 and
				// +24.
				RgCreator.CreateSprite(mBlockCont, Cf.ATLAS_BASE, "star_1", _pos.x - 24 + i * 24, _pos.y + 48, 3).SetWH(24, 24);
			}
			UIEventListener tLis = tIcon.GetEventLis(true, true);
			tLis.parameter = tBlock;
			tLis.onClick += SelectClick;
		}

		private void AddCity(RDMap.City _city, Vector2 _pos)
		{
			RgSprite tIcon = RgCreator.CreateSprite(mBlockCont, Cf.ATLAS_BASE, "map_city_" + _city.id, _pos.x, _pos.y, 1);
			RgLabel tName = RgCreator.CreateText(mBlockCont, _city.name, _pos.x, _pos.y - 50, 3, 22, UIWidget.Pivot.Center, 0, 0xFAECBBFF);
			tName.SetOutline(0x41322DFF, 1, 1);
			UIEventListener tLis = tIcon.GetEventLis(true, true);
			tLis.parameter = _city.id;
			tLis.onClick += delegate (GameObject _go)
			{
				// The level requirement comes from the table city; if dCub.l is below needLv, a
				// prompt is shown and nothing else happens.
				RDMap.City tDbCity = RDMap.GetCityById(_city.id);
				if (tDbCity != null && Dt.inst.dCub.l < tDbCity.needLv)
				{
					UWinTool.ShowTextPrompt(this, Lang.inst().Get(2, 251, tDbCity.needLv), 30);
					return;
				}
				// The selection state is set before the under-city window opens.
				CitySelectClick(_go);
				mRt.UpdateWinUnderCity();
			};
		}

		//区块的难度星级: 打通普通/困难/地狱的全部关卡分别为 1/2/3
		public static int GetMapBlockStar(RDMap.Block _block)
		{
			if (_block == null)
			{
				return 0;
			}
			List<int>[] tLists = { _block.levelsNorDic, _block.levelsHardDic, _block.levelsHellDic };
			int tStar = 0;
			for (int i = 0; i < tLists.Length; i++)
			{
				// Tiers are checked in order and stop at the first empty list, or at the first
				// whose last entry exceeds progress. With a last normal of 110, a last hard of 210
				// and progress 150, the result is 1; an empty normal list gives 0 whatever the
				// progress.
				if (tLists[i].Count == 0 || _block.progress < tLists[i][tLists[i].Count - 1])
				{
					break;
				}
				tStar = i + 1;
			}
			return tStar;
		}

		//最新开启的区块id
		public int NewsetRegion()
		{
			// The last entry of the id-sorted list, which is the highest open id, or 1 when
			// nothing is open.
			return blockList.Count > 0 ? blockList[blockList.Count - 1].id : 1;
		}

		public void SelectClick(GameObject _go)
		{
			SelectBlock((RDMap.Block)RgView.GetListener(_go).parameter);
		}

		//按区块id选择(主城任务条)
		public void SelectClick(int _blockId)
		{
			// Searches only open blocks, so a locked or unknown id does nothing.
			SelectBlock(blockList.Find(delegate (RDMap.Block _b) { return _b.id == _blockId; }));
		}

		private void SelectBlock(RDMap.Block _block)
		{
			if (_block == null)
			{
				return;
			}
			// State goes into UtilValueClass and Dt.inst before the level window opens, and the
			// highlight is hidden.
			UtilValueClass.tBlock = _block;
			Dt.inst.mapOrCity = Cf.MapOrCityEnum.Map;
			SetEffect(false);
			mRt.UpdateWinSelectLevels();
		}

		//选择城市, 参数为城市id
		public void CitySelectClick(GameObject _go)
		{
			int tId = (int)RgView.GetListener(_go).parameter;
			Dictionary<int, RDMap.City> tDic = Dt.inst.dMapTest.cityList[0].cityDic;
			// Prefers the server city with this id, then the table entry; cities are only drawn
			// when this first city list exists.
			UtilValueClass.tCity = tDic.ContainsKey(tId) ? tDic[tId] : RDMap.GetCityById(tId);
			Dt.inst.mapOrCity = Cf.MapOrCityEnum.City;
			SetEffect(false);
		}

		//把地图移到该区块居中
		public void SlideMap(MapPart _part, bool _tween)
		{
			// Parts out of range are clamped to 1..8.
			int tIdx = Mathf.Clamp((int)_part, 1, BLOCK_POS.Length) - 1;
			float tMax = (MAP_WIDTH - 960f) / 2f;
			// tMax is (1920-960)/2 = 480. Block1 at x -780 would need +780 and is clamped to 480;
			// Block4 at x -100 gives 100.
			float tX = Mathf.Clamp(-BLOCK_POS[tIdx].x, -tMax, tMax);
			if (_tween)
			{
				mMapCont.SetTweenTowardPos(tX, 0, 0.4f, UITweener.Style.Once);
			}
			else
			{
				// Without a tween the position is set at once, as Init does.
				mMapCont.X = tX;
			}
		}

		public void SetEffect(bool _show)
		{
			if (mEffectCont != null)
			{
				mEffectCont.active = _show;
			}
		}

		//地图上的按钮与资源条
		public void HidePanel(bool _show)
		{
			if (mPanelCont != null)
			{
				mPanelCont.active = _show;
			}
		}

		public void BackClick(GameObject _go)
		{
			// Level selection and the under-city window are closed too, so none is left over the
			// main screen.
			base.CloseWin(_go);
			mRt.RemoveWinSelectLevels();
			mRt.RemoveWinUnderCity();
			mRt.RemoveWorldMap();
			mRt.UpdateInitial(false);
		}

		public override void CloseWin(GameObject _go)
		{
			// The close path and the back button share one teardown.
			BackClick(_go);
		}

		private void InitGuide()
		{
			if (!Cf.IS_GUIDE)
			{
				return;
			}
			// Steps two and four run a normal guide, and the other listed steps run a forced
			// guide; any other step does nothing.
			if (Cf.GUIDE_STEP == Cf.GuideStep.Step_two || Cf.GUIDE_STEP == Cf.GuideStep.Step_four)
			{
				GuideManager.DoGuide(this, mRt, Cf.GUIDE_STEP);
			}
			else if (Cf.GUIDE_STEP == Cf.GuideStep.Step_four_one || Cf.GUIDE_STEP == Cf.GuideStep.Step_nineteen || Cf.GUIDE_STEP == Cf.GuideStep.Step_eleven || Cf.GUIDE_STEP == Cf.GuideStep.Step_seventeen_three)
			{
				GuideManager.DoCompulsionGuide(this, mRt);
			}
		}
	}
}
