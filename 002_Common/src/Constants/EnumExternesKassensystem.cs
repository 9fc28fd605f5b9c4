/*
 * External till choices; NichtKonfiguriert is 0 and thus the default.
 */
namespace Common.Constants
{
    public enum EnumExternesKassensystem
    {
        NichtKonfiguriert = 0,
        CashSupportBarkassenautomat = 1
    }
}
