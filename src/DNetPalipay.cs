/*
 * A DNet payload made only of public string and integer fields, with no logic of its own.
 */
using System;
using UnityEngine;

namespace mivitia.VeldeTor
{
    public class DNetPalipay : DNet
    {
        public String d;

        public String o;

        public String i;

        public String p;



        public int c;


        public int f;



        public String s;
    }


}
