/*
 * Runs the pet strengthening window: the player picks one base pet and up to five other pets to be
 * consumed, sees a preview of the resulting level, stats and cost, and sends the request to the
 * server. Each pet in the scrolling list is a UnitItem, and clicking it runs CheckSelect.
 * CheckSelect either fills the first empty of six slots (Create) or empties the item's slot
 * (Destory). Three collections are shared by the items and the window: strengItemContList holds
 * one entry per slot with null meaning empty, strengthUnitList holds the selected items with the
 * base at index 0, and unitDic maps unit id to item. Every selection change rebuilds the preview
 * through UpdateStrengthPetInfo and the price through UpdateCost. SendHttp then posts the ids, and
 * StrengthBoard, ExpBarLoop and CheckSkillUpdate animate the result; the static helpers near the
 * end derive stat values from a unit's kind data.
 */
using System.Collections.Generic;
using System;

namespace mivitia.VeldeTor
{
	public class UWinStrength : UWin
	{
		/// <summary>
		/// One selectable pet icon in the list. curPos records its slot: -1 when not placed, 0 for
		/// the base, 1 to 5 for a pet to be consumed. isSlect marks it as selected, and hook holds
		/// the check mark sprite drawn on it while it is selected.
		/// </summary>
		public class UnitItem
		{
			public RgContainer parent;
			public RgContainer cont;
			public RDUnit unit;
			private UnityEngine.Vector2 pos;
			private int depth;
			private int drag;
			public int curPos = - 1;
			public UMain mRt;
			/// <summary>
			/// Dark half-transparent cover over a locked pet, shown once a base is chosen. It is
			/// created only for locked items, which is why every loop that touches it checks isLock
			/// first.
			/// </summary>
			private RgSprite blackMask;
			public bool isSlect;
			private bool isLock;
			public MDele.MCallback call;
			public UIScrollBar mUIScrollBar;
			private RgSprite hook;
			
						
			/// <summary>
			/// Stores its arguments and builds the icon at once. _call may be null, in which case a
			/// click only toggles selection.
			/// </summary>
			public UnitItem (RgContainer _parent, RDUnit _unit, UnityEngine.Vector2 _pos, int _depth, int _drag, MDele.MCallback _call, UMain _mRt, UIScrollBar _uiScrollBar = null)
			{
				this.parent = _parent;
				this.unit = _unit;
				this.pos = _pos;
				this.depth = _depth;
				this.drag = _drag;
				// The wrapper runs CheckSelect first, so slots and lists are already updated when
				// the optional caller callback runs.
				this.call = delegate {
					this.CheckSelect();
					if (_call != null) {
						_call();
					}
				};
				this.mRt = _mRt;
				this.mUIScrollBar = _uiScrollBar;
				this.Init ();
			}
			
			/// <summary>
			/// The icon must exist before CheckLock runs, because the lock sprite and the mask are
			/// created as children of cont.
			/// </summary>
			private void Init ()
			{
				this.cont = UtilIcon.GetUnitIcon (this.unit, this.parent, this.pos.x, this.pos.y, this.depth, 1f, this.drag, this.call, true, true, true, this.mUIScrollBar);
				this.CheckLock();
			}
			/// <summary>
			/// Builds a second icon of the same unit under another parent, with drag 0 and no click
			/// callback. CreateStrengthItem uses it to draw the unit inside a slot.
			/// </summary>
			public RgContainer Copy (RgContainer _parent, UnityEngine.Vector2 _pos, int _depth)
			{
				RgContainer tCont = UtilIcon.GetUnitIcon (this.unit, _parent, _pos.x, _pos.y, _depth, 1f, 0, null, true, false,this.mUIScrollBar);
				return tCont;
			}
			
			/// <summary>
			/// Removes this item from its slot and does nothing when curPos is -1. Removing the
			/// base (slot 0) empties every slot and the whole selection. Removing a consumed pet
			/// frees only its own slot and refreshes the preview. The cost is recomputed in both
			/// cases.
			/// </summary>
			public void Destory ()
			{
				if (this.curPos > -1) {
					if(this.curPos ==0){
						// Clears the selected flag and check mark of every selected item, this one
						// included, since the base is strengthUnitList[0].
						for(int i=0;i<mRt.uWinStrength.strengthUnitList.Count;i++){
							this.mRt.uWinStrength.strengthUnitList[i].isSlect = false;
							this.mRt.uWinStrength.strengthUnitList[i].hook = this.mRt.uWinStrength.strengthUnitList[i].hook.Destory();
						}
					
						// Each filled slot icon is destroyed and whatever Destory returns is
						// stored back, keeping six entries in the list. Create treats a null entry
						// as an empty slot.
						for(int i=0;i<this.mRt.uWinStrength.strengItemContList.Count;i++){
							if(this.mRt.uWinStrength.strengItemContList[i]!=null){
								this.mRt.uWinStrength.strengItemContList[i] = this.mRt.uWinStrength.strengItemContList[i].Destory();
							}
						}
						// With no base chosen, a locked pet may be picked again as the base, so
						// every lock mask is hidden.
						foreach(KeyValuePair<int, UnitItem> ui in this.mRt.uWinStrength.unitDic){
							if(ui.Value.isLock){
								ui.Value.blackMask.active=false;
							}
						}
						
						this.curPos = -1;
						this.mRt.uWinStrength.strengthUnitList.Clear();
						// The slot region and preview panel are discarded. CreateStrengthItem
						// rebuilds the region on the next placement, and StrengthInfoLabel puts
						// back the placeholder text.
						this.mRt.uWinStrength.mStrengthRegion = this.mRt.uWinStrength.mStrengthRegion.Destory();
						this.mRt.uWinStrength.mStrengthInfo = this.mRt.uWinStrength.mStrengthInfo.Destory();
						this.mRt.uWinStrength.StrengthInfoLabel();
					}else{
						// A consumed pet: free its slot, drop it from the list, and recompute the
						// preview from the base and the remaining pets.
						this.isSlect = false;
						this.hook = this.hook.Destory();
						this.mRt.uWinStrength.strengItemContList[this.curPos] = this.mRt.uWinStrength.strengItemContList[this.curPos].Destory();
						this.mRt.uWinStrength.strengthUnitList.Remove(this);
						this.curPos = -1;
				
						this.mRt.uWinStrength.UpdateStrengthPetInfo();
					}
					
					
					this.mRt.uWinStrength.UpdateCost();
				}
			}
			/// <summary>
			/// Places this item in the first empty slot. Slot 0 makes it the base; a locked pet may
			/// only take slot 0, and if the first free slot is higher it shakes and is not placed.
			/// Example: base in slot 0, slot 1 filled, slot 2 empty gives curPos 2, a copied icon
			/// at (157, 104) and a hook_1 mark.
			/// </summary>
			public void Create ()
			{
				this.isSlect = true;
				for (int i = 0; i < this.mRt.uWinStrength.strengItemContList.Count; i++) {
					if (mRt.uWinStrength.strengItemContList [i] == null) {
						if(this.isLock&&i>0){
							this.curPos = -1;
							this.NoClick();
							break;
						}
						this.curPos = i;
						
						// Once a slot is taken, every locked pet other than the base is dimmed as
						// unusable material.
						foreach(KeyValuePair<int, UnitItem> ui in this.mRt.uWinStrength.unitDic){
							if(ui.Value.curPos!=0&&ui.Value.isLock){
								ui.Value.blackMask.active=true;
							}
						}
						
						// The slot entry is set before the item joins strengthUnitList, so the
						// size check in CreateStrengthItem counts the list without this item.
						mRt.uWinStrength.strengItemContList [i] = this.CreateStrengthItem (this.curPos);
						// hook_2 marks the base and hook_1 a consumed pet.
						if(this.curPos ==0){
							this.isSlect = true;
							this.hook = RgCreator.CreateSprite(this.cont, "internalNGUI/Atlas/Base/Base", "hook_2", - 20, 20, 40, UIWidget.Pivot.Center, 0f);
						}else if(this.curPos>0&&this.curPos<=5){
							this.isSlect = true;
							this.hook = RgCreator.CreateSprite(this.cont, "internalNGUI/Atlas/Base/Base", "hook_1", - 20, 20, 40, UIWidget.Pivot.Center, 0f);
						}
						this.mRt.uWinStrength.strengthUnitList.Add (this);
						break;
					}
				}
				
				// The preview reads strengthUnitList[0]. That entry exists here, because slot 0 is
				// always the first one filled.
				this.mRt.uWinStrength.UpdateStrengthPetInfo();
				
				this.mRt.uWinStrength.UpdateCost();
			}
			
			/// <summary>
			/// Rejects a click by shaking the icon.
			/// </summary>
			private void NoClick(){
				UtilUI.SetShakeEffectWithAtten(this.cont, 20, 30, 13f, 16);
			}
			
			/// <summary>
			/// Marks the pet as locked when its leader, locked or defence flag is set, or its model
			/// id is 110. A locked pet gets a lock sprite and a hidden mask and can be used only as
			/// the base.
			/// </summary>
			private void CheckLock(){	
				if (this.unit.leader || this.unit.locked || this.unit.defence || this.unit.model.modelId == 110) {
					this.isLock = true;
					
					RgSprite tSprite = RgCreator.CreateSprite (this.cont, "internalNGUI/Atlas/Base/Base", "lock_3", 22.2f, 21.3f, 11, UIWidget.Pivot.Center); 
					this.blackMask = RgCreator.CreateSprite(this.cont, "internalNGUI/Atlas/Base/Base","frame_3",0,0,12,UIWidget.Pivot.Center);
					this.blackMask.SetColor(UnityEngine.Color.black);
					this.blackMask.SetAlpha(0.5f);
					this.blackMask.active = false;
				}else{
					this.isLock = false;
				}
			}
			
			/// <summary>
			/// Click handler for the icon. During the tutorial it first moves GUIDE_STEP_IDX one
			/// step forward for the guide steps that involve picking pets. It then toggles
			/// selection: a selected item is removed. An unselected one is placed when fewer than
			/// six are selected and either slot 0 is still empty or the pet is not locked. Every
			/// other case shakes the icon.
			/// </summary>
			public void CheckSelect(){
				if(Cf.IS_GUIDE){
					UtilG.Log("Cf.GUIDE_STEP=========="+Cf.GUIDE_STEP+"======Cf.GUIDE_STEP_IDX===="+Cf.GUIDE_STEP_IDX);
					// Step_eleven moves index 5 to 6 and 6 to 7. Step_fifteen moves 5 to 6, 6 to 7
					// (starting a compulsory guide instead of a refresh) and 7 to 8. Each move is
					// followed by a refresh of the guide display.
					if(Cf.GUIDE_STEP == Cf.GuideStep.Step_eleven){
						if(Cf.GUIDE_STEP_IDX == 5){
							GuideManager.RemoveGuideCont();
							Cf.GUIDE_STEP_IDX = 6;
							
							UI.instance.uMain.UpdateGuide();
							
						}else if(Cf.GUIDE_STEP_IDX == 6){
							GuideManager.RemoveGuideCont();	
							Cf.GUIDE_STEP_IDX = 7;
							
							UI.instance.uMain.UpdateGuide();
							
						}
					}else if(Cf.GUIDE_STEP == Cf.GuideStep.Step_fifteen){
						if(Cf.GUIDE_STEP_IDX == 5){
							Cf.GUIDE_STEP_IDX = 6;
							
							UI.instance.uMain.UpdateGuide();
							
						}else if(Cf.GUIDE_STEP_IDX == 6){
							Cf.GUIDE_STEP_IDX = 7;
							
							GuideManager.DoCompulsionGuide(this, UI.instance.uMain);
							
						}else if(Cf.GUIDE_STEP_IDX == 7){
							Cf.GUIDE_STEP_IDX = 8;
							
							UI.instance.uMain.UpdateGuide();
							
						}
						
					}else if(Cf.IsHaveGuide(Cf.GuideStep.Step_Strength_seven)){
						if(Cf.GUIDE_STEP == Cf.GuideStep.Step_Strength_seven){
							if(Cf.GUIDE_STEP_IDX == 1){
								GuideManager.RemoveGuideCont();
							
								Cf.GUIDE_STEP_IDX = 2;
								UI.instance.uMain.UpdateGuide();
								
							}
						}
					}		
				}
				
				if(this.isSlect){
					this.Destory();
					
				}else{
					// Six is the number of slots, so a seventh selection is refused.
					if(mRt.uWinStrength.strengthUnitList.Count<6){
						// While slot 0 is empty, the click picks the base, and a locked pet is
						// allowed.
						if(mRt.uWinStrength.strengItemContList[0]==null){
							this.Create();
						}else{
							if(this.isLock){
								this.NoClick();
							}else{
								this.Create();
							}
							
						}
						
					}else{
						this.NoClick();
					}
				}
			}
			
			/// <summary>
			/// Returns the icon to show in slot _curPos, or null for -1 or when more than six items
			/// are selected. The region container is created on first use. Slot 0 sits at (75,
			/// 190), and slots 1 to 5 step 82 to the right along y = 104.
			/// </summary>
			private RgContainer CreateStrengthItem (int _curPos)
			{
				if (this.mRt.uWinStrength.mStrengthRegion == null) {
					this.mRt.uWinStrength.mStrengthRegion = RgCreator.CreateContainer (this.mRt.uWinStrength.mWinStrength, "mStrengthRegion", 0, 0, 0);
				}
				if (this.mRt.uWinStrength.strengthUnitList.Count > 6) {
					return null;
				}
				UnityEngine.Vector2 tPos = new UnityEngine.Vector2 (0f, 0f);
				switch (_curPos) {
				case - 1:
					return null;
				case 0:
					tPos = new UnityEngine.Vector2 (75f, 190f);// 位置1
					break;
				case 1:
					tPos = new UnityEngine.Vector2 (75f, 104f);// 位置2
					break;
				case 2:
					tPos = new UnityEngine.Vector2 (157f, 104f);// 位置3
					break;
				case 3:
					tPos = new UnityEngine.Vector2 (239f, 104f);// 位置4
					break;
				case 4:
					tPos = new UnityEngine.Vector2 (321f, 104f);// 位置5
					break;
				case 5:
					tPos = new UnityEngine.Vector2 (403f, 104f);// 位置6
					break;
				// Any other index leaves the position at (0, 0).
				default:
					break;
				}
				RgContainer tCont = this.Copy (this.mRt.uWinStrength.mStrengthRegion, tPos, 5);
				return tCont;
			}
		}
		
