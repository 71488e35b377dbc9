/*
 * Builds the pet collection window. Init sends an "image" HTTP request and draws the frame with
 * five element tabs. ReceiveData then loads each element's unit ids from the config database and
 * parses the owned ids into possessUnitImage. It shows an owned/total count and fills a grid for
 * the selected element. Clicking an icon opens PetPanel, which reuses mPetPanelCont for the
 * rotatable model, stats, skill popups and wake popup. Closing restores the pet window's model and
 * effects before the window is removed.
 */
using UnityEngine;
using System.Collections.Generic;
namespace mivitia.VeldeTor
{
	public class UWinPetCollection:UWin
	{	
		public UMain mRt;
		
		public RgContainer				mWinPetCollection;		//图鉴窗口
		private RgContainer				mPetPanelCont;			//怪兽显示窗口
		private RgContainer				mSkillPanel;			//技能显示窗口
		private RgContainer				tWakePanel;				//符文引导窗口
		
		private RgContainer				mPetMask;				//放置怪兽的容器
		private RgContainer				mPetMaskScrollBarCont;	//怪兽列表滚动条
		private RgSprite				mBtnLight;				//属性按钮选中效果
		
		private EPreFightUnit			mUnitGo;				//展示怪兽的模型

		/// <summary>
		/// Element to ordered kindId list, filled once per element by GetPetDB; ShowPetList indexes
		/// it directly, so every element shown must already have an entry.
		/// </summary>
		private Dictionary<Cf.ElementEnum, List<int>> mPetIDDic = new Dictionary<Cf.ElementEnum, List<int>>();
		
		private Cf.ElementEnum			selectElement = Cf.ElementEnum.Water;
		/// <summary>
		/// Comma-separated kindIds copied from Dt.inst.dImage; each piece must parse as an int or
		/// ReceiveData throws.
		/// </summary>
		private string					cids = string.Empty;
		/// <summary>
		/// Parsed owned kindIds; the grid greys out any unit whose kindId is absent here.
		/// </summary>
		private List<int>				possessUnitImage = new List<int>();
		/// <summary>
		/// Sum of the list sizes from GetPetDB, used as the denominator of the count label.
		/// </summary>
		private int						allCount = 0;
		
		public UWinPetCollection():base(){}
		
		public override void Init(UMain _uMain)
		{
			this.mRt = _uMain;
			
			// The reply is read later through ReceiveData, which draws into mWinPetCollection, so
			// the window must be built before ReceiveData runs.
			RgNetwork.SendHttp(this.mRt, "image", string.Empty);	//获取怪兽图鉴信息
			
			this.AddStatic();
			UtilUI.SetWinNewEffect2(mWinPetCollection);
		}
		
		private void InitGuide()
		{
			// Advances the guide only from index 5 of this exact step, so repeated calls past
			// index 6 do nothing.
			if(Cf.IS_GUIDE && Cf.GUIDE_STEP == Cf.GuideStep.Step_nine_one && Cf.GUIDE_STEP_IDX == 5)
			{
				Cf.GUIDE_STEP_IDX=6;
				UI.instance.uMain.UpdateGuide();
			}
		}
		
