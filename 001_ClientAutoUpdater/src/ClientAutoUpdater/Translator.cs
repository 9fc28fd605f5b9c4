/*
 * Translates fixed German interface texts into English or French. A static table maps each exact
 * German text to its translations per language. The target language is fixed once at type
 * initialization from the current UI culture. Translate returns the German text untouched for
 * German. For other languages it looks up the table, falling back from French to English and then
 * to the German text itself. TranslateRunstate first picks the German key for a runstate and then
 * runs it through the same lookup.
 */
#region Using-Direktiven
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Constants;
using Common.Supervisor.Constants;
using System.Globalization;
#endregion

namespace ClientAutoUpdater
{
    /// <summary>
    /// All state is static: the translation table and the language chosen at startup. No call
    /// changes either, so results for a given input stay the same for the process's lifetime.
    /// </summary>
    public static class Translator
    {
        /// <summary>
        /// Übersetzungstabelle.
        /// Die Zweitletter brauchen nicht groß geschrieben werden da die Funktionen diese in "ToLower()" überführen.
        /// Falls eine Übersetzung nicht gefunden wird greifen die Funktionen automatisch auf Deutsch zurück.
        /// Daher muss nicht jeder Eintrag übersetzt werden.
        /// </summary>
        private static Dictionary<string, Dictionary<EnumLanguages, string>> TranslateDic = new Dictionary<string, Dictionary<EnumLanguages, string>>()
        {
            { "Erfolg", new Dictionary<EnumLanguages, string>()
                {
                    { EnumLanguages.En, "Success" }, { EnumLanguages.Fr, "Succès" }
                }
            },
            { "Ihr Client wurde erfolgreich aktualisiert und wird nun gestartet.", new Dictionary<EnumLanguages, string>()
                {
                    { EnumLanguages.En, "Your client has successfully updated and will now start." }, { EnumLanguages.Fr, "Votre client a été mis à jour avec succès et va maintenant démarrer." }
                }
            },
            { "Der Server konnte nicht kontaktiert werden. Bitte überprüfen Sie ihre Eingaben.", new Dictionary<EnumLanguages, string>()
                {
                    { EnumLanguages.En, "The server could not be contacted. Please check your entries." }, { EnumLanguages.Fr, "Le serveur n'a pas pu être contacté. S'il vous plaît, vérifiez vos entrées." }
                }
            },
            { "Fehler", new Dictionary<EnumLanguages, string>()
                {
                    { EnumLanguages.En, "Error" }, { EnumLanguages.Fr, "Erreur" }
                }
            },
            { "<Prozessname unbekannt>", new Dictionary<EnumLanguages, string>()
                {
                    { EnumLanguages.En, "<Processname unknown>" }, { EnumLanguages.Fr, "<Nom du processus inconnu>" }
                }
            },
            { "<Prozess ist NULL>", new Dictionary<EnumLanguages, string>()
                {
                    { EnumLanguages.En, "<Process is NULL>" }, { EnumLanguages.Fr, "<Le processus est nul>" }
                }
            },
            { "Automatischer Updater", new Dictionary<EnumLanguages, string>()
                {
                    { EnumLanguages.En, "Automatic updater" }, { EnumLanguages.Fr, "Mise à jour automatique" }
                }
            },
            { "Updatevorbereitung", new Dictionary<EnumLanguages, string>()
                {
                    { EnumLanguages.En, "Update preparation" }, { EnumLanguages.Fr, "Préparation de la mise à jour" }
                }
            },
            { "Aufräumen nach der Aktualisierung", new Dictionary<EnumLanguages, string>()
                {
                    { EnumLanguages.En, "Cleaning up after update" }, { EnumLanguages.Fr, "Nettoyer après la mise à jour" }
                }
            },
            { "Einspielen der Pakete", new Dictionary<EnumLanguages, string>()
                {
                    { EnumLanguages.En, "Importing packages" }, { EnumLanguages.Fr, "Importez les packages" }
                }
            },
            { "Download neuer Pakete", new Dictionary<EnumLanguages, string>()
                {
                    { EnumLanguages.En, "Downloading new packages" }, { EnumLanguages.Fr, "Télécharger de nouveaux packages" }
                }
            },
            { "Bestimmung der zu aktualisierenden Pakete", new Dictionary<EnumLanguages, string>()
                {
                    { EnumLanguages.En, "Determining packages to be updated" }, { EnumLanguages.Fr, "Détermination des packages à mettre à jour" }
                }
            },
            { "Es ist leider ein Fehler aufgetreten, der das Update verhinderte.\r\nBitte melden Sie sich bei unserem Support.\r\nAlle nötigen Informationen wurden in ihrer Zwichenablage gespeichert.", new Dictionary<EnumLanguages, string>()
                {
                    { EnumLanguages.En, "Unfortunately, an error occurred that prevented the update.\r\nPlease contact our support.\r\nAll the necessary information has been saved to the clipboard." }, { EnumLanguages.Fr, "Malheureusement, une erreur s'est produite et a empêché la mise à jour.\r\nVeuillez contacter notre support.\r\nToutes les informations nécessaires ont été enregistrées dans votre presse-papiers." }
                }
            },
            { "Das Update konnte nicht abgeschlossen werden.", new Dictionary<EnumLanguages, string>()
                {
                    { EnumLanguages.En, "The update could not be completed." }, { EnumLanguages.Fr, "La mise à jour n'a pas pu être terminée." }
                }
            },
            { "Bitte schließen Sie die folgenden Anwendungen und klicken Sie dann auf OK: {0}", new Dictionary<EnumLanguages, string>()
                {
                    { EnumLanguages.En, "Please close the following applications and then click OK: {0}" }, { EnumLanguages.Fr, "Veuillez fermer les applications suivantes, puis cliquez sur OK: {0}" }
                }
            },
            { "(Paket {0}/{1}: {2}/{3} MB, {4} %)", new Dictionary<EnumLanguages, string>()
                {
                    { EnumLanguages.En, "(Package {0}/{1}: {2}/{3} MB, {4} %)" }, { EnumLanguages.Fr, "(Paquet {0}/{1}: {2}/{3} MB, {4} %)" }
                }
            },
            { "(Paket {0}/{1}: {2}/{3} KB, {4} %)", new Dictionary<EnumLanguages, string>()
                {
                    { EnumLanguages.En, "(Package {0}/{1}: {2}/{3} KB, {4} %)" }, { EnumLanguages.Fr, "(Paquet {0}/{1}: {2}/{3} KB, {4} %)" }
                }
            },
            { "Test-System", new Dictionary<EnumLanguages, string>()
                {
                    { EnumLanguages.En, "Test system" }, { EnumLanguages.Fr, "Système de test" }
                }
            },
            { "Produktiv-System", new Dictionary<EnumLanguages, string>()
                {
                    { EnumLanguages.En, "Productive system" }, { EnumLanguages.Fr, "Système productif" }
                }
            },
            { "Offline Test-System", new Dictionary<EnumLanguages, string>()
                {
                    { EnumLanguages.En, "Offline test system" }, { EnumLanguages.Fr, "Système de test hors ligne" }
                }
            },
            { "Offline Produktiv-System", new Dictionary<EnumLanguages, string>()
                {
                    { EnumLanguages.En, "Offline productive system" }, { EnumLanguages.Fr, "Système productif hors ligne" }
                }
            },
            { "Test", new Dictionary<EnumLanguages, string>()
                {
                    { EnumLanguages.En, "Test" }, { EnumLanguages.Fr, "Test" }
                }
            },
            { "Produktiv", new Dictionary<EnumLanguages, string>()
                {
                    { EnumLanguages.En, "Productive" }, { EnumLanguages.Fr, "Productif" }
                }
            },
            { "Offline Test", new Dictionary<EnumLanguages, string>()
                {
                    { EnumLanguages.En, "Offline test" }, { EnumLanguages.Fr, "Test hors ligne" }
                }
            },
            { "Offline", new Dictionary<EnumLanguages, string>()
                {
                    { EnumLanguages.En, "Offline" }, { EnumLanguages.Fr, "Hors ligne" }
                }
            },
            { "ändern...", new Dictionary<EnumLanguages, string>()
                {
                    { EnumLanguages.En, "change..." }, { EnumLanguages.Fr, "changer..." }
                }
            },
            { "Einstellungen", new Dictionary<EnumLanguages, string>()
                {
                    { EnumLanguages.En, "Settings" }, { EnumLanguages.Fr, "Paramètres" }
                }
            },
            { "Wählen Sie bitte für die Installation des ixmelix.net Clients das jeweilige System aus.", new Dictionary<EnumLanguages, string>()
                {
                    { EnumLanguages.En, "Please select the respective system for the installation of the ixmelix.net client." }, { EnumLanguages.Fr, "Veuillez sélectionner le système respectif pour l'installation du client ixmelix.net." }
                }
            },
            { "Fortfahren?", new Dictionary<EnumLanguages, string>()
                {
                    { EnumLanguages.En, "Coninue?" }, { EnumLanguages.Fr, "Continuer?" }
                }
            },
            { "Bitte nur bei Verwendung eines Offline-Systems ausführen!", new Dictionary<EnumLanguages, string>()
                {
                    { EnumLanguages.En, "Please only execute when using an offline system!" }, { EnumLanguages.Fr, "Veuillez exécuter uniquement lorsque vous utilisez un système hors ligne!" }
                }
            },
            { "Die Serveradresse konnte nicht automatisch bestimmt werden.\r\nBitte geben Sie diese manuell an.", new Dictionary<EnumLanguages, string>()
                {
                    { EnumLanguages.En, "The server address could not be determined automatically.\r\nPlease enter manually." }, { EnumLanguages.Fr, "L'adresse du serveur n'a pas pu être déterminée automatiquement.\r\nVeuillez la saisir manuellement." }
                }
            },
            { "Bestätigen", new Dictionary<EnumLanguages, string>()
                {
                    { EnumLanguages.En, "Confirm" }, { EnumLanguages.Fr, "Confirmer" }
                }
            },
            { "Serveradresse:", new Dictionary<EnumLanguages, string>()
                {
                    { EnumLanguages.En, "Server address:" }, { EnumLanguages.Fr, "Adresse du serveur:" }
                }
            },
            { "Die Angabe, ob der Client eine Offline-Installation sein soll passt nicht zu der Server-Adresse.", new Dictionary<EnumLanguages, string>()
                {
                    { EnumLanguages.En, "The specification of whether the client should be an offline installation does not match the server address." }, { EnumLanguages.Fr, "La spécification indiquant si le client doit être une installation hors ligne ne correspond pas à l'adresse du serveur." }
                }
            },
            { "Fehler beim Aktualisieren der veralteten Pakete.", new Dictionary<EnumLanguages, string>()
                {
                    { EnumLanguages.En, "Error updating the outdated packages." }, { EnumLanguages.Fr, "Erreur lors de la mise à jour des packages obsolètes." }
                }
            },
            { "Die aktuellen Paketversionen konnten nicht bei dem Server angefragt werden.", new Dictionary<EnumLanguages, string>()
                {
                    { EnumLanguages.En, "The current package versions could not be requested from the server." }, { EnumLanguages.Fr, "Les versions actuelles du package n'ont pas pu être demandées au serveur." }
                }
            },
            { "Die Konfiguration wurde nicht erfolgreich abgeschlossen.", new Dictionary<EnumLanguages, string>()
                {
                    { EnumLanguages.En, "The configuration was not completed successfully." }, { EnumLanguages.Fr, "La configuration n'a pas abouti." }
                }
            },
            { "Die Konfiguration ist ungültig.", new Dictionary<EnumLanguages, string>()
                {
                    { EnumLanguages.En, "The configuration is invalid." }, { EnumLanguages.Fr, "La configuration n'est pas valide." }
                }
            },
            { "Der Updatevorgang wird beendet, da die Konfiguration unvollständig ist.", new Dictionary<EnumLanguages, string>()
                {
                    { EnumLanguages.En, "The update process is terminated because the configuration is incomplete." }, { EnumLanguages.Fr, "Le processus de mise à jour est interrompu car la configuration est incomplète." }
                }
            },
            { "Die ausführbare Client-Datei konnte nicht gefunden werden.", new Dictionary<EnumLanguages, string>()
                {
                    { EnumLanguages.En, "The client executable could not be found." }, { EnumLanguages.Fr, "L'exécutable client est introuvable." }
                }
            },
            { "Bei dem ausgewähltem ixmelix.net Server handelt es sich um ein Offline-System.", new Dictionary<EnumLanguages, string>()
                {
                    { EnumLanguages.En, "The selected ixmelix.net server is an offline system." }, { EnumLanguages.Fr, "Le serveur ixmelix.net sélectionné est un système hors ligne." }
                }
            },
            { "Bei dem ausgewähltem ixmelix.net Server handelt es sich nicht um ein Offline-System.", new Dictionary<EnumLanguages, string>()
                {
                    { EnumLanguages.En, "The selected ixmelix.net server is not an offline system." }, { EnumLanguages.Fr, "Le serveur ixmelix.net sélectionné n'est pas un système hors ligne." }
                }
            },
            { "Der Updater konnte nicht mit administrativen Rechten gestartet werden.", new Dictionary<EnumLanguages, string>()
                {
                    { EnumLanguages.En, "The updater could not be started with administrative rights." }, { EnumLanguages.Fr, "Le programme de mise à jour n'a pas pu être démarré avec les droits d'administration." }
                }
            },
        };

