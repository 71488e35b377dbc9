/*
 * Serializable team record: an id, a position index and a list of RDUnit entries.
 */
using System.Collections.Generic;

namespace mivitia.VeldeTor
{
    [System.Serializable]
    public class LSTeam 
    {
        public int id;
        public List<RDUnit> monsterList = new List<RDUnit>();
        public int posIndex;
    }
}
