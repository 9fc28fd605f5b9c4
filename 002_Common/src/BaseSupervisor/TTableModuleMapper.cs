/*
 * Translates between two naming schemes for the same entries: internal module names such as "TADB"
 * and table names such as "Abfalldatenblatt". It also returns fixed catalogues of each.
 * GetTableName and GetInternalModuleName lowercase their argument and pick a hard-coded case.
 * Matching therefore ignores letter case, while results come back with the exact spelling written
 * in each case. Unknown names fall back to SYSTEM_TABLE or SYSTEM_MODULE instead of throwing. The
 * class keeps no state: the two switches and the two list literals are separate tables that agree
 * only where their entries were written to agree.
 */
using System;
using System.Collections.Generic;

namespace Common.BaseSupervisor
{
    /// <summary>
    /// Holds only constants and static methods, so callers use it through the type name and never
    /// create an instance. No member reads or writes shared mutable data. The order and number of
    /// calls therefore never change a result; the only outside influence is the current culture
    /// used by ToLower.
    /// </summary>
    public class TTableModuleMapper
    {
        /// <summary>
        /// Fallback that GetInternalModuleName returns for any table name it has no case for.
        /// Because it is a const, its text is copied into every assembly that references it when
        /// that assembly is compiled. Changing the value therefore only reaches callers that are
        /// rebuilt. Comparing a result against this constant is the only way a caller can tell that
        /// the name was not recognised.
        /// </summary>
        public const string SYSTEM_MODULE = "SystemModule";
        /// <summary>
        /// Fallback that GetTableName returns. The two fallbacks map onto each other.
        /// GetTableName(SYSTEM_MODULE) lowercases to "systemmodule", which has no case, so it
        /// returns "SystemTable". GetInternalModuleName(SYSTEM_TABLE) likewise lowercases to
        /// "systemtable" and returns "SystemModule". A caller that round-trips a miss ends up
        /// holding the other constant rather than an exception.
        /// </summary>
        public const string SYSTEM_TABLE = "SystemTable";