		/// <summary>
		/// Plain holder of four stat values used by the stat helpers; each defaults to 0.
		/// </summary>
		public class Property
		{
			public float hp;

			
			public float atk;

			
			public float def;

		
			public float atkSpeed;

			public Property(float _hp=0,float _atk=0,float _def=0,float _atkSpeed=0){
				this.hp = _hp;
				this.atk = _atk;
				this.def = _def;
				this.atkSpeed = _atkSpeed;
			}
		}
		
		public UMain mRt;
		public RgContainer mWinStrength;
		private RgContainer mStrengthInfo;
		private RgContainer mStrengthRegion;
		private RgContainer mCostCont;
		private RgContainer mStrengthBoard;
		private RgContainer mStoneCont;
		/// <summary>
		/// Multiplier on the summed cost. AddStatic sets it to the first value of the strengthen
		/// building's data divided by 100; until then it is 1.
		/// </summary>
		private float priceRatio = 1;
		/// <summary>
		/// Price of the current selection. UpdateCost sets it and StrengthBtnClick compares against
		/// it.
		/// </summary>
		private float cost;
		/// <summary>
		/// Counts of the two evolution items needed at the base's current star, filled by
		/// StrengthInfo; 0 when none are needed.
		/// </summary>
		private int evolveItemNum;
		private int evolveItemNum2;
		/// <summary>
		/// Set by StrengthInfo when the preview reaches the star cap, and cleared by both preview
		/// builders. When set, StrengthBtnClick asks for confirmation before sending.
		/// </summary>
		private bool isOut;
		/// <summary>
		/// True when StrengthInfo finds the base's evolution points full; EvolveClick requires it.
		/// </summary>
		private bool isEvolve;
		/// <summary>
		/// Number of levels the previewed strengthening adds. ExpBarLoop counts it down, one full
		/// bar per level.
		/// </summary>
		private int mToLv;
		/// <summary>
		/// Base level read just before the request is sent. StrengthBoard shows it first, and
		/// ExpBarLoop raises it as bars fill.
		/// </summary>
		private int mCurLv;
		private RgSprite mExpBar;
		/// <summary>
		/// Set when the player taps the result board to skip its animation. It stops ExpBarLoop and
		/// the percentage counter.
		/// </summary>
		private bool slip;
		private RgSprite tSlip;
		/// <summary>
		/// Sorted copy of the player's pets that backs the scroll list.
		/// </summary>
		private List<RDUnit> petList = new  List<RDUnit>();
		/// <summary>
		/// Every list item keyed by unit id. When ids repeat, the first item created is kept.
		/// </summary>
		public Dictionary<int, UnitItem> unitDic = new  Dictionary<int, UnitItem>();
		/// <summary>
		/// Selected items in order of selection. Index 0 is always the base, because removing the
		/// base clears the list.
		/// </summary>
		public List<UnitItem> strengthUnitList = new List<UnitItem> ();
		/// <summary>
		/// One entry per slot, six in all after AddStatic. null marks an empty slot; otherwise the
		/// entry is the copied icon shown there.
		/// </summary>
		public List<RgContainer> strengItemContList = new List<RgContainer> ();
		/// <summary>
		/// Timer callback of UpdateBarLabel, kept so the callback can unregister itself.
		/// </summary>
		private MDele.MCallback updateNum;
		/// <summary>
		/// Fraction the percentage counter has reached. It steps in tenths and goes back to 0 when
		/// the counter stops.
		/// </summary>
		private float precentNum;
		private RgLabel mDanLabel;
		private RgLabel mDanLabel2;
		private RgSprite mEvloveBlack;
		
		private RgContainer mSkillUpdateCont;
		private RgContainer mSkillUpdateIconCont;
		private RgContainer mSkillUpdateNameCont;
		/// <summary>
		/// Queue of skill level-ups still to animate. SkillUpdateEffect shows entry 0 and removes
		/// it when done.
		/// </summary>
		private List<RDSkill> skillUpdateList = new List<RDSkill>();
		private RgSprite tSkillBg;
		public RgTexture mBg;
		public RgContainer mBgCont;
		private RgContainer mMask;
		private ESummon mESummon;
		public UWinStrength ()
		{
			
		}
		
		/// <summary>
		/// Id of the base sent in the last request. It is static so it outlives the window, letting
		/// UpdateUnitList reselect that pet; CloseWin resets it to 0.
		/// </summary>
		public static int mLastSelectUnitId = 0;
		
		#region 初始化
		
		/// <summary>
		/// Builds the window, plays its opening effect, then advances the tutorial. It refreshes
		/// the guide in Step_eleven at index 5 or 9 and in Step_fifteen at 5 or 10. A pending,
		/// current Step_eight is closed here; at index 2 it is also reported to the server and
		/// removed from the pending guides.
		/// </summary>
		public override void Init (UMain _uMain)
		{
			this.mRt = _uMain;
			
			AddStatic ();
			if(mWinStrength!=null&&mWinStrength.tf!=null){
				UtilUI.SetWinNewEffect2(mWinStrength);
			}
			if(Cf.IS_GUIDE){
				if(Cf.GUIDE_STEP == Cf.GuideStep.Step_eleven){
					if(Cf.GUIDE_STEP_IDX == 5 ){
						UI.instance.uMain.UpdateGuide();
					}
					else if(Cf.GUIDE_STEP_IDX == 9 ){
						UI.instance.uMain.UpdateGuide();
					}
				}else if(Cf.GUIDE_STEP == Cf.GuideStep.Step_fifteen){
					if(Cf.GUIDE_STEP_IDX == 5 ){
						UI.instance.uMain.UpdateGuide();
					}
					else if(Cf.GUIDE_STEP_IDX == 10 ){
						UI.instance.uMain.UpdateGuide();
					}
				}
				
				if(Cf.IsHaveGuide(Cf.GuideStep.Step_eight)&&Cf.GUIDE_STEP == Cf.GuideStep.Step_eight){
					GuideManager.RemoveGuideCont();
					
					if(Cf.GUIDE_STEP_IDX == 2){
						RgNetwork.SendHttp(mRt, "guide", "&a="+UtilG.Int(Cf.GuideStep.Step_eight),0);
						
						Cf.RemoveGuideInfo(Cf.GuideStep.Step_eight);
					}		
				}
			}
		}
		
		/// <summary>
		/// Slides the painted panel out. Only after the close effect finishes does it clear
		/// mLastSelectUnitId, close and remove the window and refresh the main view, so the next
		/// opening starts with no preselected base.
		/// </summary>
		public override void CloseWin (UnityEngine.GameObject _go)
		{
			UtilUI.ContLeftOutEffect(this.mBgCont,-1000,0.35f,35);
			
			UtilUI.SetWinNewEffect3(this.mWinStrength,()=>{
				mLastSelectUnitId = 0;
				base.CloseWin (_go);
				mRt.RemoveWinStrength();
				this.mRt.UpdateInitial (false);
			});
		}
		
		#endregion
		
		#region 静态控件
		/// <summary>
		/// Builds the parts of the window that do not depend on the selection, the six slots among
		/// them. It then fills the dynamic parts through StrengthInfoLabel, UpdateUnitList and
		/// UpdateCost, in that order.
		/// </summary>
		private void AddStatic ()
		{
			mBg = UtilUI.CreateColorCoverLayer (this, 1);
			// The building data comes from the live home scene when there is one, otherwise from
			// the stored building list.
			this.priceRatio = RDBuild.GetBuildValue (EHomeScene.instance != null ? EHomeScene.instance.mBuildDic [Cf.BuildEnum.Strength].data : Dt.inst.dBuild.buildList.Find (_b => _b.idEnum == Cf.BuildEnum.Strength)) [0] / 100f;
			this.mWinStrength = RgCreator.CreateContainer (this, "mWinStrength", 0, 0, 0);
			this.mWinStrength.SetPanel(false).depth =3;
			RgSprite tBaseBgSkin = RgCreator.CreateSprite (this.mWinStrength, "internalNGUI/Atlas/Base/Base", "panel_bg_7", 240, - 6, 0, UIWidget.Pivot.Center);
			tBaseBgSkin.SetStyle (UIBasicSprite.Type.Sliced);
			tBaseBgSkin.SetWH (480, 626);
			RgSprite tBaseBgTopSkin = RgCreator.CreateSprite (this.mWinStrength, "internalNGUI/Atlas/Base/Base", "panel_bg_2", 240, 15, 1, UIWidget.Pivot.Center);
			tBaseBgTopSkin.SetStyle (UIBasicSprite.Type.Sliced);
			tBaseBgTopSkin.SetWH (450, 470);
			RgSprite tBaseBottomSkin = RgCreator.CreateSprite (this.mWinStrength, "internalNGUI/Atlas/Base/Base", "panel_bg_1", 240, 15, 1, UIWidget.Pivot.Center);
			tBaseBottomSkin.SetStyle (UIBasicSprite.Type.Sliced);
			tBaseBottomSkin.SetWH (425, 450);
		
			// The painted pet panel starts off-screen at x = -1000 and slides in.
			mBgCont = UWinTool.CreatPetPainted (this, -1000, - 86, 5, 13, 2,true,2,true);			
			UtilUI.ContLeftShowEffect(mBgCont,-323,0.35f,-800,35);
			
			RgSprite tCloseBtn = RgCreator.CreateSprite (this.mWinStrength, "internalNGUI/Atlas/Base/Base", "close_btn", 430f, 284f, 1, UIWidget.Pivot.Center);
			UtilIcon.GetResourceIcon(mWinStrength, -77, 273, 1, Cf.ItemKindEnum.Gold,UnityEngine.Vector3.zero, false);
			UtilIcon.GetResourceIcon(mWinStrength, -77, 233, 1, Cf.ItemKindEnum.Gem,UnityEngine.Vector3.zero, false);
			UIEventListener tCloseBtnLis = tCloseBtn.GetEventLis (true,true);
			tCloseBtnLis.onClick += this.CloseWin;
			RgSprite tBaseTitleSkin = RgCreator.CreateSprite (this.mWinStrength, "internalNGUI/Atlas/Base/Base", "panel_name_bg", 248f, 290f, 0, UIWidget.Pivot.Center);
			RgSprite tBaseTitleNameSkin = RgCreator.CreateSprite (this.mWinStrength, "internalNGUI/Atlas/Text/Text","shishenqianghua_1", 248f, 292f, 10, UIWidget.Pivot.Center);
						
			RgSprite tStrengthBottomBg = RgCreator.CreateSprite (this.mWinStrength, "internalNGUI/Atlas/Base/Base", "bg_88", 239f, 104f, 3, UIWidget.Pivot.Center);
			tStrengthBottomBg.SetStyle (UIBasicSprite.Type.Sliced);
			tStrengthBottomBg.SetWH (415, 87);

			// Each pass adds one null entry, so strengItemContList starts with six empty slots.
			// Slot 0's frame is at (75, 190) with an extra flag sprite. Slot i above 0 is at x =
			// 76 + (i - 1) * 82 on y = 104, so slot 1 is at 76 and slot 5 at 404. The listener
			// parameter is the slot index that StrengthItemClick reads back.
			for (int i = 0; i < 6; i++) {
				RgContainer tStrengItemCont = null;
				this.strengItemContList.Add (tStrengItemCont);
				string tFrameSkinStr = "";
				UnityEngine.Vector2 tFramePos = UnityEngine.Vector2.zero;
				if (i == 0) {
					tFrameSkinStr = "frame_3"; // 绿色框子
					tFramePos = new UnityEngine.Vector2 (75, 190);
					RgSprite tFlag127 = RgCreator.CreateSprite (this.mWinStrength, "internalNGUI/Atlas/Base/Base", "flag_79", tFramePos.x, tFramePos.y, 4, UIWidget.Pivot.Center);   
				}else if (i > 0) {
					tFrameSkinStr = "frame_3"; // 绿色框子
					tFramePos = new UnityEngine.Vector2 (76 + (i - 1) * 82, 104);
				}
				RgSprite tItemFrame = RgCreator.CreateSprite (this.mWinStrength, "internalNGUI/Atlas/Base/Base", tFrameSkinStr, tFramePos.x, tFramePos.y, 3, UIWidget.Pivot.Center); 
				UIEventListener tLis = tItemFrame.GetEventLis();
				tLis.parameter = i;
				tLis.onClick += this.StrengthItemClick;
			}
			
			RgSprite mSkillLevelUpBlack = RgCreator.CreateSprite (this.mWinStrength, "internalNGUI/Atlas/Base/Base", "flag_127", 231, -75, 3, UIWidget.Pivot.Center); 
			
			RgSprite mStrengthInfoBg = RgCreator.CreateSprite (this.mWinStrength, "internalNGUI/Atlas/Base/Base","panel_box_2",240f, - 260, 1, UIWidget.Pivot.Center);
			mStrengthInfoBg.SetStyle (UIBasicSprite.Type.Sliced);
			mStrengthInfoBg.SetWH (450, 75);
			RgSprite mStrengthInfoBg2 = RgCreator.CreateSprite (this.mWinStrength, "internalNGUI/Atlas/Base/Base", "bg_3", 387f, - 260, 1, UIWidget.Pivot.Center);
			
			RgSprite tPressBg = RgCreator.CreateSprite (this.mWinStrength, "internalNGUI/Atlas/Base/Base", "btn_3", 387f, -260, 2, UIWidget.Pivot.Center);
			tPressBg.SetStyle (UIBasicSprite.Type.Sliced);
			tPressBg.active = false;
			RgSprite mStrengthInfoBtn = RgCreator.CreateSprite (this.mWinStrength, "internalNGUI/Atlas/Text/Text", "qianghua", 387f, -260, 10, UIWidget.Pivot.Center);
			// The strengthen button listens on its background sprite. Pressing shows the pressed
			// sprite, and a click runs StrengthBtnClick.
			UIEventListener tStrengthInfoBtnLis = mStrengthInfoBg2.GetEventLis (false, true);
			tStrengthInfoBtnLis.onPress += delegate(UnityEngine.GameObject _obj,bool _press) {
					tPressBg.active = _press;
				};
			tStrengthInfoBtnLis.onClick += this.StrengthBtnClick;
			// Nearly invisible sprite with a collider over the strengthen button, hidden at start.
			// SendHttp shows it while the effect plays and hides it just before sending.
			mEvloveBlack = RgCreator.CreateSprite (this.mWinStrength, "internalNGUI/Atlas/Base/Base", "bg_5", 380, -260, 6, UIWidget.Pivot.Center);
			mEvloveBlack.SetStyle (UIBasicSprite.Type.Sliced);
			mEvloveBlack.SetWH (200, 85);
			mEvloveBlack.SetColor(UnityEngine.Color.black);
			mEvloveBlack.SetAlpha(0.01f);
			mEvloveBlack.GetCollider();
			mEvloveBlack.active = false;
			

			
			this.StrengthInfoLabel ();
			this.UpdateUnitList ();
			this.UpdateCost ();
		}
		#endregion
		
