/*
 * Checks the fixed tables and text forms of the constants layer. It covers module-to-table mapping
 * in both directions and the separator-delimited text forms of modules and permissions. It also
 * checks the counter definition list and system-parameter input validation. Each text form is
 * round-tripped through ToString and FromString, so a change in field order or separator breaks
 * these tests.
 */
using System.Linq;
using Common.BaseSupervisor;
using Common.Constants;
using DavidUtil.Enums;
using Xunit;

namespace Tests
{
    /// <summary>Module mapping and text forms, counter definitions, system-parameter check.</summary>
    public class ConstantsTests
    {
        [Fact]
        public void ModuleMapper_BothWays_AndModuleTextFormsReadBack()
        {
            Assert.Equal("Auftrag", TTableModuleMapper.GetTableName("TErzAuftrag"));
            // The reverse lookup accepts the upper-case "AUFTRAG", so table names match regardless
            // of case.
            Assert.Equal("TErzAuftrag", TTableModuleMapper.GetInternalModuleName("AUFTRAG"));
            // Unknown names do not throw; they fall back to the system table and module.
            Assert.Equal(TTableModuleMapper.SYSTEM_TABLE, TTableModuleMapper.GetTableName("TGibtEsNicht"));
            Assert.Equal(TTableModuleMapper.SYSTEM_MODULE, TTableModuleMapper.GetInternalModuleName("GibtEsNicht"));
            // The e-mail log table maps back to its own module, not to "TEmailLogRoot".
            Assert.Equal("TEmailLog", TTableModuleMapper.GetInternalModuleName(TTableModuleMapper.GetTableName("TEmailLog")));

            TBaseModule module = TBaseModule.FromString(new TBaseModule("TAnalyse").ToString());
            Assert.Equal("TAnalyse", module.InternalName);
            Assert.Equal("AnalyseKopf", module.TableName);
            // There are five fields, each followed by the separator, including the last; the fifth
            // field, 2, is read as the module type.
            string text = "TErzAuftrag;?#+#?;Auftrag;?#+#?;Aufträge;?#+#?;Erzeugeraufträge;?#+#?;2;?#+#?;";
            module = TBaseModule.FromString(text);
            Assert.Equal(enModuleType.Entsorger, module.Type);
            Assert.Equal(text, module.ToString());
            // Too few fields give null instead of an exception.
            Assert.Null(TBaseModule.FromString("TAnalyse;?#+#?;AnalyseKopf"));

            // The permission takes a module name and eleven flags. The round trip must reproduce
            // the same text, and three flags are then checked by name.
            TBaseModulePermission permission = new TBaseModulePermission("TRechnung", true, true, false, true, false, true, false, true, false, true, false);
            TBaseModulePermission back = TBaseModulePermission.FromString(permission.ToString());
            Assert.Equal(permission.ToString(), back.ToString());
            Assert.Equal("TRechnung", back.ModuleName);
            Assert.True(back.Approve);
            Assert.False(back.Read);
            Assert.True(back.StandortFilter);
            // A malformed permission string also gives null.
            Assert.Null(TBaseModulePermission.FromString("TRechnung+#?;?#+True"));
        }

        [Fact]
        public void CounterDefinitions_LookupByModuleAndCounter_EachSequenceOnce()
        {
            CounterDefinition bar = TCounterConstants.GetCounterDefinition(EnumCounterDisplayModule.Fakturierung, EnumCounterDefinition.Barstornozaehler);
            Assert.Equal(EnumCounterTableName.Rechnung, bar.tableName);
            // The conditions limit which rows share this sequence: Typ 2 with IsBar 1 on the
            // Rechnung table, with Periodedatum as the alternative date column.
            Assert.Equal(2, bar.conditions[EnumCounterColumnName.Typ]);
            Assert.Equal(1, bar.conditions[EnumCounterColumnName.IsBar]);
            Assert.Equal("Periodedatum", bar.alternativeDateColumn);
            Assert.Equal(EnumCounterColumnName.Belegnummer, TCounterConstants.GetCounterDefinition(EnumCounterDisplayModule.Kassenbuch, EnumCounterDefinition.Positionzaehler).columnName);
            // A module/counter pair with no definition gives null.
            Assert.Null(TCounterConstants.GetCounterDefinition(EnumCounterDisplayModule.Adressen, EnumCounterDefinition.Rechnungzaehler));

            // The lookup takes the first match, and two definitions on the same rows would number them twice.
            var all = TCounterConstants.GetCounterDefinitions();
            Assert.Equal(all.Count, all.Select(o => new { o.displayModul, o.displayCounter }).Distinct().Count());
            // Null conditions count as an empty set, so two unconditioned definitions on the same
            // table and column would collide.
            Assert.Equal(all.Count, all.Select(o => o.tableName + "/" + o.columnName + "/" + string.Join(",", (o.conditions ?? new System.Collections.Generic.Dictionary<EnumCounterColumnName, object>()).Select(c => c.Key + "=" + c.Value))).Distinct().Count());
        }

        [Fact]
        public void SystemParameter_IsValidInput_ChecksValueAndExplains()
        {
            // IntBetween accepts its own upper bound, as the message names it.
            Assert.True(EnumSystemparameter.HofApp2NeuesteAuftraegeAnzahl.IsValidInput("1000", out string info));
            // One above the bound fails, and info then explains the allowed range.
            Assert.False(EnumSystemparameter.HofApp2NeuesteAuftraegeAnzahl.IsValidInput("1001", out info));
            Assert.Equal("Der Eingabewert muss einer ganzen Zahl zwischen 0 und 1000 entsprechen.", info);

            // The allowed names are matched without regard to case.
            Assert.True(EnumSystemparameter.JobTaskSammeltourWochentag.IsValidInput("saturdayday", out info));
            Assert.False(EnumSystemparameter.JobTaskSammeltourWochentag.IsValidInput("Montag", out info));
            Assert.Equal("Der Eingabewert muss eines der folgenden sein: 'SaturdayDay', 'SundayDay'.", info);

            // A comma-separated list passes with surrounding spaces and a trailing *, and one bad
            // entry such as "17x" fails the whole input.
            Assert.True(EnumSystemparameter.NachweispflichtigeAVVsOhneNachweisErstellen.IsValidInput(" 170101, 1705* ", out info));
            Assert.False(EnumSystemparameter.NachweispflichtigeAVVsOhneNachweisErstellen.IsValidInput("170101,17x", out info));
            Assert.StartsWith("Die Eingabe enthält ungültige AVV-Nummern.", info);
        }
    }
}
