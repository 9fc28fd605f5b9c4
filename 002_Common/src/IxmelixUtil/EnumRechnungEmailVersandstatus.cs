/*
 * Members are numbered 0 to 5 by position, from WirdVersendet to ManuellerVersand.
 */
namespace IxmelixUtil
{
    /// <summary>
    /// Versandstatus einer Rechnungs-E-Mail.
    /// </summary>
    public enum EnumRechnungEmailVersandstatus
    {
        WirdVersendet,
        VersandErfolgreich,
        VersandFehlgeschlagen,
        DruckErfolgreichVersandAusstehend,
        DruckFehlgeschlagen,
        ManuellerVersand
    }
}
