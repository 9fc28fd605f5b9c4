/// <summary>
/// Global enums declared outside any namespace, each binding names to fixed integer codes. Several
/// enums leave gaps in their numbering, so code that stores or compares these numbers must use the
/// listed values rather than assume a continuous range.
/// </summary>
public enum EnumAdditionalDataColumns {
    None = 0,
    Mengengutschein = 1,
    MengengutscheinAbzug = 2,
}
public enum EnumAppDokumentTyp {
    NotDefined = 0,
    BGS = 1,
    UNS = 2,
    RECHNUNG = 3,
    LIEFERSCHEIN = 4,
    PDF = 5,
    JPEG = 6,
    PNG = 7,
    GIF = 8,
    BMP = 9,
}
public enum EnumAuftragParameter {
    VertragMatch = 0,
    VertragObligation = 1,
    HofAppMeldung = 2,
    AuftragAppMeldung = 3,
}
public enum EnumDateiAnhangTyp {
    PDF = 0,
    PNG = 1,
    JPG = 2,
    MSG = 3,
    XLSX = 4,
    TXT = 5,
    /// <summary>
    /// ANY is set apart at 100, away from the consecutive file types 0 to 5.
    /// </summary>
    ANY = 100,
}
public enum EnumDatevUebertragungsstatus {
    None = 0,
    CsvDoneMissingPdf = 1,
    Success = 2,
    Error = 3,
}
public enum EnumDispoSelectedNodeAfterDrop {
    LETZTESZIEL = 0,
    LETZTESELEKTION = 1,
}
public enum EnumExtendedFilterModule {
    Undefined = 0,
    Addressen = 1,
    AnalyseKopf = 2,
    Leistungen = 3,
}
/// <summary>
/// Status codes have gaps: 0 and 1, then 10, 30, 40 and 50.
/// </summary>
public enum EnumMailAlmeliaStatus {
    Offen = 0,
    Empfangen = 1,
    Imported = 10,
    Warnung = 30,
    BereitsImportiert = 40,
    Fehlerhaft = 50,
}
public enum EnumMehrwertsteuerArt {
    Bruttokontierung = 0,
    Umsatzsteuer = 1,
    Nettokontierung = 2,
}
/// <summary>
/// Only None is defined, so every message currently has subtype 0.
/// </summary>
public enum EnumMessageSubType {
    None = 0,
}
public enum EnumMessageType {
    Information = 0,
    Warning = 1,
    Error = 2,
    Exception = 3,
    Request = 4,
    Loeschen = 5,
}
public enum EnumStoffweg {
    Eingang = 0,
    Ausgang = 1,
    Strecke = 2,
    Makler = 3,
    Fremdverwiegung = 4,
    Ablehnung = 5,
    Leer = 6,
    Kontrollverwiegung = 7,
    Handel = 8,
    Einkauf = 9,
    Verkauf = 10,
}
/// <summary>
/// Zero stands for no result yet; the other codes report success, failure or a specific rejection
/// reason.
/// </summary>
public enum EnumUploadResult {
    None = 0,
    Success = 1,
    Error = 2,
    FileTooBig = 3,
    FileEmpty = 4,
    Uploading = 5,
    DirectoryNotSupported = 6,
    FileTypeUnsupported = 7,
}
public enum EnumUserSettingCode {
    ModulHilfeButton = 0,
    ShowUpdateNotes = 1,
    LastSeenPatchNotes = 2,
    TBaseListGroupedLayout = 3,
    TBaseListGroupedFilterChoice = 4,
    TBaseListGroupedGroupChoice = 5,
    TBaseListGroupedPreset = 6,
    AppLoginToken = 7,
    AppRefreshToken = 8,
    AusgeblendeteLagerorte = 9,
    EntAuftragOptimalContainerdetails = 10,
    FakturierungErzeugenAktuellePreise = 11,
    AnnahmeDispoAnsicht = 12,
    TempPassword = 13,
}
/// <summary>
/// Uses the same names and values as EnumMailAlmeliaStatus: 0, 1, 10, 30, 40 and 50.
/// </summary>
public enum EnumWMEWiegescheinExportStatus {
    Offen = 0,
    Empfangen = 1,
    Imported = 10,
    Warnung = 30,
    BereitsImportiert = 40,
    Fehlerhaft = 50,
}
