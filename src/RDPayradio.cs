/*
 * Copies a subset of DNetPayradio fields into this RD; each non-null call overwrites them.
 */
using System.Collections.Generic;
using Mono.Data.Sqlite;
using UnityEngine;

namespace mivitia.VeldeTor
{
    public class RDPayradio : RD
    {
        public double rmb;
        public int vip;
        public int flag;
        public string vflag;
        
        public List<DNetPayradio.Fs> fs;

        public override void CombineNet(DNet _data)
        {
            if (_data == null)
            {
                return;
            }

            DNetPayradio data = _data as DNetPayradio;

            // Assigns the payload's list reference, so fs and data.fs are the same list object.
            fs = data.fs;
            rmb = data.rmb;
            vip = data.vip;
            flag = data.flag;
            vflag = data.vflag;
        }
    }


}
