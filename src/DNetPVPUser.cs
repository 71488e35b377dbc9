/*
 * Payload for PVP user data: four counters plus a list of entries. RDPVPUser.CombineNet copies the
 * counters directly and turns each entry into an RDPVPUserItem tagged with RDScene.JJC.
 */
using System.Collections.Generic;
using UnityEngine;

namespace mivitia.VeldeTor
{
    public class DNetPVPUser : DNet
    {

        public int cnt;
        public int bufftime;
        public int rftime;
        public int rfgold;
        public List<DNetPVPUserItem> ts;
        
        public class DNetPVPUserItem
        {
            public string id;
            public string name;
            public int lv;
            public int point;
            public int headid;
            public int honor;
            public int power;
            public int atk;
        }
    }


}
