/*
 * Pet payload: a slot value and a DNetUnit list that RDPet.CombineNet merges by id.
 */
using System.Collections.Generic;
using UnityEngine;

namespace mivitia.VeldeTor
{
    public class DNetPet : DNet
    {
        public int slot;
        public List<DNetUnit> ts;


    }


}