		//添加图鉴窗口
		private void AddStatic()
		{
			// Hides the pet window's model and effects while this window covers it; CloseWin turns
			// them back on.
			if(mRt.uWinPet!=null)
			{
				mRt.uWinPet.SetModleActive(false);
				mRt.uWinPet.SetEffect(false);	
			}
			
			mWinPetCollection = RgCreator.CreateContainer(this, "mWinPetCollection", 0, 0, 0, -1000);
			UtilUI.CreateCoverLayer(this.mWinPetCollection, 48u);
			mWinPetCollection.SetPanel(false).depth = 7;
			
			RgTexture tTexBg = RgCreator.CreateTexture(this.mWinPetCollection, "internalNGUI/Textures/panel_0", "panel_0", 0, -5, 0, UIWidget.Pivot.Center);
			tTexBg.SetStyle(UIBasicSprite.Type.Sliced, new Vector4(53,35,53,125));
			tTexBg.SetWH(832, 575);
			tTexBg.GetCollider();
			
			RgSprite tLbBar = RgCreator.CreateSprite(mWinPetCollection, "internalNGUI/Atlas/Base/Base", "panel_name_bg", 0, 269, 1, UIWidget.Pivot.Center);
			RgSprite tLbName = RgCreator.CreateSprite(mWinPetCollection, "internalNGUI/Atlas/Text/Text", "shishentujian", 0, 272, 4, UIWidget.Pivot.Center);
			RgSprite tBar = RgCreator.CreateSprite(mWinPetCollection, "internalNGUI/Atlas/Base/Base", "panel_bg_6", 0, 196, 1, UIWidget.Pivot.Center);
			tBar.SetStyle(UIBasicSprite.Type.Sliced);
			tBar.SetWH(840, 30);
			
			// Tab x is -316.8 + i * 146.6, so tab 0 sits at -316.8 and tab 4 at 269.6; ShowPetList
			// places its highlight with the same formula.
			for(int i=0; i < 5; i++)
			{
				RgContainer tBtnCont = RgCreator.CreateContainer(this.mWinPetCollection, "tBtnItem", -316.8f + i * 146.6f, 213.5f, 0, 0);
				
				RgSprite tMetailBtnBg = RgCreator.CreateSprite(tBtnCont, "internalNGUI/Atlas/Base/Base", "panel_titlebtn_bg", 0, 0, 2, UIWidget.Pivot.Center);
				tMetailBtnBg.SetStyle(UIBasicSprite.Type.Sliced);
				tMetailBtnBg.SetWH(144, 47);
				
				RgSprite tBtnBg = RgCreator.CreateSprite(tBtnCont, "internalNGUI/Atlas/Base/Base", "bg_10", 0, 0, 3, UIWidget.Pivot.Center);
				tBtnBg.SetStyle(UIBasicSprite.Type.Sliced);
				tBtnBg.SetWH(120, 40);

				UIEventListener tListener = tBtnBg.GetEventLis(false);
				
				// Common stays only for indexes outside 0..4, which this loop never produces.
				Cf.ElementEnum tElement = Cf.ElementEnum.Common;
				string tName = string.Empty;
				switch(i)
				{
				case 0:
					tElement = Cf.ElementEnum.Water;
					tName = "shuishuxing";
					break;
				case 1:
					tElement = Cf.ElementEnum.Fire;
					tName = "huoshuxing";
					break;
				case 2:
					tElement = Cf.ElementEnum.Wind;
					tName = "fengshuxing";
					break;
				case 3:
					tElement = Cf.ElementEnum.Light;
					tName = "guangshuxing";
					break;
				case 4:
					tElement = Cf.ElementEnum.Dark;
					tName = "anshuxing";
					break;
				default:
					break;
				}
				
				RgSprite	tLbl = RgCreator.CreateSprite(tBtnCont, "internalNGUI/Atlas/Text/Text", tName, 15.7f, 0, 5, UIWidget.Pivot.Center);
				RgSprite	tLblTex = RgCreator.CreateSprite(tBtnCont, "internalNGUI/Atlas/Base/Base", "element_" + Cf.GetTexSuffixByElement(tElement), -39.3f, 0, 5, UIWidget.Pivot.Center);
				
				// The element rides on the listener so one shared handler, PetListClick, can tell
				// the tabs apart.
				tListener.parameter = tElement;
				tListener.onClick += PetListClick;
			}
			
			RgSprite tCloseBtn = RgCreator.CreateSprite(mWinPetCollection, "internalNGUI/Atlas/Base/Base", "close_btn", 359, 259, 2, UIWidget.Pivot.Center);
			UIEventListener tCloseBtnListener = tCloseBtn.GetEventLis(false);
			tCloseBtnListener.onClick += this.CloseWin;
			
		}
		
		/// <summary>
		/// Builds the id lists first so allCount is known before the count label is drawn, then
		/// shows the current selectElement, Water by default.
		/// </summary>
		public void ReceiveData()
		{
			this.GetPetDB();
			
			// When dImage is null, cids keeps its previous value; an empty string skips parsing
			// and shows zero owned.
			if(Dt.inst.dImage != null)
				this.cids = Dt.inst.dImage.cids;

			if(!string.IsNullOrEmpty(cids))
			{
				string[] tPossessUnitImage = cids.Split(',');
				for(int i = 0; i < tPossessUnitImage.Length; i++)
				{
					this.possessUnitImage.Add(int.Parse(tPossessUnitImage[i]));
				}
			}
			
			// Example: 3 owned ids and 120 config rows give "(3/120)".
			RgCreator.CreateText(mWinPetCollection, "[ffff00](" + this.possessUnitImage.Count + "/" + this.allCount + ")[-]", 131, 264, 3, 25, UIWidget.Pivot.Left, 0, 0xfaecbbff);
			this.ShowPetList(selectElement);
		}
		
		private void PetListClick(GameObject _obj)
		{
			// Reads the element stored on the tab in AddStatic; clicking the tab already shown
			// returns early so the grid is not rebuilt.
			Cf.ElementEnum tNewElement = (Cf.ElementEnum)RgView.GetListener(_obj).parameter;
			
			if(this.selectElement == tNewElement)
				return;
			
			this.ShowPetList(tNewElement);
		}
		
