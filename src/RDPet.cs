/*
 * Keeps pet units merged by id. CombineNet builds an RDUnit for each incoming DNetUnit and either
 * replaces the unit with the same id or appends it. CombineNewPet does the same with ready RDUnit
 * objects and also records which units were new in Dt.inst.dReceive.addUnitList.
 */
using System;
using System.Collections.Generic;
using Mono.Data.Sqlite;
using UnityEngine;

namespace mivitia.VeldeTor
{
    public class RDPet : RD
    {
        public List<RDUnit> unitList = new List<RDUnit>();
        
        public int slot;

        public override void CombineNet(DNet _data)
        {
            if (_data == null)
            {
                return;
            }

            DNetPet data = _data as DNetPet;

            // slot is set even when ts is null, because the null check on ts comes after it.
            slot = data.slot;
                
            if (data.ts == null)
            {
                return;
            }

            foreach (var d in data.ts)
            {

                // Incremented once per incoming unit, before that unit is created.
                RgAsset.dbCurrent++;
                RDUnit dUnit = Create<RDUnit>(d);

                bool isFind = false;
                // Replaces the first unit whose id equals d.i; otherwise the new unit is appended.
                // Two entries with the same id in one payload end up as one unit, the later one.
                for (int i = 0, imax = unitList.Count; i < imax; i++) {
                    if (unitList[i].id == d.i) {
                        isFind = true;
                        unitList[i] = dUnit;
                        break;

                    }
                }

                if (!isFind) {
                    unitList.Add(dUnit);
                }
            }
            
            UtilG.Log("加载完毕");
        }

        public void CombineNewPet(List<RDUnit> _unitList)
        {
            if (_unitList == null)
            {
                return;
            }
            UtilG.Log("start CombineNewPet" + _unitList.Count + "--" + unitList.Count);
            
            // Reset on every non-null call, so it holds only the units added by this call.
            Dt.inst.dReceive.addUnitList = new List<RDUnit>();
            List<RDUnit> addList = new List<RDUnit>();
            for (int i = 0; i < _unitList.Count; i++)
            {
                var checkFish = false;
                for (int j = 0; j < unitList.Count; j++)
                {
                    if (unitList[j].id == _unitList[i].id)
                    {
                        UtilG.Log("CombineNewPetupdate one");

                        unitList[j] = _unitList[i];

                        checkFish = true;
                        break;
                    }
                }

                if (!checkFish)
                {
                    UtilG.Log("CombineNewPet add one");
                    addList.Add(_unitList[i]);
                    Dt.inst.dReceive.addUnitList.Add( _unitList[i]);
                }

            }

            // New units are added after the scan, so the scan only sees units present before the
            // call; two new units with equal ids are therefore both added.
            unitList.AddRange(addList);

        }

    }


}
