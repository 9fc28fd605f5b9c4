/*
 * Checks text entered for a system parameter before it is accepted. The IsValidInput extension
 * method picks a validator by parameter. Each validator returns whether the text is acceptable and
 * sets infoText to a German message for the user. Range and option validators set that message
 * even when the input is valid, so callers must rely on the return value rather than on whether
 * infoText is empty. Parameters without a case accept any input with an empty message.
 */
using DavidUtil.Enums;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

/// <summary>
/// Alles an dieser Klasse bitte nur anfügen.
/// Wenn die Sperrenprüfung Systemparameter prüfen soll, muss die Prüfung im Backend angepasst und am Hosting deployt werden.
/// Die Sperrenprüfung gleicht die Systemparameter ab und muss anhand der Indizes abgleichen.
/// </summary>

namespace Common.Constants
{
    /// <summary>
    /// Die verwalteten/zusätzlichen Enums
    /// Diese Enums sind NICHT im DB standart Enum included! (Stand Version 2.78 Sup91 -- 2021.07.05)
    /// Bei einem DB Update könnten diese Enums überschrieben werden und dann wieder Probleme verursachen
    /// Nach einer Dbfresh (neue Abfrage auf die DB) können die Enums gelesen werden und die Datei (Constants.SystemParameter.cs) ist wieder Up to date
    /// </summary>
    public static class SystemParameterMethods
    {
        /// <summary>
        /// Both bounds are inclusive. int.TryParse uses the current culture, so "abc", "1.5" or an
        /// empty string fail. With min 1 and max 60, "60" passes while "61" and "0" fail.
        /// </summary>
        private static bool IntBetween(string input, int min, int max, out string infoText)
        {
            infoText = $"Der Eingabewert muss einer ganzen Zahl zwischen {min} und {max} entsprechen.";

            return int.TryParse(input, out int x) && x >= min && x <= max;
        }

        private static bool FloatBetween(string input, float min, float max, out string infoText)
        {
            infoText = $"Der Eingabewert muss einer Zahl zwischen {min} und {max} entsprechen.";

            return float.TryParse(input, out float x) && x >= min && x <= max;
        }

        /// <summary>
        /// Same inclusive integer check as IntBetween; only the message changes to name minutes,
        /// and IntBetween's own message is discarded.
        /// </summary>
        private static bool MinBetween(string input, int min, int max, out string infoText)
        {
            infoText = $"Der Eingabewert muss einer ganzen Zahl zwischen {min} und {max} Minuten entsprechen.";
            return IntBetween(input, min, max, out _);
        }

        private static bool DaysBetween(string input, int min, int max, out string infoText)
        {
            infoText = $"Der Eingabewert muss einer ganzen Zahl zwischen {min} und {max} Tagen entsprechen.";
            return IntBetween(input, min, max, out _);
        }

        /// <summary>
        /// bool.TryParse ignores case and surrounding whitespace, so "True" or " false " pass while
        /// "1" or "yes" fail.
        /// </summary>
        private static bool ValidBool(string input, out string infoText)
        {
            infoText = $"Der Eingabewert muss entweder 'true' oder 'false' sein.";
            return bool.TryParse(input, out _);
        }

        /// <summary>
        /// Options are trimmed only for the message; the comparison uses them as given. With
        /// checkCapitalization true the match is case-sensitive, so "Alle" fails against "alle".
        /// With false, "saturdayday" matches "SaturdayDay".
        /// </summary>
        private static bool ValidOption(string input, IEnumerable<string> options, out string infoText, bool checkCapitalization = true)
        {
            var optionsString = string.Join(", ", options.Select(o => "'" + o.Trim() + "'"));

            infoText = $"Der Eingabewert muss eines der folgenden sein: {optionsString}.";
            return options.Any(o => string.Equals(o, input, checkCapitalization ? StringComparison.InvariantCulture : StringComparison.InvariantCultureIgnoreCase));
        }