		//显示某属性怪兽列表
		private void ShowPetList(Cf.ElementEnum _element)
		{
			this.selectElement = _element;
			
			// The mask's parent is destroyed first so the previous mask and everything around it
			// go away, not only the inner container.
			if(mPetMask != null && mPetMask.parent != null)
			{
				UtilG.Destory(mPetMask.parent);
			}
			mPetMask = UtilG.Destory(mPetMask);
			
			// The old scroll bar and highlight are also recreated below so each tab switch starts
			// from a fresh grid.
			mPetMask = UtilUI.CreateMask(mWinPetCollection, new Vector3(0, -47, 0), new Vector4(0, 0, 790, 445), 8, 0);
			
			mPetMaskScrollBarCont = UtilG.Destory(mPetMaskScrollBarCont);
			mPetMaskScrollBarCont = UtilUI.SetScrollBar(mWinPetCollection, 420, 10);
			mPetMaskScrollBarCont.X = 405;
			mPetMaskScrollBarCont.Y = -48;
			UIScrollBar tScrollBar = mPetMaskScrollBarCont.go.GetComponent<UIScrollBar>();
			
			mBtnLight = UtilG.Destory(mBtnLight);
			// Offset uses the element's integer value minus one, so the highlight covers the
			// matching tab only if the enum values follow the tab order from 1; value 1 gives x
			// -316.8.
			mBtnLight = RgCreator.CreateSprite(mWinPetCollection, "internalNGUI/Atlas/Base/Base", "bg_13", -316.8f + ((int)_element-1) * 146.6f, 213.5f, 4, UIWidget.Pivot.Center);
			mBtnLight.SetWH(120, 40);
			
			int tPetListX = 0;
			int tPetListY = 0;
			
			// Throws if GetPetDB added no entry for this element.
			List<int> tElementPetIDList = this.mPetIDDic[_element];
			
			int tPetListCount = tElementPetIDList.Count;
			UtilG.Log("tPetListCount = " + tPetListCount + ", _element = " + _element);
			
			for(int i = 0; i < tPetListCount; i++)
			{
				// Nine icons per row, 88 wide and 88.2 tall: i=9 wraps to column 0 of row 1 at
				// (-354, 88.8).
				RgContainer tPetCont = RgCreator.CreateContainer(mPetMask, "tItem", -354 + tPetListX * 88, 177 - tPetListY * 88.2f, 0, 0);
				
				// Icons are filled in later, at i/30 seconds each (i=30 after one second). The
				// index and container go in params, and the list is the local captured for this
				// call.
				mPetMask.RegisterDelay(delegate(object[] _params) 
				{
					int tIndex = (int)_params[0];
					RgContainer tCont = (RgContainer)_params[1];
					
					// The icon's click opens PetPanel for this unit; tScrollBar is passed through
					// to the icon helper.
					RDUnit tParaUnit = RDUnit.GetBaseByKindId(tElementPetIDList[tIndex]);
					
					UtilIcon.GetUnitIconImage(tParaUnit, tCont, 0, 0, 1, 1f, 2, delegate() 
					{
						this.PetPanel(tParaUnit);
					}, tScrollBar, true);
					
					UWinTool.GetUnitStar(tParaUnit, tCont, -28, 28, 4);
					
					// Units not in the owned list get a 90x90 tinted cover drawn above the icon at
					// depth 13.
					if(!this.possessUnitImage.Contains(tParaUnit.kindId))
					{
						RgSprite tRgSp = RgCreator.CreateSprite(tCont, "internalNGUI/Atlas/Base/Base", "bg_white", 0, 0, 13, UIWidget.Pivot.Center);
						tRgSp.SetWH(90, 90);
						tRgSp.SetColor(156u);
					}
					
				}, (float)i / 30f, new object[]{i, tPetCont});
				
				// Column advances every item; after each ninth item, (i+1)%9 == 0 resets it and
				// moves down a row.
				tPetListX++;
				
				if((i+1) % 9 == 0)
				{
					tPetListX = 0;
					tPetListY++;
				}
			}
		}
		
