/*
 * Keeps the player's essence records and merges them by id from two sources. Records from a server
 * payload replace matching entries, while gains from a local list add their counts to matching
 * entries.
 */
using System.Collections.Generic;

namespace mivitia.VeldeTor
{

    public class RDNEssence: RD
    {
        public List<RDEssence> essenceList = new List<RDEssence>();

        public RDNEssence()
        {

        }

        public override void CombineNet(DNet _data)
        {
            if (_data == null)
            {
                return;
            }
            DNetRDNEssence data = (DNetRDNEssence)_data;
            if (data.ts == null)
            {
                return;
            }
            for (int d = 0; d < data.ts.Count; d++)
            {
                DNetEssence net = data.ts[d];
                // A record is created for every payload entry. It replaces the first record in
                // essenceList with the same id, otherwise it is appended, so later records sharing
                // that id stay untouched.
                RDEssence essence = RD.Create<RDEssence>(net);
                bool isExit = false;
                for (int i = 0; i < essenceList.Count; i++)
                {
                    RDEssence ess = essenceList[i];
                    if (ess.id == net.id)
                    {
                        isExit = true;
                        essenceList[i] = essence;
                        break;
                    }
                }
                if (!isExit)
                {
                    essenceList.Add(essence);
                }
            }
        }

        /// <summary>
        /// Adds gains into the list: an existing record with the same id has its num increased, so
        /// num 2 plus a gain of 5 becomes 7. Unmatched gains are appended only after the loop, so
        /// two gains with the same new id both end up as separate records.
        /// </summary>
        public void CombineNewEssence(List<RDEssence> _essenceList)
        {
            if (_essenceList == null)
            {
                return;
            }

            List<RDEssence> newEssenceList = new List<RDEssence>();
            for (int i = 0; i < _essenceList.Count; i++)
            {
                bool isExit = false;
                for (int j = 0; j < essenceList.Count; j++)
                {
                    RDEssence ess = essenceList[j];
                    if (ess.id == _essenceList[i].id)
                    {
                        ess.num += _essenceList[i].num;
                        isExit = true;
                        break;
                    }
                }
                if (!isExit)
                {
                    newEssenceList.Add(_essenceList[i]);
                }
            }
            essenceList.AddRange(newEssenceList);
        }
    }

    public class DNetRDNEssence : DNet
    {
        public List<DNetEssence> ts;
    }

}
