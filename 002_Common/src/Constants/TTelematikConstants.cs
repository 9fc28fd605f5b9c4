/*
 * Collects the string keys used for telematik data: message and direction names, severity labels,
 * role names and a minimum date, then short parameter codes of the form "A" plus a number for
 * tours, tour positions and shipments. Each parameter class is its own code space, so the same
 * code, such as "A01", means different things in different classes.
 */
using System;

namespace Common.Constants
{
    /// <summary>
    /// These are const, so their values are copied into any assembly that uses them at compile
    /// time; a changed value reaches other assemblies only after they are rebuilt.
    /// </summary>
    public static class TTelematikConstants
    {
        public const string Export = "EXPORT";
        public const string Import = "IMPORT";

        public const string ServiceTourposition = "ServiceTourposition";
        public const string ServiceTourpositionAck = "ServiceTourpositionAck";
        public const string ServiceTourpositionReport = "ServiceTourpositionReport";
        public const string ServiceTourAck = "ServiceTourAck";
        public const string ServiceTour = "ServiceTour";
        public const string MessageAck = "MessageAck";
        public const string PositionReport = "PositionReport";
        public const string MOMessage = "MOMessage";
        public const string MOMessageVehicleData = "MOMessageVehicleData";
        public const string Error = "Error";

        public const string Table_DTCO = "DTCO";

        public const string info = "Info";
        public const string warning = "Warnung";
        public const string error = "Fehler";
        public const string critical = "Kritisch";

        public const string ROLLE_ABHOLORT = "ABHOLORT";
        public const string ROLLE_ZUSTELLORT = "ZUSTELLORT";
        public const string ROLLE_BEFOERDERER = "BEFOERDERER";
        public const string ROLLE_RECHNUNG = "RECHNUNG";

        public const string ROLLE_LIEFERANT = "LIEFERANT";

        /// <summary>
        /// static readonly rather than const, because a DateTime value cannot be a C# constant; it
        /// is created with DateTimeKind.Unspecified.
        /// </summary>
        public static readonly DateTime DEFAULT_TELEMATIKMINTIME = new DateTime(1970, 1, 1, 1, 0, 0);
    }

    /// <summary>
    /// These parameter codes are plain public static fields, neither const nor readonly, so any
    /// code can reassign them at run time and they cannot be used as switch case labels.
    /// </summary>
    public static class TTourParameter
    {
        public static string PARAM_T_TourID = "A01"; //TourID
        public static string PARAM_T_Tourdatum = "A02";
        public static string PARAM_T_FahrzeugID = "A03"; //Genutzte Waagen-Nummer (int)
        public static string PARAM_T_HaengerID = "A04";
        public static string PARAM_T_FahrerID = "A05"; //Aktueller Nutzer
        public static string PARAM_T_BeifahrerID = "A06"; //Beifahrer
        public static string PARAM_T_FruehSpaet = "A07"; //früh/spät Kennzeichen für Telematik
        public static string PARAM_T_DBAktion = "A08";
        public static string PARAM_T_Tourname = "A09";
        public static string PARAM_T_Jobtyp = "A10";
    }

    /// <summary>
    /// Codes follow neither the field order nor a gapless sequence, so look each one up by name
    /// instead of deriving it from a position.
    /// </summary>
    public static class TTourPosistionParameter
    {
        //TourPosition
        public static string PARAM_TP_TourpositionsID = "A00"; //TourpositionsID

        // Abholort
        public static string PARAM_TP_AbholortID = "A03"; //int
        public static string PARAM_TP_AbholortName = "A02";  //in Telematik A02
        public static string PARAM_TP_AbholortStrasse = "A05";
        public static string PARAM_TP_AbholortLand = "A06"; //DE bzw. int
        public static string PARAM_TP_AbholortPlz = "A07"; //7-Zeichen
        public static string PARAM_TP_AbholortOrt = "A08";
        /// <summary>
        /// Latitude uses A14 and longitude A13, the reverse of their field order; the delivery
        /// place below does the same with A25 and A24.
        /// </summary>
        public static string PARAM_TP_AbholortOrtLatidute = "A14"; //Leer sind Null (aus DoubleUtil)
        public static string PARAM_TP_AbholortOrtLongitude = "A13"; //Leer sind Null (aus DoubleUtil)
        public static string PARAM_TP_AbholterminBeginn = "A11";
        public static string PARAM_TP_AbholterminEnde = "A12";


