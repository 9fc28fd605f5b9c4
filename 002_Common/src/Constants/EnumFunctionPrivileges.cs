namespace Common.Constants
{
    /// <summary>
    /// Funktionsrechte mit enum müssen als System, in der Gruppenverwaltung angelegt sein
    /// </summary>
    public enum EnumFunctionPrivileges
    {
        /// <summary>
        /// Each value is a rights identifier that must exist as a system right in group management;
        /// values are not ordered and must not be renumbered.
        /// </summary>
        ContainerbestandKorrekturfunktion = 20930,


        /// <summary>
        /// Barrechnung durchführen
        /// </summary>
        CreateBarRechnung = 20023,

        /// <summary>
        /// Temporärer Kunde erstellen
        /// </summary>
        CreateTempKunde = 11926,

        /// <summary>
        /// kein Zugriff auf den relevanten Knopf
        /// </summary>
        DisablePreisView = 19844,

        DisableAuftragKopfEdit = 20956,

        DisableDebKredKennzeichen = 11929,

        /// <summary>
        /// Verhindert, dass das Feld fakturiert im Auftrag geupdatet wird
        /// ein Auftrag oder die Auftragsposition als fakturiert zu kennzeichnen.
        /// maxrights: 1-Blockiert.
        /// DB-Name: Verhindere Fakturiert
        /// rücketzung ERP2-8828
        /// </summary>
        DisableFakt = 11923,

        DisableFakturiertePosEdit = 20955,

        DisablePreisEdit = 11925,

        DisableWSEdit = 19020,

        EfbKontrollenDurchfuehren = 20160,

        EnablePortalKonfiguration = 19725,

        EnableRGAbschluss = 11930,

        NeueAuftraegeTrotzKreditlimit = 20937,

        NeueAuftragPosTrotzAbschluss = 20990,

        /// <summary>
        /// übernimmt die Funktion des Setzens von fakturiert/OhneBerechnung.
        /// </summary>
        SetOhneBerechnung = 11927,

        /// <summary>
        /// setzt den Auftragsstatus on Storno und die dazugehörigen Positionen
        /// </summary>
        SetStornoAuftrag = 11928,

        BgsPruefungZulassen = 21155,

        AltdatenExport = 21328,

        RemoveVertragFromIDKarte = 22328
    }
}