        /// <summary>
        /// Readonly and assigned only in the static constructor, so changing
        /// CultureInfo.CurrentUICulture after the first use of Translator has no effect on
        /// translations.
        /// </summary>
        private static readonly EnumLanguages LanguageID;

        #region Static-Constructor
        /// <summary>
        /// Runs once before the first member access. The table initializer above has already run by
        /// then, because static field initializers execute before the static constructor body.
        /// </summary>
        static Translator()
        {
            // If the UI culture is unrecognized, GetLanguageID returns De, and from then on every
            // Translate call returns its input unchanged.
            LanguageID = GetLanguageID();
        }
        #endregion

        /// <summary>
        /// Selects one of the German table keys for the runstate, choosing the longer "-System"
        /// form when AddSystem is true, and then translates it. For example, OfflineTest with
        /// AddSystem true under English gives "Offline Test-System", which becomes "Offline test
        /// system". A runstate not named in the switch leaves the key empty, and the result is an
        /// empty string in every language.
        /// </summary>
        public static string TranslateRunstate(EnumRunstate Runstate, bool AddSystem = false)
        {
            string GermanRunstate = string.Empty;

            switch (Runstate)
            {
                case EnumRunstate.Produktiv:
                    GermanRunstate = AddSystem ? "Produktiv-System" : "Produktiv";
                    break;
                case EnumRunstate.Test:
                    GermanRunstate = AddSystem ? "Test-System" : "Test";
                    break;
                case EnumRunstate.OfflineProduktiv:
                    // Without AddSystem, OfflineProduktiv maps to the plain "Offline" key, so
                    // English shows "Offline" and French shows "Hors ligne".
                    GermanRunstate = AddSystem ? "Offline Produktiv-System" : "Offline";
                    break;
                case EnumRunstate.OfflineTest:
                    GermanRunstate = AddSystem ? "Offline Test-System" : "Offline Test";
                    break;
            }

            // Returns the translated string itself, so any format placeholders inside it are left
            // for the caller to fill.
            return Translate(GermanRunstate);
        }

