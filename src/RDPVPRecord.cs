/*
 * Turns a PVP record payload into local record items. CombineNet copies every field of each
 * incoming entry into a new RDPVPRecordItem, stamps it with RDScene.JJC and appends it to
 * otherList.
 */
using System.Collections.Generic;
using UnityEngine;

namespace mivitia.VeldeTor
{
    public class RDPVPRecord : RD
    {
        /// <summary>
        /// Grows across calls: CombineNet appends and never clears, so a second payload adds its
        /// entries after those of the first.
        /// </summary>
        public List<RDPVPRecordItem> otherList = new List<RDPVPRecordItem>();

        public override void CombineNet(DNet _data)
        {
            // A null payload leaves otherList unchanged; a null ts list does the same.
            if(_data == null)
            {
                return;
            }

            DNetPVPRecord data = _data as DNetPVPRecord;
            
            if (data.ts != null)
            {
                foreach (var item in data.ts)
                {
                    RDPVPRecordItem dbItem = new RDPVPRecordItem();
                    
                    dbItem.id = item.id;
                    dbItem.lv = item.lv;
                    dbItem.name = item.name;
                    dbItem.time = item.time;
                    dbItem.rev = item.rev;
                    dbItem.headid = item.headid;
                    dbItem.def = item.def;
                    // The scene is not part of the payload; every record built here gets
                    // RDScene.JJC.
                    dbItem.scene = RDScene.JJC;
                    dbItem.rid = item.rid;
                    dbItem.honor = item.honor;
                    dbItem.power = item.power;
                    otherList.Add(dbItem);
                }

            }
        }
        
        public class RDPVPRecordItem
        {
            public int rid;  
            public string id;  
            public string name;  
            public int lv;  
            public int def;  
            public int rev;  
            public string time;  
            public int headid;
            public int honor;
            public int power;
            public RDScene scene;
        }
    }


}