		//显示怪兽详细信息面板
		private void PetPanel(RDUnit _unit)
		{
			// Resets the scene light's rotation before the 3D model is created.
			World.mLight.transform.localEulerAngles = Vector3.zero;
				
			// Only one detail panel exists at a time; opening another unit replaces the last one.
			this.mPetPanelCont = UtilG.Destory(this.mPetPanelCont);
			this.mPetPanelCont = RgCreator.CreateContainer(mWinPetCollection, "mPetPanelCont", 0, 0, 0, 0);
			this.mPetPanelCont.SetPanel(false).depth = 9;
			
			UtilUI.CreateCoverLayer(this.mPetPanelCont, 124u);
			RgSprite tBg = RgCreator.CreateSprite(this.mPetPanelCont, "internalNGUI/Atlas/Base/Base", "panel_bg_7", 0, -14, 0, UIWidget.Pivot.Center);
			tBg.SetStyle(UIBasicSprite.Type.Sliced);
			tBg.SetWH(620, 515);
			tBg.GetCollider();
				
			RgSprite tBar = RgCreator.CreateSprite(this.mPetPanelCont, "internalNGUI/Atlas/Base/Base", "panel_bg_bar_1", 0, 150, 1, UIWidget.Pivot.Center);
			tBar.SetStyle(UIBasicSprite.Type.Sliced);
			tBar.SetWH(550, 6);
			
			RgLabel tNameLbl = RgCreator.CreateText(this.mPetPanelCont, _unit.name, 0, 185, 1, 28, UIWidget.Pivot.Center, 0, 0xfaecbbff);
			RgSprite tTitleLbl = RgCreator.CreateSprite(this.mPetPanelCont, "internalNGUI/Atlas/Base/Base", "element_" + Cf.GetTexSuffixByElement(_unit.element), -10 - tNameLbl.Width/2f, 185, 1, UIWidget.Pivot.Right);
			
			UWinTool.GetUnitStar(_unit, this.mPetPanelCont, tNameLbl.Width/2f + 20, 185, 1, 0, 20);

			// Disposes the previous model so only one EPreFightUnit is shown, then creates the new
			// one in its idle pose, tilted -10 degrees on x.
			if(this.mUnitGo!=null)
			{
				this.mUnitGo.Dispose();
			}
			
			this.mUnitGo=EPreFightUnit.Create(new Vector3(0, -180, 0), this, this.mPetPanelCont, _unit, true, 0, -165, -500, 1, true, false);
			this.mUnitGo.SetIdleAnim();
			this.mUnitGo.tf.localEulerAngles=new Vector3(-10, 0, 0);	
			
			
			RgSprite tShadow = RgCreator.CreateSprite(mPetPanelCont, "internalNGUI/Atlas/Base/Base", "ShadowPlanTex", 0, -170, 5, UIWidget.Pivot.Center);
			tShadow.SetWH(180, 64);
			
			AddPetEffect(this.mPetPanelCont, _unit);
			
			// A 300x300 sprite at alpha 0.005 over the model catches drags and sends them to
			// UnitRoation.
			RgSprite tMonsterColl = RgCreator.CreateSprite(this.mPetPanelCont, "internalNGUI/Atlas/Base/Base", "bg_white", 0, -33, 20, UIWidget.Pivot.Center);
			tMonsterColl.SetWH(300, 300);
			tMonsterColl.SetAlpha(0.005f);
			UIEventListener tMonsterCollLis = tMonsterColl.GetEventLis(false, false);
			tMonsterCollLis.onDrag += this.UnitRoation;
						
			UnitProperty(_unit, this.mPetPanelCont);
			UnitSkill(_unit, this.mPetPanelCont);
			
			// The small unit icon on the right doubles as the wake hint button through the faint
			// sprite laid over it.
			RgContainer tItemCont = RgCreator.CreateContainer(this.mPetPanelCont, "tItem", 232, 92.5f, 0, 0);
			UtilIcon.GetUnitIconImage(_unit, tItemCont, 0, 0, 1, 1f, 0);
			
			RgSprite tWakeTexture = RgCreator.CreateSprite(tItemCont, "internalNGUI/Atlas/Base/Base", "bg_white", 0, 0, 5, UIWidget.Pivot.Center);
			tWakeTexture.SetWH(80, 80);		
			tWakeTexture.SetAlpha(0.005f);
				
			UIEventListener tWakeListener = tWakeTexture.GetEventLis(false, false);
			// Holding the icon builds the wake popup and releasing destroys it, so the popup lives
			// only while pressed.
			tWakeListener.onPress += delegate(GameObject _obj, bool _press) 
			{
				if(_press)
				{
					this.WakePanel(_unit, this.mPetPanelCont);
				}else
				{
					this.tWakePanel = UtilG.Destory(this.tWakePanel);
				}
			};
				
			RgSprite tClose2Btn = RgCreator.CreateSprite(this.mPetPanelCont, "internalNGUI/Atlas/Base/Base", "close_btn", 260, 224, 1, UIWidget.Pivot.Center);
			UIEventListener tClose2Listener = tClose2Btn.GetEventLis(false);
			tClose2Listener.onClick += delegate(GameObject _obj) 
			{
				// Closing the panel destroys the container; mUnitGo is disposed only when the next
				// panel opens.
				this.mPetPanelCont = UtilG.Destory(this.mPetPanelCont);
			};
		}
		
		/// <summary>
		/// Adds up to two particle effects under the model, scaled by 57 and moved to the UI layer
		/// so they draw with it.
		/// </summary>
		private void AddPetEffect(RgContainer _parent, RDUnit _unit)
		{
			//Light光效
			GameObject tLight = null;
			string tLightStr = string.Empty;
			string tElementName = Cf.GetTexSuffixByElement(_unit.element);
			
			// The star in the path is capped at 6: star 7 uses the LV06 effect, star 4 uses LV04.
			tLightStr = "juexingxiaoguo_" + tElementName + "/juexingxiaoguo_" + tElementName + "_LV0"+ (_unit.star<=6?_unit.star:6) +"_jiaoxiaguang";
			UtilG.Log("tEffectPath = " + tLightStr);
			// The ground light needs star 4 or more; the wake glow below also needs wakeFromData
			// and star above 4, so star 4 gets only the ground light.
			if(_unit.star >= 4)
			{
				tLight=Util3D.PlayParticleEffect(_parent.tf, "Effect/Rg/Prefab/juexingxiaoguo_20150406/" + tLightStr, new Vector3(0, -167, -350));
				tLight.transform.localScale=new Vector3(57,57,57);
				UtilG.SetTreeLayer(tLight.transform,"Layer_UI");
			}
			
			//wake光效
			GameObject tWake = null;
			string tWakeStr = string.Empty;
			
			tWakeStr = "juexingxiaoguo_" + tElementName + "/juexingxiaoguo_" + tElementName + "_LV0"+ (_unit.star<=6?_unit.star:6) +"_beihouyan";
			if(_unit.wakeFromData != null && _unit.star > 4)
			{
				tWake=Util3D.PlayParticleEffect(_parent.tf, "Effect/Rg/Prefab/juexingxiaoguo_20150406/" + tWakeStr, new Vector3(0, -175, -350));
				tWake.transform.localScale=new Vector3(57,57,57);
				UtilG.SetTreeLayer(tWake.transform,"Layer_UI");
			}
			
		}
		
