/*
 * Merges a server DNetMap snapshot with RDMap's cached configuration. It first rebuilds the static
 * per-level fight-count table from bnum and cnum. It then builds one RDMap holding a Block per
 * reported block, and one RDMap per reported city group holding City entries. Progress and state
 * come from the payload, while names, descriptions and level and drop data come from RDMap's
 * cache. It also writes pk level ids and f back into RDMap's cached cities.
 */
using System;
using System.Collections.Generic;

namespace mivitia.VeldeTor
{

    public class RDNMap : RD
    {
        /// <summary>
        /// Static and keyed by level id; RDMap.GetLevelById reads it on every call.
        /// </summary>
        public static Dictionary<int, int> mLevelsFightNum = new Dictionary<int, int>();
        public List<RDMap> mapList = new List<RDMap>();
        public List<RDMap> cityList = new List<RDMap>();

        public override void CombineNet(DNet _data)
        {
            if (_data == null)
            {
                return;
            }
            DNetMap sdata = (DNetMap) _data;


            // Cleared first, so ids missing from this payload lose their count. Levels already
            // cached in RDMap keep their old fightNum until GetLevelById is called for them again.
            mLevelsFightNum.Clear();
            // Each entry is 'levelId,count': "101,3;102,0" gives {101: 3, 102: 0}. bnum entries
            // are added before cnum entries, and the first value for an id wins, so bnum takes
            // precedence on a clash. An entry without a comma throws IndexOutOfRangeException.
            if (!string.IsNullOrEmpty(sdata.bnum))
              {
              string[] blist = sdata.bnum.Split(';');
              for (int i = 0; i < blist.Length; i++)
              {
              string[] bfstr = blist[i].Split(',');
              int key = int.Parse(bfstr[0]);
              int fval = int.Parse(bfstr[1]);
              if (!mLevelsFightNum.ContainsKey(key))
              {
              mLevelsFightNum.Add(key, fval);
              }
              }
              }
              if (!string.IsNullOrEmpty(sdata.cnum))
              {
              string[] clist = sdata.cnum.Split(';');
              for (int i = 0; i < clist.Length; i++)
              {
              string[] bfstr = clist[i].Split(',');
              int key = int.Parse(bfstr[0]);
              int fval = int.Parse(bfstr[1]);
              if (!mLevelsFightNum.ContainsKey(key))
              {
              mLevelsFightNum.Add(key, fval);
              }
              }
              }
            // All blocks go into a single RDMap whose id stays 0. Each block copies progress and f
            // from the payload and the rest from the cached config block. The list fields are the
            // cached block's own lists, so changing them changes the cache. An unknown block id
            // makes GetBlockById return null, and dbBlock.name then throws.
            RDMap blockRd = new RDMap();
            foreach (DNetMap.DNetLevelsInfo net in sdata.blocks)
            {
				
                RgAsset.dbCurrent++;
                RDMap.Block blokcData = new RDMap.Block();
                blokcData.id = net.i;
                blokcData.progress = net.c;
                blokcData.f = net.f;
                RDMap.Block dbBlock = RDMap.GetBlockById(blokcData.id);
                blokcData.name = dbBlock.name;
                blokcData.desc = dbBlock.desc;
				blokcData.levelsNorDic = dbBlock.levelsNorDic;
				blokcData.levelsHardDic = dbBlock.levelsHardDic;
				blokcData.levelsHellDic = dbBlock.levelsHellDic;
                blokcData.dropNorList = dbBlock.dropNorList;
                blokcData.dropHardList = dbBlock.dropHardList;
                blokcData.dropHellList = dbBlock.dropHellList;
				blokcData.dropNorStr = dbBlock.dropNorStr;
				blokcData.dropHardStr = dbBlock.dropHardStr;
				blokcData.dropHellStr = dbBlock.dropHellStr;



                blockRd.blockDic.Add(blokcData.id, blokcData);
            }

            // mapList and cityList are appended to on every call, not cleared.
            this.mapList.Add(blockRd);
            foreach (DNetMap.DNetCity net2 in sdata.city)
            {
				RgAsset.dbCurrent ++;
                RDMap cityRd = new RDMap();
                cityRd.id = net2.i;
                UtilG.Log("city:" + DateTime.Now);
                Dictionary<int, RDMap.City> cityDic = new Dictionary<int, RDMap.City>();
                // Created once per city group, so pk ids collected from earlier ts entries are
                // still present when later entries of the same group are matched.
                List<int> pkIdList = new List<int>();
                foreach (DNetMap.DNetLevelsInfo levNet in net2.ts)
                {
                    RDMap.City rdCity = new RDMap.City();
                    rdCity.id = levNet.i;
                    rdCity.progress = levNet.c;
                    rdCity.f = levNet.f;
                    rdCity.t = levNet.t;

                    // Comma-separated level ids: "7" gives [7] and "7,9" gives [7, 9].
                    if (!string.IsNullOrEmpty(levNet.pkstr))
                    {
                        string[] pkStr = levNet.pkstr.Split(',');
                        if (pkStr.Length > 1)
                        {
                            for (int j = 0; j < pkStr.Length; j++)
                            {
                                pkIdList.Add(int.Parse(pkStr[j]));
                            }
                        }
                        else
                        {
                            pkIdList.Add(int.Parse(levNet.pkstr));
                        }
                    }

                    // Entries whose id has no config row are dropped from the group.
                    RDMap.City dbCity = RDMap.GetCityById(levNet.i);
                    if (dbCity != null)
                    {
                        rdCity.name = dbCity.name;
                        rdCity.desc = dbCity.desc;
                        rdCity.levelsIDList = dbCity.levelsIDList;
                        rdCity.dropList = dbCity.dropList;

                        // Keeps only pk ids that occur in this city's configured level list, each
                        // added once per match.
                        if (pkIdList.Count > 0)
                        {
                            for (int i = 0; i < pkIdList.Count; i++)
                            {
                                for (int j = 0; j < rdCity.levelsIDList.Count; j++)
                                {
                                    if (pkIdList[i] == rdCity.levelsIDList[j])
                                    {
                                        rdCity.pkLevelsIDList.Add(pkIdList[i]);
                                        break;
                                    }
                                }
                            }
                        }
                        // Writes the matched pk ids and f onto the cached city as well, so later
                        // GetCityById callers see them; the cached pk list grows on each merge.
                        RDMap.AddPkList(rdCity.id, rdCity.pkLevelsIDList);
                        RDMap.AddCityF(rdCity.id, rdCity.f);
                        cityDic.Add(rdCity.id, rdCity);
                    }
                }
                cityRd.cityDic = cityDic;
                this.cityList.Add(cityRd);
            }
        }
    }

}
