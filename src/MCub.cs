/*
 * Holds the player's profile values as received from the server, plus a Tips object of
 * comma-separated tip strings. GetTipShow and GetTipNum both pick one tip string by number and
 * read a different field of it: the first field as an on/off flag, the second as a count.
 */
using System;

namespace mivitia.VeldeTor {
	public class MCub
	{	
		public string i;//主角ID
		public string n;//玩家名称\\
		public int img;
		public int l;//玩家等级\\
		public string e;//玩家经验（玩家当前经验/升下个级需要的经验）\\
		public string p;//玩家当前体力/体力上限
		public int t;//游戏时间（R）
		public string pp;//玩家当前精力/精力上限\\
		public int pt;//精力恢复时间（R）\\
		public int g;//宝石\\
		public int s;//金币\\
		public int frd;//友情点\\
		public int pvp;//荣誉点(荣誉币)
		public int v;//VIP等级
		public int strenstone;//强化石
		public int dan;
		public int dan2;
		public int clean;//古神币
		public int aglory;//竞技场排名
		public string guildid;//军团ID
		public string guildlvl;//军团组织等级信息
		public string b;//in_battle 战斗中魔宠id(选手)\\
		public string taskguide;//新手引导任务id
		
		public Tips tips;
		public double pow;//玩家战力\\
		public int powmax;//玩家战力总量最大值\\
		public string cname;
		public int idfa;
		public string md;//第三方信息
		public int pnum;//----LEAD 引导创建角色时召唤的随机魔宠类型（1-7）
		
		public MCub()
		{

			
		}
		/// <summary>
		/// Maps ids 1 to 23 onto tip01 to tip23; any other id leaves the string empty and returns
		/// false. The first comma field must parse as an integer and only 1 means show: "1,4" gives
		/// true, "0,4" gives false. this.tips must be non-null when the id is in range.
		/// </summary>
		public bool GetTipShow(int _id)
		{
			string tips="";
			switch (_id) {
			case 1:
				tips = this.tips.tip01;
				break;
			case 2:
				tips = this.tips.tip02;
				break;
			case 3:
				tips = this.tips.tip03;
				break;
			case 4:
				tips = this.tips.tip04;
				break;
			case 5:
				tips = this.tips.tip05;
				break;
			case 6:
				tips = this.tips.tip06;
				break;
			case 7:
				tips = this.tips.tip07;
				break;
			case 8:
				tips = this.tips.tip08;
				break;
			case 9:
				tips = this.tips.tip09;
				break;
			case 10:
				tips = this.tips.tip10;
				break;
			case 11:
				tips = this.tips.tip11;
				break;
			case 12:
				tips = this.tips.tip12;
				break;
			case 13:
				tips = this.tips.tip13;
				break;
			case 14:
				tips = this.tips.tip14;
				break;
			case 15:
				tips = this.tips.tip15;
				break;
			case 16:
				tips = this.tips.tip16;
				break;
			case 17:
				tips = this.tips.tip17;
				break;
			case 18:
				tips = this.tips.tip18;
				break;
			case 19:
				tips = this.tips.tip19;
				break;
			case 20:
				tips = this.tips.tip20;
				break;
			case 21:
				tips = this.tips.tip21;
				break;
			case 22:
				tips = this.tips.tip22;
				break;
			case 23:
				tips = this.tips.tip23;
				break;
			default:
				break;
			}
			
			bool showTip = false;
			if(!string.IsNullOrEmpty(tips)){
				string[] tipInfo = tips.Split(new char[]{','});
				if(int.Parse(tipInfo[0]) == 1){
					showTip = true;
				}
			}
			return showTip;
		}
		
		/// <summary>
		/// Maps ids 1 to 24 onto tip01 to tip24 and returns the second comma field as an integer,
		/// so "1,4" gives 4. An unknown id or an empty string gives 0 with no log; a string with no
		/// second field or an empty one, such as "1" or "1,", writes an error log and also gives 0.
		/// </summary>
		public int GetTipNum(int _id)
		{
			string tips = "";
			
			int tipNum = 0;
			switch (_id) {
			case 1:
				tips = this.tips.tip01;
				break;
			case 2:
				tips = this.tips.tip02;
				break;
			case 3:
				tips = this.tips.tip03;
				break;
			case 4:
				tips = this.tips.tip04;
				break;
			case 5:
				tips = this.tips.tip05;
				break;
			case 6:
				tips = this.tips.tip06;
				break;
			case 7:
				tips = this.tips.tip07;
				break;
			case 8:
				tips = this.tips.tip08;
				break;
			case 9:
				tips = this.tips.tip09;
				break;
			case 10:
				tips = this.tips.tip10;
				break;
			case 11:
				tips = this.tips.tip11;
				break;
			case 12:
				tips = this.tips.tip12;
				break;
			case 13:
				tips = this.tips.tip13;
				break;
			case 14:
				tips = this.tips.tip14;
				break;
			case 15:
				tips = this.tips.tip15;
				break;
			case 16:
				tips = this.tips.tip16;
				break;
			case 17:
				tips = this.tips.tip17;
				break;
			case 18:
				tips = this.tips.tip18;
				break;
			case 19:
				tips = this.tips.tip19;
				break;
			case 20:
				tips = this.tips.tip20;
				break;
			case 21:
				tips = this.tips.tip21;
				break;
			case 22:
				tips = this.tips.tip22;
				break;
			case 23:
				tips = this.tips.tip23;
				break;
			case 24:
				tips = this.tips.tip24;
				break;
			default:
				break;
			}
			
			if(!string.IsNullOrEmpty(tips)){
				string[] tipInfo = tips.Split(new char[]{','});
				if(tipInfo.Length < 2 || string.IsNullOrEmpty(tipInfo[1]))
				{
					UtilG.LogError("tip标识返值有问题了==========================="+tipInfo [0]);
				}
				if(tipInfo.Length > 1 && !string.IsNullOrEmpty(tipInfo[1])){
					tipNum = int.Parse(tipInfo[1]);
				}
			}
			return tipNum;
		}
			
		
	}
	/// <summary>
	/// Each tipNN string is read as "flag,count" by MCub's two tip methods; a null or empty string
	/// counts as flag off and count 0.
	/// </summary>
	public class Tips
	{
		public string tip01;
		public string tip02;
		public string tip03;
		public string tip04;
		public string tip05;
		public string tip06;
		public string tip07;
		public string tip08;
		public string tip09;
		public string tip10;
		public string tip11;
		public string tip12;
		public string tip13;
		public string tip14;
		public string tip15;
		public string tip16;
		public string tip17;
		public string tip18;
		public string tip19;
		public string tip20;
		public string tip21;
		public string tip22;
		public string tip23;
		public string tip24;
		public string tip25;
	}
}