		//添加基础属性
		private void UnitProperty(RDUnit _unit, RgContainer _parent)
		{
			RgContainer tPropertyCont = RgCreator.CreateContainer(_parent, "tPropertyCont", 0, 0, 0, 0);
			//属性名称
			RgLabel tLb0 = RgCreator.CreateText(tPropertyCont, "Max Lv.", -285, -107, 1, 22, UIWidget.Pivot.Left, 0, 0xfaecbbff);
			RgLabel tLb1 = RgCreator.CreateText(tPropertyCont, Lang.inst().Get(1, 11), -285, -139, 1, 22, UIWidget.Pivot.Left, 0, 0xfaecbbff);
			RgLabel tLb2 = RgCreator.CreateText(tPropertyCont, Lang.inst().Get(1, 12), -285, -170, 1, 22, UIWidget.Pivot.Left, 0, 0xfaecbbff);
			RgLabel tLb3 = RgCreator.CreateText(tPropertyCont, Lang.inst().Get(1, 13), -285, -203, 1, 22, UIWidget.Pivot.Left, 0, 0xfaecbbff);
			RgLabel tLb4 = RgCreator.CreateText(tPropertyCont, Lang.inst().Get(1, 14), -285, -234, 1, 22, UIWidget.Pivot.Left, 0, 0xfaecbbff);
			//属性颜色
			tLb0.SetColor(0xfff799ff);
			tLb1.SetColor(0xfff799ff);
			tLb2.SetColor(0xfff799ff);
			tLb3.SetColor(0xfff799ff);
			tLb4.SetColor(0xfff799ff);
			
			//属性数值
			Dictionary<int, int> tStarMaxLvDic = new Dictionary<int, int>{{1,15},{2,20},{3,25},{4,30},{5,35},{6,40}};
			// Max level comes from the star: star 3 gives 25, star 6 gives 40. Stars outside 1..6
			// have no entry and the lookup throws; each value below is computed at that level.
			RgLabel tValue0 = RgCreator.CreateText(tPropertyCont, "NGUI/Font/num", string.Empty + tStarMaxLvDic[_unit.star], -123, -107, 1, 22, UIWidget.Pivot.Right, 0, 0xfaecbbff);
			RgLabel tValue1 = RgCreator.CreateText(tPropertyCont, "NGUI/Font/num", string.Empty + ((int)UWinStrength.CurrentProperty(_unit, tStarMaxLvDic[_unit.star]).hp), -123, -139, 1, 22, UIWidget.Pivot.Right, 0, 0xfaecbbff);
			RgLabel tValue2 = RgCreator.CreateText(tPropertyCont, "NGUI/Font/num", string.Empty + ((int)UWinStrength.CurrentProperty(_unit, tStarMaxLvDic[_unit.star]).atk), -123, -170, 1, 22, UIWidget.Pivot.Right, 0, 0xfaecbbff);
			RgLabel tValue3 = RgCreator.CreateText(tPropertyCont, "NGUI/Font/num", string.Empty + ((int)UWinStrength.CurrentProperty(_unit, tStarMaxLvDic[_unit.star]).def), -123, -203, 1, 22, UIWidget.Pivot.Right, 0, 0xfaecbbff);
			RgLabel tValue4 = RgCreator.CreateText(tPropertyCont, string.Empty + ((int)UWinStrength.CurrentProperty(_unit, tStarMaxLvDic[_unit.star]).atkSpeed), -123, -234, 1, 22, UIWidget.Pivot.Right, 0, 0xfaecbbff);
			
			// Base interval in seconds from atkSpeedBase, falling back to atkSpeed when the base
			// is 0; atkSpeedExt is a percentage speed-up.
			float tCampaignAtkInterval = _unit.atkSpeedBase/1000f;
			if(_unit.atkSpeedBase == 0)
				tCampaignAtkInterval = _unit.atkSpeed/1000f;
			float tAtkSpeedExtPerc = 1f + _unit.atkSpeedExt/100f;
			
			// Replaces the atkSpeed text drawn above. Example: atkSpeedBase 1500 and atkSpeedExt
			// 50 give 1.5 / 1.5 = 1, rounded to two decimals with ties to even.
			tValue4.Text = System.Math.Round(tCampaignAtkInterval / tAtkSpeedExtPerc, 2, System.MidpointRounding.ToEven) + "秒/次";
			
			string tTitle = string.Empty;
			switch(_unit.kindFunc)
			{
			case Cf.AtkOrDef.Aid:
				tTitle = "fuzhuxing";
				break;
			case Cf.AtkOrDef.Attack:
				tTitle = "gongjixing";
				break;
			case Cf.AtkOrDef.Defence:
				tTitle = "fangyuxing";
				break;
			case Cf.AtkOrDef.Power:
				tTitle = "tilixing";
				break;
			case Cf.AtkOrDef.Doctor:
				tTitle = "zhiliaoxing";
				break;
			case Cf.AtkOrDef.Material:
				tTitle = "cailiaoxing";
				break;
			default:
				break;
			}
			//攻击距离
			if(_unit.kindFunc == Cf.AtkOrDef.Material)
			{
				// Material units show only their type label; all others also get a range label,
				// ranged when castRange is above 1 and melee otherwise.
				RgSprite tCastRangeLbl2 = RgCreator.CreateSprite(tPropertyCont, "internalNGUI/Atlas/Text/Text", tTitle, -248, -73, 1, UIWidget.Pivot.Center);
			}else
			{
				string tSprite1 = string.Empty;
				if(_unit.castRange > 1)
				{
					tSprite1 = "yuancheng";
				}else
				{
					tSprite1 = "jinzhan";
				}
				RgSprite tCastRangeLbl1 = RgCreator.CreateSprite(tPropertyCont, "internalNGUI/Atlas/Text/Text", tSprite1, -260, -73, 1, UIWidget.Pivot.Center);

				RgSprite tCastRangeLbl2 = RgCreator.CreateSprite(tPropertyCont, "internalNGUI/Atlas/Text/Text", tTitle, -197, -73, 1, UIWidget.Pivot.Center);
			}
		}
		