        // Zustellort
        public static string PARAM_TP_ZustellortID = "A16";  //int
        public static string PARAM_TP_ZustellortName = "A15";
        public static string PARAM_TP_ZustellortStrasse = "A18";
        public static string PARAM_TP_ZustellortLand = "A19"; //nach ISO 3166-1 alpha-2
        public static string PARAM_TP_ZustellortPlz = "A20";
        public static string PARAM_TP_ZustellortOrt = "A21";
        public static string PARAM_TP_ZustellortLatidute = "A25";
        public static string PARAM_TP_ZustellortLongitude = "A24";
        public static string PARAM_TP_ZustellterminBeginn = "A22";
        public static string PARAM_TP_ZustellterminEnde = "A23";


        // Tourenparameter
        public static string PARAM_TP_EquipmentID = "A26"; //int
        public static string PARAM_TP_TourID = "A27"; //int
        public static string PARAM_TP_Tourseqnr = "A28"; //int
        public static string PARAM_TP_Zusatztext = "A29";
        public static string PARAM_TP_UserId = "A30";
        public static string PARAM_TP_GruppenId = "A31";
        public static string PARAM_TP_SMSArt = "A32";
        public static string PARAM_TP_JobTyp = "A33";
        public static string PARAM_TP_WorkflowStatus = "A34";
        public static string PARAM_TP_DBAction = "A35";
        /// <summary>
        /// These two are DateTime fields, not codes; they start at DateTime.MinValue and, being
        /// static, hold a single value shared by all code in the process.
        /// </summary>
        public static DateTime PARAM_TP_GeplantVon;
        public static DateTime PARAM_TP_GeplantBis;

        // Transportunternehmen
        public static string PARAM_TP_TransportunternehmenName = "A41";
        public static string PARAM_TP_TransportunternehmenName2 = "A42";
        public static string PARAM_TP_TransportunternehmenID = "A43"; //int
        public static string PARAM_TP_TransportunternehmenStrasse = "A45";
        public static string PARAM_TP_TransportunternehmenLand = "A46";
        public static string PARAM_TP_TransportunternehmenPlz = "A47";
        public static string PARAM_TP_TransportunternehmenOrt = "A48";

        // Lieferant
        public static string PARAM_TP_LieferantName = "A49";
        public static string PARAM_TP_LieferantName2 = "A50";
        public static string PARAM_TP_LieferantID = "A51";  //int
        public static string PARAM_TP_LieferantStrasse = "A53";
        public static string PARAM_TP_LieferantLand = "A54";
        public static string PARAM_TP_LieferantPlz = "A55";
        public static string PARAM_TP_LieferantOrt = "A56";

        // Kunde
        public static string PARAM_TP_KundeName = "A57";
        public static string PARAM_TP_KundeName2 = "A58";
        public static string PARAM_TP_KundeID = "A59"; //int
        public static string PARAM_TP_KundeStrasse = "A61";
        public static string PARAM_TP_KundeLand = "A62";
        public static string PARAM_TP_KundePlz = "A63";
        public static string PARAM_TP_KundeOrt = "A64";

        // Rechnungsadresse
        public static string PARAM_TP_RechnungsadresseName = "A65";
        public static string PARAM_TP_RechnungsadresseName2 = "A66";
        public static string PARAM_TP_RechnungsadresseID = "A67"; //int
        public static string PARAM_TP_RechnungsadresseStrasse = "A69";
        public static string PARAM_TP_RechnungsadresseLand = "A70";
        public static string PARAM_TP_RechnungsadressePlz = "A71";
        public static string PARAM_TP_RechnungsadresseOrt = "A72";


