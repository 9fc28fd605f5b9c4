/*
 * Serializable record of one weighing with scale number, weight, date and user; userID starts at
 * zero.
 */
using System;

namespace Common.BaseSupervisor
{
    [Serializable]
    public class TTransportWiegung
    {
        public int waageNr;
        public double weight;
        public string lfdNr;
        public bool erstWiegung;
        public DateTime datum;
        public long userID = 0;
        public string user;
        public bool handwiegung;
    }
}