		/// <summary>
		/// Lists the skills of the base unit for this kindId, not of the passed instance, so the
		/// grid always reflects config data.
		/// </summary>
		private void UnitSkill(RDUnit _unit, RgContainer _parent)
		{
			RgContainer tSkillCont = RgCreator.CreateContainer(_parent, "tSkillCont", 171.7f, -205.6f, 2, 0);
			
			RDUnit tBaseUnit = RDUnit.GetBaseByKindId(_unit.kindId);
			List<RDSkill> tSkillList = new List<RDSkill>();
			for(int i = 0; i < tBaseUnit.skillList.Count; i++)
			{
				// openCondition 99 marks a skill kept only when the base unit has wakeFromData;
				// every other skill needs star at or above its openCondition.
				if(tBaseUnit.skillList[i].openCondition == 99)
				{
					if(tBaseUnit.wakeFromData != null)
					{
						tSkillList.Add(tBaseUnit.skillList[i]);
					}
				}else if(tBaseUnit.star >= tBaseUnit.skillList[i].openCondition)
				{
					tSkillList.Add(tBaseUnit.skillList[i]);
				}
			}
			// The leader skill, when present and unlocked by star, is added last.
			if(tBaseUnit.leaderSkill != null && tBaseUnit.star >= tBaseUnit.leaderSkill.openCondition)
			{
				tSkillList.Add(tBaseUnit.leaderSkill);
			}
			
			if(tSkillList != null)
			{
				int i_x = 0;
				int i_y = 0;
				
				for(int i = 0; i < tSkillList.Count; i++)
				{
					// Two skills per row: i=0 at x 85, i=1 at x 0, then i=2 starts the next row at
					// y 93, so rows grow upward. Each icon's press goes to SkillPress with the
					// skill as parameter.
					RgContainer	tmpRgContainer = UtilIcon.SkillFightCont2(tSkillList[i], tSkillCont, 85 - i_x * 85, i_y * 93, 2, this.SkillPress, tSkillList[i]);
					tmpRgContainer.SetScale(0.75f);
					i_x++;
					
					if(i%2==1&&i!=0)
					{
						i_x=0;
						i_y++;
					}
				}
			}
			
		}
		
