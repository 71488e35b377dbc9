using System;
using System.Collections.Generic;

// 服务器通信用  协议 （网络封包描述）  | 存储
namespace mivitia.VeldeTor
{
    /**
	 * 玩家身上角色
	 */
    [Serializable]
    public class DNetUnit : DNet
    {
        /// <summary>
        /// Stats from lv through res, and exp, are strings rather than numbers, so readers parse
        /// them before any arithmetic.
        /// </summary>
        public int i; // 怪物身上的唯一id. 是人物z掉落到战场上的 怪物的id
        public int ki; // 怪物基础协议号， 读取 config_unit  静态表 的id
        public int star; // 怪物星级
        public string spoint; // 星级的额外属性
        public string exp; // 经验
        public string skpoint; // 技能点数  字号_数字; 技能栏位id_等级
        public string sklvl; // 技能等级, 表示的是owner_unit 这张永久动态表中存储技能数值的字段
        public int skspend; // 技能消耗  技能释放会消耗金币
        public string lv; // 人物等级
        public string hp; // 血  属性数字
        public string atk; // 攻击 通过 stat 的数值计算 不读表取值  不是 stat 填写的值
        public string def; // 防御
        public string spd; // 速度
        public string crt; // 暴击
        public string dmg; // 爆伤 
        public string hit; // 命中
        public string evd; // 回避
        public string res; // 抵抗
        public string blood; // 血缘余留 
        public int leader; // 是否是主角 0 不是  > 0是
        public int locked; // 是否锁住 0 未解锁  1 已经解锁
        public int defence;//是否上阵 0 未上阵 1上阵
        public int wake; // 觉醒相关
        /// <summary>
        /// skills, rune and wakemat have no initializer and stay null until something fills them.
        /// </summary>
        public List<DNetSkill> skills;
        public DNetNRune rune; // 符文
        public List<DNetEssence> wakemat;  // 精华
        public int defenceSort; // 上阵id
        public int passive; // 被动 

        public DNetUnit()
        {
        }
    }
}