        /// <summary>
        /// For German the table is bypassed entirely, so even null comes back as null. For English
        /// or French, TranslateTarget normalizes null to an empty string, which is returned
        /// instead.
        /// </summary>
        public static string Translate(string German)
        {
            if (LanguageID != EnumLanguages.De)
            {
                // Passes the startup language explicitly; TranslateTarget also accepts another
                // target so that it can retry in English on its own.
                return TranslateTarget(German, LanguageID);
            }

            return German;
        }

        /// <summary>
        /// Die Hilfsmethode übersetzt den Eingangstext falls die Sprache Englisch oder Französisch ist.
        /// </summary>
        /// <param name="German">Der Text auf Deutsch.</param>
        /// <returns>Der übersetzte Text.</returns>
        private static string TranslateTarget(string German, EnumLanguages TargetLanguage)
        {
            // The normalization avoids the ArgumentNullException that Dictionary.ContainsKey
            // throws for a null key. A whitespace-only input therefore returns an empty string in
            // English or French rather than the original spaces.
            if (string.IsNullOrWhiteSpace(German))
            {
                German = string.Empty;
            }

            string Result = null;

            // Lookup is exact and case-sensitive, including line breaks and placeholders such as
            // {0}. An already formatted string such as "Paket 1/3" text with numbers filled in
            // will not match its key and is returned in German.
            if (TranslateDic.ContainsKey(German))
            {
                Dictionary<EnumLanguages, string> Options = TranslateDic[German];

                // Options holds only En and Fr, so this test succeeds only for those targets; De
                // never reaches here because Translate returns earlier.
                if (Options.ContainsKey(TargetLanguage))
                {
                    Result = Options[TargetLanguage];
                }
                else if (TargetLanguage == EnumLanguages.Fr)
                {
                    //Falls Französisch nicht vorhanden versuchen auf Englisch zu übersetzen...
                    Result = TranslateTarget(German, EnumLanguages.En);
                }
            }

            // A missing, empty or whitespace-only translation falls back to the German text, so
            // the method never returns null for English or French.
            if (string.IsNullOrWhiteSpace(Result))
            {
                Result = German;
            }

            return Result;
        }

        /// <summary>
        /// Hilfsmethode um die LanguageID aus der aktuellen Sprache zu bestimmen.
        /// </summary>
        /// <returns>Die LanguageID.</returns>
        private static EnumLanguages GetLanguageID()
        {
            // Only the two-letter code of the UI culture is read, so regional variants share a
            // language. For example, "en-GB" and "en-US" both give "en" and map to En, and "fr-CA"
            // gives "fr" and maps to Fr.
            switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName.ToLower())
            {
                case "en":
                case "us":
                    return EnumLanguages.En;
                case "fr":
                    return EnumLanguages.Fr;
                case "de":
                    return EnumLanguages.De;
                // Any other language, for example Italian ("it"), falls back to German, matching
                // the table keys, which are the German texts themselves.
                default:
                    return EnumLanguages.De;
            }
        }
    }
}
