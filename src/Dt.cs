/*
 * Holds session-wide client state in one lazily created instance: login and server strings,
 * per-feature records filled from network data, the chosen team and level, and the battle units
 * built from them. InitFightData first clears the previous battle lists. It then turns every
 * living unit in chooseFightTeamer into a DUnit on our side, with witch-wish bonuses added, and
 * every living monster of currentLevel into one enemy group per team. DisposeFightData(true) also
 * drops the team selection and the level, so currentLevel must be set again before the next
 * InitFightData. The auto-fight flag is stored separately for map, city and tower battles.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace mivitia.VeldeTor{
public class Dt {
	
	private static Dt mInstance=null;
	
	private Dt(){}
	
	/// <summary>
	/// Creates the instance on first read; assigning replaces it, and assigning null makes the next
	/// read build a fresh one with default fields.
	/// </summary>
	public static Dt inst{
		get 
		{
			if (mInstance == null)
				mInstance = new Dt ();
			return mInstance;
		}
		set { mInstance = value;}
	}
	
	//------------------------------------------------------------------------
	
	//**************压测数据重置 BEGIN*********
	public static Vector3 forwordVector = new Vector3(1,0,0);
	//**************压测数据重置 END*********
	
	public World.Result isWinOrLoser{
		get{return mIsWinOrLoser;}
		set{mIsWinOrLoser = value;}
	}
	
	/// <summary>
	/// Set by InitFightData to the number of enemy groups, one per team in
	/// currentLevel.monsterList, counting teams that have no living monsters.
	/// </summary>
	public int enemyGroupNum;
	
	private World.Result mIsWinOrLoser=World.Result.Lose;//判定玩家输赢
	public RDMap.Levels currentLevel;
	public RDMap.LevelsDegress currentDifficulty=RDMap.LevelsDegress.Normal;
	public string currentMapName;
	/// <summary>
	/// Read by InitFightData, which replaces it with its sorted version; cleared only by
	/// DisposeFightData(true).
	/// </summary>
	public List<RDUnit> chooseFightTeamer =new List<RDUnit>();
	public List<RDUnit> chooseFightResultTeamer =new List<RDUnit>();
	/// <summary>
	/// Our side's battle units, rebuilt by InitFightData and cleared by DisposeFightData.
	/// </summary>
	public List<DUnit> weDUnitList = new List<DUnit>();
	/// <summary>
	/// One inner list per enemy team, in the same order as currentLevel.monsterList.
	/// </summary>
	public List<List<DUnit> > enemyDUnitDic= new List<List<DUnit>>();
	public RDUnit leaderUnit=null;
	public Cf.MapOrCityEnum mapOrCity=Cf.MapOrCityEnum.Map;
	
	public Dictionary<string,string> fightResultDict;
	/// <summary>
	/// Cleared at the start of each InitFightData through DisposeFightData.
	/// </summary>
	public Dictionary<int,int> dropInfoMap = new Dictionary<int, int>();
	//记录 友方在战斗中输出总值
	public Dictionary<int,int> dHurtValue = new Dictionary<int, int>();

	public RDPVPSys.RDPVPSysItem pvpsysitem;
	public string fightTeamSid = string.Empty;
	//**************JSON协议首次注入解密的 BEGIN*********
	
	public int dRgType;
	public int dSgType;

	public MCub dCub;
	public MCsb dCsb;
	public MCmb dCmb;
	public MVersion dVersion;
	public RDSummon dSummon;	
	public DNetPayradio dPayradio;	
	public RDReceive dReceive;
	public RDTaskBox dTaskBox;
	public RDNRune dRune;
	public RDPet dPetTest;
	public RDNEssence dEssenceTest;
	public RDNMap dMapTest;
	public RDTech dTech;	
	public DNetCleanOut dCleanOut;
	public RDPub dPub;
	public RDHelp dHelp;		
	public RDMail dMailFrd;	
	public RDMail dMailAward;
	
	public RDAllTask dAllTask;
	public RDTask dDayTask;
	public RDTask dChallengeTask;
	public RDTask dHonorTask;
	public RDSignin dSignin;
	public RDOnline dOnline;
	public DNetTiming dTiming;
	public DNetLevelup dLevelup;
	public DNetActivityGrowth dActivityGrowth;
	public DNetFirstPayBag dFirstPayBag;
	public DNetLevelup dDayline;
	public DNetMonthCard dMonthCard;
	public DNetRunning dRunning;
	public DNetShare dShare;
	public DNetZhaocaimao dZhaocaimao;
	public DNetConvert dConvert;
	public DNetFuse dPetFuse;
	public DNetTower dTower;
	public string dTowertips;
	public DNetStageAward dStageAward;
	public DNetTowerank dTowerRank;
	public DNetMatchaward dMatchaward;
	public RDBag dBag;
	public RDBuild dBuild;	
	
	public RDShopHonor dShopHounor;
	public RDMagicShop dMagicShop;
	public RDUnitExp dUnitExp;
	public RDPVP dPVP;
	public RDPVPSys dPVPSys;
	public RDPVPRank dPVPRank;
	public RDScroll dScroll;
	public RDFriendDef dFriendDef;
	public RDFriendHome dFriendHome;
	public  RDFriend.RDFriendlist dFriendList;
	public  List<RDFriend.RDFriendpet> dFriendPet;
	public  RDSkillTree dSkillTree;
	public RDGuide dGuide;
	public RDImage dImage;
	public RDSaleact dSaleact;
	public DNetDailypay dDailypay;
	public RDWitchwish dWitchwish;
    public RDActivityNews dActivityNews;
	
	public string dUid="";
	public string dUsk="";
	public string dSgUid="";
	public string dSgUsk="";
	/// <summary>
	/// Only a changed value is forwarded: it is copied into RgUsk.inst.tmpUskDll and
	/// GetTmpUsk(null) is called, so setting the same string again does nothing.
	/// </summary>
	public string dAt{
		get{return mDAt;}
		set{
			if(mDAt != value){
				mDAt = value;
				if(RgUsk.inst != null){
					RgUsk.inst.tmpUskDll = mDAt;
					RgUsk.inst.GetTmpUsk(null);
				}
			}
		}
	}
	string mDAt="";
	/// <summary>
	/// On change, RgUsk.inst.tmpUskT gets the five characters starting at index 2 ("abcdefgh" gives
	/// "cdefg"), so a new value needs at least seven characters.
	/// </summary>
	public string dt{
		get{return mDt;}
		set{
			if(mDt != value){
				mDt = value;
				if(RgUsk.inst != null){
					RgUsk.inst.tmpUskT = mDt.Substring(2,5);
				}
			}
		}
	}
	string mDt="";
	public string dServerURL="";
	public string dServerID="";
	public string dServerName="";
	public string dPlayerName="";
	public string dTg="";
	public string dMcid="";
	
	public double dRate=1;
	//**************JSON协议首次注入解密的 END*********
	
	bool mCachedMapFightAutoState=false;
	bool mCachedCityFightAutoState=false;
	bool mCacheTowerFightAutoState=false;
	/// <summary>
	/// Reads and writes one of three flags chosen by Dt.inst.mapOrCity; for any other mode the
	/// getter returns false and the setter does nothing.
	/// </summary>
	public bool cachedFightAutoState{
		get{
			bool result=false;
			switch(Dt.inst.mapOrCity){
			case Cf.MapOrCityEnum.Map:
				result=mCachedMapFightAutoState;
				break;
			case Cf.MapOrCityEnum.City:
				result=mCachedCityFightAutoState;
				break;
			case Cf.MapOrCityEnum.SLT:
				result=mCacheTowerFightAutoState;
				break;
			default:
				result=false;
				break;
			}
			return result;
		}
		
		set{
			switch(Dt.inst.mapOrCity){
			case Cf.MapOrCityEnum.Map:
				mCachedMapFightAutoState=value;
				break;
			case Cf.MapOrCityEnum.City:
				mCachedCityFightAutoState=value;
				break;
			case Cf.MapOrCityEnum.SLT:
				mCacheTowerFightAutoState=value;
				break;
			default:
				break;
			}
		}
	}
	
	public static Dt Init(){
		return inst;
	}
	
	public void InitFightData(){
		// Passing false keeps chooseFightTeamer and currentLevel, which the rest of this method
		// reads.
		DisposeFightData(false);
		UnitBox.scaleFactor = UnitBox.SCALE_1;
		
		chooseFightTeamer = UnitBox.Sort(chooseFightTeamer,DCamp.CampEnum.We);
		
		UtilG.Log("chooseFightTeamer.count = "  + chooseFightTeamer.Count);
		foreach (RDUnit unit in chooseFightTeamer) {
			// Units with hp of 0 or less get no DUnit.
			if (unit.hp > 0) {
				DUnit dunit = DUnit.Create <DUnit>();
				weDUnitList.Add(dunit);
				
				dunit.rdunit = (RDUnit)UtilG.Clone(unit);
				// Bonuses go onto the object UtilG.Clone returned, not onto the entry in
				// chooseFightTeamer; enemy units get no bonuses.
				dunit.rdunit = AddUnitAttributes(dunit.rdunit);
				dunit.campEnum = DCamp.CampEnum.We;
				dunit.InitSkill();
			}
		}
		foreach (LSTeam team in currentLevel.monsterList) {
			// The group is added before filtering, so a team whose monsters all have hp 0 still
			// counts as an empty group.
			List<DUnit > gdaction=new List<DUnit>();
			enemyDUnitDic.Add(gdaction);
			// Writes the sorted list back into the level's team.
			team.monsterList =UnitBox.Sort(team.monsterList,DCamp.CampEnum.Enemy);
			foreach (RDUnit unit in team.monsterList) {
				if (unit.hp > 0) {
					DUnit dunit = DUnit.Create <DUnit>();
					gdaction.Add(dunit);
					dunit.campEnum = DCamp.CampEnum.Enemy;
					dunit.rdunit = (RDUnit)UtilG.Clone(unit);
					dunit.InitSkill();
				}
			}
		}
		enemyGroupNum = enemyDUnitDic.Count;
	}
	
	/// <summary>
	/// For each wish entry with a nonzero lv, splits addvals on commas and adds the value at
	/// position lv-1 to the stat picked by id 1 to 7 (atk, def, hp, dodge, hit, crit, critHert);
	/// other ids add nothing. Example: id 2, lv 2, addvals "5,12,20" adds 12 to def. Returns the
	/// object it was given.
	/// </summary>
	private RDUnit AddUnitAttributes(RDUnit _unit){
		if(inst.dWitchwish != null && inst.dWitchwish.ts != null && inst.dWitchwish.ts.Count != 0){
			int i = inst.dWitchwish.ts.Count;
			for(int j = 0; j < i; j ++)
			{
				int lv = inst.dWitchwish.ts[j].lv;
				if(lv != 0){
					string[] addvals = inst.dWitchwish.ts[j].addvals.Split(new char[]{','});
					if(inst.dWitchwish.ts[j].id == 1){
						_unit.atk += UtilG.Float( addvals[lv - 1]);
					}else if(inst.dWitchwish.ts[j].id == 2){
						_unit.def += UtilG.Float( addvals[lv - 1]);
					}else if(inst.dWitchwish.ts[j].id == 3){
						_unit.hp += UtilG.Float( addvals[lv - 1]);
					}else if(inst.dWitchwish.ts[j].id == 4){
						_unit.dodge += UtilG.Float( addvals[lv - 1]);
					}else if(inst.dWitchwish.ts[j].id == 5){
						_unit.hit += UtilG.Float( addvals[lv - 1]);
					}else if(inst.dWitchwish.ts[j].id == 6){
						_unit.crit += UtilG.Float( addvals[lv - 1]);
					}else if(inst.dWitchwish.ts[j].id == 7){
						_unit.critHert += UtilG.Float( addvals[lv - 1]);
					}
				}
			}
		}
		return _unit;
	}
	
	/// <summary>
	/// Clears the lists that InitFightData rebuilds; with _after true it also clears
	/// chooseFightTeamer and sets currentLevel to null, so a new team and level are needed before
	/// another InitFightData.
	/// </summary>
	public void DisposeFightData(bool _after)
	{
		if (weDUnitList != null)
			weDUnitList.Clear ();
		if (enemyDUnitDic != null)
			enemyDUnitDic.Clear ();
		if(dropInfoMap != null)
			dropInfoMap.Clear ();
		if(_after)
		{
			if(chooseFightTeamer != null)
				chooseFightTeamer.Clear();
			if(currentLevel != null)
				currentLevel = null;
			
		}
	}
}}
