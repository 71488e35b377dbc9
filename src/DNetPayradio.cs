/*
 * Payload read by RDPayradio.CombineNet, which keeps rmb, vip, flag, vflag and the fs list. Each
 * Fs entry is a flat record of string, int and double fields, and RDPayradio shares the same list
 * object.
 */
using System.Collections.Generic;
using UnityEngine;

namespace mivitia.VeldeTor
{
    public class DNetPayradio : DNet
    {
        public double rmb;

        public int gold;

        public int vip;
        public int vipmax;
        public int flag;
        public string vflag;

        public List<Fs> fs;

        public class Fs
        {
            public string i;
            public int t;
            public double r;
            public int g;
            public string it;
            public int b;
            public int f;
            public int a;
            public string title;
            public string des;
            public string s;
            
        }
    }


}
