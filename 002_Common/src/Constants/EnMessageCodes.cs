/*
 * Assigns a fixed int code to each user message, prompt or answer word, grouped by value. 99 to
 * 103 hold free text and record modes, 120 to 124 answer words, 201 to 205 record editing and
 * confirmations, and 501 to 585 business-rule checks. Three outliers sit above 19000. No member is
 * 0, so an unset EnMessageCodes value matches no name.
 */
namespace Common.Constants
{
    public enum EnMessageCodes
    {
        /// <summary>
        /// Freitext at 99 sits just below the 100 block and is the lowest code in the enum.
        /// </summary>
        Freitext = 99,
        Bearbeiten = 100,
        Neu = 101,
        Ansicht = 102,
        KeineDaten = 103,

        /// <summary>
        /// Speichern to Nein form one contiguous run from 120 to 124; nothing is assigned between
        /// 125 and 200.
        /// </summary>
        Speichern = 120,
        Abbrechen = 121,
        Verwerfen = 122,
        Ja = 123,
        Nein = 124,

        /// <summary>
        /// These cover a record in edit mode, a record held by another user, and the delete and
        /// save confirmations.
        /// </summary>
        DatensatzInBearbeitungsmodus = 201,
        DatensatzWirdVonBenutzerBearbeitet = 202,
        BenutzerMoechteDatensatzBearbeiten = 203,
        MoechtenSieDiesenDatensatzWirklichLoeschen = 204,
        DatenWurdenGeaendertMoechtenSieSpeichern = 205,

        /// <summary>
        /// The 500 block has holes: 503, 504, 522, 528, 529, 532 to 534, 537 to 539, 547 and 569
        /// have no member, so casting those ints gives unnamed values.
        /// </summary>
        AbgelaufeneEntsorgungsnachweiseDuerfenNichtUebernommenWerden = 501,
        /// <summary>
        /// Pflichtfeld XY muss gefüllt sein.
        /// </summary>
        PflichtfeldIstLeer = 502,
        GenehmigteMengeInBegleitscheinUeberschritten = 505,
        BenutzerExistiertBereits = 506,
        BenutzergruppeExistiertBereits = 507,
        BegleitscheinnummerExistiertBereits = 508,
        LizenzenDuerfenNurVon2RBearbeitetWerden = 509,
        SollenWiegescheineMitAktualisiertWerden = 510,
        SollenLeistungenAktualisiertWerden = 511,
        SollPreisFuerKundeInKundenpreislisteUebernommenWerden = 512,
        Mindestens2KundenInPositionenWeichenVoneinanderAb = 513,
        SollDasLeergewichtUebernommenWerden = 514,
        VorzeichenDesPreisesGeaendertSachkontoUndMwstSchluesselNeuZiehen = 515,
        VorwarnfristIstAbgelaufen = 516,
        AuslastungVonProzentUeberschritten = 517,
        SummeGewichteMussGleichGesamtgewichtSein = 518,
        SortiergewichtIstUngleichGewichtInLeistung = 519,

        /// <summary>
        /// Das Kreditlimit dieses Kunden wurde erreicht. Soll der Auftrag dennoch abgeschlossen werden?
        /// </summary>
        KreditlimitWurdeErreicht = 520,
        SortierlisteHatKeinenEintrag = 521,
        MoechtenSieWirklichAbbrechen = 523,
        BenutzerDarfKeineAuftraegeFreigeben = 524,
        AuftragOhneBerechnungDarfNichtFreigegebenWerden = 525,
        TUEVIstAbgelaufen = 526,
        StoffwegDerLeistungStimmtNichtUeberein = 527,
        VerstossGegenRegulaerenAusdruck = 530,
        SummeVonDruckenUndBuchenStimmtNichtUeberein = 531,
        BlockbearbeitungErfolgreichAusgefuehrt = 535,
        LeistungIstKeineMaterialleistung = 536,
        GesperrteAddressenDuerfenNichtUebernommenWerden = 540,
        LeistungMitLagerbestandsfuehrungOhneLagerort = 541,
        /// <summary>
        /// This identifier contains the letter ü, which C# allows; references must use that exact
        /// spelling, unlike neighbouring names that write ue.
        /// </summary>
        AktionWurdeErfolgreichAusgeführt = 542,
        SollDruckpositionInBuchungspositionUebernommenWerden = 543,
        AuftragKannNurAbgeschlossenWerdenWennFeldOhneBerechnungGesetzt = 544,
        HerkunftsstelleKannNichtAlsKundeUebernommenWerden = 545,
        ZuDerLeistungExistierenMehrereAVV = 546,
        EntsorgungsnachweisnummerExistiertBereits = 548,
        AuftragKannNichtGespeichertWerdenWeilVertragNichtFreigegeben = 549,
        FahrzeugIstNichtVerfuegbar = 550,
        KontrollverwiegungDarfNichtFreigegebenWerden = 551,
        AngeboteDuerfenNichtInVerwiegungGezogenWerden = 552,
        PeriodeDerRechnungKleinerGeschlossenePeriodeInMandanteneinstellungen = 553,
        GruppeUndNummerExistierenBereits = 554,
        StatusAbfallbehandlungLagerungAbgeschlossenDarfNichtSpeichern = 555,
        LeergewichtInWiegescheinUebernehmen = 556,
        ErstesGewichtKleinerZweitesGewichtStoffwegPruefen = 557,
        AnnahmedatumBegleitpapierUngleichErledigungsdatumAuftrag = 558,
        LeistungNachweispflichtigBGSUESAnlegen = 559,
        SummeMengenGroesser100ProzentWiegeschein = 560,
        AuftragNichtSpeicherbarWegenAbgelaufenerNachweise = 561,
        GueltigkeitsdauerVertragAbgelaufen = 562,
        EinheitenStimmenNichtTrotzdemUmbuchen = 563,
        DatensatzEnthaeltFakturiertenAuftragDarfNichtDupliziertWerden = 564,
        VerknuepfungZwischenKundeUndAnschriftHerstellen = 565,
        UebergabedatumBegleitpapierUngleichErledigungsdatumAuftrag = 566,
        WievieleKopienSollenErzeugtWerden = 567,
        Kopieren = 568,
        NichtGenehmigteNachweiseDuerfenNichtUebernommenWerden = 570,
        Hinweis = 571,
        EfBZertifikatNichtMehrGueltig = 572,
        KeineBerechtigungNeueRechnungZuErstellen = 573,
        RechnungAlsBezahltMarkieren = 574,
        GesperrteLeistungenDuerfenNichtUebernommenWerden = 575,
        KassenbuchAbschliessen = 576,
        OptionOhneBerechnungImAuftragSetzen = 577,
        StatusAuftragspositionAufFreigegebenZuruecksetzen = 578,
        VerknuepfungHerstellen = 579,
        VerknuepfteBegleitpapiereLoeschen = 580,
        RechnungNichtSpeicherbarWeilVertragNichtFreigegeben = 581,
        VerwertnummerNichtVorhandenEntsorgernummerUebernehmen = 582,
        AuftragImWiegescheinUeberschreiben = 583,
        /// <summary>
        /// These two English-named codes continue the same 500 range as the German-named ones.
        /// </summary>
        FibuDeleteFiles = 584,
        MandantAlreadyExists = 585,
        /// <summary>
        /// The last three codes jump to 19489, 19594 and 20090, so a range test such as 501 to 599
        /// would not match them.
        /// </summary>
        DoppelterAuftragFuerVertrag = 19489,
        DoppelteAdresseSpeichern = 19594,
        WiegescheineOhneBehaeltergewichtSpeichern = 20090,
    }
}