		#region c处理中间的宠物滚动列表点击事件
		/// <summary>
		/// Rebuilds the scrolling grid of pets, four per row, each pet created a little later than
		/// the one before. Background height uses rows = count / 4 + 1 in integer division: 13 pets
		/// give 4 rows and 4 * 90 = 360, while three rows or fewer keep 250. Pet j sits at x = -164
		/// + (j % 4) * 99 and y = 80 - (j / 4) * 90, so j = 5 lands at (-65, -10).
		/// </summary>
		public void UpdateUnitList(){
			this.petList.Clear();
			if(Dt.inst.dPetTest.unitList != null){
				this.petList = UWinTool.SortUnit(Dt.inst.dPetTest.unitList);
			}
			this.mMask = this.mMask.Destory();
			// The mask clips the list to a 425 by 260 area, and the scroll bar to its right drives
			// it.
			this.mMask = UtilUI.CreateMask (this.mWinStrength, new UnityEngine.Vector3 (240, - 75, 0), new UnityEngine.Vector4 (0, 0, 425, 260), 4, 0, false);
			
			RgContainer tBar = UtilUI.SetScrollBar (this.mWinStrength, 250, 10);
			tBar.X = 441;
			tBar.Y = -75;
			UIScrollBar tScrollBar = tBar.go.GetComponent<UIScrollBar> ();
			this.unitDic.Clear();
			int tLeng = 4;
			int tDistance = 99;
			if(this.petList!=null){
				int tListLen = this.petList.Count;
				RgSprite g_SpriteBg =  RgCreator.CreateSprite(this.mMask, "internalNGUI/Atlas/Base/Base", "bg_white", 0, 133, 1, UIWidget.Pivot.Top, 0);
				g_SpriteBg.SetStyle (UIBasicSprite.Type.Sliced);
				g_SpriteBg.SetColor(1);
				if(tListLen/tLeng+1>3){
					g_SpriteBg.SetWH(394, (tListLen/tLeng+1)*90);	
				}else{
					g_SpriteBg.SetWH(394, 250);	
				}
				g_SpriteBg.SetDragScroll (this.mMask.parent.tf, UIScrollView.Movement.Vertical, 100, UIScrollView.DragEffect.MomentumAndSpring, tScrollBar);
				for (int i = 0; i < tListLen; i++) {
					// The index travels in the params array, so each delayed callback builds its
					// own pet. Pet i appears after (i + 1) * 0.03 seconds.
					mMask.RegisterDelay(delegate(object[] _params) {
						int j = (int)_params[0];
						UnitItem tUnitItem = new UnitItem (this.mMask, this.petList [j], new UnityEngine.Vector2 ( - 164 + (j % tLeng) * tDistance, (80 - (j / tLeng) * 90)), 3, 2, null, this.mRt, tScrollBar);
						if(!this.unitDic.ContainsKey(tUnitItem.unit.id)){
							this.unitDic.Add(tUnitItem.unit.id,tUnitItem);
						}
						// Reselects the base of the previous strengthening. If nothing was picked
						// first, it lands in slot 0.
						if(mLastSelectUnitId>0&&mLastSelectUnitId==tUnitItem.unit.id){
							tUnitItem.CheckSelect();
						}
					}, (i + 1) * 0.03f, new object[]{i});
				}
			}
		}
		#endregion
		