        // Zusatzinfos
        public static string PARAM_TP_Zusatzinfo1 = "A73";
        public static string PARAM_TP_Zusatzinfo2 = "A74";
        /// <summary>
        /// A75 to A78 here are also the values of the Abholort and Zustell contact fields below, so
        /// a lookup by code alone cannot tell the two names apart.
        /// </summary>
        public static string PARAM_TP_Zusatzinfo3 = "A75";
        public static string PARAM_TP_Zusatzinfo4 = "A76";
        public static string PARAM_TP_Zusatzinfo5 = "A77";
        public static string PARAM_TP_Zusatzinfo6 = "A78";
        public static string PARAM_TP_Zusatzinfo7 = "A79";
        public static string PARAM_TP_Zusatzinfo8 = "A81";
        public static string PARAM_TP_Zusatzinfo9 = "A82";
        public static string PARAM_TP_Zusatzinfo10 = "A86";
        public static string PARAM_TP_Zusatzinfo11 = "A87";
        public static string PARAM_TP_Zusatzinfo12 = "A88";
        public static string PARAM_TP_Zusatzinfo13 = "A89";
        public static string PARAM_TP_Zusatzinfo14 = "A90";
        public static string PARAM_TP_Zusatzinfo15 = "A91";
        public static string PARAM_TP_Zusatzinfo16 = "A92";
        /// <summary>
        /// After A92 the numbering continues at A110.
        /// </summary>
        public static string PARAM_TP_Zusatzinfo17 = "A110";
        public static string PARAM_TP_Zusatzinfo18 = "A111";
        public static string PARAM_TP_Zusatzinfo19 = "A112";
        public static string PARAM_TP_Zusatzinfo20 = "A113";
        public static string PARAM_TP_Zusatzinfo21 = "A114";

        public static string PARAM_TP_FlagBarkasse = "A93"; //"0" || "1"
        public static string PARAM_TP_BetragBarkasse = "A94";
        public static string PARAM_TP_Pruefziffer = "A95";

        // Kundkontakteparameter
        public static string PARAM_TP_AbholortAP_NAME = "A75";
        /// <summary>
        /// Same value as Zusatzinfo4.
        /// </summary>
        public static string PARAM_TP_AbholortAP_TEL = "A76";

        public static string PARAM_TP_ZustellAP_NAME = "A77";
        public static string PARAM_TP_ZustellAP_TEL = "A78";

        // On-Cloud-Parameter
        public static string PARAM_TP_Ext_Adress_ID_Abholort = "A105";
        public static string PARAM_TP_Ext_Adress_ID_Zustellort = "A106";
        public static string PARAM_TP_Ext_Adress_ID_Transportunternehmen = "A107";
        public static string PARAM_TP_Ext_Adress_ID_Lieferant = "A108";
        public static string PARAM_TP_Ext_Adress_ID_Rechnungsadresse = "A109";
    }

    /// <summary>
    /// Shipment codes reuse values from the tour classes, such as A00 and A01, so a code only has
    /// meaning together with the kind of message it belongs to.
    /// </summary>
    public static class TSendungParameter
    {
        public static string PARAM_S_SendungID = "A00";
        public static string PARAM_S_TourID = "A01";  //int
        public static string PARAM_S_PosNummer = "A02";  //int
        /// <summary>
        /// A07 sits between the A06 and A08 fields that follow.
        /// </summary>
        public static string PARAM_S_DBAction = "A07";

        public static string PARAM_S_ArtikelBez = "A03";  //in Telematik A02
        public static string PARAM_S_Menge = "A04";
        public static string PARAM_S_Einheit = "A05";
        public static string PARAM_S_Zusatz = "A06";
        public static string PARAM_S_Lademittel = "A08";
        public static string PARAM_S_Ladegewicht = "A09";
        public static string PARAM_S_Ladevolumen = "A10";
        public static string PARAM_S_Lademeter = "A11";
        public static string PARAM_S_Zusatz2 = "A12";
        public static string PARAM_S_Zusatz3 = "A13";
        public static string PARAM_S_Zusatz4 = "A14";
        public static string PARAM_S_Zusatz5 = "A15";
        public static string PARAM_S_Zusatz6 = "A16";
        public static string PARAM_S_Zusatz7 = "A17";
        public static string PARAM_S_Zusatz8 = "A18";

        public static string PARAM_S_AdresseName = "A19";
        public static string PARAM_S_AdresseName2 = "A20";
        public static string PARAM_S_AdresseDetail = "A21";
        public static string PARAM_S_AdresseStr = "A22";
        public static string PARAM_S_AdresseLand = "A23";
        public static string PARAM_S_AdressePlz = "A24";
        public static string PARAM_S_AdresseOrt = "A25";
        /// <summary>
        /// Longitude takes the lower code, A26, and latitude A27.
        /// </summary>
        public static string PARAM_S_AdresseLaengengrad = "A26";
        public static string PARAM_S_AdresseBreitengrad = "A27";
    }
}