		//符文引导界面
		private void WakePanel(RDUnit rdunit, RgContainer _parent)
		{
			// Shown above the panel at depth and sorting order 10, anchored near the unit icon.
			tWakePanel = UtilG.Destory(tWakePanel);
			tWakePanel = RgCreator.CreateContainer(_parent, "tWakePanel", 26, 80, 0, -800);
			tWakePanel.SetPanel(false).depth = 10;
			tWakePanel.SetPanel(false).sortingOrder = 10;
			
			RDUnit tRDUnit = null;
			// A unit with a wake result is used itself; otherwise a woken unit falls back to its
			// source. With neither set, tRDUnit stays null and the popup stays empty.
			if(rdunit.wakeResultData != null)
			{	//wakeIcon为最终怪物
				tRDUnit = rdunit;
			}else if(rdunit.wakeFromData != null)
			{	//wakeIcon为素材怪物
				tRDUnit = rdunit.wakeFromData;
			}
			
			// Only when the woken form has more skills than the source does it look for the first
			// skill whose id is not in the source list.
			if(tRDUnit != null && tRDUnit.wakeResultData.skillList.Count > tRDUnit.skillList.Count)
			{
				RDSkill tSkill = null;
				for(int i = 0; i < tRDUnit.wakeResultData.skillList.Count; i++)
				{
					int tWakeSkillId = tRDUnit.wakeResultData.skillList[i].id;
					for(int j = 0; j < tRDUnit.skillList.Count; j++)
					{
						if(tWakeSkillId == tRDUnit.skillList[j].id)
						{
							// A match zeroes the id so the check below skips this skill; ids of 0
							// or less are never picked.
							tWakeSkillId = 0;
							break;
						}
					}
					if(tWakeSkillId > 0)
					{
						tSkill = tRDUnit.wakeResultData.skillList[i];
						break;
					}
				}
				
				RgSprite tlbCont = RgCreator.CreateSprite(tWakePanel, "internalNGUI/Atlas/Base/Base", "panel_bg_8", 0, 5, 1, UIWidget.Pivot.Center);
				tlbCont.SetStyle(UIBasicSprite.Type.Sliced);
				tlbCont.SetWH(300, 100);
				
				RgSprite tlbContLevel = RgCreator.CreateSprite(tWakePanel, "internalNGUI/Atlas/Base/Base", "panel_bg_bar_1", 0, 20, 1, UIWidget.Pivot.Center);
				tlbContLevel.SetStyle(UIBasicSprite.Type.Sliced);
				tlbContLevel.SetWH(270, 6);
				
				RgSprite tlbContLevel0 = RgCreator.CreateSprite(tWakePanel, "internalNGUI/Atlas/Base/Base", "flag_30", -130, 34, 1, UIWidget.Pivot.Center);
				RgSprite tlbContLevel1 = RgCreator.CreateSprite(tWakePanel, "internalNGUI/Atlas/Base/Base", "flag_30", 130, 34, 1, UIWidget.Pivot.Center);
				
				// The footer text is added in both branches; the header text depends on whether
				// the unit is the source or the woken form.
				if(tSkill != null)
				{
					RgLabel tLabel = RgCreator.CreateText(tWakePanel, Lang.inst().Get(2, 359) + "：[" + tSkill.name + "]", 0, -2, 2, 16, UIWidget.Pivot.Center, 0, 0xfaecbbff);
					tLabel.SetMaxWidth(258);
					if(rdunit.wakeFromData != null)
					{
						RgLabel tLightLabel0 = RgCreator.CreateText(tWakePanel, Lang.inst().Get(2, 362), 0, 34, 2, 21, UIWidget.Pivot.Center, 0, 0xfaecbbff);
						tLightLabel0.SetColor(Color.yellow);
					}else if(rdunit.wakeResultData != null)
					{
						RgLabel tLightLabel0 = RgCreator.CreateText(tWakePanel, Lang.inst().Get(2, 381), 0, 34, 2, 21, UIWidget.Pivot.Center, 0, 0xfaecbbff);
						tLightLabel0.SetColor(Color.yellow);
					}
					
				}else
				{
					RgLabel tLabel = RgCreator.CreateText(tWakePanel, Lang.inst().Get(2, 382), 0, -2, 2, 16, UIWidget.Pivot.Center, 0, 0xfaecbbff);
					tLabel.SetMaxWidth(258);
				}
				
				RgLabel tLightLabel1 = RgCreator.CreateText(tWakePanel, Lang.inst().Get(2, 383), 0, -24, 2, 16, UIWidget.Pivot.Center, 0, 0xfaecbbff);
				tLightLabel1.SetMaxWidth(258);
			}
		}
		
		private void SkillPress(GameObject _obj, bool _press)
		{
			// The pressed skill was stored on the listener by UnitSkill; press builds the popup
			// and release destroys it.
			RDSkill tRD = (RDSkill)RgView.GetListener(_obj).parameter;
			if(_press)
			{
				mSkillPanel = UtilG.Destory(mSkillPanel);
				mSkillPanel = RgCreator.CreateContainer(mPetPanelCont, "mSkillPanel", 0, -100, 0, -800);
				mSkillPanel.SetPanel(false).depth = 10;
				
				RgSprite tlbCont = RgCreator.CreateSprite(mSkillPanel, "internalNGUI/Atlas/Base/Base", "panel_bg_8", 0, 60, 1, UIWidget.Pivot.Top);
				tlbCont.SetStyle(UIBasicSprite.Type.Sliced);
				RgSprite tlbContLevel0 = RgCreator.CreateSprite(mSkillPanel, "internalNGUI/Atlas/Base/Base", "flag_30", -130, 33, 1, UIWidget.Pivot.Center);
				RgSprite tlbContLevel1 = RgCreator.CreateSprite(mSkillPanel, "internalNGUI/Atlas/Base/Base", "flag_30", 130, 33, 1, UIWidget.Pivot.Center);
				
				RgSprite tlbContLevel = RgCreator.CreateSprite(mSkillPanel, "internalNGUI/Atlas/Base/Base", "panel_bg_bar_1", 0, 15, 1, UIWidget.Pivot.Center);
				tlbContLevel.SetStyle(UIBasicSprite.Type.Sliced);
				tlbContLevel.SetWH(270, 6);
				
				RgLabel tNameLbl = RgCreator.CreateText(mSkillPanel, tRD.name, 0, 34, 32, 21, UIWidget.Pivot.Center, 0, 0xfaecbbff);
				tNameLbl.SetMaxLines(1);
				tNameLbl.SetMaxWidth(160);
				tNameLbl.SetColor(Color.yellow);
				
				RgLabel tDscLbl = RgCreator.CreateText(mSkillPanel, tRD.desc, -130, 0, 22, 16, UIWidget.Pivot.TopLeft, 0, 0xfaecbbff);
				tDscLbl.SetMaxWidth(260);
				tDscLbl.SpacingY = 10;
				
				UtilG.Log("_skill.desc.Length / 260 + 1======"+tRD.desc.Length+"======"+(tRD.desc.Length * 16/ 260 + 1));
				// Height grows with description length using integer division: 40 chars gives
				// (640/260 + 1) * 26 + 60 = 138.
				tlbCont.SetWH(300, (tRD.desc.Length * 16/ 260 + 1) *26 +60);
			}else
			{
				mSkillPanel = UtilG.Destory(mSkillPanel);
			}
		}
		
