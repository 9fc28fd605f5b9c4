/*
 * Position states with implicit values Offen 0 and Rueckerfasst 1.
 */
namespace Common.Constants
{
    public enum EnumErzAuftragPosStatus
    {
        Offen,
        Rueckerfasst
    }
}
