/*
 * Payload of PVP stage entries; RDPVPSys.CombineNet reads each entry's id as a bossId and its pid
 * as a level id.
 */
using System.Collections.Generic;
using UnityEngine;

namespace mivitia.VeldeTor
{
    public class DNetPVPSys : DNet
    {

        public List<DNetPVPSysItem> ts;
        
        
        public class DNetPVPSysItem
        {
            public int id;
            public int pid;
            public int time;
        }
    }


}
