/*
 * Holds a fixed catalogue of counter definitions, each tying a module and counter kind to the
 * table and column the counter is read from, plus optional column filters and flags for date,
 * prefix and the hasMandantuebergreifend setting. GetCounterDefinitions builds all 29 definitions
 * as new objects on every call and returns them in a fixed order; GetCounterDefinition walks that
 * list to find the entry for a module and counter pair. CounterDefinition is a plain field bag
 * with no logic, and its defaults apply wherever a definition leaves a field unset.
 */
using System;
using System.Collections.Generic;
using Common.Supervisor.Constants;

namespace Common.Constants
{
    /// <summary>
    /// Static and stateless: no definition is cached, so a caller that changes a returned object
    /// affects only its own copy.
    /// </summary>
    public static class TCounterConstants
    {

        /// <summary>
        /// Holt Spezifische CounterDefinition
        /// </summary>
        /// <param name="Module"></param>
        /// <param name="Counter"></param>
        /// <returns></returns>
        public static CounterDefinition GetCounterDefinition(EnumCounterDisplayModule Module, EnumCounterDefinition Counter)
        {
            // Stays null when no definition matches, so callers must check the result before using
            // it.
            CounterDefinition returnValue = null;

            // Each lookup rebuilds the whole list of 29 definitions and searches it from the
            // start.
            foreach (var definition in GetCounterDefinitions())
            {
                // Both values must match, because one counter kind appears under several modules;
                // Rechnungzaehler, for example, exists for Fakturierung, FakturierungIntern and
                // FakturierungEingang.
                if (definition.displayModul == Module && definition.displayCounter == Counter)
                {
                    returnValue = definition;
                    // Every module and counter pair occurs once in the list, so the first hit is
                    // the only one; a duplicate pair added later would never be returned.
                    break;
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Holt alle Counter-Definitionen
        /// </summary>
        /// <returns></returns>
        public static List<CounterDefinition> GetCounterDefinitions()
        {
            //------------------------
            // Fakturierung
            //------------------------
            var fakturierung_Rechnungzaehler = new CounterDefinition()
            {
                displayModul = EnumCounterDisplayModule.Fakturierung,
                displayCounter = EnumCounterDefinition.Rechnungzaehler,
                tableName = EnumCounterTableName.Rechnung,
                columnName = EnumCounterColumnName.CountValue,
                conditions = new Dictionary<EnumCounterColumnName, object>() { { EnumCounterColumnName.Typ, 0 }, { EnumCounterColumnName.IsEingang, 0 }, { EnumCounterColumnName.IsBar, 0 } },
                hasDateCounter = true,
                hasPrefix = true,
                hasMandantuebergreifend = false,
                alternativeDateColumn = "Periodedatum"
            };

            // The six Fakturierung counters share table Rechnung and column CountValue and differ
            // only in their conditions: Typ 0, 1 or 2 combined with IsBar 0 or 1, with IsEingang
            // fixed at 0. A row with Typ 1 and IsBar 0 falls under this counter, while Typ 1 with
            // IsBar 1 falls under Bargutschriftzaehler.
            var fakturierung_Gutschriftzaehler = new CounterDefinition()
            {
                displayModul = EnumCounterDisplayModule.Fakturierung,
                displayCounter = EnumCounterDefinition.Gutschriftzaehler,
                tableName = EnumCounterTableName.Rechnung,
                columnName = EnumCounterColumnName.CountValue,
                conditions = new Dictionary<EnumCounterColumnName, object>() { { EnumCounterColumnName.Typ, 1 }, { EnumCounterColumnName.IsEingang, 0 }, { EnumCounterColumnName.IsBar, 0 } },
                hasDateCounter = true,
                hasPrefix = true,
                hasMandantuebergreifend = false,
                alternativeDateColumn = "Periodedatum"
            };

            // Same as the two counters above, except that Typ is 2.
            var fakturierung_Stornozaehler = new CounterDefinition()
            {
                displayModul = EnumCounterDisplayModule.Fakturierung,
                displayCounter = EnumCounterDefinition.Stornozaehler,
                tableName = EnumCounterTableName.Rechnung,
                columnName = EnumCounterColumnName.CountValue,
                conditions = new Dictionary<EnumCounterColumnName, object>() { { EnumCounterColumnName.Typ, 2 }, { EnumCounterColumnName.IsEingang, 0 }, { EnumCounterColumnName.IsBar, 0 } },
                hasDateCounter = true,
                hasPrefix = true,
                hasMandantuebergreifend = false,
                alternativeDateColumn = "Periodedatum"
            };

            // First of the three Bar counters: the same Typ values 0, 1 and 2 as above, but with
            // IsBar set to 1.
            var fakturierung_BarRechnungzaehler = new CounterDefinition()
            {
                displayModul = EnumCounterDisplayModule.Fakturierung,
                displayCounter = EnumCounterDefinition.Barrechnungzaehler,
                tableName = EnumCounterTableName.Rechnung,
                columnName = EnumCounterColumnName.CountValue,
                conditions = new Dictionary<EnumCounterColumnName, object>() { { EnumCounterColumnName.Typ, 0 }, { EnumCounterColumnName.IsEingang, 0 }, { EnumCounterColumnName.IsBar, 1 } },
                hasDateCounter = true,
                hasPrefix = true,
                hasMandantuebergreifend = false,
                alternativeDateColumn = "Periodedatum"
            };

            // Typ 1 with IsBar 1.
            var fakturierung_BarGutschriftzaehler = new CounterDefinition()
            {
                displayModul = EnumCounterDisplayModule.Fakturierung,
                displayCounter = EnumCounterDefinition.Bargutschriftzaehler,
                tableName = EnumCounterTableName.Rechnung,
                columnName = EnumCounterColumnName.CountValue,
                conditions = new Dictionary<EnumCounterColumnName, object>() { { EnumCounterColumnName.Typ, 1 }, { EnumCounterColumnName.IsEingang, 0 }, { EnumCounterColumnName.IsBar, 1 } },
                hasDateCounter = true,
                hasPrefix = true,
                hasMandantuebergreifend = false,
                alternativeDateColumn = "Periodedatum"
            };

            // Typ 2 with IsBar 1; like every Fakturierung counter it uses Periodedatum as its date
            // column.
            var fakturierung_BarStornozaehler = new CounterDefinition()
            {
                displayModul = EnumCounterDisplayModule.Fakturierung,
                displayCounter = EnumCounterDefinition.Barstornozaehler,
                tableName = EnumCounterTableName.Rechnung,
                columnName = EnumCounterColumnName.CountValue,
                conditions = new Dictionary<EnumCounterColumnName, object>() { { EnumCounterColumnName.Typ, 2 }, { EnumCounterColumnName.IsEingang, 0 }, { EnumCounterColumnName.IsBar, 1 } },
                hasDateCounter = true,
                hasPrefix = true,
                hasMandantuebergreifend = false,
                alternativeDateColumn = "Periodedatum"
            };

            //------------------------
            // Fakturierung Intern
            //------------------------
            var fakturierungIntern_Rechnungzaehler = new CounterDefinition()
            {
                displayModul = EnumCounterDisplayModule.FakturierungIntern,
                displayCounter = EnumCounterDefinition.Rechnungzaehler,
                tableName = EnumCounterTableName.RechnungIntern,
                columnName = EnumCounterColumnName.CountValue,
                conditions = new Dictionary<EnumCounterColumnName, object>() { { EnumCounterColumnName.Typ, 0 }, { EnumCounterColumnName.IsEingang, 0 }, { EnumCounterColumnName.IsBar, 0 } },
                hasDateCounter = true,
                hasPrefix = true,
                hasMandantuebergreifend = false,
                alternativeDateColumn = "Periodedatum"
            };

            // The FakturierungIntern counters repeat the Fakturierung pattern exactly, including
            // the Typ and IsBar values and Periodedatum, but read table RechnungIntern; the
            // different module value keeps them apart in the lookup.
            var fakturierungIntern_Gutschriftzaehler = new CounterDefinition()
            {
                displayModul = EnumCounterDisplayModule.FakturierungIntern,
                displayCounter = EnumCounterDefinition.Gutschriftzaehler,
                tableName = EnumCounterTableName.RechnungIntern,
                columnName = EnumCounterColumnName.CountValue,
                conditions = new Dictionary<EnumCounterColumnName, object>() { { EnumCounterColumnName.Typ, 1 }, { EnumCounterColumnName.IsEingang, 0 }, { EnumCounterColumnName.IsBar, 0 } },
                hasDateCounter = true,
                hasPrefix = true,
                hasMandantuebergreifend = false,
                alternativeDateColumn = "Periodedatum"
            };

            // Typ 2, IsBar 0 on RechnungIntern.
            var fakturierungIntern_Stornozaehler = new CounterDefinition()
            {
                displayModul = EnumCounterDisplayModule.FakturierungIntern,
                displayCounter = EnumCounterDefinition.Stornozaehler,
                tableName = EnumCounterTableName.RechnungIntern,
                columnName = EnumCounterColumnName.CountValue,
                conditions = new Dictionary<EnumCounterColumnName, object>() { { EnumCounterColumnName.Typ, 2 }, { EnumCounterColumnName.IsEingang, 0 }, { EnumCounterColumnName.IsBar, 0 } },
                hasDateCounter = true,
                hasPrefix = true,
                hasMandantuebergreifend = false,
                alternativeDateColumn = "Periodedatum"
            };

            // Typ 0, IsBar 1 on RechnungIntern.
            var fakturierungIntern_BarRechnungzaehler = new CounterDefinition()
            {
                displayModul = EnumCounterDisplayModule.FakturierungIntern,
                displayCounter = EnumCounterDefinition.Barrechnungzaehler,
                tableName = EnumCounterTableName.RechnungIntern,
                columnName = EnumCounterColumnName.CountValue,
                conditions = new Dictionary<EnumCounterColumnName, object>() { { EnumCounterColumnName.Typ, 0 }, { EnumCounterColumnName.IsEingang, 0 }, { EnumCounterColumnName.IsBar, 1 } },
                hasDateCounter = true,
                hasPrefix = true,
                hasMandantuebergreifend = false,
                alternativeDateColumn = "Periodedatum"
            };

            // Typ 1, IsBar 1 on RechnungIntern.
            var fakturierungIntern_BarGutschriftzaehler = new CounterDefinition()
            {
                displayModul = EnumCounterDisplayModule.FakturierungIntern,
                displayCounter = EnumCounterDefinition.Bargutschriftzaehler,
                tableName = EnumCounterTableName.RechnungIntern,
                columnName = EnumCounterColumnName.CountValue,
                conditions = new Dictionary<EnumCounterColumnName, object>() { { EnumCounterColumnName.Typ, 1 }, { EnumCounterColumnName.IsEingang, 0 }, { EnumCounterColumnName.IsBar, 1 } },
                hasDateCounter = true,
                hasPrefix = true,
                hasMandantuebergreifend = false,
                alternativeDateColumn = "Periodedatum"
            };

            // Typ 2, IsBar 1 on RechnungIntern.
            var fakturierungIntern_BarStornozaehler = new CounterDefinition()
            {
                displayModul = EnumCounterDisplayModule.FakturierungIntern,
                displayCounter = EnumCounterDefinition.Barstornozaehler,
                tableName = EnumCounterTableName.RechnungIntern,
                columnName = EnumCounterColumnName.CountValue,
                conditions = new Dictionary<EnumCounterColumnName, object>() { { EnumCounterColumnName.Typ, 2 }, { EnumCounterColumnName.IsEingang, 0 }, { EnumCounterColumnName.IsBar, 1 } },
                hasDateCounter = true,
                hasPrefix = true,
                hasMandantuebergreifend = false,
                alternativeDateColumn = "Periodedatum"
            };

            //------------------------
            // Fakturierung Test
            //------------------------
            var fakturierungTest_Zaehler = new CounterDefinition()
            {
                displayModul = EnumCounterDisplayModule.FakturierungTest,
                displayCounter = EnumCounterDefinition.Zaehler,
                tableName = EnumCounterTableName.RechnungTest,
                columnName = EnumCounterColumnName.CountValue,
                conditions = null,
                hasDateCounter = false,
                hasPrefix = true,
                hasMandantuebergreifend = false
            };

            //------------------------
            // Entsorgerauftrag
            //------------------------
            var entsorgerauftrag_Zaehler = new CounterDefinition()
            {
                displayModul = EnumCounterDisplayModule.Entsorgerauftrag,
                displayCounter = EnumCounterDefinition.Zaehler,
                tableName = EnumCounterTableName.EntAuftrag,
                columnName = EnumCounterColumnName.CountValue,
                conditions = new Dictionary<EnumCounterColumnName, object>() { { EnumCounterColumnName.WiegeTyp, 1 } },
                hasDateCounter = true,
                hasPrefix = false,
                hasMandantuebergreifend = true
            };

            // Shares table EntAuftrag with the Zaehler above; WiegeTyp 0 selects the rows this
            // counter covers, and WiegeTyp 1 selects those of the other.
            var entsorgerauftrag_BarZaehler = new CounterDefinition()
            {
                displayModul = EnumCounterDisplayModule.Entsorgerauftrag,
                displayCounter = EnumCounterDefinition.Barzaehler,
                tableName = EnumCounterTableName.EntAuftrag,
                columnName = EnumCounterColumnName.CountValue,
                conditions = new Dictionary<EnumCounterColumnName, object>() { { EnumCounterColumnName.WiegeTyp, 0 } },
                hasDateCounter = true,
                hasPrefix = false,
                hasMandantuebergreifend = true
            };

            //------------------------
            // Adressen
            //------------------------
            var adressen_Debitornummer = new CounterDefinition()
            {
                displayModul = EnumCounterDisplayModule.Adressen,
                displayCounter = EnumCounterDefinition.Debitornummer,
                tableName = EnumCounterTableName.Addressen,
                columnName = EnumCounterColumnName.DebitorNr,
                conditions = null,
                hasDateCounter = false,
                hasPrefix = false,
                hasMandantuebergreifend = true
            };

            // Unlike most definitions, the two Adressen counters read their own columns, DebitorNr
            // and KreditorNr, instead of CountValue, and they have neither date handling, prefix
            // nor conditions.
            var adressen_Kreditornummer = new CounterDefinition()
            {
                displayModul = EnumCounterDisplayModule.Adressen,
                displayCounter = EnumCounterDefinition.Kreditornummer,
                tableName = EnumCounterTableName.Addressen,
                columnName = EnumCounterColumnName.KreditorNr,
                conditions = null,
                hasDateCounter = false,
                hasPrefix = false,
                hasMandantuebergreifend = true
            };

            //------------------------
            // FakturierungEingang
            //------------------------
            var fakturierungEingang_Rechnungzaehler = new CounterDefinition()
            {
                displayModul = EnumCounterDisplayModule.FakturierungEingang,
                displayCounter = EnumCounterDefinition.Rechnungzaehler,
                tableName = EnumCounterTableName.RechnungEingang,
                columnName = EnumCounterColumnName.CountValue,
                conditions = new Dictionary<EnumCounterColumnName, object>() { { EnumCounterColumnName.Typ, 0 }, { EnumCounterColumnName.IsEingang, 1 } },
                hasDateCounter = true,
                hasPrefix = false,
                hasMandantuebergreifend = false
            };

            // The Eingang counters filter on Typ and IsEingang 1 only, with no IsBar key, so cash
            // and non-cash rows share one counter. They have no prefix and leave
            // alternativeDateColumn at its empty default.
            var fakturierungEingang_Gutschriftzaehler = new CounterDefinition()
            {
                displayModul = EnumCounterDisplayModule.FakturierungEingang,
                displayCounter = EnumCounterDefinition.Gutschriftzaehler,
                tableName = EnumCounterTableName.RechnungEingang,
                columnName = EnumCounterColumnName.CountValue,
                conditions = new Dictionary<EnumCounterColumnName, object>() { { EnumCounterColumnName.Typ, 1 }, { EnumCounterColumnName.IsEingang, 1 } },
                hasDateCounter = true,
                hasPrefix = false,
                hasMandantuebergreifend = false
            };

            // Typ 2 with IsEingang 1.
            var fakturierungEingang_Stornozaehler = new CounterDefinition()
            {
                displayModul = EnumCounterDisplayModule.FakturierungEingang,
                displayCounter = EnumCounterDefinition.Stornozaehler,
                tableName = EnumCounterTableName.RechnungEingang,
                columnName = EnumCounterColumnName.CountValue,
                conditions = new Dictionary<EnumCounterColumnName, object>() { { EnumCounterColumnName.Typ, 2 }, {EnumCounterColumnName.IsEingang, 1 } },
                hasDateCounter = true,
                hasPrefix = false,
                hasMandantuebergreifend = false
            };

            //------------------------
            // Vertrag
            //------------------------
            var vertrag_Vertragzaehler = new CounterDefinition()
            {
                displayModul = EnumCounterDisplayModule.Vertrag,
                displayCounter = EnumCounterDefinition.Vertragzaehler,
                tableName = EnumCounterTableName.Vertrag,
                columnName = EnumCounterColumnName.CountValue,
                conditions = new Dictionary<EnumCounterColumnName, object>() { { EnumCounterColumnName.Typ, (int)EnumVertragTyp.Vertrag } },
                hasDateCounter = true,
                hasPrefix = false,
                hasMandantuebergreifend = true
            };

            // Typ is stored as the integer form of the enum value, following the rule on the
            // conditions field; passing the enum itself would break that rule.
            var vertrag_Angebotzaehler = new CounterDefinition()
            {
                displayModul = EnumCounterDisplayModule.Vertrag,
                displayCounter = EnumCounterDefinition.Angebotzaehler,
                tableName = EnumCounterTableName.Vertrag,
                columnName = EnumCounterColumnName.CountValue,
                conditions = new Dictionary<EnumCounterColumnName, object>() { { EnumCounterColumnName.Typ, (int)EnumVertragTyp.Angebot } },
                hasDateCounter = true,
                hasPrefix = false,
                hasMandantuebergreifend = true
            };

            // Same table as the other Vertrag counters, separated from them only by the Typ value.
            var vertrag_Anfragezaehler = new CounterDefinition()
            {
                displayModul = EnumCounterDisplayModule.Vertrag,
                displayCounter = EnumCounterDefinition.Anfragezaehler,
                tableName = EnumCounterTableName.Vertrag,
                columnName = EnumCounterColumnName.CountValue,
                conditions = new Dictionary<EnumCounterColumnName, object>() { { EnumCounterColumnName.Typ, (int)EnumVertragTyp.Anfrage } },
                hasDateCounter = true,
                hasPrefix = false,
                hasMandantuebergreifend = true
            };

            // This is the only definition that sets hasSchreibgeschuetzt to false; every other one
            // keeps the default of true. It reads VertragPosGrouped without conditions or date
            // handling but with a prefix.
            var vertrag_Groups = new CounterDefinition()
            {
                displayModul = EnumCounterDisplayModule.Vertrag,
                displayCounter = EnumCounterDefinition.Groups,
                tableName = EnumCounterTableName.VertragPosGrouped,
                columnName = EnumCounterColumnName.CountValue,
                conditions = null,
                hasDateCounter = false,
                hasPrefix = true,
				hasMandantuebergreifend = true,
                hasSchreibgeschuetzt = false
			};

            //------------------------
            // ErzeugerAuftrag
            //------------------------
            var erzeugerAuftrag_Zaehler = new CounterDefinition()
            {
                displayModul = EnumCounterDisplayModule.ErzeugerAuftrag,
                displayCounter = EnumCounterDefinition.Zaehler,
                tableName = EnumCounterTableName.Auftrag,
                columnName = EnumCounterColumnName.CountValue,
                conditions = null,
                hasDateCounter = true,
                hasPrefix = false,
                hasMandantuebergreifend = true
            };

            //------------------------
            // ADB
            //------------------------
            var adb_Zaehler = new CounterDefinition()
            {
                displayModul = EnumCounterDisplayModule.ADB,
                displayCounter = EnumCounterDefinition.Zaehler,
                tableName = EnumCounterTableName.Abfalldatenblatt,
                columnName = EnumCounterColumnName.CountValue,
                conditions = null,
                hasDateCounter = true,
                hasPrefix = false,
                hasMandantuebergreifend = true
            };

            //------------------------
            // Deklarierter Sonderabfall
            //------------------------
            var oebgs_Zaehler = new CounterDefinition()
            {
                displayModul = EnumCounterDisplayModule.OEBgs,
                displayCounter = EnumCounterDefinition.Zaehler,
                tableName = EnumCounterTableName.OEBgs,
                columnName = EnumCounterColumnName.CountValue,
                conditions = null,
                hasDateCounter = true,
                hasPrefix = false,
                hasMandantuebergreifend = true
            };

            //------------------------
            // Kassenbuch
            //------------------------
            var kassenbuch_Zaehler = new CounterDefinition()
            {
                displayModul = EnumCounterDisplayModule.Kassenbuch,
                displayCounter = EnumCounterDefinition.Zaehler,
                tableName = EnumCounterTableName.Kassenbuch,
                columnName = EnumCounterColumnName.CountValue,
                conditions = null,
                hasDateCounter = true,
                hasPrefix = false,
                hasMandantuebergreifend = true
            };

            // Reads column Belegnummer of KassenbuchEintrag without date handling, while the
            // Kassenbuch counter above reads CountValue of table Kassenbuch with date handling.
            var kassenbuch_Positionzaehler = new CounterDefinition()
            {
                displayModul = EnumCounterDisplayModule.Kassenbuch,
                displayCounter = EnumCounterDefinition.Positionzaehler,
                tableName = EnumCounterTableName.KassenbuchEintrag,
                columnName = EnumCounterColumnName.Belegnummer,
                conditions = null,
                hasDateCounter = false,
                hasPrefix = false,
                hasMandantuebergreifend = true
            };



            // This order is the order callers of GetCounterDefinitions receive, and the existing
            // marker flags the Vertrag group as depending on it. Each of the 29 variables above
            // appears here exactly once; a new definition must be added here as well, or neither
            // method will return it.
            return new List<CounterDefinition>()
            {
                //------------------------
                // Fakturierung
                //------------------------
                fakturierung_Rechnungzaehler,
                fakturierung_Gutschriftzaehler,
                fakturierung_Stornozaehler,
                fakturierung_BarRechnungzaehler,
                fakturierung_BarGutschriftzaehler,
                fakturierung_BarStornozaehler,
                //------------------------
                // Fakturierung Intern
                //------------------------
                fakturierungIntern_Rechnungzaehler,
                fakturierungIntern_Gutschriftzaehler,
                fakturierungIntern_Stornozaehler,
                fakturierungIntern_BarRechnungzaehler,
                fakturierungIntern_BarGutschriftzaehler,
                fakturierungIntern_BarStornozaehler,
                //------------------------
                // Fakturierung Test
                //------------------------
                fakturierungTest_Zaehler,
                //------------------------
                // Entsorgerauftrag
                //------------------------
                entsorgerauftrag_Zaehler,
                entsorgerauftrag_BarZaehler,
                //------------------------
                // Adressen
                //------------------------
                adressen_Debitornummer,
                adressen_Kreditornummer,
                //------------------------
                // Eingang
                //------------------------
                fakturierungEingang_Rechnungzaehler,
                fakturierungEingang_Gutschriftzaehler,
                fakturierungEingang_Stornozaehler,
                //------------------------
                // Vertrag
                //------------------------
                vertrag_Vertragzaehler,
                vertrag_Angebotzaehler,
                vertrag_Anfragezaehler,
                vertrag_Groups, //Reihenfolge beachten!

                //------------------------
                // Erzeuger- / Transportauftrag
                //------------------------
                erzeugerAuftrag_Zaehler,

                //------------------------
                // ADB
                //------------------------
                adb_Zaehler,

                //------------------------
                // Deklaration
                //------------------------
                oebgs_Zaehler,

                //------------------------
                // Kassenbuch
                //------------------------
                kassenbuch_Zaehler,

                //------------------------
                // Kassenbuch
                //------------------------
                kassenbuch_Positionzaehler,
            };
        }


    }

    /// <summary>
    /// Field values are set only through object initializers in GetCounterDefinitions. conditions
    /// is null in nine definitions, hasDateCounter is false in five, and alternativeDateColumn is
    /// set only by the twelve Fakturierung and FakturierungIntern counters; code reading these
    /// fields has to handle the null and empty cases.
    /// </summary>
    public class CounterDefinition
    {
        /// <summary>
        /// Gibt an in welchem Modul der Counter zu finden ist.
        /// </summary>
        public EnumCounterDisplayModule displayModul;
        /// <summary>
        /// Gibt den Counter an.
        /// </summary>
        public EnumCounterDefinition displayCounter;
        /// <summary>
        /// Der Tablename, wo der Counter ausgewertet wird.
        /// </summary>
        public EnumCounterTableName tableName;
        /// <summary>
        /// Coulmnname, wo der Counter ausgewertet wird.
        /// </summary>
        public EnumCounterColumnName columnName;
        /// <summary>
        /// Bedingungen Enums müssen immer über nummerische Darstellung übergeben werden ((int)Enum)
        /// </summary>
        public Dictionary<EnumCounterColumnName, object> conditions;
        /// <summary>
        /// Wird der Counter mit Datum bearbeitet
        /// </summary>
        public bool hasDateCounter;
        /// <summary>
        /// Wird der Counter mit Prefix bearbeitet
        /// </summary>
        public bool hasPrefix;
        /// <summary>
        /// Wird der Counter mandantenuebergreifend bearbeitet
        /// </summary>
        public bool hasMandantuebergreifend;
        /// <summary>
        /// Kann der objektbezogene Zähler manuell bearbeitet werden
        /// </summary>
        public bool hasSchreibgeschuetzt = true;
        /// <summary>
        /// Alternative Spalte, falls vom Standard (belegdatum) abgewichen wird.
        /// </summary>
        public string alternativeDateColumn = string.Empty;
    }
}