		#region 强化宠物详细信息
		/// <summary>
		/// Replaces the info area with the two placeholder texts shown while no base is selected.
		/// </summary>
		public void StrengthInfoLabel ()
		{
			this.mStrengthInfo = this.mStrengthInfo.Destory ();
			this.mStrengthInfo = RgCreator.CreateContainer (this.mWinStrength, "mStrengthInfo", 237, 190, 10, 0);
			
			RgLabel tShishenGoldLabel = RgCreator.CreateText(this.mStrengthInfo, Lang.inst().Get(2, 137), -110, 20-1, 3, 20, UIWidget.Pivot.Left, 0 , 0xFAECBBFF);
			tShishenGoldLabel.SetColor(0xF39700FF);
			tShishenGoldLabel.SetShadow(UnityEngine.Color.black,1,1);
			RgLabel tShishenDebriLabel = RgCreator.CreateText(this.mStrengthInfo, Lang.inst().Get(2, 138), -110, 3, 3, 20, UIWidget.Pivot.TopLeft, 0 , 0xFAECBBFF);
			tShishenDebriLabel.SetMaxWidth(320);
			tShishenDebriLabel.SetColor(UnityEngine.Color.white);
			tShishenDebriLabel.SetShadow(UnityEngine.Color.black,1,1);
		}
		/// <summary>
		/// Previews what feeding the selected pets into the base gives: the level reached, the
		/// experience bar fill and the stats before and after. It needs strengthUnitList[0] and
		/// sets mToLv, which the result animation later counts down.
		/// </summary>
		private void UpdateStrengthPetInfo ()
		{
			this.mStrengthInfo = this.mStrengthInfo.Destory ();
			this.mStrengthInfo = RgCreator.CreateContainer (this.mWinStrength, "mStrengthInfo", 237, 190, 10, 0);
			
			evolveItemNum = 0;
			evolveItemNum2 = 0;
			this.isOut = false;
			this.isEvolve = false;
			
			int tFont = 18;
			int tHeight = 27;// y轴间隔
			int tRowOff = 168;// x轴间隔
			
			RgLabel tLabel01 = RgCreator.CreateText (this.mStrengthInfo, Lang.inst ().Get (2, 121), - 119, (float)tHeight, 2, tFont, UIWidget.Pivot.Left);
			RgLabel tLabel02 = RgCreator.CreateText (this.mStrengthInfo, Lang.inst ().Get (2, 122), - 119, 0, 2, tFont, UIWidget.Pivot.Left);
			RgLabel tLabel03 = RgCreator.CreateText (this.mStrengthInfo, Lang.inst ().Get (2, 123), - 119, - tHeight, 2, tFont, UIWidget.Pivot.Left);
			RgLabel tLabel04 = RgCreator.CreateText (this.mStrengthInfo, Lang.inst ().Get (2, 124), - 119 + tRowOff, 0, 2, tFont, UIWidget.Pivot.Left);
			RgLabel tLabel05 = RgCreator.CreateText (this.mStrengthInfo, Lang.inst ().Get (2, 125), - 119 + tRowOff, - tHeight, 2, tFont, UIWidget.Pivot.Left);
			tLabel02.SetColor (0xFFF799FF);
			tLabel04.SetColor (0xFFF799FF);
			tLabel03.SetColor (0xFFF799FF);
			tLabel05.SetColor (0xFFF799FF);
			tLabel01.SetColor (0xFFF799FF);
			for (int i = 0; i < 4; i++) {
				// Arrow sprites between old and new values. The formula gives (-9, 2), (-9, -25),
				// (159, 2) and (159, -25) for i = 0 to 3.
				RgSprite tIndex = RgCreator.CreateSprite (this.mStrengthInfo, "internalNGUI/Atlas/Base/Base", "flag_22", - 9 + (i / 2) * tRowOff, (0 - tHeight) * i + (i / 2) * tHeight * 2 + 2, 3, UIWidget.Pivot.Center);   
				tIndex.SetScale(0.4f);
			}

			RgContainer tBarCont = RgCreator.CreateContainer (this.mStrengthInfo, "tBarCont", - 12, 0, 1);
			RgCreator.CreateSprite (tBarCont, "internalNGUI/Atlas/Base/Base", "exp_bg_3", - 44, 30, 3, UIWidget.Pivot.Left); ;
			RgSprite tBar = RgCreator.CreateSprite (tBarCont, "internalNGUI/Atlas/Base/Base", "exp_bar_3", - 42, 30, 4, UIWidget.Pivot.Left);

			// exp is a 'current/needed' pair, and only the current part is used here.
			string[] tExpLvNum = strengthUnitList [0].unit.exp.Split ('/');
			int elseBaseExp = 0;
			for (int i =1; i < this.strengthUnitList.Count; i++) {
				// Angel and AwakeAngle pets give a fixed amount by star: 1 gives 5000, 2 gives
				// 10000, 3 gives 30000, other stars nothing. Every other pet gives
				// RDUnitExp.EatExp.
				if(this.strengthUnitList [i].unit.kindPet == Cf.PetKindEnum.Angel||this.strengthUnitList [i].unit.kindPet == Cf.PetKindEnum.AwakeAngle ){
					if (this.strengthUnitList [i].unit.star == 1) {
						elseBaseExp +=  5000;
					}else if (this.strengthUnitList [i].unit.star == 2) {
						elseBaseExp +=  10000;
					}else if (this.strengthUnitList [i].unit.star == 3) {
						elseBaseExp +=  30000;
					}
				}else{
					elseBaseExp += RDUnitExp.EatExp(this.strengthUnitList [i].unit);
				}
			}	
			int curTotalExpInt = int.Parse(tExpLvNum[0]) + elseBaseExp;
			int calcStar = strengthUnitList [0].unit.star;
			int calcLv = strengthUnitList [0].unit.lv;
			int calcMaxExp = RDUnitExp.GetUnitExp(calcLv,this.strengthUnitList [0].unit.star);
			int backCurExpInt = curTotalExpInt;
			int backMaxExp = calcMaxExp;	
			// Spends the total experience level by level, stopping at lvMax or when the next level
			// has no requirement. Example: 80 current plus 150 gained is 230. With 100 needed it
			// leaves 130 after one level; if the next needs 120 it leaves 10 after two. If the
			// level after that needs 140, the loop ends with mToLv = 2.
			while (backCurExpInt >= backMaxExp) {
				if (backCurExpInt - backMaxExp >= 0) {
					backCurExpInt = backCurExpInt - backMaxExp;;
				}
				calcLv++;
				if (calcLv > this.strengthUnitList [0].unit.lvMax) {
					calcLv = this.strengthUnitList [0].unit.lvMax;
					break;
				}
				calcMaxExp = RDUnitExp.GetUnitExp (calcLv, calcStar);
				if (calcMaxExp != 0) {
						backMaxExp = calcMaxExp;
				} else {
					break;
				}
			}
	
			mToLv = calcLv - this.strengthUnitList [0].unit.lv;
			
			UtilG.Log("backcurExp = "+backCurExpInt.ToString()+",backmaxExp = "+backMaxExp.ToString()+", toLv = "+calcLv.ToString()+", toStar = "+calcStar.ToString());
			
			float tCurPre = 0;
			// The cast and the integer division by 100 keep whole percent: 10 of 140 gives 714,
			// then 7. tPre adds 100 per level gained, so the example shows 207%.
			tCurPre = (int)((float)backCurExpInt / (float)backMaxExp * 10000) / 100;
			float tPre = 0;
			tPre = (calcLv - this.strengthUnitList [0].unit.lv) * 100 + tCurPre;
			// A base already at lvMax shows 100%.
			RgLabel tNumLabel = RgCreator.CreateText (tBarCont, (this.strengthUnitList [0].unit.lv < this.strengthUnitList [0].unit.lvMax ?tPre:100) + "%", 28, tRowOff / 6, 6, tFont, UIWidget.Pivot.Center);
			// The bar shows a partial fill only while the preview stays within the current level
			// (0 to 100%). A level-up, or a base at lvMax, shows it full.
			if (tPre / 100 <= 1 && tPre / 100 >= 0) {
				if (this.strengthUnitList [0].unit.lv >= this.strengthUnitList [0].unit.lvMax) {
					tBar.SetFillAmount (0, UIBasicSprite.FillDirection.Horizontal, 0, 1);
				} else {
					tBar.SetFillAmount (0, UIBasicSprite.FillDirection.Horizontal, 0, tPre / 100);
				}
			} else {
				tBar.SetFillAmount (0, UIBasicSprite.FillDirection.Horizontal, 0, 1);
			}
			
			
			// Current values, to the left of the arrows.
			RgLabel tLvFor = RgCreator.CreateText (this.mStrengthInfo, "" + this.strengthUnitList [0].unit.lv, - 17, 0, 2, tFont, UIWidget.Pivot.Right);
			RgLabel tPowerFor = RgCreator.CreateText (this.mStrengthInfo, "" + this.strengthUnitList [0].unit.atkBase, - 17, 0 - tHeight, 2, tFont, UIWidget.Pivot.Right);
			RgLabel tAttackFor =  RgCreator.CreateText (this.mStrengthInfo, "" + this.strengthUnitList [0].unit.hpBase, - 17 + tRowOff, 0, 2, tFont, UIWidget.Pivot.Right);
			RgLabel tDefenseFor = RgCreator.CreateText (this.mStrengthInfo, "" + this.strengthUnitList [0].unit.defBase, - 17 + tRowOff, 0 - tHeight, 2, tFont, UIWidget.Pivot.Right);		
			tLvFor.SetMaxWidthAndHeight(50,18);
			tPowerFor.SetMaxWidthAndHeight(50,18);
			tAttackFor.SetMaxWidthAndHeight(50,18);
			tDefenseFor.SetMaxWidthAndHeight(50,18);
			tLvFor.CancelOutline();
			tPowerFor.CancelOutline();
			tAttackFor.CancelOutline();
			tDefenseFor.CancelOutline();
			
			
			// A unit carrying the base's kind, stats, star, function and element is passed to
			// CurrentProperty at the previewed level. The result gives the values to the right of
			// the arrows.
			RDUnit tCurUnit = new RDUnit();
			tCurUnit.kindId = this.strengthUnitList [0].unit.kindId;
			tCurUnit.hp = this.strengthUnitList [0].unit.hp;
			tCurUnit.atk = this.strengthUnitList [0].unit.atk;
			tCurUnit.def =this.strengthUnitList [0].unit.def;
			tCurUnit.atkSpeed = this.strengthUnitList [0].unit.atkSpeed;
			
			tCurUnit.star = calcStar;
			tCurUnit.kindFunc = this.strengthUnitList [0].unit.kindFunc;
			tCurUnit.element = this.strengthUnitList [0].unit.element;
			
			RgLabel tLvBack = RgCreator.CreateText (this.mStrengthInfo, "" + calcLv, - 2, 0, 2, tFont, UIWidget.Pivot.Left);
			RgLabel tPowerBack = RgCreator.CreateText (this.mStrengthInfo, "" + (int)CurrentProperty(tCurUnit,calcLv).atk, - 2, 0 - tHeight, 2, tFont, UIWidget.Pivot.Left);
			RgLabel tAttackBack =  RgCreator.CreateText (this.mStrengthInfo, "" + (int)CurrentProperty(tCurUnit,calcLv).hp, - 2 + tRowOff, 0, 2, tFont, UIWidget.Pivot.Left);
			RgLabel tDefenseBack = RgCreator.CreateText (this.mStrengthInfo, "" + (int)CurrentProperty(tCurUnit,calcLv).def, - 2 + tRowOff, 0 - tHeight, 2, tFont, UIWidget.Pivot.Left);
			
			tLvBack.SetColor(0x6FBA2CFF);
			tPowerBack.SetColor(0x6FBA2CFF);
			tAttackBack.SetColor(0x6FBA2CFF);
			tDefenseBack.SetColor(0x6FBA2CFF);
			
			tLvBack.CancelOutline();
			tPowerBack.CancelOutline();
			tAttackBack.CancelOutline();
			tDefenseBack.CancelOutline();
			
			tLvBack.SetMaxWidthAndHeight(50,18);
			tPowerBack.SetMaxWidthAndHeight(50,18);
			tAttackBack.SetMaxWidthAndHeight(50,18);
			tDefenseBack.SetMaxWidthAndHeight(50,18);
		}
		#endregion
		#region 升级详情
		/// <summary>
		/// A click on a slot frame removes the pet in that slot; for slot 0 that clears the whole
		/// selection.
		/// </summary>
		private void StrengthItemClick (UnityEngine.GameObject _obj)
		{
			int tParam = (int)RgView.GetListener(_obj).parameter;
			UtilG.Log ("点击了========强化栏点击===========" + tParam);
			for (int i = 0; i < this.strengthUnitList.Count; i++) {
				if (this.strengthUnitList [i].curPos == tParam) {
					this.strengthUnitList [i].Destory ();
				}
			}
		}
		/// <summary>
		/// A preview that also covers evolution. Besides experience, it adds the evolution points
		/// the consumed pets give, raises the star while the points cover the need, then spends
		/// experience at the raised star. It sets isOut, isEvolve and the two item counts. Item
		/// labels turn green when enough are held and red when not.
		/// </summary>
		public void StrengthInfo ()
		{
			this.mStrengthInfo = this.mStrengthInfo.Destory ();
			this.mStrengthInfo = RgCreator.CreateContainer (this.mWinStrength, "mStrengthInfo", - 256, - 43, 10, 0);
			
			evolveItemNum = 0;
			evolveItemNum2 = 0;
			this.isOut = false;
			this.isEvolve = false;
			
			RgSprite tBaseBottomSkin = RgCreator.CreateSprite (this.mStrengthInfo, "internalNGUI/Atlas/Base/Base", "panel_bg_20", 0f, - 43, 1, UIWidget.Pivot.Center);
			tBaseBottomSkin.SetStyle (UIBasicSprite.Type.Sliced);
			tBaseBottomSkin.SetWH (242, 281);
			RgSprite tChooseAreaBg = RgCreator.CreateSprite (this.mStrengthInfo, "internalNGUI/Atlas/Base/Base", "panel_bg_3", 0f, - 130, 2, UIWidget.Pivot.Center);
			tChooseAreaBg.SetStyle (UIBasicSprite.Type.Sliced);
			tChooseAreaBg.SetWH (222, 91);
			RgLabel tLabel01 = RgCreator.CreateText (this.mStrengthInfo, "等级", - 102, 5, 2);
			RgLabel tLabel02 = RgCreator.CreateText (this.mStrengthInfo, "体力", - 102, -20, 2);
			RgLabel tLabel03 = RgCreator.CreateText (this.mStrengthInfo, "攻击", - 102, - 45, 2);
			RgLabel tLabel04 = RgCreator.CreateText (this.mStrengthInfo, "防御", - 102, - 70, 2);
			tLabel01.SetColor(0xFFF799FF);
			tLabel02.SetColor(0xFFF799FF);
			tLabel03.SetColor(0xFFF799FF);
			tLabel04.SetColor(0xFFF799FF);
			for (int i = 0; i < 2; i++) {
				RgSprite tIndex = RgCreator.CreateSprite (this.mStrengthInfo, "internalNGUI/Atlas/Base/Base", "flag_22", 32, 5-(25*i), 3, UIWidget.Pivot.Center);   
				tIndex.SetScale(0.5f);
			}
		
			RgSprite PowerTitleLabel = RgCreator.CreateSprite (this.mStrengthInfo, "internalNGUI/Atlas/Text/Text", "jinhuadu", - 72, 73, 3, UIWidget.Pivot.Center);
			RgSprite AttackTitleLabel = RgCreator.CreateSprite (this.mStrengthInfo, "internalNGUI/Atlas/Text/Text", "jingyanzhi_2", - 72, 44, 3, UIWidget.Pivot.Center);
			
			RgSprite PowerBarBg = RgCreator.CreateSprite (this.mStrengthInfo, "internalNGUI/Atlas/Base/Base", "exp_bg_3", 41, 73, 2, UIWidget.Pivot.Center);
			RgSprite PowerBar = RgCreator.CreateSprite (this.mStrengthInfo, "internalNGUI/Atlas/Base/Base", "exp_bar_3", 41, 73, 3, UIWidget.Pivot.Center);
			RgSprite AttackBarBg = RgCreator.CreateSprite (this.mStrengthInfo, "internalNGUI/Atlas/Base/Base", "exp_bg_3", 41, 44, 2, UIWidget.Pivot.Center);
			RgSprite AttackBar = RgCreator.CreateSprite (this.mStrengthInfo, "internalNGUI/Atlas/Base/Base", "exp_bar_3", 41, 44, 3, UIWidget.Pivot.Center);
			
			RgSprite mDanIcon = RgCreator.CreateSprite (this.mStrengthInfo, "internalNGUI/Atlas/Base/Base","flag_90", -79, -107, 15, UIWidget.Pivot.Center);	
			UIEventListener tLis = mDanIcon.GetEventLis(false,false);
			// Holding the item icon shows a tooltip with its name and a description; releasing
			// removes it.
			tLis.onPress += delegate(UnityEngine.GameObject _obj, bool _press) {
					if (_press) {
						this.mStoneCont = this.mStoneCont.Destory ();
						this.mStoneCont = RgCreator.CreateContainer (this.mStrengthInfo, "mStoneInfoCont", 310, 137, 0, 0);
						RgSprite mStrengthInfoBg = RgCreator.CreateSprite (this.mStoneCont, "internalNGUI/Atlas/Base/Base", "bg_36", 0, 0, 20, UIWidget.Pivot.Center);
						RgLabel tName = RgCreator.CreateText (this.mStoneCont, RDItem.GetById(50002).name, 0, 38, 30, 20, UIWidget.Pivot.Center);
						RgLabel tType = RgCreator.CreateText (this.mStoneCont, Lang.inst ().Get (2, 126), 0, -22.2f,30, 20, UIWidget.Pivot.Center);
						tType.SpacingY = 5;
								
					} else {
						this.mStoneCont = this.mStoneCont.Destory ();
					}
			};
			mDanLabel2 = mDanLabel.Destory();
			mDanLabel2 = RgCreator.CreateText (this.mStrengthInfo, RDItem.GetById(50002).name + "（[00ff00]" + Dt.inst.dCub.dan + "[-]/0）", -56.5f, -110, 12, 17, UIWidget.Pivot.Left);
			mDanLabel2.SetMaxWidth(170);
			
			
			RgSprite mPuzzleIcon = RgCreator.CreateSprite (this.mStrengthInfo, "internalNGUI/Atlas/Base/Base","star_water", -79, -150, 15, UIWidget.Pivot.Center);
			mPuzzleIcon.SetScale(0.6f);
			UIEventListener tLis1 = mPuzzleIcon.GetEventLis(false,false);
			tLis1.onPress += delegate(UnityEngine.GameObject _obj, bool _press) {
					if (_press) {
						this.mStoneCont = this.mStoneCont.Destory ();
						this.mStoneCont = RgCreator.CreateContainer (this.mStrengthInfo, "mStoneInfoCont", 310, 137, 0, 0);
						RgSprite mStrengthInfoBg = RgCreator.CreateSprite (this.mStoneCont, "internalNGUI/Atlas/Base/Base", "bg_36", 0, 0, 20, UIWidget.Pivot.Center);
						RgLabel tName = RgCreator.CreateText (this.mStoneCont, RDItem.GetById(50001).name, 0, 38, 30, 20, UIWidget.Pivot.Center);
						RgLabel tType = RgCreator.CreateText (this.mStoneCont, Lang.inst ().Get (2, 126), 0, -22.2f,30, 20, UIWidget.Pivot.Center);
						tType.SpacingY = 5;
								
					} else {
						this.mStoneCont = this.mStoneCont.Destory ();
					}
			};
			mDanLabel = mDanLabel.Destory();
			mDanLabel = RgCreator.CreateText (this.mStrengthInfo, RDItem.GetById(50001).name + "（[00ff00]" + Dt.inst.dCub.dan + "[-]/0）", -56.5f, -153, 12, 17, UIWidget.Pivot.Left);
			mDanLabel.SetMaxWidth(170);
			string[] tPoint = strengthUnitList [0].unit.spoint.Split ('/');
			string[] tExpLvNum = strengthUnitList [0].unit.exp.Split ('/');
			
			int calcEatAddPoint = 0;
			int calcElseBaseExp = 0;
			// Angel pets give twice their eat experience. AwakeAngle pets give three times when
			// they share the base's element and twice otherwise; other pets give it once.
			for (int i =1; i < this.strengthUnitList.Count; i++) {
				
				if(this.strengthUnitList [i].unit.kindPet == Cf.PetKindEnum.Angel){
					calcElseBaseExp += RDUnitExp.EatExp(this.strengthUnitList [i].unit)*2;
				}else if(this.strengthUnitList [i].unit.kindPet == Cf.PetKindEnum.AwakeAngle){
					if(this.strengthUnitList [i].unit.element == this.strengthUnitList [0].unit.element){
						calcElseBaseExp += RDUnitExp.EatExp(this.strengthUnitList [i].unit)*3;
					}else{
						calcElseBaseExp += RDUnitExp.EatExp(this.strengthUnitList [i].unit)*2;
					}	
				}else{
					calcElseBaseExp += RDUnitExp.EatExp(this.strengthUnitList [i].unit);
				}
				
				calcEatAddPoint  +=RDUnitExp.UnitEvolveInfo(this.strengthUnitList [i].unit).eatAddPoint;
			}
			UtilG.Log("eatExp="+calcElseBaseExp+",eatEvolvePoint = "+calcEatAddPoint);
			int curTotalPointInt = int.Parse (tPoint [0])+calcEatAddPoint;
			int curTotalExpInt = int.Parse (tExpLvNum [0]) + calcElseBaseExp;
			
			int calcStar = strengthUnitList [0].unit.star;
			int calcNeedPoint = RDUnitExp.UnitEvolveInfo(this.strengthUnitList [0].unit).needPoint;
			int calcLv = strengthUnitList [0].unit.lv;
			int calcMaxExp = RDUnitExp.GetUnitExp(calcLv,this.strengthUnitList [0].unit.star);
			int backCurPointInt = curTotalPointInt;
			int backMaxPoint = calcNeedPoint;
			// Spends evolution points one star at a time. The cap is star 2 when the base starts
			// below 2 and star 7 otherwise, and a need of 0 also stops the loop. The next need is
			// the first ';'-separated field of GetMaxEvolvePoint for the new star.
			while (backCurPointInt >= backMaxPoint) {
				if (backCurPointInt - backMaxPoint >= 0) {
					backCurPointInt = backCurPointInt - backMaxPoint;;
				}
				calcStar++;
				if (calcLv > this.strengthUnitList [0].unit.lvMax) {
					break;
				}
				
				
				if(!string.IsNullOrEmpty(RDUnitExp.GetMaxEvolvePoint(calcStar))){
					string[] tTempEvolve = RDUnitExp.GetMaxEvolvePoint(calcStar).Split(';');
					calcNeedPoint= int.Parse(tTempEvolve[0]);
				}else{
					calcNeedPoint= 0;
				}
				
				if(strengthUnitList [0].unit.star<2){
					if(calcStar>=2){
						break;
					}
				}else{
					if(calcStar>=7){
						break;
					}
				}
				if (calcNeedPoint != 0) {
						backMaxPoint = calcNeedPoint;
				} else {
					break;
				}
			}
			
			int backCurExpInt = curTotalExpInt;
			int backMaxExp = calcMaxExp;	
			// Same level loop as in UpdateStrengthPetInfo, but at the possibly raised star. It
			// breaks without clamping, so calcLv can end at lvMax + 1.
			while (backCurExpInt >= backMaxExp) {
				if (backCurExpInt - backMaxExp >= 0) {
					backCurExpInt = backCurExpInt - backMaxExp;;
				}
				calcLv++;
				if (calcLv > this.strengthUnitList [0].unit.lvMax) {
					break;
				}
				calcMaxExp = RDUnitExp.GetUnitExp (calcLv, calcStar);
				if (calcMaxExp != 0) {
						backMaxExp = calcMaxExp;
				} else {
					break;
				}
			}
			mToLv = calcLv - this.strengthUnitList [0].unit.lv;
			
			UtilG.Log("backcurExp = "+backCurExpInt.ToString()+",backmaxExp = "+backMaxExp.ToString()+",backcurPoint = "+
				backCurPointInt.ToString()+",backMaxPoint = "+backMaxPoint.ToString()+", toLv = "+calcLv.ToString()+", toStar = "+calcStar.ToString());
			
			float tCurPre = 0;
			tCurPre = (int)((float)backCurExpInt / (float)backMaxExp * 10000) / 100;
			float tPre = 0;
			tPre = (calcLv - this.strengthUnitList [0].unit.lv) * 100 + tCurPre;
			
			RgLabel tNumLabel = RgCreator.CreateText (this.mStrengthInfo, (this.strengthUnitList [0].unit.lv < this.strengthUnitList [0].unit.lvMax ?tPre:100) + "%", 41, 44, 4);
			tNumLabel.SetOutline(UnityEngine.Color.black,1,1);
		
			float tCurPowerPre = 0;
			tCurPowerPre = (int)((float)backCurPointInt / (float)backMaxPoint * 10000) / 100;
			float tPowerPre = 0;
			tPowerPre = (calcStar - this.strengthUnitList [0].unit.star) * 100 + tCurPowerPre;
			
			// Reaching the cap sets isOut, and the evolution percentage then counts whole stars
			// only.
			if((this.strengthUnitList [0].unit.star<2 && calcStar==2)||(this.strengthUnitList [0].unit.star>=2 && calcStar==7)){
				this.isOut = true;
				tPowerPre = (calcStar - this.strengthUnitList [0].unit.star) * 100;
			}
			
			string[] tCurPower =strengthUnitList [0].unit.spoint.Split ('/');
			// The integer quotient is 1 only when current points are at least the need and below
			// twice it: 30 of 30 gives 1, 29 of 30 gives 0.
			if(int.Parse(tCurPower[0])/int.Parse(tCurPower[1]) == 1){
				this.isEvolve = true;
			}
			
			RgLabel tPowerNumLabel = RgCreator.CreateText (this.mStrengthInfo, tPowerPre + "%", 41, 73, 4);
			tPowerNumLabel.SetOutline(UnityEngine.Color.black,1,1);
			if(this.strengthUnitList [0].unit.star == 7){
				tPowerNumLabel.Text = "100%";
			}else{
				if(this.strengthUnitList [0].unit.star >= 2){
					if(tPowerPre>100){
						tPowerNumLabel.Text = "100%";
					}
				}
			}
			
			if (tPowerPre / 100 <= 1 && tPowerPre / 100 >= 0) {
				PowerBar.SetFillAmount (0, UIBasicSprite.FillDirection.Horizontal, 0, tPowerPre / 100);
			} else {
				PowerBar.SetFillAmount (0, UIBasicSprite.FillDirection.Horizontal, 0, 1);
			}
			if(this.strengthUnitList [0].unit.star == 7){
				PowerBar.SetFillAmount (0, UIBasicSprite.FillDirection.Horizontal, 0, 1);	
			}
			
			if (tPre / 100 <= 1 && tPre / 100 >= 0) {
				if (this.strengthUnitList [0].unit.lv >= this.strengthUnitList [0].unit.lvMax) {
					AttackBar.SetFillAmount (0, UIBasicSprite.FillDirection.Horizontal, 0, 1);
				} else {
					AttackBar.SetFillAmount (0, UIBasicSprite.FillDirection.Horizontal, 0, tPre / 100);
				}
			} else {
				AttackBar.SetFillAmount (0, UIBasicSprite.FillDirection.Horizontal, 0, 1);
			}
			
			
			// The evolution entry is ';'-separated. Fields 1 and 2 are comma pairs whose second
			// value is the count of the first and the second item needed. With two fields or
			// fewer, no items are needed.
			if(!string.IsNullOrEmpty(RDUnitExp.GetMaxEvolvePoint(this.strengthUnitList [0].unit.star))){
				string tTempEvolve = RDUnitExp.GetMaxEvolvePoint(this.strengthUnitList [0].unit.star);
				string[] tGetEvove = tTempEvolve.Split(';');
				if(tGetEvove.Length>2){
					for(int i=1;i<tGetEvove.Length;i++){
						string[] tItems = tGetEvove[i].Split(',');
						if(i == 1){
							evolveItemNum = int.Parse(tItems[1]);
						}else if(i == 2){
							evolveItemNum2 = int.Parse(tItems[1]);
						}
					}
					UtilG.Log("evolveItemNum = "+evolveItemNum+"evolveItemNum2 = "+evolveItemNum2);
				}else{
					this.evolveItemNum = 0;
					this.evolveItemNum2 = 0;
				}
			}else{
				this.evolveItemNum = 0;
				this.evolveItemNum2 = 0;
			}
			
			if(Dt.inst.dCub.dan>=evolveItemNum){
				this.mDanLabel.Text = RDItem.GetById(50001).name + "（[00ff00]" + Dt.inst.dCub.dan + "[-]/"+evolveItemNum+"）";
			}else{
				this.mDanLabel.Text = RDItem.GetById(50001).name + "（[ff0000]" + Dt.inst.dCub.dan + "[-]/"+evolveItemNum+"）";
			}
			
			if(Dt.inst.dCub.dan2>=evolveItemNum2){
				this.mDanLabel2.Text = RDItem.GetById(50002).name + "（[00ff00]" + Dt.inst.dCub.dan2 + "[-]/"+evolveItemNum2+"）";
			}else{
				this.mDanLabel2.Text = RDItem.GetById(50002).name + "（[ff0000]" + Dt.inst.dCub.dan2 + "[-]/"+evolveItemNum2+"）";
			}
			
			// A base from star 2 to 6 with full points hides the button blocker.
			if(this.strengthUnitList [0].unit.star>=2&&this.strengthUnitList [0].unit.star<7&&this.isEvolve){
				this.mEvloveBlack.active = false;
			}
			
			RgLabel tLvFor = RgCreator.CreateText (this.mStrengthInfo, "" + this.strengthUnitList [0].unit.lv, 18, 5, 2, 20, UIWidget.Pivot.Right);
			RgLabel tPowerFor = RgCreator.CreateText (this.mStrengthInfo, "" + this.strengthUnitList [0].unit.hpBase, 18, -20, 2, 20, UIWidget.Pivot.Right);
			RgLabel tAttackFor =  RgCreator.CreateText (this.mStrengthInfo, "" + this.strengthUnitList [0].unit.atkBase, 18, - 45, 2, 20, UIWidget.Pivot.Right);
			RgLabel tDefenseFor = RgCreator.CreateText (this.mStrengthInfo, "" + this.strengthUnitList [0].unit.defBase, 18, - 70, 2, 20, UIWidget.Pivot.Right);
			
			RDUnit tCurUnit = new RDUnit();
			tCurUnit.kindId = this.strengthUnitList [0].unit.kindId;
			tCurUnit.hp = this.strengthUnitList [0].unit.hp;
			tCurUnit.atk = this.strengthUnitList [0].unit.atk;
			tCurUnit.def =this.strengthUnitList [0].unit.def;
			tCurUnit.atkSpeed = this.strengthUnitList [0].unit.atkSpeed;
			
			tCurUnit.star = calcStar;
			tCurUnit.kindFunc = this.strengthUnitList [0].unit.kindFunc;
			tCurUnit.element = this.strengthUnitList [0].unit.element;
			
			RgLabel tLvBack = RgCreator.CreateText (this.mStrengthInfo, "" + calcLv, 46, 5, 2, 20, UIWidget.Pivot.Left);
			RgLabel tPowerBack = RgCreator.CreateText (this.mStrengthInfo, "" + (int)CurrentProperty(tCurUnit,calcLv).hp, 46, 0 - 20, 2, 20, UIWidget.Pivot.Left);
			RgLabel tAttackBack =  RgCreator.CreateText (this.mStrengthInfo, "" + (int)CurrentProperty(tCurUnit,calcLv).atk, 46, -45, 2, 20, UIWidget.Pivot.Left);
			RgLabel tDefenseBack = RgCreator.CreateText (this.mStrengthInfo, "" + (int)CurrentProperty(tCurUnit,calcLv).def, 46, - 70, 2, 20, UIWidget.Pivot.Left);
			tLvBack.SetColor(UnityEngine.Color.yellow);
			tPowerBack.SetColor(UnityEngine.Color.yellow);
			tAttackBack.SetColor(UnityEngine.Color.yellow);
			tDefenseBack.SetColor(UnityEngine.Color.yellow);
		}
		
