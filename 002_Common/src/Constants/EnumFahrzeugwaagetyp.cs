/*
 * Scale kinds; implicit values run keine 0, C_Trace 1, Welvaarts 2, SyWaTeC 3.
 */
namespace Common.Constants
{
    public enum EnumFahrzeugwaagetyp
    {
        keine = 0,
        C_Trace,
        Welvaarts,
        /// <summary>
        /// 2017-08-30 Schenck Waage
        /// </summary>
        SyWaTeC,
    }
}