        /// <summary>
        /// Maps an internal module name to its table name. Matching ignores case only because the
        /// argument is lowercased and every label below is written in lower case; a label
        /// containing an upper-case letter could never match. The result keeps the casing written
        /// in the case, so "TADB", "tadb" and "TaDb" all give "Abfalldatenblatt". A null argument
        /// throws NullReferenceException from ToLower before any case is tried. An empty string
        /// matches no label and gives SYSTEM_TABLE.
        /// </summary>
        public static string GetTableName(string InternalModuleName)
        {
            switch (InternalModuleName.ToLower())
            {
                // The module name is much shorter than the table name, so the table name cannot be
                // built by dropping the leading T. GetInternalModuleName's "abfalldatenblatt" case
                // returns "TADB", so this pair converts in both directions. Every non-obvious pair
                // in this switch depends on a matching hand-written case in the other switch in
                // the same way.
                case "tadb":
                    return "Abfalldatenblatt";
                case "tabfalldatenblattanlagen":
                    return "AbfalldatenblattAnlagen";
                case "tabfalldatenblattansprechpartner":
                    return "AbfalldatenblattAnsprechpartner";
                case "tabfalldatenblattposition":
                    return "AbfalldatenblattPosition";
                case "tabfalle":
                    return "Abfalle";
                case "tabrechnungsgruppe":
                    return "Abrechnungsgruppe";
                case "tabrechnungsgruppierung":
                    return "Abrechnungsgruppierung";
                case "tabteilung":
                    return "Abteilung";
                case "taddressen":
                    return "Addressen"; 
                case "taddressenverknuepfungen":
                    return "AddressenVerknuepfungen";
                case "taddresssync":
                    return "AddressSync";
                case "tadressgeocoding":
                    return "AdressGeocoding";
                case "tadressherkunft":
                    return "AdressHerkunft";
                // Casing in the reverse switch can differ from the input written here. "adr"
                // returns "TAdr", not "TADR", and "avv" returns "TAvv". Both still reach this
                // switch's labels because the input is lowercased. Callers that compare module
                // names with case-sensitive equality must expect either spelling for "TAdr",
                // "TAvv", "TCrm", "TEn" and "TOecd".
                case "tadr":
                    return "ADR";
                case "tadrinput":
                    return "ADRInput";
                // The table name carries a suffix that the module name lacks: "TAGS" becomes
                // "AGSBescheid". The reverse case "agsbescheid" restores "TAGS". A caller passing
                // "AGS" as a table name gets SYSTEM_MODULE, because no reverse label is that
                // short.
                case "tags":
                    return "AGSBescheid";
                case "taktart":
                    return "AktArt";
                case "takontozahlungen":
                    return "AKontoZahlungen";
                case "taktherkunft":
                    return "AktHerkunft";
                case "taktionlog":
                    return "AktionLog";
                // The input spelling "taktivitat" differs from the output "Aktivitaet". The
                // reverse switch matches "aktivitaet" and returns "TAktivitat". The two spellings
                // are tied together only through these two cases, so editing either one alone
                // breaks the round trip.
                case "taktivitat":
                    return "Aktivitaet";
                case "taktsparte":
                    return "AktSparte";
                case "takttyp":
                    return "AktTyp";
                case "talphaimport":
                    return "AlphaImport";
                case "taktzustand":
                    return "AktZustand";
                // TAnalyse maps to "AnalyseKopf", not "Analyse". GetInternalModuleName turns
                // "analysekopf" back into "TAnalyse". A caller that looks up table "Analyse"
                // directly gets SYSTEM_MODULE, because only the Kopf form has a label.
                case "tanalyse":
                    return "AnalyseKopf";
                case "tanalysenart":
                    return "AnalysenArt";
                case "tanalyseeinstufung":
                    return "AnalyseEinstufung";
                case "tanalyseparameter":
                    return "AnalyseParameter";
                case "tanalyseparameterpreisliste":
                    return "AnalyseParameterPreisliste";
                case "tanalyseparametertyp":
                    return "AnalyseParameterTyp";
                case "tanalyseppkanlieferungsform":
                    return "AnalysePPKAnlieferungsform";
                case "tanalyseppkfarbe":
                    return "AnalysePPKFarbe";
                case "tanalyseppkverschmutzung":
                    return "AnalysePPKVerschmutzung";
                case "tanlagen":
                    return "Anlagen";
                case "tanlagenteil":
                    return "Anlagenteil";
                case "tanlieferungsform":
                    return "Anlieferungsform";
                case "tannahmedispo":
                    return "AnnahmeDispo";
                case "tannahmedisposettings":
                    return "AnnahmeDispoSettings";
                case "tansprechpartner":
                    return "Ansprechpartner";
                case "tansposition":
                    return "AnsPosition";
                case "tarbeitsplatz":
                    return "Arbeitsplatz";
                case "tarbeitsplatzgruppe":
                    return "Arbeitsplatzgruppe";
                case "tas400bsbadimport":
                    return "AS400BSBAdImport";
                case "tas400bsblsimport":
                    return "AS400BSBLsImport";
                case "tauftragappstatus":
                    return "AuftragAppStatus";
                case "tauftragdebug":
                    return "AuftragDebug";
                case "tauftragexport":
                    return "AuftragExport";
                case "tauftraggenerator":
                    return "AuftragGenerator";
                // From module TAuftragPos this gives "AuftragPos". GetInternalModuleName, however,
                // maps "auftragpos" to "TDispoPosHeader", not back to "TAuftragPos". Tracing
                // GetInternalModuleName(GetTableName("TAuftragPos")) therefore yields
                // "TDispoPosHeader". Code that expects a round trip to return its input cannot
                // rely on that for this entry.
                case "tauftragpos":
                    return "AuftragPos";
                case "tauftragtyp":
                    return "AuftragTyp";
                case "tauftragxlsimport":
                    return "AuftragXlsImport";
                case "tavv":
                    return "AVV";
                case "tavalmapping":
                    return "AVALMapping";
                case "tbaustelle":
                    return "Baustelle";
                case "tbankleitzahlen":
                    return "Bankleitzahlen";
                case "tbefoerderungspapiere":
                    return "Befoerderungspapiere";
                case "tbehandlung":
                    return "Behandlung";
                case "tbehpreisliste":
                    return "BehPreisliste";
                case "tbemerkungfaktura":
                    return "BemerkungFaktura";
                case "tbestellnummer":
                    return "BestellNummer";
                case "tbestellung":
                    return "Bestellung";
                case "tbetriebstagebuch":
                    return "Betriebstagebuch";
                case "tbezahlprozess":
                    return "BezahlProzess";
                case "tbgs":
                    return "BGS";
                // Case placement only affects reading. This case sits among the B entries but
                // matches like any other, and its reverse label "mivitecimport" sits among the R
                // entries of GetInternalModuleName. New cases can go anywhere inside the switch
                // without changing any result.
                case "tmivitecimport":
                    return "MivitecImport";
                case "tbranche":
                    return "Branche";
                case "tbuchungsprotokoll":
                    return "Buchungsprotokoll";
                case "tbundesland":
                    return "Bundesland";
                // Module and table spellings can differ in more than the T prefix. "TBusinesUnit"
                // becomes "BusinessUnits". The reverse case "businessunits" returns the module
                // spelling exactly as written here. Neither name can be derived from the other by
                // rule.
                case "tbusinesunit":
                    return "BusinessUnits";
                 case "tbetriebsstaette":
                    return "Betriebsstaette";
                // The next two table names are not the module name without its T: "TCacheViewer"
                // gives "CacheView" and "TCertificates" gives "Certificat".
                // GetInternalModuleName's "cacheview" and "certificat" cases close each loop.
                case "tcacheviewer":
                    return "CacheView";
                case "tcertificates":
                    return "Certificat";
                case "tchancen":
                    return "Chancen";
                case "tchargen":
                    return "Chargen";
                case "tchargensettings":
                    return "ChargenSettings";
                // Here the Charge modules map onto differently named tables. "TChargenMinimal"
                // gives "ChargenBuchung", and the Pos, PPV and PB variants below gain or change
                // suffixes. Each has a reverse case returning the original module:
                // "chargenbuchung", "chargenanalysecharakterisierung", "chargenppvpos" and
                // "chargenpbpos".
                case "tchargenminimal":
                    return "ChargenBuchung";
                case "tchargenanalyse":
                    return "ChargenAnalyse";
                case "tchargenanalysepos":
                    return "ChargenAnalyseCharakterisierung";
                case "tchargenppv":
                    return "ChargenPPVPos";
                case "tchargenpb":
                    return "ChargenPBPos";
                case "tchargenzuordnung":
                    return "ChargenZuordnung";
                case "tcheckliste":
                    return "Checkliste";
                case "tchecklisteoptionen":
                    return "ChecklisteOptionen";
                case "tcontainer":
                    return "Container";
                case "tcontainergroup":
                    return "ContainerGroup";
                case "tcontainertyp":
                    return "ContainerTyp";
                case "tcontainerliste":
                    return "ContainerListe";
                // TContainerBestand maps to "ContainerBestandsliste". GetAllTableNames lists both
                // "ContainerBestand" and "ContainerBestandsliste", but only the longer name has a
                // reverse case. GetInternalModuleName("ContainerBestand") therefore returns
                // SYSTEM_MODULE, while GetInternalModuleName("ContainerBestandsliste") returns
                // "TContainerBestand".
                case "tcontainerbestand":
                    return "ContainerBestandsliste";
                case "tcounters":
                    return "Counters";
                case "tcounterdefinition":
                    return "CounterDefinition";
                case "tcommserverpartnerschaft":
                    return "CommServerPartnerschaft";
                case "tcoupon":
                    return "Coupon";
                case "tcrm":
                    return "CRM";
                // Singular module, plural table: TCronJob gives "CronJobs". The reverse label is
                // the plural "cronjobs", so a caller passing "CronJob" as a table name gets
                // SYSTEM_MODULE.
                case "tcronjob":
                    return "CronJobs";
                case "tcustomlist":
                    return "CustomList";
                // TDA maps to "Deklarationsanalyse", and the reverse case "deklarationsanalyse"
                // returns "TDA". As with TADB, no rule leads from one name to the other; only this
                // pair of cases does.
                case "tda":
                    return "Deklarationsanalyse";
                case "tdatatypeselector":
                    return "DataTypeSelector";
                case "tdatumspreis":
                    return "DatumsPreis";
                case "tdavidappeingang":
                    return "DavidAppEingang";
                case "tdavidappquittung":
                    return "DavidAppQuittung";
                case "tdavidportal":
                    return "DavidPortal";
                case "tdavidportalschleuse":
                    return "DavidPortalSchleuse";
                case "tdashboard":
                    return "Dashboard";
                case "tdinnorm":
                    return "DINNorm";
                // Root suffixes appear here: TDispo gives "DispoRoot" and TDbLogging gives
                // "DbLogRoot". The reverse labels "disporoot" and "dblogroot" include the suffix,
                // so a table name of "Dispo" alone falls back to SYSTEM_MODULE.
                case "tdispo":
                    return "DispoRoot";
                case "tdblogging":
                    return "DbLogRoot";
                case "tdispoheader":
                    return "DispoHeader";
                // The reverse switch sends both "dispoposheader" and "auftragpos" to
                // "TDispoPosHeader". Two table names therefore lead to this module, but this case
                // produces only "DispoPosHeader". A table name of "AuftragPos" becomes
                // "DispoPosHeader" after going to the module and back.
                case "tdispoposheader":
                    return "DispoPosHeader";
                case "tdispokalender":
                    return "DispoKalender";
                case "tdispoplan":
                    return "DispoPlan";
                case "tdispoplansettings":
                    return "DispoPlanSettings";
                case "tdivers1":
                    return "Divers1";
                case "tdivers2":
                    return "Divers2";
                case "tdivers3":
                    return "Divers3";
                case "tdivers4":
                    return "Divers4";
                case "tdivers5":
                    return "Divers5";
                case "tdivers6":
                    return "Divers6";
                case "tdivers7":
                    return "Divers7";
                case "tdiwasskommunikation":
                    return "DiwassKommunikationRoot";
                // TDokument gives the plural "Dokumente", and the reverse label "dokumente"
                // returns it. The next case's result, "DokumentenArt", has no label in
                // GetInternalModuleName, so converting that table name back gives SYSTEM_MODULE.
                case "tdokument":
                    return "Dokumente";
                case "tdokumentenart":
                    return "DokumentenArt";
                // TDMSViewer gives the bare "DMS", and the reverse case "dms" returns
                // "TDMSViewer". A caller passing "DMSViewer" as a table name gets SYSTEM_MODULE.
                case "tdmsviewer":
                    return "DMS";
                case "tdrucker":
                    return "Drucker";
                case "tdruckertreiber":
                    return "DruckerTreiber";
                case "teanvausgang":
                    return "EanvAusgang";
                case "teanveingang":
                    return "EanvEingang";
                case "teanvimport":
                    return "EanvImport";
                case "teanvkontrollliste":
                    return "EanvKontrollListe";
                case "teanvmitteilung":
                    return "EanvMitteilung";
                case "teanvquittung":
                    return "EanvQuittung";
                case "teanvsig":
                    return "EanvSig";
                // The table names in these two cases carry suffixes (Root, Filter) that the module
                // names lack. The reverse labels "edmbilanzroot" and "edminterfacefilter" include
                // those suffixes, so the shorter forms are not recognised as table names.
                case "tedmbilanz":
                    return "EdmBilanzRoot";
                case "tedminterface":
                    return "EdmInterfaceFilter";
                // TEGF gives "EGFDokument", and the reverse label "egfdokument" returns "TEGF".
                // Looking up table "EGF" gives SYSTEM_MODULE.
                case "tegf":
                    return "EGFDokument";
                case "teingrechnung":
                    return "EingRechnung";
                case "teingrechnungimport":
                    return "EingRechnungImport";
                case "temaillog":
                    return "EmailLogRoot";
                case "temailparameter":
                    return "EmailParameter";
                case "ten":
                    return "EN";
                case "tenadr":
                    return "EnADR";
                case "tentauftrag":
                    return "EntAuftrag";
                case "tentauftragpos":
                    return "EntAuftragPos";
                case "tentauftragoptimal":
                    return "EntAuftragOptimal";
                case "tentweg":
                    return "EntWeg";
                case "terpinvoiceexport":
                    return "ERPInvoiceExport";
                // TErzAuftrag maps to plain "Auftrag", and the reverse case "auftrag" returns
                // "TErzAuftrag". No module named "TAuftrag" appears anywhere in this class, so a
                // table name of "Auftrag" always leads to TErzAuftrag.
                case "terzauftrag":
                    return "Auftrag";
                case "terzfibu":
                    return "ErzFibu";
                // TExport gives "DataExport", and timport further down gives "DataImport". The
                // reverse switch uses the Data-prefixed labels, so "Export" and "Import" as table
                // names fall back to SYSTEM_MODULE.
                case "texport":
                    return "DataExport";
                case "textendedfilter":
                    return "ExtendedFilter";
                case "teinbauweise":
                    return "Einbauweise";
                case "tfahrer":
                    return "Fahrer";
                case "tfahrzeuge":
                    return "Fahrzeuge";
                case "tfahrzeugtyp":
                    return "Fahrzeugtyp";
                case "tfakturafilter":
                    return "FakturaFilter";
                case "tfeiertage":
                    return "Feiertage";
                case "tfibu":
                    return "Fibu";
                case "tformularoprtimierung":
                    return "FormularOprtimierung";
                case "tformularversand":
                    return "FormularVersand";
                case "tfremdpersonal":
                    return "FremdPersonal";
                case "tfumensnprocess":
                    return "FumEnSnProcess";
                case "tgentable":
                    return "GenTable";
                case "tgentabletest":
                    return "GenTableTest";
                case "tgeraete":
                    return "Geraete";
                case "tgerateart":
                    return "Gerateart";
                // The table name is a shortened form: TGewerbeabfallverordnung gives
                // "GewerbeabfallV". The reverse label "gewerbeabfallv" restores the full module
                // name.
                case "tgewerbeabfallverordnung":
                    return "GewerbeabfallV";
                case "tgruppe":
                    return "Gruppe";
                case "tgeigerauftragsimport":
                    return "GeigerAuftragsImport";
                case "tgrundstofftyp":
                    return "Grundstofftyp";
                case "thofappstatus":
                    return "HofAppStatus";
                case "thintergrundtasks":
                    return "HintergrundTasks";
                case "timport":
                    return "DataImport";
                case "tincoterm":
                    return "IncoTerm";
                case "tinterfacesettings":
                    return "InterfaceSettings";
                case "tinterval":
                    return "Interval";
                case "tinfomailopt":
                    return "InfomailOpt";
                case "tinventurstatus":
                    return "InventurStatus";
                // TIDSystemKarten gives "IDWaageSystem", and the reverse case "idwaagesystem"
                // returns "TIDSystemKarten". Both this input and the next contain an upper-case I.
                // They match only when ToLower produces a dotted i, as described at the switch.
                case "tidsystemkarten":
                    return "IDWaageSystem";
                case "tidsystem":
                    return "IDSystem";
                case "tjobconfig":
                    return "JobConfig";
                // TKalender gives "KalenderRoot"; the reverse label "kalenderroot" includes the
                // suffix, as with the other Root tables.
                case "tkalender":
                    return "KalenderRoot";
                case "tkalkulation":
                    return "Kalkulation";
                case "tkamerasettings":
                    return "KameraSettings";
                case "tkasse":
                    return "Kasse";
                case "tkassenbuch":
                    return "Kassenbuch";
                case "tkassenbucheintrag":
                    return "KassenbuchEintrag";
                // Returns lower-case "kode", unlike the other results. GetAllTableNames lists
                // "Kode". Because GetInternalModuleName lowercases its input, both spellings reach
                // its "kode" case and give "TKode". A case-sensitive comparison of this result
                // against "Kode" does not match.
                case "tkode":
                    return "kode";  
                case "tkonsistenz":
                    return "Konsistenz";
                case "tkostenstellen":
                    return "Kostenstellen";
                // TKostentraeger gives "Kostentrager", a different spelling. The reverse label
                // "kostentrager" returns "TKostentraeger", so only the spelling written here
                // converts back.
                case "tkostentraeger":
                    return "Kostentrager";
                case "tkonkurrenz":
                    return "Konkurrenz";
                case "tkraftstoffpreise":
                    return "Kraftstoffpreise";
                case "tkreise":
                    return "Kreise";
                case "tkrwschleuse":
                    return "KrwSchleuse";
                case "tkrwmapping":
                    return "KrwMapping";
                case "tlagerbuchungskontrolle":
                    return "LagerbuchungsKontrolle";
                case "tlagerort":
                    return "Lagerort";
                // Singular modules map to plural tables in these two cases: TLanguage gives
                // "Languages" and TLeistung gives "Leistungen". The reverse labels are the
                // plurals, so the singular forms are not recognised as table names.
                case "tlanguage":
                    return "Languages";
                case "tleistung":
                    return "Leistungen";
                case "tleistungsgruppe":
                    return "Leistungsgruppe";
                // "LeistungTyp" has no label in GetInternalModuleName, so converting it back gives
                // SYSTEM_MODULE. TLeistungTyp is also absent from GetAllInternalModuleNames.
                case "tleistungtyp":
                    return "LeistungTyp";
                case "tlightcycleexport":
                    return "LightCycleExport";
                case "tlightcycleimport":
                    return "LightCycleImport";
                case "tlizenzeditor":
                    return "LizenzEditor";
                case "tlockedrows":
                    return "LockedRows";
                case "tloginsession":
                    return "LoginSession";
                case "tlinkrequest":
                    return "LinkRequest";
                case "tliefergebiet":
                    return "Liefergebiet";
                case "tmahnstufe":
                    return "Mahnstufe";
                // Filter suffixes appear: TMahnung gives "MahnungFilter", and TMietauftragMaker
                // further down gives "MietauftragFilter". The reverse labels "mahnungfilter" and
                // "mietauftragfilter" return the module names unchanged.
                case "tmahnung":
                    return "MahnungFilter";
                case "tmailboximport":
                    return "MailboxImport";
                case "tmailalmelia":
                    return "MailAlmelia";
                case "tmandant":
                    return "Mandant";
                case "tmapping":
                    return "Mapping";
                case "tmarke":
                    return "Marke";
                // TMassnahme gives "StrangAktion", while tstrangaktion further down gives
                // "StrangAktionGen". In reverse, "strangaktion" gives TMassnahme and
                // "strangaktiongen" gives TStrangAktion. The table "StrangAktion" therefore
                // belongs to TMassnahme, not to the similarly named module TStrangAktion.
                case "tmassnahme":
                    return "StrangAktion";
                case "tmehrwertsteuer":
                    return "Mehrwertsteuer";
                case "tmethode":
                    return "Methode";
                case "tmesseimport":
                    return "MesseImport";
                case "tmietauftragmaker":
                    return "MietauftragFilter";
                case "tmindermengen":
                    return "Mindermengen";
                case "tmietkartei":
                    return "Mietkartei";
                case "tmietvariante":
                    return "Mietvariante";
                // TModulList gives "Module", and the reverse label "module" returns "TModulList".
                // A caller passing "ModulList" as a table name gets SYSTEM_MODULE.
                case "tmodullist":
                    return "Module";
                case "tmvaimport":
                    return "MVAImport";
                case "tmvaleistungavv":
                    return "MVALeistungAVV";
                case "tmvavertrag":
                    return "MVAVertrag";
                case "tmvavertragimport":
                    return "MVAVertragImport";
                case "tnewssettings":
                    return "NewsSettings";
                case "tniederlassung":
                    return "Niederlassung";
                case "tnotifizierung":
                    return "Notifizierung";
                case "tnumrequest":
                    return "NumRequest";
                case "toasterminal":
                    return "OasTerminal";
                case "toebgs":
                    return "OEBgs";
                case "toenorm":
                    return "OENorm";
                case "topenmoduls":
                    return "OpenModuls";
                case "tovvdimport":
                    return "OVVDImport";
                case "torte":
                    return "Orte";
                case "toecd":
                    return "OECD";
                // TSystemParameter gives the bare "Parameter", and the reverse case "parameter"
                // returns "TSystemParameter".
                case "tsystemparameter":
                    return "Parameter";
                case "tpasswordchange":
                    return "PasswordChange";
                case "tpersonal":
                    return "Personal";
                // Kopf suffixes appear in this case and in tposlist and tpreisliste below:
                // "PflichtfeldKopf", "PoslistKopf" and "PreislisteKopf". Each reverse label
                // includes "kopf", so the shorter names fall back to SYSTEM_MODULE.
                case "tpflichtfeld":
                    return "PflichtfeldKopf";
                // The result is lower case and gains a "david" prefix that the module name lacks.
                // The reverse label "davidportalnachrichten" returns "TPortalNachrichten" for any
                // casing of that text.
                case "tportalnachrichten":
                    return "davidportalnachrichten";
                case "tngsrechnungexport":
                    return "NGSRechnungExport";
                case "tposlist":
                    return "PoslistKopf";
                case "tposlistleistungen":
                    return "PoslistLeistungen";
                case "tpreischange":
                    return "PreisChange";
                // Header suffix: TPreisinformation gives "PreisinformationHeader". The reverse
                // label "preisinformationheader" requires the suffix. GetAllTableNames also lists
                // "PreisInformation", which has no reverse label and gives SYSTEM_MODULE.
                case "tpreisinformation":
                    return "PreisinformationHeader";
                case "tpreisliste":
                    return "PreislisteKopf";
                case "tproduktion":
                    return "Produktion";
                case "tradlader":
                    return "Radlader";
                case "traster":
                    return "Raster";
                case "trcsatz":
                    return "RCSatz";
                case "trechnung":
                    return "Rechnung";
                // The digit in "TRechnungMaker2" is absent from the table name
                // "RechnungMakerHeader". The reverse case "rechnungmakerheader" restores the
                // digit.
                case "trechnungmaker2":
                    return "RechnungMakerHeader";
                case "trechnungpos":
                    return "RechnungPos";
                case "trechnungskontrolle":
                    return "RechnungskontrolleFilter";
                case "trechnungtemp":
                    return "RechnungTemp";
                case "trechnungtyp":
                    return "RechnungTyp";
                case "treferenznummer":
                    return "Referenznummer";
                // Singular module, plural table again: TRegierungsbezirk gives
                // "Regierungsbezirke", with reverse label "regierungsbezirke".
                case "tregierungsbezirk":
                    return "Regierungsbezirke";
                case "tregisterfilter":
                    return "RegisterFilter";
                case "treportdestinations":
                    return "ReportDestinations";
                case "trezeptur":
                    return "Rezeptur";
                // TRGRueckerfassung gives "EingangsRechnung". The reverse switch has both
                // "eingangsrechnung" and "rgrueckerfassung" returning TRGRueckerfassung. The
                // "RGRueckerfassung" entry in GetAllTableNames therefore converts to a module,
                // although this switch never produces it.
                case "trgrueckerfassung":
                    return "EingangsRechnung";
                case "troute":
                    return "Route";
                case "trowrequest":
                    return "RowRequest";
                case "truecklieferungsgrund":
                    return "RuecklieferungsGrund";
                // TSachkonto gives the plural "Sachkonten", with reverse label "sachkonten".
                case "tsachkonto":
                    return "Sachkonten";
                case "tsammeltour":
                    return "SammelTour";
                case "tsapbbeexport":
                    return "SAPBBEExport";
                case "tsapbbeimport":
                    return "SAPBBEImport";
                // The parts are reordered: TSapBegleitschein gives "BegleitscheineSAP". The
                // reverse label "begleitscheinesap" returns "TSapBegleitschein".
                case "tsapbegleitschein":
                    return "BegleitscheineSAP";
                case "tsapimport":
                    return "SAPImport";
                case "tsapkundenimport":
                    return "SAPKundenImport";
                case "tsbgsgenerator":
                    return "SBGSGenerator";
                case "tscannersettings":
                    return "ScannerSettings";
                case "tschadstoffklasse":
                    return "Schadstoffklasse";
                case "tsortierung":
                    return "Sortierung";
                case "tstaat":
                    return "Staat";
                case "tstapelsignatur":
                    return "StapelSignatur";
                case "tstammdatenimport":
                    return "StammdatenImport";
                case "tstammtour":
                    return "Stammtour";
                case "tstandorte":
                    return "Standorte";
                // View suffix: TStapelRueckerfassung gives "StapelRueckerfassungView", and the
                // reverse label "stapelrueckerfassungview" requires it.
                case "tstapelrueckerfassung":
                    return "StapelRueckerfassungView";
                case "tstatements":
                    return "Statements";
                case "tstatemoduldef":
                    return "StateModuleDef";
                case "tstelllog":
                    return "StellLog";
                case "tstrang":
                    return "Strang";
                // See the tmassnahme case. This module's table is "StrangAktionGen", and the
                // reverse label "strangaktiongen" returns TStrangAktion.
                case "tstrangaktion":
                    return "StrangAktionGen";
                case "tstoerfallstoffe":
                    return "StoerfallStoffe";
                case "tstofflistennummer":
                    return "Stofflistennummer";
                case "tsweepexport":
                    return "SweepExport";
                case "tsystempartner":
                    return "Systempartner";
                // TAktenSystemAspect gives "Archive". GetInternalModuleName has no "archive"
                // label, so converting this table name back gives SYSTEM_MODULE.
                case "taktensystemaspect":
                    return "Archive";
                case "ttelematikeingang":
                    return "TelematikEingang";
                case "ttelematikquittungen":
                    return "TelematikQuittungen";
                case "ttelematikroadnet":
                    return "TelematikRoadNet";
                case "ttelematikstatus":
                    return "TelematikStatus";
                case "ttermin":
                    return "Termin";
                case "ttourposition":
                    return "TourPosition";
                case "ttour":
                    return "Tour";
                case "ttranslate":
                    return "Translate";
                case "ttunnelcode":
                    return "TunnelCode";
                // Root suffix again: TUpdatePlaner gives "UpdatePlanerRoot", with reverse label
                // "updateplanerroot".
                case "tupdateplaner":
                    return "UpdatePlanerRoot";
                // TUser gives "Users", and the next case gives "Groups" for TUserGroups, dropping
                // the User prefix. The reverse labels "users" and "groups" return the full module
                // names.
                case "tuser":
                    return "Users";
                case "tusergroups":
                    return "Groups";
                case "tunklasse":
                    return "UNKlasse";
                case "tverfahren":
                    return "Verfahren";
                case "tvertrag":
                    return "Vertrag";
                case "tvertragbehpreisliste":
                    return "VertragBehPreisliste";
                // "VertragPos" has no label in GetInternalModuleName, so this table name converts
                // back to SYSTEM_MODULE.
                case "tvertragpos":
                    return "VertragPos";
                case "tvertragtyp":
                    return "VertragTyp";
                case "tvertreter":
                    return "Vertreter";
                case "tvertriebsstatus":
                    return "Vertriebsstatus";
                case "tveva":
                    return "VeVA";
                // TVorlage gives the plural "Vorlagen", with reverse label "vorlagen".
                case "tvorlage":
                    return "Vorlagen";
                case "tvorstoffgruppe":
                    return "Vorstoffgruppe";
                case "twahrung":
                    return "Wahrung";
                case "twartung":
                    return "Wartung";
                // TWasteOperatorSettings drops its Settings suffix and gives "WasteOperator".
                // Other Settings modules, such as TAnnahmeDispoSettings, keep the suffix, so no
                // rule applies across entries.
                case "twasteoperatorsettings":
                    return "WasteOperator";
                // Header suffix: TWiedervorlage gives "WiedervorlageHeader". The sibling
                // TWiedervorlageHide keeps its name unchanged.
                case "twiedervorlage":
                    return "WiedervorlageHeader";
                case "twiedervorlagehide":
                    return "WiedervorlageHide";
                case "twiege":
                    return "Wiege";
                case "twiegecompact":
                    return "WiegeCompact";
                case "twiegedaten":
                    return "Wiegedaten";
                case "twiegeminimal":
                    return "WiegeMinimal";
                case "twiegeoptimal":
                    return "WiegeOptimal";
                case "twiegescheine":
                    return "Wiegescheine";
                case "twmewiegescheinexport":
                    return "WMEWiegescheinExport";
                case "twsintbem":
                    return "WsIntBem";
                case "twskontrollliste":
                    return "WsKontrollliste";
                case "tycode":
                    return "YCode";
                case "tzahlung":
                    return "Zahlung";
                case "tzahlungsartauswahl":
                    return "ZahlungsartAuswahl";
                case "tzahlungsbedingung":
                    return "Zahlungsbedingung";
                case "tzahlungsziel":
                    return "Zahlungsziel";
                case "tzielgruppen":
                    return "Zielgruppen";
                case "tzroimport":
                    return "ZroImport";
                case "tzusatzfilter":
                    return "ZusatzFilter";
                case "tzusatzinfo":
                    return "Zusatzinfo";
                case "tzusatztext":
                    return "ZusatzText";
                case "tzuschlag":
                    return "Zuschlag";
                // Any other module name lands here. That includes the empty string, SYSTEM_MODULE
                // itself, and a table name passed by mistake: "Abfalldatenblatt" lowercases to
                // "abfalldatenblatt", which has no label in this switch. For non-null input the
                // method never throws.
                default:
                    return SYSTEM_TABLE;
            }
        }