		/// <summary>
		/// Sums RDUnitExp.EatCost of the base's star against each consumed pet's star, scales the
		/// sum by priceRatio and truncates it. Fewer than two selected pets cost 0. Example: costs
		/// 100 and 200 with a building value of 80 give 300 * 0.8 = 240.
		/// </summary>
		private void UpdateCost ()
		{
			this.mCostCont = this.mCostCont.Destory ();
			this.mCostCont = RgCreator.CreateContainer (this.mWinStrength, "mCostCont", 237, - 263, 0, 0);
			this.cost = 0;
			if (strengthUnitList.Count > 1) {
				for (int i = 0; i < strengthUnitList.Count; i++) {
					if (i > 0) {
						this.cost = this.cost + RDUnitExp.EatCost (strengthUnitList [0].unit.star, this.strengthUnitList [i].unit.star);
					}
				}
				this.cost = (int)(this.priceRatio * this.cost);
			} else {
				this.cost = 0;
			}
			RgCreator.CreateText (this.mCostCont, Lang.inst ().Get (2, 127), - 160, 0, 5, 22, UIWidget.Pivot.Center);
			// The cost is rounded for display.
			RgCreator.CreateText(this.mCostCont,"NGUI/Font/num",""+UnityEngine.Mathf.RoundToInt(this.cost),-69,0,5,22,UIWidget.Pivot.Left,0,0xFAECBBFF);
			RgSprite gGoldSprite = RgCreator.CreateSprite(this.mCostCont,"internalNGUI/Atlas/Base/Base","gold_icon",-93,3,5,UIWidget.Pivot.Center);
			gGoldSprite.SetScale(0.5f);
		}
		
		/// <summary>
		/// Compares Dt.inst.dCub.s with cost first. When it covers the cost, zero or one selected
		/// pet shows a message, and two or more send the request, asking first when isOut is set.
		/// With nothing selected the cost is 0.
		/// </summary>
		private void StrengthBtnClick (UnityEngine.GameObject _obj)
		{
			if(Cf.IS_GUIDE){
				if(Cf.GUIDE_STEP == Cf.GuideStep.Step_eleven){
					GuideManager.RemoveGuideCont();
				}else if(Cf.GUIDE_STEP == Cf.GuideStep.Step_fifteen){
					GuideManager.RemoveGuideCont();
				}
			}
			if (Dt.inst.dCub.s >= this.cost) {
				if (this.strengthUnitList.Count <= 1) {				
					if (this.strengthUnitList.Count == 0) {
						UWinTool.ShowSubmitAlert (this.mWinStrength, Lang.inst ().Get (2, 128), 100, null , null, 1);					
					} else if (this.strengthUnitList.Count == 1) {
						UWinTool.ShowSubmitAlert (this.mWinStrength, Lang.inst ().Get (2, 129), 100, null , null, 1);
					}
				} else {
					if (this.isOut) {
						UWinTool.ShowSubmitAlert (this.mWinStrength, Lang.inst ().Get (2, 131), 100, delegate {
								this.SendHttp ();
							}, 
							null, 2);
					} else {
						this.SendHttp ();
					}
				}
			} else {
				UWinTool.ShowSubmitAlert (this.mWinStrength, Lang.inst ().Get (2, 116), 100, null, null, 1,true);
			}
		}
		/// <summary>
		/// Evolution needs both item counts covered and a base of star 2 or more. With isEvolve set
		/// it asks for confirmation, then plays the summon scene, whose callback sends key e2 with
		/// the base id.
		/// </summary>
		private void EvolveClick (UnityEngine.GameObject _obj)
		{
			if (Dt.inst.dCub.dan >= evolveItemNum&&this.strengthUnitList [0].unit.star >= 2&&Dt.inst.dCub.dan2 >= evolveItemNum2) {
				if (this.isEvolve) {
					UWinTool.ShowSubmitAlert (this.mWinStrength, Lang.inst ().Get (2, 132), 100, delegate {
							ESummon.Create(this,mRt,this.strengthUnitList [0].unit,delegate(){
									RgNetwork.SendHttp(mRt,"action","&key=e2&a="+strengthUnitList [0].unit.id,0);
							},Cf.BuildEnum.Strength,1);
							
						}, 
						null, 2);
				} else {
					UWinTool.ShowSubmitAlert (this.mWinStrength, Lang.inst ().Get (2, 133), 100, null, null, 1,true);
				}
				
			} else {
				UWinTool.ShowSubmitAlert (this.mWinStrength, Lang.inst ().Get (2, 134), 100, null, null, 1,true);
			}
		}
		#endregion
		
