/*
 * Holds payload classes derived from DNet for timed and promotional features, plus two RD models,
 * RDOnline and RDActivityNews. Their CombineNet keeps the payload's fields as they are.
 */
using System.Collections.Generic;

namespace mivitia.VeldeTor
{


    public class RDOnline : RD
    {
        public int time;

        public List<Ts> ts;

        /// <summary>
        /// Takes over the payload's list by reference and copies its time. A null payload leaves
        /// the previous values in place, while a payload with a null list sets ts to null.
        /// </summary>
        public override void CombineNet(DNet _data)
        {
            if (_data == null)
            {
                return;
            }

            DNetOnline data = (DNetOnline) _data;
            ts = data.ts;
            time = data.time;
        }

        public class Ts
        {
            public int i;

            //活动ID
            public int f;

            //活动状态  -1未开始 0进行中
            public int t;

            //下一阶段状态开始时间
            public int id;

            public int num;

            public string des;
        }
    }

    /// <summary>
    /// Payload consumed by RDOnline.CombineNet; its list element type is RDOnline.Ts itself, so no
    /// conversion is needed.
    /// </summary>
    public class DNetOnline : DNet
    {
        public int time;
        public List<RDOnline.Ts> ts;
    }

    public class DNetTiming : DNet
    {
        public int rtime;
    }

    /// <summary>
    /// Its nested Ts is a separate type from RDOnline.Ts, with id held as a string.
    /// </summary>
    public class DNetLevelup : DNet
    {
        public List<Ts> ts;
        public string g;

        public class Ts
        {
            public int l;
            public int i;
            public int f;
            public string id;
            public string des;
        }
    }

    public class DNetZhaocaimao : DNet
    {
        public string n;
        public int b;
        public string l;
    }

    public class RDActivityNews : RD
    {
        public List<DNetActivityNews.NewsItem> ts;

        /// <summary>
        /// Keeps the payload's news list by reference; a null payload leaves the previous list
        /// unchanged.
        /// </summary>
        public override void CombineNet(DNet _data)
        {
            if (_data == null)
            {
                return;
            }

            DNetActivityNews data = (DNetActivityNews) _data;
            ts = data.ts;
        }
    }

    public class DNetActivityNews : DNet
    {
        public List<NewsItem> ts;

        //"i":"ID"，
        //"title":"标题"，
        //"time":"服务器时间（秒)"，
        //"id":"类型-参数"， // 参数暂用于特殊活动 带参数的为 1-21 参考：ActivityManager.openActivityClick
        //"des":"数量，或其他"

        public class NewsItem
        {
            public int i;
            public string title;
            public string time;
            public string id;
            //参考 ActivityManager.openActivityClick
            public string des;
        }
    }

    public class DNetActivityGrowth : DNet
    {
        public List<GrowthItem> ts;

        //"flag": 0.未开始领取 1:一级,2:二级
        public int flag;

        //"vip": vip等级,
        public int vip;

        //"goldcost":成长之路消费额度(花费的钻石),
        public int goldcost;

        //"goldsum":vip消费额度（充值总额）

        public int goldsum;


        public class GrowthItem
        {
            //id
            public int i;

            //等级
            public int l;

            //领取状态： 0未领取 1已领取 -1活动结束
            public int f;

            public string id;
        }
    }

    public class DNetFirstPayBag : DNet
    {
        public int f;
        public string id;
    }

    public class DNetMonthCard : DNet
    {
        public List<CardItem> fs;

        public class CardItem
        {
            public string i;
            public int t;
            public double r;
            public int g;
            public string it;
            public int b;
            public int f;
            // 0:未购买 1：已购买当天未领取 2：已购买当天已领取
            public int a;
            public int d = -1; // 首次购买成功后，打开任务界面需要-1， 直到收到服务器下次推送
        }
    }

    public class DNetShare : DNet
    {
        public string plat;
        public List<ShareItem> ts;

        public class ShareItem
        {
            //	分享活动ID
            //t  		分享活动标题
            //c	 	分享活动描述
            //g		分享活动图片地址
            //			i: 2,
            //			f: -1,    0:分享状态未开启 1：当天可分享 - 1：当天已领取
            //t: "mo",
            //c: "mnd",
            //r: 1920

            public int i;
            public int f;
            public string t;
            public string c;
            public string g;
            public int r;
        }
    }

}
