/*
 * Gives each data category a fixed int code. The codes are set explicitly and are sparse, from 16
 * to 67. No member is 0, so default(EnDatevExtfDatenkategorien) matches no name.
 */
namespace Common.Constants
{
    /// <summary>
    /// Für Datev-Extf-Export; Datenkategorien
    /// </summary>
    public enum EnDatevExtfDatenkategorien
    {
        /// <summary>
        /// Values such as 17 to 19 have no member: casting them still succeeds, but Enum.IsDefined
        /// returns false.
        /// </summary>
        Debitoren_Kreditoren                                    = 16,
        Sachkontenbeschriftungen                                = 20,
        Buchungsstapel                                          = 21,
        Textschlüssel                                           = 44,
        Zahlungsbedingungen                                     = 46,
        Konto_Notizen                                           = 47,
        Diverse_Adressen                                        = 48,
        Filialen_der_Anlagenbuchführung                         = 62,
        Buchungssätze_der_Anlagenbuchführung                    = 63,
        Wiederkehrende_Buchungen                                = 65,
        Buchungstextkonstanten                                  = 67,
    }
}
