/*
 * PVP pet payload: a DNetUnit list that RDPvpPet.CombineNet merges into its units by id.
 */
using System.Collections.Generic;
using UnityEngine;

namespace mivitia.VeldeTor
{
    public class DNetPvpPet : DNet
    {

        public List<DNetUnit> ts;



    }


}
