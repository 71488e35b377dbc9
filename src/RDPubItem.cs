/*
 * Plain config record for a pub item; RDPub.GetById fills each field from the config_pub column of
 * the same name.
 */
using System;

namespace mivitia.VeldeTor
{
    public class RDPubItem
    {
        public int id;

        public String name;
        
        public String desc;

        
        public String iconName;

        public String atlasName;




        public string bigIconName;

        public string bigAtlasName;
        public string cntStr;

    }
}