        /// <summary>
        /// Collects each distinct character of filename that the platform forbids in file names. An
        /// empty name has none and counts as valid. filename must not be null, because the LINQ
        /// query enumerates it.
        /// </summary>
        private static bool IsFilenameValid(string filename, out List<char> invalidCharsFound)
        {
            var invalidChars = Path.GetInvalidFileNameChars();
            invalidCharsFound = filename.Where(invalidChars.Contains).Distinct().ToList();
            return !invalidCharsFound.Any();
        }

        private static bool ValidFilename(string input, out string infoText)
        {
            infoText = "";
            var valid = IsFilenameValid(input, out var invalidCharsFound);
            if (!valid)
            {
                // Turns control characters into readable labels before they are listed for the
                // user.
                var friendlyChars = GetUserfriendlyChars(invalidCharsFound);
                infoText = "Folgende Zeichen dürfen im Dateinamen nicht verwendet werden: " + Environment.NewLine +
                           string.Join(", ", friendlyChars);
            }

            return valid;
        }
        
        private static bool IsValidAvvList(string input, out string infoText)
        {
            // infoText stays empty on success; it is filled only on failure. input must not be
            // null, since it is trimmed.
            infoText = string.Empty;

            // Entferne vor und nachstehende Leerzeichen der Eingabe
            input = input.Trim();

            // Wenn die Eingabe nach dem Trimmen leer ist, gib fehlerhaftes Ergebnis zurueck
            if (string.IsNullOrEmpty(input))
            {
                infoText = "Die Eingabe ist leer.";
                return false;
            }

            // Teile den Input an den Kommas auf
            var parts = input.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(p => p.Trim()).ToList();

            // Validierungsregex: 1-6 Ziffern gefolgt von optionalem Asteriks (*)
            const string regexPattern = @"^\d{1,6}\*$|^\d{1,6}$";
            // Each trimmed part must be 1 to 6 digits with an optional single trailing '*', so
            // "170101" and "1701*" pass while "1234567", "12a" and "*" fail. Empty parts were
            // already dropped by RemoveEmptyEntries, so "170101,,1701*," passes.
            var regex = new Regex(regexPattern);

            // Pruefe, jede AVV
            var allValid = parts.All(p => regex.IsMatch(p));

            // Wenn Validierung fehlschlaegt, gib eine Fehlermeldung zurueck
            if (!allValid)
            {
                infoText = @"Die Eingabe enthält ungültige AVV-Nummern. Bitte stellen Sie sicher, dass die Eingabe eine Liste von gültigen AVVs ist, die durch Kommas getrennt sind.";
            }

            return allValid;
        }

        /// <summary>
        /// Unlike the AVV check, empty entries are not dropped: "a,,b" or a trailing comma produce
        /// an empty trimmed entry and fail. The entries' content is not checked otherwise, so "a,b"
        /// passes.
        /// </summary>
        public static bool IsValidCommaSeparatedList(string input, out string infoText)
        {
            // Wird nur am Rande ueberprueft, falls Parameter nicht nullable ist
            if (string.IsNullOrWhiteSpace(input))
            {
                infoText = "Die Eingabe ist leer.";
                return false;
            }

            // Spalte ueber den Trennungszeichen
            var splitData = input.Split(',').Select(p => p.Trim()).ToList();

            // Pruefe nach leeren Eintraegen
            var hasEmptyEntries = splitData.Any(p => string.IsNullOrEmpty(p));

            // Falls leere Eintraege, Fehlermeldung
            if (hasEmptyEntries)
            {
                infoText = "Die Eingabe enthält leere Einträge. Bitte geben Sie eine durch Kommas getrennte Liste ohne leere Werte an.";
                return false;
            }

            infoText = String.Empty;

            return true;
        }