		#region 发送
		/// <summary>
		/// Builds the strengthen request, with the base id in a and the consumed ids, comma
		/// separated, in b: ids 11, 22 and 33 give '&amp;key=e1&amp;a=11&amp;b=22,33'. A base at
		/// lvMax asks once, and a consumed pet of star 4 or more asks again. Then the effect plays
		/// over slot 0 and the request goes out after 1 second, or after 1.5 seconds when the
		/// second question was shown.
		/// </summary>
		private void SendHttp ()
		{
			string sendStr = string.Empty;
			string baseIds = string.Empty;
			string eatIds = string.Empty;
			for (int i = 0; i < this.strengthUnitList.Count; i++) {
				if(i==0){
					baseIds =  this.strengthUnitList [i].unit.id+ "";
				}else if(i==1){
					eatIds = eatIds+ this.strengthUnitList [i].unit.id+ "";
				}else{
					eatIds = eatIds + "," + this.strengthUnitList [i].unit.id;
				}
			}
			
			// Remembered so the next list build reselects this base.
			mLastSelectUnitId = this.strengthUnitList [0].unit.id;
			
			sendStr = "&key=e1&a=" + baseIds + "&b=" + eatIds;
				
			bool isNotice = false;
			for(int i=1;i<this.strengthUnitList.Count;i++){
				if(strengthUnitList[i].unit.star>=4){
					isNotice = true;
					break;
				}
			}
			
			if(this.strengthUnitList [0].unit.lv>=this.strengthUnitList [0].unit.lvMax){
				UWinTool.ShowSubmitAlert (this.mWinStrength, Lang.inst().Get(2,136), 100, delegate {
					if(isNotice){
						UWinTool.ShowSubmitAlert (this.mWinStrength, Lang.inst ().Get (2, 135), 100, delegate {
							UnityEngine.GameObject tEffect = Util3D.PlayParticleEffect (this.mWinStrength.tf, "Effect/Rg/Prefab/hecheng", new UnityEngine.Vector3 (75, 190, 0), -1, -1, true);
							UtilG.SetTreeLayer(tEffect.transform , "Layer_UI");
							this.mEvloveBlack.active = true;
							
							this.mWinStrength.RegisterDelay(delegate() {
								// mCurLv is read just before sending, so the result board starts
								// from the base's level at that moment.
								if (strengthUnitList [0] != null) {
									this.mCurLv = strengthUnitList [0].unit.lv;
								}
								this.mEvloveBlack.active = false;
								RgNetwork.SendHttp (this.mRt, "action", sendStr, 0);
							},1.5f);
																	
						}, 
						null, 2);
					}else{
						UnityEngine.GameObject tEffect = Util3D.PlayParticleEffect (this.mWinStrength.tf, "Effect/Rg/Prefab/hecheng", new UnityEngine.Vector3 (75, 190, 0), -1, -1, true);
						UtilG.SetTreeLayer(tEffect.transform , "Layer_UI");
						this.mEvloveBlack.active = true;
						this.mWinStrength.RegisterDelay(delegate() {
							if (strengthUnitList [0] != null) {
								this.mCurLv = strengthUnitList [0].unit.lv;
							}
							this.mEvloveBlack.active = false;
							RgNetwork.SendHttp (this.mRt, "action", sendStr, 0);
						},1f);
					}
	
					}, 
					null, 2);
			}else{
				
					if(isNotice){
						UWinTool.ShowSubmitAlert (this.mWinStrength, Lang.inst ().Get (2, 135), 100, delegate {
							UnityEngine.GameObject tEffect = Util3D.PlayParticleEffect (this.mWinStrength.tf, "Effect/Rg/Prefab/hecheng", new UnityEngine.Vector3 (75, 190, 0), -1, -1, true);
							UtilG.SetTreeLayer(tEffect.transform , "Layer_UI");
							
							this.mEvloveBlack.active = true;
							this.mWinStrength.RegisterDelay(delegate() {
								if (strengthUnitList [0] != null) {
									this.mCurLv = strengthUnitList [0].unit.lv;
								}
								this.mEvloveBlack.active = false;
								RgNetwork.SendHttp (this.mRt, "action", sendStr, 0);
							},1.5f);
																	
						}, 
						null, 2);
					}else{
						UnityEngine.GameObject tEffect = Util3D.PlayParticleEffect (this.mWinStrength.tf, "Effect/Rg/Prefab/hecheng", new UnityEngine.Vector3 (75, 190, 0), -1, -1, true);
						UtilG.SetTreeLayer(tEffect.transform , "Layer_UI");
						
						this.mEvloveBlack.active = true;
						this.mWinStrength.RegisterDelay(delegate() {
							if (strengthUnitList [0] != null) {
								this.mCurLv = strengthUnitList [0].unit.lv;
							}
							this.mEvloveBlack.active = false;
							RgNetwork.SendHttp (this.mRt, "action", sendStr, 0);
						},1f);
					}
				
			}
		}
		#endregion
		/// <summary>
		/// Hides the window and plays the summon scene for the strengthened unit; the scene's
		/// callback does nothing.
		/// </summary>
		public void StrengthSuccess(RDUnit _unit){
			this.mWinStrength.active = false;
			this.mESummon = ESummon.Create(this,mRt,_unit,delegate(){
				
			},Cf.BuildEnum.Strength,1);
		}
		
		#region 计算属性
		/// <summary>
		/// 计算宠物升至指定等级的当前属性
		/// </summary>
		/// <param name="_unit">宠物实例数据</param>
		/// <param name="_lv">指定等级</param>
		public static Property CurrentProperty (RDUnit _unit, int _lv)
		{
			// Stats start from the kind's base data, looked up by _unit.kindId, not from the
			// unit's own stats.
			RDUnit tBaseUnit = RDUnit.GetBaseByKindId (_unit.kindId);
			
			//计算当前属性
			Property tCurPro = new Property(0, 0, 0, 0);
			// Linear growth: value at _lv = base + _lv * grow. Base hp 100 with grow 10 at level 5
			// gives 150.
			tCurPro.hp = tBaseUnit.hp + _lv * tBaseUnit.hpGrow;
			tCurPro.atk = tBaseUnit.atk + _lv * tBaseUnit.atkGrow;
			tCurPro.def = tBaseUnit.def + _lv * tBaseUnit.defGrow;
			
			// Star bonus: the first _unit.star entries are summed, so star 3 gives 0 + 0.15 + 0.20
			// = 0.35 and star 1 gives 0.
			float[] starAttRatio = new float[]{0.0f,0.15f,0.20f,0.24f,0.30f,0.36f,0.54f};
			
			float gradeAttRatio = 0.0f;
			// An awakened kind (wakeFromData set) adds another 0.3.
			if(tBaseUnit.wakeFromData!=null){
				gradeAttRatio = 0.3f;
			}
			
			float sumStarRatio = 0.0f;
			for(int i = 0; i < _unit.star;++i)
				sumStarRatio += starAttRatio[i];
			
			float extraFunclPErcent = 0f;
			switch (_unit.kindFunc) {
				case Cf.AtkOrDef.Attack:
					extraFunclPErcent = 0.45f;
					break;
				case Cf.AtkOrDef.Defence:
					extraFunclPErcent = 0.45f;
					break;
				case Cf.AtkOrDef.Power:
					extraFunclPErcent = 0.45f;
					break;
				case Cf.AtkOrDef.Aid:
					extraFunclPErcent = 0.15f;
					break;
				case Cf.AtkOrDef.Material:
					extraFunclPErcent = 0f;
					break;
				default:
					break;
			}
			
			float[] sHpList = new float[]{0.0f,0.1f,0.2f,0.3f,0.5f,0.7f};
			
			float disSphpRatio = 0.0f;
			for(int i = 0; i < tBaseUnit.star;++i){
				disSphpRatio += sHpList[i];
			}
			Property starProperty = new Property(0, 0, 0, 0);
			
			// Each stat is scaled by 1 + star bonus + awakening bonus. At star 3, not awakened,
			// the earlier example gives 150 * 1.35 = 202.5, which the callers show as 202.
			// atkSpeed stays 0.
			if(_unit.kindFunc == Cf.AtkOrDef.Aid){
				starProperty.hp = tCurPro.hp * (1+ sumStarRatio+gradeAttRatio);
				starProperty.atk = tCurPro.atk * (1 + sumStarRatio + gradeAttRatio );
				starProperty.def = tCurPro.def * (1 + sumStarRatio + gradeAttRatio  );	
			}else{
				starProperty.hp = tCurPro.hp * (1+ sumStarRatio+gradeAttRatio);
				starProperty.atk = tCurPro.atk * (1 + sumStarRatio + gradeAttRatio );
				starProperty.def = tCurPro.def * (1 + sumStarRatio + gradeAttRatio );		
			}
			
			UtilG.Log("baseHp = "+tCurPro.hp+", starRatio = "+sumStarRatio+", wakeRatio = "+gradeAttRatio+", curPro.hp = "+starProperty.hp);
		 	
			return starProperty;
		}
		//下一级的属性与当前属性的比
		private static float DownLvRatio(RDUnit _unit){
			// Uses the kind's base star. Above 1, it returns the table value for star - 1 minus
			// 5.5, so star 3 gives 20 - 5.5 = 14.5; star 1 or lower gives 0.
			RDUnit tBaseUnit = RDUnit.GetBaseByKindId (_unit.kindId);
			int curStar = tBaseUnit.star;
			
			float diffRatio = 5.5f;
			
			Dictionary<int,int> expL = new Dictionary<int,int> ();				
			expL.Add(1,15);
			expL.Add(2,20);
			expL.Add(3,25);
			expL.Add(4,30);
			expL.Add(5,35);
			expL.Add(6,40);
			expL.Add(7,50);
			
			float DownLvRatio = 0;
			if(curStar>1){
				DownLvRatio = expL[curStar-1]-diffRatio;
			}
			return DownLvRatio;
		}
		/// <summary>
		/// 宠物成长基础系数
		/// 
		/// </summary>
		/// <param name="_unit">Unit.</param>
		/// <param name="star">Star.</param>
		private static Property PropertyBirthBase(RDUnit _unit,int _star = 0){
			// Builds stats for every star from 1 to 7. Star 1 is the kind's base; star i from 2 up
			// multiplies it by the ratio to the power i (hp 1.1, attack and defence 1.2, speed 1),
			// so star 2 hp is base * 1.21. A _star from 1 to 7 picks that entry, anything else the
			// kind's own star.
			RDUnit tBaseUnit = RDUnit.GetBaseByKindId (_unit.kindId);
			float baseHp = tBaseUnit.hp;
			float baseAtk = tBaseUnit.atk;
			float baseDef = tBaseUnit.def;
			float atkSpeed = tBaseUnit.atkSpeed;

			Property baseProperty = new Property(baseHp,baseAtk,baseDef,atkSpeed);
			
			//宠物升级界面的属性规则
			float[] ptyRatio = new float[4]{1.1f,1.2f,1.2f,1f};
			
			int baseStar = tBaseUnit.star;
			Dictionary<int,Property> currentPropertyDic = new Dictionary<int, Property>();
			for(int i=1;i<8;i++){
				Property cacluateProperty = new Property(0,0,0,0);
				if(i==1){
					cacluateProperty.hp = baseProperty.hp;
					cacluateProperty.atk = baseProperty.atk;
					cacluateProperty.def = baseProperty.def;
					cacluateProperty.atkSpeed = baseProperty.atkSpeed;
				}else if(i>=2&&i<=7){
					cacluateProperty.hp = baseProperty.hp * UnityEngine.Mathf.Pow(ptyRatio[0],i);
					cacluateProperty.atk = baseProperty.atk * UnityEngine.Mathf.Pow(ptyRatio[1],i);
					cacluateProperty.def = baseProperty.def * UnityEngine.Mathf.Pow(ptyRatio[2],i);
					cacluateProperty.atkSpeed = baseProperty.atkSpeed * UnityEngine.Mathf.Pow(ptyRatio[3],i);
				}
				currentPropertyDic.Add(i,cacluateProperty);
			}
			
			if(_star>=1&&_star<=7){
				return currentPropertyDic[_star];
			}else{
				return currentPropertyDic[baseStar];
			}
			
		}
						
		/// <summary>
		/// 根据识神类型和宠物成长系数的比例
		/// </summary>
		/// <returns>The ratio.</returns>
		/// <param name="_unit">Unit.</param>
		private static float GrowRatio(RDUnit _unit){
			// One growth value per base star, from 0.034 at star 1 up to 0.045 at star 7. It is
			// raised by a factor of 1.13 to 1.15 when the kind has a wakeFromID, so star 3
			// awakened gives 0.041 * 1.14 = 0.04674. Any other star returns 0.
			RDUnit tBaseUnit = RDUnit.GetBaseByKindId (_unit.kindId);
			int startLimit = tBaseUnit.star;
			float tempGrow = 0;
			switch (startLimit) {
			
			case 1:
					tempGrow = 0.034f;
					if(tBaseUnit.wakeFromID != 0){
						tempGrow = 0.034f * 1.13f;
					}
					break;
			case 2:
					tempGrow = 0.039f;
					if(tBaseUnit.wakeFromID != 0){
						tempGrow = 0.039f * 1.13f;
					}
					break;
			case 3:
					tempGrow = 0.041f;
					if(tBaseUnit.wakeFromID != 0){
						tempGrow = 0.041f * 1.14f;
					}
					break;
			case 4:
					tempGrow = 0.042f;
					if(tBaseUnit.wakeFromID != 0){
						tempGrow = 0.042f * 1.14f;
					}
					break;
			case 5:
					tempGrow = 0.043f;
					if(tBaseUnit.wakeFromID != 0){
						tempGrow = 0.043f * 1.15f;
					}
					break;
			case 6:
					tempGrow = 0.044f;
					if(tBaseUnit.wakeFromID != 0){
						tempGrow = 0.044f * 1.15f;
					}
					break;
			case 7:
					tempGrow = 0.045f;
					if(tBaseUnit.wakeFromID != 0){
						tempGrow = 0.045f * 1.15f;
					}
					break;
			default:
				break;
			}
			
			return tempGrow;
		}
				
