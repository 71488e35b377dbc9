/*
 * Turns a DNetPVP payload into the PvP model. RDPVP copies the scalar values and builds child
 * models from the nested payloads through RD.Create, and RDPVPRank converts each ranking entry
 * into its own item type.
 */
using System.Collections.Generic;

namespace mivitia.VeldeTor
{
    public class RDPVP : RD
    {
        public int star;

        public int point;

        public int rank;

        public int ranktime;

        public int acost;

        public int bcost;

        public int cd;
        public RDPVPRank pvprank;
        public RDPVPUser pvpuser;
        public RDPVPSys pvpsys;
        public RDPVPRecord pvprecord;
        public RDPVPWeeklyAward pvpweeklyaward;

        /// <summary>
        /// A null payload returns before any field changes; otherwise every scalar and all four
        /// child models built here are replaced on each call.
        /// </summary>
        public override void CombineNet(DNet _data)
        {
            if (_data == null)
            {
                return;
            }
            DNetPVP data = (DNetPVP) _data;
            star = data.star;
            ranktime = data.ranktime;
            rank = data.rank;
            point = data.point;

            acost = data.acost;
            bcost = data.bcost;
            cd = data.cd;

            this.pvpuser = RD.Create<RDPVPUser>(data.pvpuser);
            this.pvpsys = RD.Create<RDPVPSys>(data.pvpsys);
            this.pvprecord = RD.Create<RDPVPRecord>(data.pvprecord);
            this.pvprank = RD.Create<RDPVPRank>(data.pvprank);
        }
    }

    public class DNetPVP : DNet
    {
        public int star;

        public int point;

        public int rank;

        public int ranktime;

        public int acost;

        public int bcost;

        public int cd;
        public DNetPVPRank pvprank;
        public DNetPVPUser pvpuser;
        public DNetPVPSys pvpsys;
        public DNetPVPRecord pvprecord;
    }

    public class RDPVPRank : RD
    {
        public List<RDPVPRank.RDPVPRankItem> list = new List<RDPVPRank.RDPVPRankItem>();

        /// <summary>
        /// Appends one item per payload entry to list, which is not cleared first, so merging a
        /// second payload adds its entries after the earlier ones. A null payload or a null ts adds
        /// nothing.
        /// </summary>
        public override void CombineNet(DNet _data)
        {
            if (_data == null)
            {
                return;
            }
            DNetPVPRank rd = (DNetPVPRank) _data;
            if (rd.ts != null)
            {
                foreach (DNetPVPRank.DNetPVPRankItem net in rd.ts)
                {
                    RDPVPRank.RDPVPRankItem item = new RDPVPRank.RDPVPRankItem();
                    item.id = net.id;
                    item.name = net.name;
                    item.lv = net.lv;
                    item.point = net.point;
                    item.rank = net.rank;
                    item.headid = net.headid;
                    list.Add(item);
                }
            }
        }

        public class RDPVPRankItem
        {
            public string id;
            public string name;
            public int lv;
            public int point;
            public int rank;
            public int headid;
        }
    }

    /// <summary>
    /// Rank payload; RDPVPRank copies each item's id, name, lv, point, rank and headid.
    /// </summary>
    public class DNetPVPRank : DNet
    {
        public List<DNetPVPRankItem> ts;

        public class DNetPVPRankItem
        {
            public string id;
            public string name;
            public int lv;
            public int point;
            public int rank;
            public int ranking;
            public int headid;
        }
    }

}