        private static string[] GetUserfriendlyChars(List<char> invalidCharacters)
        {
            // A HashSet, so '\r' and '\n', which share one label, appear once even for "\r\n".
            var invalidCharsHash = new HashSet<string>();
            foreach (var c in invalidCharacters)
            {
                switch (c)
                {
                    case '\n':
                    case '\r':
                        invalidCharsHash.Add("<Zeilenumbruch>");
                        // Inside the foreach, continue moves to the next character, which here has
                        // the same effect as break.
                        continue;
                    case '\t':
                        invalidCharsHash.Add("<Tabulator>");
                        continue;
                    default:
                        invalidCharsHash.Add(c.ToString());
                        break;
                }
            }

            return invalidCharsHash.ToArray();
        }

        /// <summary>
        /// Stellt sicher, dass die Eingabe auf den passenden Systemparameter abgebildet und valide ist.
        /// </summary>
        /// <param name="param"></param>
        /// <param name="input"></param>
        /// <param name="infoText"></param>
        /// <returns></returns>
        public static bool IsValidInput(this EnumSystemparameter param, string input, out string infoText)
        {
            switch (param)
            {
                case EnumSystemparameter.HofApp2Aktualisierungsintervall:
                    return MinBetween(input, 1, 60, out infoText);
                case EnumSystemparameter.HofApp2NeuesteAuftraegeAnzahl:
                    return IntBetween(input, 0, 1000, out infoText);
                case EnumSystemparameter.HofApp2NeusteListeFilter:
                    // Case-sensitive, so only these lowercase spellings pass.
                    return ValidOption(input, new[] { "alle", "erledigt","verwogen","geplant", "keine" }, out infoText);
                case EnumSystemparameter.FahrerAppHofAppAnbindung:
                case EnumSystemparameter.FahrerAppContainerErfassung:
                case EnumSystemparameter.FahrerAppZwischenstaende:
                case EnumSystemparameter.HofApp2FilterSuchcode:
                case EnumSystemparameter.BegrenzteVertraegeSperren:
                case EnumSystemparameter.VorkassenProzess:
                case EnumSystemparameter.PositionsLeistungszeitraum:
                case EnumSystemparameter.DatevUebergabeGruppiertNachLeistungsdatum:
                case EnumSystemparameter.HofApp2WiegungRestmenge:
                case EnumSystemparameter.HofApp2UnterschriftAnfordern:
                case EnumSystemparameter.SignPadLieferschein:
                case EnumSystemparameter.SignPadVertrag:
                case EnumSystemparameter.SignPadAngebot:
                case EnumSystemparameter.SignPadAnfrage:
                case EnumSystemparameter.SignPadBargutschrift:
                case EnumSystemparameter.SignPadBarrechnung:
                    return ValidBool(input, out infoText);
                case EnumSystemparameter.AlternativeBezeichnungRGAnhang:
                    return ValidFilename(input, out infoText);
                case EnumSystemparameter.NachweispflichtigeAVVsOhneNachweisErstellen:
                    return IsValidAvvList(input, out infoText);
                case EnumSystemparameter.JobTaskSammeltourWochentag:
                case EnumSystemparameter.JobTaskTelematikversandWochentag:
                    // The enum names are compared case-insensitively, so any capitalization of
                    // "SaturdayDay" or "SundayDay" passes.
                    return ValidOption(input, new[] {EnumDayType.SaturdayDay.ToString(), EnumDayType.SundayDay.ToString()}, out infoText, checkCapitalization: false);
                case EnumSystemparameter.AuswertungDatenlimit:
                    return IntBetween(input, 1, 10000, out infoText);
                case EnumSystemparameter.DupliziereKfzAuftragZeitraum:
                    // Inclusive range, so -1 and 8766 themselves are accepted.
                    return IntBetween(input, -1, 8766, out infoText);
                case EnumSystemparameter.DispoMailversandAbholauftragVertragTypen:
                case EnumSystemparameter.DispoMailversandWareneingangsscheinVertragTypen:
                    return IsValidCommaSeparatedList(input, out infoText);
                default:
                    // Parameters without a rule accept any text, including null or empty.
                    infoText = "";
                    return true;
            }
        }
    }
}