		/// <summary>
		/// 元素和类型修正系数值
		/// </summary>
		/// <returns>The ratio.</returns>
		/// <param name="_unit">Unit.</param>
		private static Property ReviseRatio(RDUnit _unit){
			
			// Correction factors by element and function kind, in Property order hp, atk, def,
			// atkSpeed. Only the five elements and four kinds listed are present; any other pair
			// makes the indexer throw KeyNotFoundException.
			Dictionary<Cf.ElementEnum,Dictionary<Cf.AtkOrDef,Property>> funcRatio = new Dictionary<Cf.ElementEnum,Dictionary<Cf.AtkOrDef,Property>>(){
                    {Cf.ElementEnum.Fire,//火
					new Dictionary<Cf.AtkOrDef,Property>(){
						{Cf.AtkOrDef.Defence, new Property(2.31f,1.045f,1.155f,1f)},  //防御
						{Cf.AtkOrDef.Attack, new Property(2.015f,1.045f,1.38f,1f)},  //攻击
						{Cf.AtkOrDef.Aid, new Property(2.015f,1.155f,1.26f,1f)},  //辅助
						{Cf.AtkOrDef.Power, new Property(2.015f,1.38f,1.045f,1f)}  //异能
					}},
				    {Cf.ElementEnum.Water,//水
					new Dictionary<Cf.AtkOrDef,Property>(){
						{Cf.AtkOrDef.Defence, new Property(2.100f,1.1f,1.265f,1f)},  //防御
						{Cf.AtkOrDef.Attack, new Property(1.95f,1.1f,1.38f,1f)},  //攻击
						{Cf.AtkOrDef.Aid, new Property(1.820f,1.32f,1.26f,1f)},  //辅助
						{Cf.AtkOrDef.Power, new Property(1.69f,1.56f,1.155f,1f)}  //异能
					}},
				    {Cf.ElementEnum.Wind,//风
					new Dictionary<Cf.AtkOrDef,Property>(){
						{Cf.AtkOrDef.Defence, new Property(2.100f,1.045f,1.32f,1f)},  //防御
						{Cf.AtkOrDef.Attack, new Property(1.82f,1.045f,1.56f,1f)},  //攻击
						{Cf.AtkOrDef.Aid, new Property(1.82f,1.155f,1.44f,1f)},  //辅助
						{Cf.AtkOrDef.Power, new Property(1.95f,1.38f,1.1f,1f)}  //异能
					}},
				    {Cf.ElementEnum.Light,//光
					new Dictionary<Cf.AtkOrDef,Property>(){
						{Cf.AtkOrDef.Defence, new Property(2.17f,1.155f,1.265f,1f)},  //防御
						{Cf.AtkOrDef.Attack, new Property(2.015f,1.045f,1.5f,1f)},  //攻击
						{Cf.AtkOrDef.Aid, new Property(1.885f,1.155f,1.5f,1f)},  //辅助
						{Cf.AtkOrDef.Power, new Property(1.885f,1.38f,1.265f,1f)}  //异能
					}},
				    {Cf.ElementEnum.Dark,//暗
					new Dictionary<Cf.AtkOrDef,Property>(){
						{Cf.AtkOrDef.Defence, new Property(2.03f,1.265f,1.265f,1f)},  //防御
						{Cf.AtkOrDef.Attack, new Property(1.625f,1.375f,1.5f,1f)},  //攻击
						{Cf.AtkOrDef.Aid, new Property(1.755f,1.375f,1.38f,1f)},  //辅助
						{Cf.AtkOrDef.Power, new Property(1.625f,1.62f,1.265f,1f)}  //异能
					}}};
			
			
			return funcRatio [_unit.element] [_unit.kindFunc];
		}
		#endregion
		
		/// <summary>
		/// Shows the result dialog for unit. The values on the left come from strengthUnitList[0]
		/// and the level from mCurLv; the values on the right come from unit. The experience bar
		/// animates through ExpBarLoop, and a tap on the full-screen tSlip skips it. Either path
		/// runs CheckSkillUpdate and then finish, which draws the final bar, slides the left values
		/// over and reveals the new values and the confirm button. The window itself is removed at
		/// the end.
		/// </summary>
		public void StrengthBoard (RDUnit unit,MDele.MCallback _sure = null)
		{
			Sound.instance.Play("internalSound/Effect/yushouqianghua");
			this.RemoveStrengthBoard ();
			// The board hangs off the window's parent at panel depth 10, above the window's depth
			// 3.
			this.mStrengthBoard = RgCreator.CreateContainer (this.parent.tf, "mStrengthBoard", 0, 0, 0);
			this.mStrengthBoard.SetPanel(false).depth=10;
			this.mStrengthBoard.GetCollider();
			UtilUI.CreateCoverLayer (this.mStrengthBoard, 1);
			RgSprite tDialogBg = RgCreator.CreateSprite (this.mStrengthBoard , "internalNGUI/Atlas/Base/Base","panel_bg_7", 320, 0, 0, UIWidget.Pivot.Center);
			tDialogBg.SetStyle (UIBasicSprite.Type.Sliced);
			tDialogBg.SetWH (317, 423);
			RgSprite tAreaBg = RgCreator.CreateSprite (this.mStrengthBoard , "internalNGUI/Atlas/Base/Base", "panel_box_2", 320, -26, 1, UIWidget.Pivot.Center);
			tAreaBg.SetStyle (UIBasicSprite.Type.Sliced);
			tAreaBg.SetWH(270, 146);
			RgSprite tBgBlackSprite = RgCreator.CreateSprite (this.mStrengthBoard , "internalNGUI/Atlas/Base/Base", "bg_18", 320, 152, 1, UIWidget.Pivot.Center);    
			
			string tElemSkin = string.Empty;
			// An element outside the five cases leaves the skin name empty.
			switch (unit.element) {
				case Cf.ElementEnum.Fire:
					tElemSkin = "element_fire";
					break;
				case Cf.ElementEnum.Water:
					tElemSkin = "element_water";
					break;
				case Cf.ElementEnum.Wind:
					tElemSkin = "element_wind";
					break;
				case Cf.ElementEnum.Light:
					tElemSkin = "element_light";
					break;
				case Cf.ElementEnum.Dark:
					tElemSkin = "element_dark";
					break;
				default:
					break;
			}   
			
			RgSprite tElem = RgCreator.CreateSprite(this.mStrengthBoard,"internalNGUI/Atlas/Base/Base",tElemSkin,235,168,2,UIWidget.Pivot.Center);
			RgLabel tLv = RgCreator.CreateText(this.mStrengthBoard,"Lv."+this.mCurLv+" ",260,168,7,20,UIWidget.Pivot.Left,0.0f,0xFAECBBFF);		
			RgLabel tName = RgCreator.CreateText(this.mStrengthBoard,""+unit.name,tLv.X+tLv.Width+10,168,7,20,UIWidget.Pivot.Left,0.0f,0xFAECBBFF);
			tLv.SetColor(UnityEngine.Color.yellow);
			tName.SetColor(UnityEngine.Color.yellow);
			UWinTool.GetUnitStar (unit, this.mStrengthBoard, 290, 133, 3, 0,11,false);//强化详情的宠物稀有度
			
			RgSprite tExpBg = RgCreator.CreateSprite (this.mStrengthBoard , "internalNGUI/Atlas/Base/Base", "exp_bg_3", 375, 88, 2, UIWidget.Pivot.Center);
			RgLabel tLableLevel = RgCreator.CreateText(this.mStrengthBoard,Lang.inst().Get(2,121),235,88,7,25,UIWidget.Pivot.Center);
			tLableLevel.SetOutline(UnityEngine.Color.black,1,1);
			
			RgLabel tLableLevelLabel = RgCreator.CreateText (this.mStrengthBoard , "Level", 200, 18, 7, 20, UIWidget.Pivot.Left);
			RgLabel tLablePowerLabel = RgCreator.CreateText (this.mStrengthBoard , Lang.inst ().Get (1, 11), 200, - 12, 7, 20, UIWidget.Pivot.Left);
			RgLabel tLableAttackLabel = RgCreator.CreateText (this.mStrengthBoard , Lang.inst ().Get (1, 12), 200, - 40, 7, 20, UIWidget.Pivot.Left);
			RgLabel tLableDefenseLabel = RgCreator.CreateText (this.mStrengthBoard , Lang.inst ().Get (1, 13), 200, - 70, 7, 20, UIWidget.Pivot.Left);
			tLableLevelLabel.SetColor(0xFFF799FF);
			tLablePowerLabel.SetColor(0xFFF799FF);
			tLableAttackLabel.SetColor(0xFFF799FF);
			tLableDefenseLabel.SetColor(0xFFF799FF);
			
			string[] tExpLvNum = unit.exp.Split('/');
			// Whole percent of the unit's experience: 45 of 200 gives 2250, then 22. A needed
			// value of 0 shows 100%.
			float preExp = (int)(float.Parse(tExpLvNum[0]) / float.Parse(tExpLvNum[1]) * 10000) / 100;
			if (float.Parse(tExpLvNum[1]) == 0) {
					preExp = 100;
			}
			
			RgLabel tLevNum = RgCreator.CreateText(this.mStrengthBoard,""+preExp+"%",375,88,7,20,UIWidget.Pivot.Center);
			tLevNum.SetOutline(UnityEngine.Color.black,1,1);
		
			RgLabel tLvFor = RgCreator.CreateText (this.mStrengthBoard, "" + this.strengthUnitList [0].unit.lv, 343, 18, 2, 20, UIWidget.Pivot.Right);
			RgLabel tPowerFor = RgCreator.CreateText (this.mStrengthBoard, "" + this.strengthUnitList [0].unit.hpBase, 343, -12, 2, 20, UIWidget.Pivot.Right);
			RgLabel tAttackFor =  RgCreator.CreateText (this.mStrengthBoard, "" + this.strengthUnitList [0].unit.atkBase, 343, - 40, 2, 20, UIWidget.Pivot.Right);
			RgLabel tDefenseFor = RgCreator.CreateText (this.mStrengthBoard, "" + this.strengthUnitList [0].unit.defBase, 343, - 70, 2, 20, UIWidget.Pivot.Right);
			
			RgContainer tTimerCont = RgCreator.CreateContainer (this.mStrengthBoard, "tTimerCont", 0, 0,0);
			
			// Final state: drops the timer and the tap catcher, draws the bar at the unit's real
			// fill and level, then slides the left values 15 to the left.
			MDele.MCallback finish = delegate(){
				tTimerCont = tTimerCont.Destory();
				tSlip = tSlip.Destory();
			
				this.mExpBar = this.mExpBar.Destory ();
				this.mExpBar = RgCreator.CreateSprite (this.mStrengthBoard, "internalNGUI/Atlas/Base/Base", "exp_bar_3", 375, 88, 3, UIWidget.Pivot.Center);
				this.mExpBar.SetStyle (UIBasicSprite.Type.Filled);
				this.mExpBar.SetFillAmount (preExp/100, UIBasicSprite.FillDirection.Horizontal, 0, preExp/100);	
				
				tLevNum.Text = preExp+"%";
				
				tLv.Text = "Lv."+unit.lv+" ";
				
				TweenPosition tTempLev = tLvFor.SetTweenPos (-15, 0, 1, UITweener.Style.Once);
				TweenPosition tTempPow = tPowerFor.SetTweenPos (-15, 0, 1, UITweener.Style.Once);
				TweenPosition tTempAtk = tAttackFor.SetTweenPos (-15, 0, 1, UITweener.Style.Once);
				TweenPosition tTempDef = tDefenseFor.SetTweenPos (-15, 0, 1, UITweener.Style.Once);
				// Everything after the slide waits for it. The guide advances here (Step_eleven 7
				// to 8, Step_fifteen 8 to 9) before the arrows, new values and confirm button are
				// drawn.
				EventDelegate.Add(tTempLev.onFinished,delegate(){
					if(Cf.IS_GUIDE){
					if(Cf.GUIDE_STEP == Cf.GuideStep.Step_eleven){
							if(Cf.GUIDE_STEP_IDX == 7 ){
								Cf.GUIDE_STEP_IDX = 8;
								
								GuideManager.DoCompulsionGuide (this, UI.instance.uMain);
							}
						}else if(Cf.GUIDE_STEP == Cf.GuideStep.Step_fifteen){
							if(Cf.GUIDE_STEP_IDX == 8 ){
								Cf.GUIDE_STEP_IDX = 9;
								
								GuideManager.DoCompulsionGuide (this, UI.instance.uMain);
							}
						}
					}
					 	
					RgSprite tIndex4 = RgCreator.CreateSprite (this.mStrengthBoard, "internalNGUI/Atlas/Base/Base", "flag_22", 350, 18, 3, UIWidget.Pivot.Center);   
					tIndex4.SetScale(0.5f);
					RgSprite tIndex3 = RgCreator.CreateSprite (this.mStrengthBoard, "internalNGUI/Atlas/Base/Base", "flag_22", 350, -12, 3, UIWidget.Pivot.Center);   
					tIndex3.SetScale(0.5f);
					RgSprite tIndex2 = RgCreator.CreateSprite (this.mStrengthBoard, "internalNGUI/Atlas/Base/Base", "flag_22", 350, -40, 3, UIWidget.Pivot.Center);   
					tIndex2.SetScale(0.5f);
					RgSprite tIndex1 = RgCreator.CreateSprite (this.mStrengthBoard, "internalNGUI/Atlas/Base/Base", "flag_22", 350, -70, 3, UIWidget.Pivot.Center);   
					tIndex1.SetScale(0.5f);
					RgLabel tLvBack = RgCreator.CreateText (this.mStrengthBoard, "" + unit.lv, 428, 18, 7, 20, UIWidget.Pivot.Right);
					RgLabel tPowerBack = RgCreator.CreateText (this.mStrengthBoard, "" + unit.hpBase, 428, -12, 7, 20, UIWidget.Pivot.Right);
					RgLabel tAttackBack =  RgCreator.CreateText (this.mStrengthBoard, "" + unit.atkBase, 428, - 40, 7, 20, UIWidget.Pivot.Right);
					RgLabel tDefenseBack = RgCreator.CreateText (this.mStrengthBoard, "" + unit.defBase, 428, - 70, 7, 20, UIWidget.Pivot.Right);
					tLvBack.SetColor(0x6FBA2CFF);
					tPowerBack.SetColor(0x6FBA2CFF);
					tAttackBack.SetColor(0x6FBA2CFF);
					tDefenseBack.SetColor(0x6FBA2CFF);
					
					RgSprite tBotoomArea = RgCreator.CreateSprite (this.mStrengthBoard , "internalNGUI/Atlas/Base/Base", "bg_3", 320, -145, 1, UIWidget.Pivot.Center);
					RgSprite tBtnPress = RgCreator.CreateSprite (this.mStrengthBoard , "internalNGUI/Atlas/Base/Base", "btn_3", 320, -145, 1, UIWidget.Pivot.Center);	
					tBtnPress.active = false;
					RgSprite tBottomText = RgCreator.CreateSprite (this.mStrengthBoard , "internalNGUI/Atlas/Text/Text","queren", 320, -145, 10, UIWidget.Pivot.Center);	
					UIEventListener tListener = tBotoomArea.GetEventLis(false,true);
					tListener.onPress += delegate(UnityEngine.GameObject _go, bool _press) {
						if (_press) {
							tBtnPress.active = true;
						} else {
							tBtnPress.active = false;
						}
					};
					// Confirm advances the guide once more. StrenghtSureClick then refreshes the
					// window and removes the board before the optional _sure callback runs.
					tListener.onClick += delegate(UnityEngine.GameObject _obj) {
					if(Cf.IS_GUIDE){
							if(Cf.GUIDE_STEP == Cf.GuideStep.Step_eleven){
								if(Cf.GUIDE_STEP_IDX == 8 ){
									Cf.GUIDE_STEP_IDX = 9;
									GuideManager.RemoveGuideCont();
								}
							}else if(Cf.GUIDE_STEP == Cf.GuideStep.Step_fifteen){
								if(Cf.GUIDE_STEP_IDX == 9 ){
									Cf.GUIDE_STEP_IDX = 10;
									GuideManager.RemoveGuideCont();
								}
							}
						}
						this.StrenghtSureClick();	
						if (_sure != null) {
							_sure ();	
						}						
					};
					
				});
			};
			// Invisible full-screen tap catcher over the board. A tap sets slip, which halts the
			// bar loop and the counter, and jumps straight to the final state.
			this.tSlip = RgCreator.CreateSprite (this.mStrengthBoard , "internalNGUI/Atlas/Base/Base", "bg_white", 0, 0, 10, UIWidget.Pivot.Center);   
			this.tSlip.SetWH(960,640);
			this.tSlip.SetAlpha(0.01f);
			UIEventListener tSlipListener = tSlip.GetEventLis ();
			tSlipListener.onClick += delegate(UnityEngine.GameObject _obj) {
				this.slip = true;
				CheckSkillUpdate(unit);
				finish();
				
			};
			
			// Starts with mToLv full bars and ends at the unit's real fill.
			ExpBarLoop(tTimerCont,tLevNum,preExp / 100,tLv, delegate{
				CheckSkillUpdate(unit);
				finish();
			});
			this.mRt.RemoveWinStrength();
		}
		/// <summary>
		/// Clears slip so the next result board animates again, refreshes the strengthen window and
		/// removes the board.
		/// </summary>
		public void StrenghtSureClick(){
			this.slip = false;
			this.mRt.UpdateWinStrength ();// 强化成功后，重置神符，金钱，碎片
			this.RemoveStrengthBoard ();
		}
		
