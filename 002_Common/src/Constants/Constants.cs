/*
 * Gathers shared constants: workflow and step IDs, payment and filter kinds, map keys, status
 * codes, job codes, container actions, document codes and two plain data structs. Enum values are
 * explicit, so a value depends on its initializer and not on member order. The string and int
 * members are compile-time consts, which C# copies into each calling assembly, so a changed value
 * reaches a caller only when that caller is rebuilt.
 */
using CommonFramework;
namespace Common.Constants
{
  #region Constants

  /// <summary>
  /// All step IDs are distinct, so each number names exactly one member when converted back or
  /// printed with ToString.
  /// </summary>
  public enum EnumWorkFlowID
  {
    Vorkasse = 3,
    MaterialOK = 4,

    //COMMON
    Overview = 100101, //Universm, Base
    Bemerkung = 200101, //Base
    Unterschrift = 900102, //Base
    Bilder = 200102,//Base
    Services = 400101,//Base

    // CONTAINER FORM
    Container = 401101,
    Summary = 900101,

    // GEPLANTE CONTAINER
    GeplanteContainer = 401103,
    GeplanteContainerAbholen = 401203,
    GeplanteContainerStellen = 401303,
    GeplanteContainerLeeren = 401403,
    StornoGrund = 401502,
    ContainerBemerkung = 401505,
    ContainerAbholen = 410101,
    ContainerStellen = 411101,
    ContainerLeeren = 412101,
    Auftragsbewertung = 900104,
    Emailadresse = 900125,


    // CTrace (Digitalisierte Auftragsverfolgung)
    CTraceData = 400104,
  }

  /// <summary>
  /// Because of the gaps between values, casting an arbitrary integer can give a value that matches
  /// no member; Enum.IsDefined detects this.
  /// </summary>
  public enum EnumWorkFlows
  {
    MainWorkFlow = 25,
    SubWorkFlow = 63,
    ContainerWorkFlow = 98,
    DisposalrWorkFlow = 176,
    CTraceWorkFlow = 228,
    KatalogWorkFlow = 349,
  }

  /// <summary>
  /// An unset field of this type defaults to 0, which is Bar, not BitteWaehlen at 10.
  /// </summary>
  public enum EnumZahlungsart
  {
    Bar = 0,
    Scheck = 1,
    Ueberweisung = 2,
    Bankeinzug = 3,
    EC = 4,
    PayPal = 5,
    BitteWaehlen = 10,
  }

  public enum EnumZusatzFilterTyp
  {
    None = 0,
    KrwSchleuse = 1,
    FormularVersand = 2,
  }

  /// <summary>
  /// Provider keys as upper-case strings; comparing with == is ordinal and case-sensitive.
  /// </summary>
  public static class GeoMapTypes
  {
    public const string MAPPOINT = "MAPPOINT";
    public const string OPENSTREETMAP = "OPENSTREETMAP";
    public const string HEREMAP = "HEREMAP";
    public const string PTV = "PTV";
  }

  /// <summary>
  /// Being a struct, it is copied on assignment, and its default holds code 0 and a null string.
  /// </summary>
  public struct ErrorItem
  {
    public int errorCode;
    public string errorString;
  }

  /// <summary>
  /// Plain int constants rather than an enum, so any integer is accepted and nothing checks its
  /// range. The first block runs 0 to 20, skipping 4, 16 and 18, and then jumps to 99.
  /// </summary>
  public static class GlobalTelematikStatus
  {
    public const int Versendbar = 0;
    public const int SendeFehler = 1;
    public const int Gesendet = 2;
    public const int AuftragAngenommen = 3;
    public const int KundeAnkunft = 5;
    public const int Ankunft = 6;
    public const int Transportmittel = 7;
    public const int Auftragsbeginn = 8;
    public const int BeginnWartezeit = 9;
    public const int BeginnBeladung = 10;
    public const int EndeWartezeit = 11;
    public const int BeginnEntladung = 12;
    public const int EndeEntladung = 13;
    public const int Abfahrt = 14;
    public const int Erledigt = 15;
    public const int AuftragErledigt = 17;
    public const int AuftragAbgebrochen = 19;
    public const int KorrekturBenoetigt = 20;
    public const int WirdVersendet = 99;