        /// <summary>
        /// Maps a table name to its internal module name with the same lowercase-then-switch
        /// approach. For example, "ABFALLDATENBLATT" lowercases to "abfalldatenblatt" and gives
        /// "TADB". It is not a strict inverse of GetTableName: several table names share one
        /// module, and some results of GetTableName have no label here. Null throws
        /// NullReferenceException from ToLower, and an empty string gives SYSTEM_MODULE.
        /// </summary>
        public static string GetInternalModuleName(string TableName)
        {
            switch (TableName.ToLower())
            {
                // The output casing is written per case and is not derived from the input.
                // "abfalldatenblatt" in any casing always gives "TADB", which GetTableName turns
                // back into "Abfalldatenblatt".
                case "abfalldatenblatt":
                    return "TADB";
                case "abfalldatenblattanlagen":
                    return "TAbfalldatenblattAnlagen";
                case "abfalldatenblattansprechpartner":
                    return "TAbfalldatenblattAnsprechpartner";
                case "abfalldatenblattposition":
                    return "TAbfalldatenblattPosition";
                case "abfalle":
                    return "TAbfalle";
                case "abrechnungsgruppe":
                    return "TAbrechnungsgruppe";
                case "abrechnungsgruppierung":
                    return "TAbrechnungsgruppierung";
                case "abteilung":
                    return "TAbteilung";
                case "addressen":
                    return "TAddressen";
                case "adressgeocoding":
                    return "TAdressGeocoding";
                case "addressenverknuepfungen":
                    return "TAddressenVerknuepfungen";
                case "addresssync":
                    return "TAddressSync";
                case "adressherkunft":
                    return "TAdressHerkunft";
                case "adr":
                    return "TAdr";
                case "adrinput":
                    return "TAdrInput";
                // "agsbescheid" gives "TAGS". The table name is longer than the module name, so
                // neither can be built from the other by string operations.
                case "agsbescheid":
                    return "TAGS";
                case "akontozahlungen":
                    return "TAKontoZahlungen";
                case "aktart":
                    return "TAktArt";
                case "aktherkunft":
                    return "TAktHerkunft";
                case "aktionlog":
                    return "TAktionLog";
                // The input spelling "aktivitaet" differs from the output "TAktivitat". These
                // spellings are tied only through this case and GetTableName's "taktivitat" case.
                case "aktivitaet":
                    return "TAktivitat";
                case "aktsparte":
                    return "TAktSparte";
                case "akttyp":
                    return "TAktTyp";
                case "aktzustand":
                    return "TAktZustand";
                case "alphaimport":
                    return "TAlphaImport";
                case "analysekopf":
                    return "TAnalyse";
                case "analysenart":
                    return "TAnalysenArt";
                case "analyseeinstufung":
                    return "TAnalyseEinstufung";
                case "analyseparameter":
                    return "TAnalyseParameter";
                case "analyseparameterpreisliste":
                    return "TAnalyseParameterPreisliste";
                case "analyseparametertyp":
                    return "TAnalyseParameterTyp";
                case "analyseppkanlieferungsform":
                    return "TAnalysePPKAnlieferungsform";
                case "analyseppkfarbe":
                    return "TAnalysePPKFarbe";
                case "analyseppkverschmutzung":
                    return "TAnalysePPKVerschmutzung";
                case "anlagen":
                    return "TAnlagen";
                case "anlagenteil":
                    return "TAnlagenteil";
                case "anlieferungsform":
                    return "TAnlieferungsform";
                case "annahmedispo":
                    return "TAnnahmeDispo";
                case "annahmedisposettings":
                    return "TAnnahmeDispoSettings";
                case "ansprechpartner":
                    return "TAnsprechpartner";
                case "ansposition":
                    return "TAnsPosition";
                case "arbeitsplatz":
                    return "TArbeitsplatz";
                case "arbeitsplatzgruppe":
                    return "TArbeitsplatzgruppe";
                case "as400bsbadimport":
                    return "TAS400BSBAdImport";
                case "as400bsblsimport":
                    return "TAS400BSBLsImport";
                // "auftrag" gives "TErzAuftrag". No "TAuftrag" exists in this class.
                // GetTableName("TErzAuftrag") returns "Auftrag", so this pair round-trips.
                case "auftrag":
                    return "TErzAuftrag";
                case "auftragappstatus":
                    return "TAuftragAppStatus";
                // This label and "dispoposheader" below both return "TDispoPosHeader". Because
                // GetTableName maps that module only to "DispoPosHeader", a table name of
                // "AuftragPos" becomes "DispoPosHeader" after converting to the module and back.
                case "auftragpos":
                    return "TDispoPosHeader";
                case "auftragdebug":
                    return "TAuftragDebug";
                case "auftragexport":
                    return "TAuftragExport";
                case "auftraggenerator":
                    return "TAuftragGenerator";
                case "auftragtyp":
                    return "TAuftragTyp";
                case "auftragxlsimport":
                    return "TAuftragXlsImport";
                case "avv":
                    return "TAvv";
                case "avalmapping":
                    return "TAVALMapping";
                case "bankleitzahlen":
                    return "TBankleitzahlen";
                case "baustelle":
                    return "TBaustelle";
                case "befoerderungspapiere":
                    return "TBefoerderungspapiere";
                // The parts are reordered again: "begleitscheinesap" gives "TSapBegleitschein".
                // This is the mirror of GetTableName's "tsapbegleitschein" case.
                case "begleitscheinesap":
                    return "TSapBegleitschein";
                case "behandlung":
                    return "TBehandlung";
                case "behpreisliste":
                    return "TBehPreisliste";
                case "bemerkungfaktura":
                    return "TBemerkungFaktura";
                case "bestellnummer":
                    return "TBestellNummer";
                case "bestellung":
                    return "TBestellung";
                case "betriebstagebuch":
                    return "TBetriebstagebuch";
                case "bgs":
                    return "TBGS";
                case "branche":
                    return "TBranche";
                case "buchungsprotokoll":
                    return "TBuchungsprotokoll";
                case "bundesland":
                    return "TBundesland";
                // The plural "businessunits" gives "TBusinesUnit" exactly as spelled. GetTableName
                // only recognises that exact module spelling (lowercased), so a differently
                // spelled module name would not convert back.
                case "businessunits":
                    return "TBusinesUnit";
                case "betriebsstaette":
                    return "TBetriebsstaette";
                case "cacheview":
                    return "TCacheViewer";
                case "certificat":
                    return "TCertificates";
                case "chancen":
                    return "TChancen";
                case "chargen":
                    return "TChargen";
                case "chargensettings":
                    return "TChargenSettings";
                // These four labels map Charge tables to module names whose suffixes differ from
                // the table names. Each is the mirror of one tchargen* case in GetTableName, so
                // editing either side alone breaks the round trip.
                case "chargenbuchung":
                    return "TChargenMinimal";
                case "chargenanalyse":
                    return "TChargenAnalyse";
                case "chargenanalysecharakterisierung":
                    return "TChargenAnalysePos";
                case "chargenppvpos":
                    return "TChargenPPV";
                case "chargenpbpos":
                    return "TChargenPB";
                case "chargenzuordnung":
                    return "TChargenZuordnung";
                case "checkliste":
                    return "TCheckliste";
                case "checklisteoptionen":
                    return "TChecklisteOptionen";
                case "container":
                    return "TContainer";
                case "containergroup":
                    return "TContainerGroup";
                case "containertyp":
                    return "TContainertyp";
                case "containerliste":
                    return "TContainerListe";
                // Only "containerbestandsliste" leads to TContainerBestand. The shorter
                // "ContainerBestand" from GetAllTableNames gives SYSTEM_MODULE.
                case "containerbestandsliste":
                    return "TContainerBestand";
                case "counters":
                    return "TCounters";
                case "counterdefinition":
                    return "TCounterDefinition";
                case "commserverpartnerschaft":
                    return "TCommServerPartnerschaft";
                case "coupon":
                    return "TCoupon";
                case "crm":
                    return "TCrm";
                case "cronjobs":
                    return "TCronJob";
                case "customlist":
                    return "TCustomList";
                case "datatypeselector":
                    return "TDataTypeSelector";
                case "datumspreis":
                    return "TDatumsPreis";
                case "dashboard":
                    return "TDashboard";
                // The Data-prefixed table names map to TExport and TImport, mirroring
                // GetTableName's texport and timport cases.
                case "dataexport":
                    return "TExport";
                case "dataimport":
                    return "TImport";
                case "davidappeingang":
                    return "TDavidAppEingang";
                case "davidappquittung":
                    return "TDavidAppQuittung";
                case "davidportal":
                    return "TDavidPortal";
                case "davidportalschleuse":
                    return "TDavidPortalSchleuse";
                case "deklarationsanalyse":
                    return "TDA";
                case "dinnorm":
                    return "TDINNorm";
                case "dispoheader":
                    return "TDispoHeader";
                // The second label leading to TDispoPosHeader; see the "auftragpos" case.
                case "dispoposheader":
                    return "TDispoPosHeader";
                case "dispokalender":
                    return "TDispoKalender";
                case "disporoot":
                    return "TDispo";
                case "dblogroot":
                    return "TDbLogging";
                case "dokumente":
                    return "TDokument";
                case "dispoplan":
                    return "TDispoPlan";
                case "dispoplansettings":
                    return "TDispoPlanSettings";
                case "divers1":
                    return "TDivers1";
                case "divers2":
                    return "TDivers2";
                case "divers3":
                    return "TDivers3";
                case "divers4":
                    return "TDivers4";
                case "divers5":
                    return "TDivers5";
                case "divers6":
                    return "TDivers6";
                case "divers7":
                    return "TDivers7";
                case "diwasskommunikationroot":
                    return "TDiwassKommunikation";
                // "dms" gives "TDMSViewer", the mirror of GetTableName's tdmsviewer case.
                case "dms":
                    return "TDMSViewer";
                case "drucker":
                    return "TDrucker";
                case "druckertreiber":
                    return "TDruckerTreiber";
                case "eanvausgang":
                    return "TEanvAusgang";
                case "eanveingang":
                    return "TEanvEingang";
                case "eanvimport":
                    return "TEanvImport";
                case "eanvkontrollliste":
                    return "TEanvKontrollListe";
                case "eanvmitteilung":
                    return "TEanvMitteilung";
                case "eanvquittung":
                    return "TEanvQuittung";
                case "eanvsig":
                    return "TEanvSig";
                case "edmbilanzroot":
                    return "TEdmBilanz";
                case "edminterfacefilter":
                    return "TEdmInterface";
                case "egfdokument":
                    return "TEGF";
                case "eingrechnung":
                    return "TEingRechnung";
                case "eingrechnungimport":
                    return "TEingRechnungImport";
                // "eingangsrechnung" gives TRGRueckerfassung, and so does "rgrueckerfassung"
                // further down. GetTableName maps TRGRueckerfassung only to "EingangsRechnung", so
                // "RGRueckerfassung" becomes "EingangsRechnung" after a round trip.
                case "eingangsrechnung":
                    return "TRGRueckerfassung";
                case "emaillogroot":
                    return "TEmailLog";
                case "emailparameter":
                    return "TEmailParameter";
                case "en":
                    return "TEn";
                case "enadr":
                    return "TEnADR";
                case "entauftrag":
                    return "TEntAuftrag";
                case "entauftragpos":
                    return "TEntAuftragPos";
                case "entauftragoptimal":
                    return "TEntAuftragOptimal";
                case "entweg":
                    return "TEntWeg";
                case "erpinvoiceexport":
                    return "TERPInvoiceExport";
                case "erzfibu":
                    return "TErzFibu";
                case "einbauweise":
                    return "TEinbauweise";
                case "extendedfilter":
                    return "TExtendedFilter";
                case "fahrer":
                    return "TFahrer";
                case "fahrzeuge":
                    return "TFahrzeuge";
                case "fahrzeugtyp":
                    return "TFahrzeugtyp";
                case "fakturafilter":
                    return "TFakturaFilter";
                case "feiertage":
                    return "TFeiertage";
                case "fibu":
                    return "TFibu";
                case "formularoprtimierung":
                    return "TFormularOprtimierung";
                case "formularversand":
                    return "TFormularVersand";
                case "fremdpersonal":
                    return "TFremdPersonal";
                case "fumensnprocess":
                    return "TFumEnSnProcess";
                case "gentable":
                    return "TGenTable";
                case "gentabletest":
                    return "TGenTableTest";
                case "geraete":
                    return "TGeraete";
                case "gerateart":
                    return "TGerateart";
                case "gruppe":
                    return "TGruppe";
                // "groups" gives "TUserGroups", even though it sits among the G entries. The
                // placement of cases has no effect on matching.
                case "groups":
                    return "TUserGroups";
                case "gewerbeabfallv":
                    return "TGewerbeabfallverordnung";
                case "geigerauftragsimport":
                    return "TGeigerAuftragsImport";
                case "grundstofftyp":
                    return "TGrundstofftyp";
                case "hofappstatus":
                    return "THofAppStatus";
                case "hintergrundtasks":
                    return "THintergrundTasks";
                case "incoterm":
                    return "TIncoTerm";
                case "interfacesettings":
                    return "TInterfaceSettings";
                case "interval":
                    return "TInterval";
                case "infomailopt":
                    return "TInfomailOpt";
                case "inventurstatus":
                    return "TInventurStatus";
                case "idwaagesystem":
                    return "TIDSystemKarten";
                case "idsystem":
                    return "TIDSystem";
                case "jobconfig":
                    return "TJobConfig";
                case "kalenderroot":
                    return "TKalender";
                case "kalkulation":
                    return "TKalkulation";
                case "kasse":
                    return "TKasse";
                case "kassenbuch":
                    return "TKassenbuch";
                case "kassenbucheintrag":
                    return "TKassenbuchEintrag";
                case "kamerasettings":
                    return "TKameraSettings";
                // This label is reached by both "Kode" from GetAllTableNames and the lower-case
                // "kode" that GetTableName returns, because the input is lowercased first.
                case "kode":
                    return "TKode";
                case "konsistenz":
                    return "TKonsistenz";
                case "konkurrenz":
                    return "TKonkurrenz";
                case "kostenstellen":
                    return "TKostenstellen";
                case "kostentrager":
                    return "TKostentraeger";
                case "kraftstoffpreise":
                    return "TKraftstoffpreise";
                case "kreise":
                    return "TKreise";
                case "krwschleuse":
                    return "TKrwSchleuse";
                case "krwmapping":
                    return "TKrwMapping";
                // "unklasse" sits among the K and L entries. Order inside the switch does not
                // matter, so it matches like any other label.
                case "unklasse":
                    return "TUNKlasse";
                case "lagerbuchungskontrolle":
                    return "TLagerbuchungsKontrolle";
                case "lagerort":
                    return "TLagerort";
                case "languages":
                    return "TLanguage";
                case "leistungen":
                    return "TLeistung";
                case "leistungsgruppe":
                    return "TLeistungsgruppe";
                // Returns "TLightcycleExport" with a lower-case c, while GetTableName produces
                // "LightCycleExport" from it. Because GetTableName lowercases its input,
                // "TLightcycleExport" still reaches its "tlightcycleexport" case. Similar casing
                // differences occur in "TContainertyp", "TCrm", "TEn" and "TOecd".
                case "lightcycleexport":
                    return "TLightcycleExport";
                case "lightcycleimport":
                    return "TLightcycleImport";
                case "lizenzeditor":
                    return "TLizenzEditor";
                case "lockedrows":
                    return "TLockedRows";
                case "loginsession":
                    return "TLoginSession";
                case "linkrequest":
                    return "TLinkRequest";
                case "liefergebiet":
                    return "TLiefergebiet";
                case "mahnstufe":
                    return "TMahnstufe";
                case "mahnungfilter":
                    return "TMahnung";
                case "mailboximport":
                    return "TMailboxImport";
                case "messeimport":
                    return "TMesseImport";
                case "mailalmelia":
                    return "TMailAlmelia";
                case "mandant":
                    return "TMandant";
                case "mapping":
                    return "TMapping";
                case "marke":
                    return "TMarke";
                case "mehrwertsteuer":
                    return "TMehrwertsteuer";
                case "methode":
                    return "TMethode";
                case "mietauftragfilter":
                    return "TMietauftragMaker";
                case "mindermengen":
                    return "TMindermengen";
                case "mietkartei":
                    return "TMietkartei";
                case "mietvariante":
                    return "TMietvariante";
                // "module" gives "TModulList", the mirror of GetTableName's tmodullist case.
                case "module":
                    return "TModulList";
                case "mvaimport":
                    return "TMVAImport";
                case "mvaleistungavv":
                    return "TMVALeistungAVV";
                case "mvavertrag":
                    return "TMVAVertrag";
                case "mvavertragimport":
                    return "TMVAVertragImport";
                case "newssettings":
                    return "TNewsSettings";
                case "ngsrechnungexport":
                    return "TNGSRechnungExport";
                case "niederlassung":
                    return "TNiederlassung";
                case "notifizierung":
                    return "TNotifizierung";
                case "numrequest":
                    return "TNumRequest";
                case "oasterminal":
                    return "TOasTerminal";
                case "oebgs":
                    return "TOEBgs";
                case "oenorm":
                    return "TOENorm";
                case "openmoduls":
                    return "TOpenModuls";
                case "ovvdimport":
                    return "TOVVDImport";
                case "orte":
                    return "TOrte";
                case "oecd":
                    return "TOecd";
                // The bare "parameter" gives "TSystemParameter". Any table named "Parameter" from
                // any source resolves to this module.
                case "parameter":
                    return "TSystemParameter";
                case "passwordchange":
                    return "TPasswordChange";
                case "personal":
                    return "TPersonal";
                case "pflichtfeldkopf":
                    return "TPflichtfeld";
                // The David-prefixed, lower-case table name from GetTableName's tportalnachrichten
                // case comes back here as "TPortalNachrichten".
                case "davidportalnachrichten":
                    return "TPortalNachrichten";
                case "poslistkopf":
                    return "TPoslist";
                case "poslistleistungen":
                    return "TPoslistLeistungen";
                case "preischange":
                    return "TPreisChange";
                case "preisinformationheader":
                    return "TPreisinformation";
                case "preislistekopf":
                    return "TPreisliste";
                case "produktion":
                    return "TProduktion";
                case "radlader":
                    return "TRadlader";
                case "raster":
                    return "TRaster";
                case "rcsatz":
                    return "TRCSatz";
                case "rechnung":
                    return "TRechnung";
                case "rechnungtemp":
                    return "TRechnungTemp";
                case "rechnungmakerheader":
                    return "TRechnungMaker2";
                case "rechnungpos":
                    return "TRechnungPos";
                case "rechnungskontrollefilter":
                    return "TRechnungskontrolle";
                // "bezahlprozess" sits among the R entries, but placement does not affect
                // matching.
                case "bezahlprozess":
                    return "TBezahlProzess";
                // "rechnungpostemp" gives "TRechnungPosTemp". GetTableName has no
                // "trechnungpostemp" label, so that module name converts to SYSTEM_TABLE in the
                // other direction.
                case "rechnungpostemp":
                    return "TRechnungPosTemp";
                case "rechnungtyp":
                    return "TRechnungTyp";
                case "referenznummer":
                    return "TReferenzNummer";
                case "regierungsbezirke":
                    return "TRegierungsbezirk";
                case "registerfilter":
                    return "TRegisterFilter";
                case "mivitecimport":
                    return "TMivitecImport";
                case "reportdestinations":
                    return "TReportDestinations";
                case "rezeptur":
                    return "TRezeptur";
                case "rgrueckerfassung":
                    return "TRGRueckerfassung";
                case "route":
                    return "TRoute";
                case "rowrequest":
                    return "TRowRequest";
                case "ruecklieferungsgrund":
                    return "TRuecklieferungsGrund";
                case "sachkonten":
                    return "TSachkonto";
                case "sammeltour":
                    return "TSammeltour";
                case "sapbbeexport":
                    return "TSapBBEExport";
                case "sapbbeimport":
                    return "TSapBBEImport";
                case "sapimport":
                    return "TSapImport";
                case "sapkundenimport":
                    return "TSAPKundenImport";
                case "sbgsgenerator":
                    return "TSBGSGenerator";
                case "scannersettings":
                    return "TScannerSettings";
                case "schadstoffklasse":
                    return "TSchadstoffklasse";
                case "sortierung":
                    return "TSortierung";
                case "staat":
                    return "TStaat";
                case "stapelsignatur":
                    return "TStapelSignatur";
                case "stammdatenimport":
                    return "TStammdatenImport";
                case "stammtour":
                    return "TStammtour";
                case "standorte":
                    return "TStandorte";
                case "stapelrueckerfassungview":
                    return "TStapelRueckerfassung";
                case "statements":
                    return "TStatements";
                case "statemoduledef":
                    return "TStateModulDef";
                case "stelllog":
                    return "TStellLog";
                case "strang":
                    return "TStrang";
                case "strangaktiongen":
                    return "TStrangAktion";
                // "strangaktion" gives TMassnahme, not TStrangAktion. The label just above,
                // "strangaktiongen", is the one that leads to TStrangAktion.
                case "strangaktion":
                    return "TMassnahme";
                case "stoerfallstoffe":
                    return "TStoerfallStoffe";
                case "stofflistennummer":
                    return "TStofflistennummer";
                case "sweepexport":
                    return "TSweepExport";
                case "systempartner":
                    return "TSystempartner";
                case "telematikeingang":
                    return "TTelematikEingang";
                case "telematikquittungen":
                    return "TTelematikQuittungen";
                case "telematikroadnet":
                    return "TTelematikRoadNet";
                case "telematikstatus":
                    return "TTelematikStatus";
                case "termin":
                    return "TTermin";
                case "tourposition":
                    return "TTourPosition";
                case "tour":
                    return "TTour";
                case "translate":
                    return "TTranslate";
                case "tunnelcode":
                    return "TTunnelCode";
                case "updateplanerroot":
                    return "TUpdatePlaner";
                case "users":
                    return "TUser";
                case "verfahren":
                    return "TVerfahren";
                case "vertrag":
                    return "TVertrag";
                case "vertragbehpreisliste":
                    return "TVertragBehPreisliste";
                case "vertragtyp":
                    return "TVertragTyp";
                case "vertreter":
                    return "TVertreter";
                case "vertriebsstatus":
                    return "TVertriebsstatus";
                case "veva":
                    return "TVeVA";
                case "vorlagen":
                    return "TVorlage";
                case "vorstoffgruppe":
                    return "TVorstoffgruppe";
                case "wahrung":
                    return "TWahrung";
                case "wartung":
                    return "TWartung";
                // "wasteoperator" gives "TWasteOperatorSettings", restoring the Settings suffix
                // that GetTableName drops.
                case "wasteoperator":
                    return "TWasteOperatorSettings";
                case "wiedervorlageheader":
                    return "TWiedervorlage";
                case "wiedervorlagehide":
                    return "TWiedervorlageHide";
                case "wiege":
                    return "TWiege";
                case "wiegecompact":
                    return "TWiegeCompact";
                case "wiegedaten":
                    return "TWiegedaten";
                case "wiegeminimal":
                    return "TWiegeMinimal";
                case "wiegeoptimal":
                    return "TWiegeOptimal";
                case "wiegescheine":
                    return "TWiegescheine";
                case "wmewiegescheinexport":
                    return "TWMEWiegescheinExport";
                case "wsintbem":
                    return "TWsIntBem";
                case "wskontrollliste":
                    return "TWsKontrollliste";
                case "ycode":
                    return "TYCode";
                case "zahlung":
                    return "TZahlung";
                case "zahlungsartauswahl":
                    return "TZahlungsartAuswahl";
                case "zahlungsbedingung":
                    return "TZahlungsbedingung";
                case "zahlungsziel":
                    return "TZahlungsziel";
                case "zroimport":
                    return "TZroImport";
                case "zielgruppen":
                    return "TZielgruppen";
                case "zusatzfilter":
                    return "TZusatzFilter";
                case "zusatzinfo":
                    return "TZusatzinfo";
                case "zusatztext":
                    return "TZusatzText";
                case "zuschlag":
                    return "TZuschlag";
                // Any unmatched table name lands here, including the empty string, SYSTEM_TABLE
                // itself, and a module name passed by mistake. "TADB" lowercases to "tadb", which
                // has no label in this switch, and gives "SystemModule".
                default:
                    return SYSTEM_MODULE;
            }
        }