		/// <summary>
		/// Counts the percentage label up in steps of 10% every 0.012 seconds until it reaches
		/// _toPrecent or slip is set. Stopping resets precentNum to 0, so the next bar counts from
		/// zero. A target of 0.35 stops once the label shows about 40%.
		/// </summary>
		private void UpdateBarLabel(RgContainer _parent,RgLabel _label, float _toPrecent = 1)
		{
			this.updateNum = delegate {
				if (_label!=null) {
					if (this.precentNum >=_toPrecent||this.slip)
					{
					   	
						this.mStrengthBoard.UnRegisterTimedUpdate(updateNum);
						this.precentNum = 0;
						updateNum = null;
						
					} else {
						precentNum += 0.1f;
						_label.Text =(int)(precentNum*100) +"%";
					}
				}
					
				};
			
			_parent.RegisterTimedUpdate (this.updateNum, 0.012f);
		}
		
		/// <summary>
		/// Finds skills of _unit whose level is above the same skill on strengthUnitList[0], leader
		/// skills excluded, and queues one entry per level gained. A skill going from 2 to 4 queues
		/// copies with lv 2 and 3, each later shown as lv rising to lv + 1. When anything is queued
		/// it opens a cover at depth 11, above the board, with a spinning light, and starts
		/// SkillUpdateEffect.
		/// </summary>
		private void CheckSkillUpdate(RDUnit _unit){
			UtilG.Log("这里");
			List<RDSkill> tOldSkillList = new List<RDSkill>();
			for(int i = 0;i<_unit.skillList.Count;i++){
				if(_unit.skillList[i].kind == RDSkill.Kind.Leader)
					continue;
				
				tOldSkillList.Add(_unit.skillList[i]);
			}
				
			List<RDSkill> tNewSkillList = new List<RDSkill>();
			RDUnit tKindUnit = new RDUnit ();
			tKindUnit = RDUnit.GetBaseByKindId (_unit.kindId);
			
			List<RDSkill> tTempList = new List<RDSkill>();
			for(int i = 0;i<strengthUnitList [0].unit.skillList.Count;i++){
				tTempList.Add(strengthUnitList [0].unit.skillList[i]);
			}
			if(strengthUnitList [0].unit.leaderSkill!=null){
				tTempList.Add(strengthUnitList [0].unit.leaderSkill);
			}	
			for(int i = 0;i<tTempList.Count;i++){
				if(tTempList[i].kind == RDSkill.Kind.Leader)
					continue;
				
				tNewSkillList.Add(tTempList[i]);
			}
				
			for(int i=0;i<tOldSkillList.Count;i ++){
				for(int j=0;j<tNewSkillList.Count;j++){
					if(tNewSkillList[j].id ==tOldSkillList[i].id)
					{
						int tTempLv = 0;
						UtilG.Log("tNewSkillList[i].lv========检测是否有技能升级======CheckSkillUpdate==============="+tOldSkillList[i].id);
						UtilG.Log("tOldSkillList[j].lv========检测是否有技能升级======CheckSkillUpdate==============="+tNewSkillList[j].id);
						tTempLv = tOldSkillList[i].lv-tNewSkillList[j].lv;
						
						if(tTempLv>0){
							for(int t=tNewSkillList[j].lv;t<tOldSkillList[i].lv;t++){
								RDSkill tReslut = (RDSkill)RDSkill.GetByIdFromDb(tOldSkillList[i].id).Clone();
								tReslut.lv = t;
								if(tReslut.kind!=RDSkill.Kind.Leader){
									this.skillUpdateList.Add(tReslut);
								}
							
							}
						}
					}
				}
			}
			UtilG.Log("skillUpdateList.Count = "+skillUpdateList.Count);
			if(skillUpdateList.Count>0){
				mSkillUpdateCont = mSkillUpdateCont.Destory();
				mSkillUpdateCont = RgCreator.CreateContainer(this.mRt,"mSkillUpdateCont",0,0,0);
				mSkillUpdateCont.SetPanel(false).depth =11;
				tSkillBg = tSkillBg.Destory();
				tSkillBg = UtilUI.CreateCoverLayer(mSkillUpdateCont, 32);
				RgTexture tLightTexture = RgCreator.CreateTexture(mSkillUpdateCont,"internalNGUI/Textures/light_flash","light_flash",0,0,0);
				tLightTexture.SetTweenRot(0,0,360,10,UITweener.Style.Loop,false);
				SkillUpdateEffect(skillUpdateList[0]);
			}
		}
		
        /// <summary>
        /// Animates the first queued level-up. Icon and name grow from 0.01 to full size; after 0.5
        /// seconds the level number is swapped for lv + 1 and pulsed up to double size and back.
        /// The entry is then removed and, one second later, the next one plays; after the last, a
        /// tap on the cover closes it.
        /// </summary>
        private void SkillUpdateEffect(RDSkill _skill){
			if(skillUpdateList.Count==0){
				return;
			}
			mSkillUpdateIconCont = mSkillUpdateIconCont.Destory();
			mSkillUpdateIconCont = RgCreator.CreateContainer(mSkillUpdateCont,"mSkillUpdateIconCont",0,0,1);
			mSkillUpdateNameCont = mSkillUpdateNameCont.Destory();
			mSkillUpdateNameCont = RgCreator.CreateContainer(mSkillUpdateCont,"mSkillUpdateNameCont",0,-100,1);
			
			UtilIcon.SkillCont(mSkillUpdateIconCont,_skill,0,0,1);
			UnityEngine.GameObject tEffect = Util3D.PlayParticleEffect (this.mSkillUpdateIconCont.tf, "Effect/Rg/Prefab/hecheng", new UnityEngine.Vector3 (0, 0, 0), -1, -1, true);
			UtilG.SetTreeLayer(tEffect.transform , "Layer_UI");
			RgSprite mSkillNameBg = RgCreator.CreateSprite(mSkillUpdateNameCont,"internalNGUI/Atlas/Base/Base","bg_16",0,0,1);
			RgLabel mSkillName = RgCreator.CreateText(mSkillUpdateNameCont,"Lv.    "+_skill.name,0,0,2,25,UIWidget.Pivot.Center);
			// The level number sits over the gap in 'Lv.    name', shifted left 12.5 per extra
			// character, so a five-letter name puts it at -50.
			RgLabel tSkillLvFor = RgCreator.CreateText(mSkillUpdateNameCont,"[fff000]"+_skill.lv+"[-]",-12.5f*(_skill.name.Length-1),0,2,25,UIWidget.Pivot.Center);
			RgSprite tLevelUp = RgCreator.CreateSprite(mSkillUpdateNameCont, "internalNGUI/Atlas/Text/Text", "skilllevelup", 0, -50, 2, UIWidget.Pivot.Center); 
			
			mSkillUpdateNameCont.SetScale(0.01f);
			mSkillUpdateIconCont.SetScale(0.01f);
			
			TweenScale tTempName = mSkillUpdateNameCont.SetTweenTowardScale (1, 0.3f, UITweener.Style.Once);
			
			TweenScale tTempIcon = mSkillUpdateIconCont.SetTweenTowardScale (1, 0.3f, UITweener.Style.Once);
			
			EventDelegate.Add (tTempIcon.onFinished, delegate {
				mSkillUpdateIconCont.RegisterDelay(delegate() {
					tSkillLvFor = tSkillLvFor.Destory();
					RgLabel tSkillLvBack = RgCreator.CreateText(mSkillUpdateNameCont,"[fff000]"+(_skill.lv+1)+"[-]",-12.5f*(_skill.name.Length-1),0,2,25,UIWidget.Pivot.Center);
					tSkillLvBack.SetScale(0.1f);
					TweenScale tTweenScale1 = tSkillLvBack.SetTweenTowardScale(2f,0.5f,UITweener.Style.Once);
					EventDelegate.Add(tTweenScale1.onFinished,delegate{
						TweenScale tTweenScale3 = tSkillLvBack.SetTweenTowardScale(1,0.5f,UITweener.Style.Once);
						EventDelegate.Add(tTweenScale1.onFinished,delegate{
							skillUpdateList.Remove(_skill);
							mSkillUpdateIconCont.RegisterDelay(delegate() {
								if(skillUpdateList.Count>0){
									SkillUpdateEffect(skillUpdateList[0]);
								}else{
									tSkillBg.GetEventLis().onClick += delegate(UnityEngine.GameObject _obj) {
										this.mSkillUpdateCont = this.mSkillUpdateCont.Destory();
									};
								}
							},1f);
						},true);
					},true);
				},0.5f);
				
			},
			      true);
		}
		
		/// <summary>
		/// Destroys the board and, first, its parent container when it has one.
		/// </summary>
		private void RemoveStrengthBoard(){
			if (this.mStrengthBoard != null && this.mStrengthBoard.parent != null) {
					this.mStrengthBoard.parent.Destory ();
			}
			this.mStrengthBoard = this.mStrengthBoard.Destory ();
		}
		
		/// <summary>
		/// Animates the result bar through mToLv level-ups and returns at once when slip is set.
		/// With mToLv 0 it fills to _toPre and then calls _call. Otherwise it fills completely,
		/// lowers mToLv and raises mCurLv on the level label, repeating until mToLv is 0, when a
		/// last fill to _toPre runs and _call follows. Example: mToLv 2 and _toPre 0.07 give two
		/// full bars, the label rising two levels, then a 7% fill.
		/// </summary>
		private void ExpBarLoop (RgContainer _parent, RgLabel _num, float _toPre, RgLabel _lvLabel, MDele.MCallback _call = null)
		{
			
			if (this.slip) {
				return;
			}
			
			if (mToLv == 0) {
				this.mExpBar = this.mExpBar.Destory ();
				
				mExpBar = RgCreator.CreateSprite (_parent, "internalNGUI/Atlas/Base/Base", "exp_bar_3", 375, 88, 3, UIWidget.Pivot.Center);
				mExpBar.SetStyle (UIBasicSprite.Type.Filled);
				this.UpdateBarLabel (_parent,_num, _toPre);
				RgTweenFillAmount tTemp = mExpBar.SetFillAmount (0, UIBasicSprite.FillDirection.Horizontal, 0.5f, _toPre);
				
				EventDelegate.Add (tTemp.onFinished, delegate {
					if (_call != null) {
						_call ();
					}
				},true);
				
				
				return;
			} else {
				
				//爆表
				this.mExpBar = this.mExpBar.Destory ();
				mExpBar = RgCreator.CreateSprite (_parent, "internalNGUI/Atlas/Base/Base", "exp_bar_3", 375, 88, 3, UIWidget.Pivot.Center);
				mExpBar.SetStyle (UIBasicSprite.Type.Filled);
				this.UpdateBarLabel (_parent,_num, 1);
				RgTweenFillAmount tTemp = mExpBar.SetFillAmount (0, UIBasicSprite.FillDirection.Horizontal, 0.5f, 1);
				
				EventDelegate.Add (tTemp.onFinished, delegate {
					mToLv --;
					
					if (mToLv > 0) {
						ExpBarLoop (_parent,_num,_toPre,_lvLabel,_call);
					} else if (mToLv == 0) {
						//导入最终界面值
						this.mExpBar = this.mExpBar.Destory ();
						mExpBar = RgCreator.CreateSprite (_parent, "internalNGUI/Atlas/Base/Base", "exp_bar_3", 375, 88, 3, UIWidget.Pivot.Center);
						mExpBar.SetStyle (UIBasicSprite.Type.Filled);
						
						this.UpdateBarLabel (_parent,_num, _toPre);
						
						RgTweenFillAmount tTemp1 = mExpBar.SetFillAmount (0, UIBasicSprite.FillDirection.Horizontal, 0.5f, _toPre);
						
						EventDelegate.Add (tTemp1.onFinished, delegate {
							
							if (_call != null) {
								_call ();
							}
						},true);
					}
					mCurLv ++;
					_lvLabel.Text = "Lv."+mCurLv;
				},true);
				
			}
			
		}
	}
}
