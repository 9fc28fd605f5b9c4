/*
 * Holds blacklisted EnMengenbezeichnung values in a public, mutable static list, so any code can
 * change it for every reader.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace Common.Constants
{
    public static class MBezBlacklist
    {
        #region Fields

        public static List<EnMengenbezeichnung> List = new List<EnMengenbezeichnung>()
        {
            EnMengenbezeichnung.BitteWaehlen,
            EnMengenbezeichnung.Reserviert,
            EnMengenbezeichnung.KeineEinheit,
        };

        #endregion
    }
}