        /// <summary>
        /// Returns a fixed catalogue of table names as a new List on every call, so a caller may
        /// add, remove or sort entries without affecting later calls. The literal is not derived
        /// from the switches. Adding a case to GetTableName does not add a name here. Not every
        /// entry has a label in GetInternalModuleName: "ZEDALEingang", for instance, gives
        /// SYSTEM_MODULE.
        /// </summary>
        public static List<string> GetAllTableNames()
        {
            // Entries are in hand-written order, close to alphabetical but not strictly so:
            // "Betriebsstaette" follows "BusinessUnits". Callers needing sorted output must sort
            // it themselves. Casing here can differ from what GetTableName returns ("Kode" versus
            // "kode"), so matches against those results need a case-insensitive comparison.
            return new List<string>
            {
                "Abfalldatenblatt",
                "Abfalldatenblatt-Anlagen",
                "Abfalldatenblatt-Ansprechpartner",
                "Abfalldatenblatt-Position",
                "Abfalle",
                "Abrechnungsgruppe",
                "Abrechnungsgruppierung",
                "Abteilung",
                "Addressen",
                "ADR",
                "ADRInput",
                "AGSBescheid",
                "AktArt",
                "AktHerkunft",
                "Aktivitaet",
                "AktSparte",
                "AktTyp",
                "AktZustand",
                "AlphaImport",
                "AnalyseKopf",
                "AnalysenArt",
                "AnalyseParameter",
                "AnalyseParameterTyp",
                "AnalysePPKAnlieferungsform",
                "AnalysePPKFarbe",
                "AnalysePPKVerschmutzung",
                "Anlagen",
                "Anlagenteil",
                "Anlieferungsform",
                "AnnahmeDispo",
                "AnnahmeDispoSettings",
                "Ansprechpartner",
                "AnsPosition",
                "Arbeitsplatz",
                "Arbeitsplatzgruppe",
                "AS400BSBAdImport",
                "AS400BSBLsImport",
                "Auftrag",
                "AuftragDebug",
                "AuftragPos",
                "AuftragPosChange",
                "AuftragXlsImport",
                "AVV",
                "AVALMapping",
                "Bankleitzahlen",
                "BegleitscheineSAP",
                "Behandlung",
                "BehPreisliste",
                "BemerkungFaktura",
                "BestellNummer",
                "Bestellung",
                "Betriebstagebuch",
                "BGS",
                "Branche",
                "Buchungsprotokoll",
                "Bundesland",
                "BusinessUnits",
                "Betriebsstaette",
                "Certificat",
                "Chancen",
                "Chargen",
                "ChargenSettings",
                "ChargenZuordnung",
                "Container",
                "ContainerGroup",
                "ContainerTyp",
                "ContainerListe",
                "ContainerBestand",
                "ContainerBestandsliste",
                "Counters",
                "CounterDefinition",
                "CommServerPartnerschaft",
                "CRM",
                "CronJobs",
                "DataExport",
                "DataImport",
                "Deklarationsanalyse",
                "DINNorm",
                "DispoHeader",
                "DispoPosHeader",
                "DispoKalender",
                "DispoRoot",
                "Divers1",
                "Divers2",
                "Divers3",
                "Divers4",
                "Divers5",
                "Divers6",
                "Divers7",
                "DiwassKommunikationRoot",
                "Dokumente",
                "Dokumentenart",
                "Drucker",
                "DruckerTreiber",
                "DavidAppEingang",
                "DataTypeSelector",
                "EanvAusgang",
                "EanvEingang",
                "EanvImport",
                "EanvKontrollListe",
                "EanvMitteilung",
                "EanvQuittung",
                "EdmInterfaceFilter",
                "EGFDokument",
                "EingangsRechnung",
                "EingRechnung",
                "EingRechnungImport",
                "EN",
                "EntAuftrag",
                "EntAuftragOptimal",
                "EntAuftragPos",
                "EntWeg",
                "ERPInvoiceExport",
                "Fahrer",
                "Fahrzeuge",
                "Fahrzeugtyp",
                "Feiertage",
                "Fibu",
                "FormularOprtimierung",
                "Geraete",
                "Gerateart",
                "Groups",
                "Gruppe",
                "GenTable",
                "GenTableTest",
                "HintergrundTasks",
                "IncoTerm",
                "Interval",
                "InventurStatus",
                "JobConfig",
                "KalenderRoot",
                "Kalkulation",
                "Kasse",
                "Kassenbuch",
                "Kode",
                "Konsistenz",
                "Kostenstellen",
                "Kostentrager",
                "Kreise",
                "KrwMapping",
                "LagerbuchungsKontrolle",
                "Lagerort",
                "Languages",
                "Leistungen",
                "Leistungsgruppe",
                "LeistungTyp",
                "LightCycleExport",
                "LightCycleImport",
                "LizenzEditor",
                "LockedRows",
                "LinkRequest",
                "Liefergebiet",
                "Mahnstufe",
                "MahnungFilter",
                "MailboxImport",
                "Mandant",
                "Marke",
                "Mehrwertsteuer",
                "Methode",
                "MietauftragFilter",
                "MesseImport",
                "Mindermengen",
                "Mietkartei",
                "Mietvariante",
                "Module",
                "MVAImport",
                "Niederlassung",
                "NumRequest",
                "OpenModuls",
                "OVVDImport",
                "Orte",
                "OECD",
                "Parameter",
                "PasswordChange",
                "Personal",
                "PflichtfeldKopf",
                "PoslistKopf",
                "PreisChange",
                "PreisinformationHeader",
                "PreisInformation",
                "PreislisteKopf",
                "Produktion",
                "Radlader",
                "Raster",
                "RCSatz",
                "Rechnung",
                "RechnungMakerHeader",
                "RechnungPos",
                "RechnungTyp",
                "Referenznummer",
                "Regierungsbezirke",
                "RegisterFilter",
                "ReportDestinations",
                "Rezeptur",
                "RGRueckerfassung",
                "Route",
                "RowRequest",
                "RuecklieferungsGrund",
                "Sachkonten",
                "SammelTour",
                "SAPBBEExport",
                "SAPBBEImport",
                "SAPImport",
                "SAPKundenImport",
                "Schadstoffklasse",
                "Sortierung",
                "Staat",
                "StammdatenImport",
                "Stammtour",
                "Standorte",
                "Statements",
                "StellLog",
                "Strang",
                "StrangAktion",
                "Stofflistennummer",
                "SweepExport",
                "Systempartner",
                "TAktenSystemAspect",
                "TelematikEingang",
                "Termin",
                "Tour",
                "Translate",
                "TunnelCode",
                "Users",
                "UNKlasse",
                "Verfahren",
                "Vertrag",
                "VertragTyp",
                "Vertreter",
                "Vorlagen",
                "Wahrung",
                "Wartung",
                "WasteOperator",
                "WiedervorlageHeader",
                "WiedervorlageHide",
                "Wiege",
                "WiegeCompact",
                "WiegeMinimal",
                "WiegeOptimal",
                "Wiegescheine",
                "WsIntBem",
                "WsKontrollliste",
                "Zahlung",
                "Zahlungsbedingung",
                "Zahlungsziel",
                "ZEDALAusgang",
                "ZEDALEingang",
                "ZroImport",
                "Zusatzinfo"
            };
        }

