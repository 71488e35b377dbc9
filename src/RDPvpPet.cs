/*
 * Keeps PVP pet units merged by id: CombineNet turns each incoming DNetUnit into an RDUnit and
 * either replaces the unit with the same id or appends it.
 */
using System.Collections.Generic;
using Mono.Data.Sqlite;
using UnityEngine;

namespace mivitia.VeldeTor
{
    public class RDPvpPet : RD
    {
        public List<RDUnit> unitList = new List<RDUnit>();

        public override void CombineNet(DNet _data)
        {
            if (_data == null)
            {
                return;
            }

            DNetPvpPet data = _data as DNetPvpPet;

                
            // A null payload or a null ts list leaves unitList untouched.
            if (data.ts == null)
            {
                return;
            }

            foreach (var d in data.ts)
            {

                RDUnit dweaponUnit = Create<RDUnit>(d);

                bool checkIn = false;
                // The first unit whose id equals d.i is replaced; if none matches, the new unit
                // goes to the end, so existing units keep their order.
                for (int i = 0; i < unitList.Count; i++)
                {
                    if (unitList[i].id == d.i)
                    {
                        checkIn = true;
                        unitList[i] = dweaponUnit;
                        break;
                    }
                }

                if (!checkIn)
                {
                    unitList.Add(dweaponUnit);
                }
            }
            
            UtilG.Log("加载完毕");
        }

    }


}
