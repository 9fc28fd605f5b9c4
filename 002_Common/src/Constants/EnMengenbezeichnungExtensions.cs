/*
 * Converts an EnMengenbezeichnung to an EnumDayType: only Arbeitstag and Werktag have
 * counterparts, and every other value maps to Unknown.
 */
using DavidUtil.Enums;

namespace Common.Constants
{
    public static class EnMengenbezeichnungExtensions
    {
        #region Methods

        public static EnumDayType ToDayType(this EnMengenbezeichnung mengeBez)
        {
            return mengeBez switch
            {
                EnMengenbezeichnung.Arbeitstag => EnumDayType.Arbeitstag,
                EnMengenbezeichnung.Werktag => EnumDayType.Werktag,
                _ => EnumDayType.Unknown,
            };
        }       

        #endregion Methods         
    }
}