		//旋转怪兽
		private void UnitRoation(GameObject _obj, Vector2 delta)
		{
			if(mUnitGo != null)
			{
				// Horizontal drag turns the model about its local up axis, opposite the drag
				// direction, by delta.x degrees.
				mUnitGo.tf.Rotate(Vector3.up, -delta.x, Space.Self);
			}
		}
		
		//从数据库中获取宠物相关信息
		private void GetPetDB()
		{
			Cf.ElementEnum[] tUnitElementEnum = new Cf.ElementEnum[5] {Cf.ElementEnum.Water, Cf.ElementEnum.Fire, Cf.ElementEnum.Wind, Cf.ElementEnum.Light, Cf.ElementEnum.Dark};
			
			for(int i = 0; i < 5; i++)
			{
				// Elements already loaded are skipped, so repeated calls neither requery nor add
				// to allCount again.
				if(!this.mPetIDDic.ContainsKey(tUnitElementEnum[i]))
				{
					// Picks sellable units of this element; ordering by the two boolean
					// expressions puts units without wakeFromId and wakekindId before those with
					// them, then sorts by star.
					string tDbSqlSelect = "SELECT kindId FROM config_base where kindId > 0 and kindId/100000 <= 5 and sell >0 and element = " + (int)tUnitElementEnum[i] + " order by wakeFromId > 0, wakekindId > 0, star";
					List<int> tElementList = RDUnit.GetFromBaseDb(tDbSqlSelect);
					this.allCount += tElementList.Count;
					this.mPetIDDic.Add(tUnitElementEnum[i], tElementList);
				}
			}
		}
		
		//符文DescTop到ExtTop
		private List<RDUnit> ListSort(List<RDUnit> _list)
		{
			List<RDUnit> tDescTopList = _list;
			
			// Sorts in place and returns the same list: plain units (-1) first, then units with
			// only a wake result (0), then units with only a wake source (1), tied by star, then
			// modelId.
			tDescTopList.Sort(delegate(RDUnit p_a, RDUnit p_b) 
			{
				int tResult = 0;
				int tUnit_a = 0;
				int tUnit_b = 0;
				
				// A unit with both wakeFromData and wakeResultData matches no branch and keeps
				// rank 0.
				if(p_a.wakeFromData == null && p_a.wakeResultData == null)
				{
					tUnit_a = -1;
				}else if(p_a.wakeFromData == null && p_a.wakeResultData != null)
				{
					tUnit_a = 0;
				}else if(p_a.wakeFromData != null && p_a.wakeResultData == null)
				{
					tUnit_a = 1;
				}
				
				if(p_b.wakeFromData == null && p_b.wakeResultData == null)
				{
					tUnit_b = -1;
				}else if(p_b.wakeFromData == null && p_b.wakeResultData != null)
				{
					tUnit_b = 0;
				}else if(p_b.wakeFromData != null && p_b.wakeResultData == null)
				{
					tUnit_b = 1;
				}

				if(tUnit_a < tUnit_b){
					tResult = -1;
				}else if(tUnit_a == tUnit_b){
					if(p_a.star < p_b.star){
						tResult = -1;
					}else if(p_a.star == p_b.star){
						if(p_a.modelId < p_b.modelId)
						{
							tResult = -1;
						}else if(p_a.modelId == p_b.modelId)
						{
							tResult = 0;
						}else if(p_a.modelId > p_b.modelId)
						{
							tResult = 1;
						}
					}else if(p_a.star > p_b.star){
						tResult = 1;
					}
				}else if(tUnit_a > tUnit_b){
					tResult = 1;
				}
				
				return tResult;
			});
			
			return tDescTopList;
		}
		
		public override void CloseWin(GameObject _go)
		{
			// The restore and removal run in the closing effect's callback, after it finishes,
			// with base.CloseWin last.
			UtilUI.SetWinNewEffect3(this.mWinPetCollection, delegate 
			{
				if(this.mRt.uWinPet!=null)
				{
					this.mRt.uWinPet.SetModleActive(true);
					this.mRt.uWinPet.SetEffect(true);	
				}

				mRt.RemoveWinPetCollection(); 

				base.CloseWin(_go);
			});
		}
	}
}
