/*
 * A fixed set of DATEV EXTF format descriptors, each pairing a data category enum value with its
 * numeric code and a format version. The constructor is private, so only the static instances
 * declared at the end exist.
 */
namespace Common.Constants
{
    public class DatevExtfFormate
    {
        public readonly string FormatName;
        public readonly int Datenkategorie;
        public readonly EnDatevExtfDatenkategorien EnumDatenkategorie;
        public readonly int FormatVersion;

        private DatevExtfFormate(EnDatevExtfDatenkategorien Kategorie, int Version, string OverrideName = null)
        {
            // Without an override, the name is the enum name with underscores turned into spaces,
            // so Konto_Notizen becomes "Konto Notizen". Debitoren_Kreditoren overrides it to keep
            // the slash.
            FormatName = OverrideName ?? Kategorie.ToString().Replace('_', ' ');
            EnumDatenkategorie = Kategorie;
            // The numeric category is the enum's underlying value, so the two fields always agree.
            Datenkategorie = (int)Kategorie;
            FormatVersion = Version;
        }

        public override string ToString()
        {
            // Produces the quoted name, then enum name and number, then version, e.g.
            // "Buchungsstapel" (Buchungsstapel / its code, Version 13).
            return $"\"{FormatName}\" ({EnumDatenkategorie} / {Datenkategorie}, Version {FormatVersion})";
        }

        public static readonly DatevExtfFormate
            Debitoren_Kreditoren = new DatevExtfFormate(EnDatevExtfDatenkategorien.Debitoren_Kreditoren, 5, "Debitoren/Kreditoren"),
            Sachkontenbeschriftungen = new DatevExtfFormate(EnDatevExtfDatenkategorien.Sachkontenbeschriftungen, 2),
            Buchungsstapel = new DatevExtfFormate(EnDatevExtfDatenkategorien.Buchungsstapel, 13),
            Textschlüssel = new DatevExtfFormate(EnDatevExtfDatenkategorien.Textschlüssel, 2),
            Zahlungsbedingungen = new DatevExtfFormate(EnDatevExtfDatenkategorien.Zahlungsbedingungen, 2),
            Konto_Notizen = new DatevExtfFormate(EnDatevExtfDatenkategorien.Konto_Notizen, 1),
            Diverse_Adressen = new DatevExtfFormate(EnDatevExtfDatenkategorien.Diverse_Adressen, 2),
            Filialen_der_Anlagenbuchführung = new DatevExtfFormate(EnDatevExtfDatenkategorien.Filialen_der_Anlagenbuchführung, 1),
            Buchungssätze_der_Anlagenbuchführung = new DatevExtfFormate(EnDatevExtfDatenkategorien.Buchungssätze_der_Anlagenbuchführung, 1),
            Wiederkehrende_Buchungen = new DatevExtfFormate(EnDatevExtfDatenkategorien.Wiederkehrende_Buchungen, 2),
            Buchungstextkonstanten = new DatevExtfFormate(EnDatevExtfDatenkategorien.Buchungstextkonstanten, 1);
    }
}