        /// <summary>
        /// Returns a fixed catalogue of internal module names as a new List on every call; callers
        /// may change it freely. Like GetAllTableNames, the literal is separate from the switches.
        /// "TRechnungPosTemp" is listed here, yet GetTableName has no case for it and returns
        /// SYSTEM_TABLE. Modules handled by GetTableName, such as TLeistungTyp, can also be missing
        /// from the list.
        /// </summary>
        public static List<string> GetAllInternalModuleNames()
        {
            // The order is hand-written, not sorted. "TTour" sits between "TExport" and "TFahrer",
            // and "TMivitecImport" sits among the B entries. Callers needing alphabetical order or
            // fast membership tests should sort the list or copy it into a set themselves.
            return new List<string>
            {
                "TADB",
                "TAbfalle",
                "TAbrechnungsgruppe",
                "TAbrechnungsgruppierung",
                "TAbteilung",
                "TAddressen",
                "TAdr",
                "TAdrInput",
                "TAdressGeocoding",
                "TAdressHerkunft",
                "TAGS",
                "TAKontoZahlungen",
                "TAktArt",
                "TAktHerkunft",
                "TAktionLog",
                "TAktivitat",
                "TAktSparte",
                "TAktTyp",
                "TAktZustand",
                "TAlphaImport",
                "TAnalyse",
                "TAnalyseEinstufung",
                "TAnalyseParameter",
                "TAnalyseParameterPreisliste",
                "TAngewendetetechnick",
                "TAnlagen",
                "TAnlagenteil",
                "TAnlieferungsform",
                "TAnsprechpartner",
                "TArbeitsplatz",
                "TArbeitsplatzgruppe",
                "TAS400BSBAdImport",
                "TAS400BSBLsImport",
                "TAvv",
                "TAVALMapping",
                "TBankleitzahlen",
                "TBaustelle",
                "TBefoerderungspapiere",
                "TBehandlung",
                "TBehPreisliste",
                "TBetriebstagebuch",
                "TBestellung",
                "TBGS",
                "TMivitecImport",
                "TBranche",
                "TBuchungsprotokoll",
                "TBundesland",
                "TBusinesUnit",
                "TBetriebsstaette",
                "TCacheViewer",
                "TCertificates",
                "TChancen",
                "TChargen",
                "TChargenSettiongs",
                "TChargenMinimal",
                "TChargenZuordnung",
                "TContainer",
                "TContainerGroup",
                "TContainertyp",
                "TContainerListe",
                "TContainerBestand",
                "TCounters",
                "TCounterDefinition",
                "TCommServerPartnerschaft",
                "TCoupon",
                "TCrm",
                "TCronJob",
                "TDA",
                "TDispo",
                "TDbLogging",
                "TDispoHeader",
                "TDispoKalender",
                "TDispoPosHeader",
                "TDispoPlan",
                "TDispoPlanSettings",
                "TDiwassKommunikation",
                "TDokument",
                "TDokumentArt",
                "TDMSViewer",
                "TDrucker",
                "TDruckerTreiber",
                "TDavidAppEingang",
                "TDataTypeSelector",
                "TEanvAusgang",
                "TEanvEingang",
                "TEanvImport",
                "TEanvKontrollListe",
                "TEanvMitteilung",
                "TEanvQuittung",
                "TEdmBilanz",
                "TEdmInterface",
                "TEGF",
                "TEingRechnung",
                "TEingRechnungImport",
                "TEmailLog",
                "TEmailParameter",
                "TEn",
                "TEntAuftrag",
                "TEntAuftragPos",
                "TEntAuftragOptimal",
                "TEntWeg",
                "TERPInvoiceExport",
                "TErzAuftrag",
                "TExport",
                "TTour",
                "TFahrer",
                "TFahrzeuge",
                "TFahrzeugtyp",
                "TFeiertage",
                "TFibu",
                "TFormularOprtimierung",
                "TGeraete",
                "TGerateart",
                "TGewerbeabfallverordnung",
                "TGeigerAuftragsImport",
                "THofAppStatus",
                "THintergrundTasks",
                "TImport",
                "TIncoTerm",
                "TInfomailOpt",
                "TInterfaceSettings",
                "TInterval",
                "TInventurStatus",
                "TJobConfig",
                "TKalender",
                "TKalkulation",
                "TKasse",
                "TKassenbuch",
                "TKassenbuchEintrag",
                "TKonkurrenz",
                "TKameraSettings",
                "TKostenstellen",
                "TKostentraeger",
                "TKreise",
                "TKrwMapping",
                "TLagerbuchungsKontrolle",
                "TLagerort",
                "TLanguage",
                "TLeistung",
                "TLeistungsgruppe",
                "TLightcycleExport",
                "TLightcycleImport",
                "TLockedRows",
                "TLinkRequest",
                "TLiefergebiet",
                "TMahnstufe",
                "TMahnung",
                "TMailAlmelia",
                "TMandant",
                "TMapping",
                "TMarke",
                "TMesseImport",
                "TMehrwertsteuer",
                "TMietauftragMaker",
                "TMietkartei",
                "TMietvariante",
                "TModulList",
                "TMVAImport",
                "TMVALeistungAVV",
                "TMVAVertrag",
                "TNewsSettings",
                "TNGSRechnungExport",
                "TNiederlassung",
                "TNotifizierung",
                "TNumRequest",
                "TOpenModuls",
                "TOVVDImport",
                "TOrte",
                "TOecd",
                "TSystemParameter",
                "TPasswordChange",
                "TPersonal",
                "TPflichtfeld",
                "TPoslist",
                "TPoslistLeistungen",
                "TPreisChange",
                "TPreisinformation",
                "TPreisliste",
                "TRadlader",
                "TRaster",
                "TRCSatz",
                "TRechnung",
                "TRechnungtTemp",
                "TRechnungMaker2",
                "TRechnungPos",
                "TRechnungPosTemp",
                "TReferenzNummer",
                "TRegierungsbezirk",
                "TRegisterFilter",
                "TReportDestinations",
                "TRezeptur",
                "TRGRueckerfassung",
                "TRoute",
                "TRowRequest",
                "TSachkonto",
                "TSammeltour",
                "TSapBBEExport",
                "TSapBBEImport",
                "TSapBegleitschein",
                "TSapImport",
                "TSAPKundenImport",
                "TSchadstoffklasse",
                "TSortierung",
                "TStaat",
                "TStammdatenImport",
                "TStandorte",
                "TStatements",
                "TStellLog",
                "TStrang",
                "TStrangAktion",
                "TSweepExport",
                "TSystempartner",
                "TAktenSystemAspect",
                "TStammtour",
                "TTranslate",
                "TTunnelCode",
                "TUpdatePlaner",
                "TUser",
                "TUserGroups",
                "TUNKlasse",
                "TVerfahren",
                "TVertrag",
                "TVertragTyp",
                "TVertreter",
                "TVertriebsstatus",
                "TVorlage",
                "TWahrung",
                "TWartung",
                "TWasteOperatorSettings",
                "TWiedervorlage",
                "TWiege",
                "TWiegeCompact",
                "TWiegeMinimal",
                "TWiegeOptimal",
                "TWiegescheine",
                "TWMEWiegescheinExport",
                "TWsKontrollliste",
                "TYCode",
                "TZahlung",
                "TZahlungsbedingung",
                "TZahlungsziel",
                "TZielgruppen",
                "TZroImport",
                "TZuschlag"
            };
        }
    }
}
