/*
 * Plain serializable record with no behaviour of its own. It holds a string ID and a sort value,
 * vehicle, tour and driver IDs, a split flag, time windows, a travel-time value and an encoded
 * address string.
 */
using System;
using Newtonsoft.Json;
using Common.Constants;

namespace Common.Supervisor.BaseObject
{
    [System.Serializable()]
    public class TDispoPlanAuftrag
    {
        public System.String ID { get; set; }
        public int DispoPlanSortierung { get; set; }

        public System.Int64 FahrzeugID { get; set; }

        public System.Int64 TourID { get; set; }

        public System.Boolean SplitOrder { get; set; }

        /// <summary>
        /// DispoVon and DispoBis are public fields and not nullable, so they default to
        /// DateTime.MinValue. The four Datum fields below default to null.
        /// </summary>
        public DateTime DispoVon;
        public DateTime DispoBis;
        public DateTime? DatumVon;
        public DateTime? DatumBis;
        public DateTime? DatumVonZeit;
        public DateTime? DatumBisZeit;
        public System.Boolean FixTermin { get; set; }
        public System.Int32 PosNr { get; set; }
        public System.Double FahrzeitS { get; set; }
        public System.String Fahrer { get; set; }
        public System.Int64 FahrerID { get; set; }
        public System.String AnschriftEncoded { get; set; }
    }
}
