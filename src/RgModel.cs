/*
 * One decoded server response. Each public field is filled from the JSON key with the same name,
 * so renaming a field breaks decoding for that key. A key missing from a response leaves its field
 * at its default, so consumers see null for absent sections. Several keys share a type, for
 * example the three task categories, so one consumer type can serve more than one key.
 */
using System.Collections.Generic;

namespace mivitia.VeldeTor
{
	//服务器返回的 JSON (LitJson 按键名填入), 由 RgDataDecode 解码后交给 RgDataGet
	public class RgModel
	{
		#region 会话与状态
		public string usk;
		public string rgusk;
		public string t;			//服务器时间, 至少7位
		public string at;
		public string key;			//ac=action 时回传的行为 key
		public string stat;		//失败时给玩家看的提示
		/// <summary>
		/// Kept as a string, so success tests compare against "1", not a number.
		/// </summary>
		public string rs;			//"1" 成功, "0" 失败
		public string er;			//"301" 重新登录
		public int lv;				//>0 玩家升到的等级
		public string mcid;		//"id,num;id,num"
		public string guidearea1;
		public string guidearea2;
		public string overnum;		//"关卡id,剩余次数"
		public string tg;
		/// <summary>
		/// Double rather than float to match what the JSON decoder produces for numbers.
		/// </summary>
		public double rate;		//奖励倍数
		#endregion

		#region 账号与登录
		public MVersion version;
		public string rguid;
		public int rgtype;
		public string sguid;
		public string sgusk;
		public int sgtype;
		public string sgtag;
		public string n;
		public string nickname;
		#endregion

		#region 玩家数据
		public MCub cub;
		public MCsb csb;
		public DNetMap map;
		public DNetPet pet;
		public DNetBag bag;
		public DNetBuild build;
		public DNetGuide guide;
		public DNetRDNEssence essence;
		public DNetNRune rune;
		public DNetReceive receive;
		public DNetTaskBox taskbox;
		public DNetCleanOut cleanout;
		#endregion

		#region 功能
		public DNetSummon summon;
		public DNetWitchwish witchwish;
		public DNetActivityNews activitynews;
		public DNetPub pub;
		public DNetPVP pvp;
		public DNetPVPUser pvpuser;
		public DNetPVPRank pvprank;
		public DNetPVPSys pvpsys;
		public DNetPvpPet pvppet;
		public DNetScroll scroll;
		public DNetShopHonor honorshop;
		public DNetMagicShop magicshop;
		public DNetMail mail;
		/// <summary>
		/// daily, challenge and honor share DNetTask, so each arrives as a separate payload for its
		/// own task category.
		/// </summary>
		public DNetTask daily;
		public DNetTask challenge;
		public DNetTask honor;
		public DNetAllTask task;
		public DNetSignin signin;
		public DNetZhaocaimao plutus;
		public DNetConvert convert;
		public DNetFuse petfuse;
		public DNetTower tower;
		public DNetStageAward stageaward;
		public DNetTowerank towerank;
		public DNetMatchaward matchaward;
		/// <summary>
		/// A plain string, unlike the structured tower sections around it.
		/// </summary>
		public string towertips;
		public DNetOnline online;
		public DNetTiming timing;
		public DNetLevelup levelup;
		/// <summary>
		/// dayline reuses the level-up payload shape.
		/// </summary>
		public DNetLevelup dayline;
		/// <summary>
		/// The friend keys decode straight into nested RDFriend types rather than DNet payloads.
		/// </summary>
		public RDFriend.RDFriendadd friendadd;
		public RDFriend.RDFriendinvite friendinvite;
		public RDFriend.RDFriendlist friendlist;
		/// <summary>
		/// A JSON array decodes into this list; a missing key leaves it null, not empty.
		/// </summary>
		public List<RDFriend.RDFriendpet> friendpet;
		public DNetFriendDef fdefence;
		public DNetFriendHome fhome;
		public DNetImage image;
		public DNetSaleact saleact;
		public DNetDailypay dailypay;
		public DNetActivityGrowth growth;
		public DNetFirstPayBag firstpaybag;
		public DNetMonthCard paycard;
		public DNetShare share;
		public DNetRunning running;
		public DNetPalipay palipay;
		public DNetPayradio payratio;
		#endregion
	}
}
