/*
 * Pub payload; RDPub.CombineNet copies the four integers and looks up each Award's i in
 * config_pub.
 */
using System.Collections.Generic;
using UnityEngine;

namespace mivitia.VeldeTor
{
    public class DNetPub : DNet
    {
        public int i;

        public int cd;

        public int g;

        public int num;

        public List<Award> ts;


        public class Award
        {
            public int i;
        }
        
    }


}
