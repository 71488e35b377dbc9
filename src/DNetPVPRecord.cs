/*
 * Holds a PVP record payload as a list of flat entries; RDPVPRecord.CombineNet turns each entry
 * into an RDPVPRecordItem, copying every field and adding a scene.
 */
using System.Collections.Generic;
using UnityEngine;

namespace mivitia.VeldeTor
{
    public class DNetPVPRecord : DNet
    {

        public List<DNetPVPRecordItem> ts;
        
        
        public class DNetPVPRecordItem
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
        }
    }


}