    // Import Status
    public const int Angelegt = 100;
		/// <summary>
		/// The import codes are hundreds from 100 to 800, with 801 and 802 next to ImportFehler;
		/// WirdGeloescht (2000) and WirdStorniert (7000) are Geloescht and Storniert multiplied by
		/// ten.
		/// </summary>
		public const int Geloescht = 200;
		public const int WirdGeloescht = 2000;
    public const int Gesperrt = 300;
    public const int FehlerBeimAnlegen = 400;
    public const int IDVorhanden = 500;
    public const int Archiviert = 600;
    public const int Storniert = 700;
    public const int ImportFehler = 800;
    public const int Abweichung = 801;
    public const int AbweichungBestaetigt = 802;
    public const int WirdStorniert = 7000;
  }

  /// <summary>
  /// A mutable value type with public fields, so a copy passed by value can change without
  /// affecting the caller's instance; its ints default to 0 and its strings to null.
  /// </summary>
  public struct Instructions
  {
    public int cmd;     //Command
    public int ID;      //ID
    public string column;//Spalte
    public string searchString;//Suchstring, Parameter
    public int searchMethod;//SucheStatus
    public int ColID;       //ColID
    public int count;       //Count
    public int offset;      //Offset

    public int opt1;
    public int opt2;
    public string chooseFunction; //Auswahlfunktion für die Rückgabe in der Auswahlform
  }

  /// <summary>
  /// Codes are strings, and several share a value: Abholung and Entsorgung are both "20",
  /// Zustellung and Ausfuhr both "21", Leerung and Umleerer both "33". A code string alone
  /// therefore cannot say which name produced it.
  /// </summary>
  public static class JobTyp
  {
    // AuftragsArten
    public const string Abholung = "20";
    public const string Zustellung = "21";
    public const string Leerfahrt = "22";

    public const string Aufstellung = "30";
    public const string Einziehung = "31";
    public const string Tausch = "32";
    public const string Leerung = "33";
    public const string Umleerung = "34";
    public const string UmleerungEntsorgung = "35";

    public const string GEinziehung = "41";
    public const string GTausch = "42";
    public const string GLeerung = "43";

    // Anlockung
    public const string Sattel = "38";

    // SericeBereich MSM
    public const string SericeAuftrag = "2";

    public const string Entsorgung = "20";
    
    public const string Ausfuhr = "21";
    public const string Umleerer = "33";

    /// <summary>
    /// MSM_Abholen, MSM_Tausch and MSM_Leeren equal the TContainerAktion strings Abholen, Tauschen
    /// and Leeren.
    /// </summary>
    public const string MSM_Anliefern = "Anliefern";
    public const string MSM_Abholen = "Abholen";
    public const string MSM_Tausch = "Tauschen";
    public const string MSM_Leeren = "Leeren";
    public const string MSM_Text = "siehe Text";
    public const string MSM_Beladen = "Beladen";
    public const string MSM_Entladen = "Entladen";

    public const string MOBA_ZusatzAktion = "Zusatz-Aktion";
    public const string MOBA_ContainerDaten = "ContainerDaten";
  }

  /// <summary>
  /// These numbers overlap GlobalTelematikStatus: 10 means Abglehnt here but BeginnBeladung there.
  /// A status is therefore only meaningful together with the class it was read from.
  /// </summary>
  public static class MSMGlobalTelematikStatus
  {
    // Status im ASP EventMsg.State
    public const int Empfangen = 0;
    public const int Abglehnt = 10;
    public const int Unterbrochen = 31;
    public const int Abgebrochen = 32;
    public const int VorbereitenLaden = 39;	//Task wurde in einen Auftrag umgewandelt
    public const int LadeAdresseAnfahrtZumZiel = 40;
    public const int LadeAdresseAmZielAngekommen = 41;
    public const int LadeAdresseAuftragBeendet = 44;

    /// <summary>
    /// This run mirrors the LadeAdresse run ten higher at each position: 39 to 49, 40 to 50, 41 to
    /// 51 and 44 to 54.
    /// </summary>
    public const int AuftragVorbereiten = 49;
    public const int AnfahrtZumZiel = 50;
    public const int AmZielAngekommen = 51;
    public const int AuftragBeendet = 54;
  }

  public static class TContainerAktion
  {
    public const string Stellen = "Stellen";
    public const string Abholen = "Abholen";
    public const string Tauschen = "Tauschen";
    public const string Leeren = "Leeren";
    public const string Bestand = "Bestand";
    public const string Umleeren = "Umleeren";
    public const string UmleerenEntsorgen = "UmleerenEntsorgen";
    public const string Direktbeladung = "Direktbeladung";
    public const string NotDefined = "NotDefined";
  }

  public static class TDocumentTypes
  {
    public const string Auftrag = "AU";
    public const string Wiegeschein = "WS";
    public const string Afalldatenblatt = "ADB";
  }
 #endregion
}
