#region Using-Direktiven
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Constants;
using System.Globalization;
#endregion

namespace ClientAutoUpdater
{
    public static class Translator
    {
        /// <summary>
        /// Übersetzungstabelle.
        /// Die Zweitletter brauchen nicht groß geschrieben werden da die Funktionen diese in "ToLower()" überführen.
        /// Falls eine Übersetzung nicht gefunden wird greifen die Funktionen automatisch auf Deutsch zurück.
        /// Daher muss nicht jeder Eintrag übersetzt werden.
        /// </summary>
        private static Dictionary<string, Dictionary<int, string>> TranslateDic = new Dictionary<string, Dictionary<int, string>>()
        {
            { "Erfolg", new Dictionary<int, string>()
                {
                    { 1, "Success" }, { 3, "Succès" }
                }
            },
            { "Ihr Client wurde erfolgreich aktualisiert und wird nun gestartet.", new Dictionary<int, string>()
                {
                    { 1, "Your client has successfully updated and will now start." }, { 3, "Votre client a été mis à jour avec succès et va maintenant démarrer." }
                }
            },
            { "Der Server konnte nicht kontaktiert werden. Bitte überprüfen Sie ihre Eingaben.", new Dictionary<int, string>()
                {
                    { 1, "The server could not be contacted. Please check your entries." }, { 3, "Le serveur n'a pas pu être contacté. S'il vous plaît, vérifiez vos entrées." }
                }
            },
            { "Fehler", new Dictionary<int, string>()
                {
                    { 1, "Error" }, { 3, "Erreur" }
                }
            },
            { "<Prozessname unbekannt>", new Dictionary<int, string>()
                {
                    { 1, "<Processname unknown>" }, { 3, "<Nom du processus inconnu>" }
                }
            },
            { "<Prozess ist NULL>", new Dictionary<int, string>()
                {
                    { 1, "<Process is NULL>" }, { 3, "<Le processus est nul>" }
                }
            },
            { "Automatischer Updater", new Dictionary<int, string>()
                {
                    { 1, "Automatic updater" }, { 3, "Mise à jour automatique" }
                }
            },
            { "Updatevorbereitung", new Dictionary<int, string>()
                {
                    { 1, "Update preparation" }, { 3, "Préparation de la mise à jour" }
                }
            },
            { "Aufräumen nach der Aktualisierung", new Dictionary<int, string>()
                {
                    { 1, "Cleaning up after update" }, { 3, "Nettoyer après la mise à jour" }
                }
            },
            { "Einspielen der Pakete", new Dictionary<int, string>()
                {
                    { 1, "Importing packages" }, { 3, "Importez les packages" }
                }
            },
            { "Download neuer Pakete", new Dictionary<int, string>()
                {
                    { 1, "Downloading new packages" }, { 3, "Télécharger de nouveaux packages" }
                }
            },
            { "Bestimmung der zu aktualisierenden Pakete", new Dictionary<int, string>()
                {
                    { 1, "Determining packages to be updated" }, { 3, "Détermination des packages à mettre à jour" }
                }
            },
            { "Es ist leider ein Fehler aufgetreten, der das Update verhinderte.\r\nBitte melden Sie sich bei unserem Support.\r\nAlle nötigen Informationen wurden in ihrer Zwichenablage gespeichert.", new Dictionary<int, string>()
                {
                    { 1, "Unfortunately, an error occurred that prevented the update.\r\nPlease contact our support.\r\nAll the necessary information has been saved to the clipboard." }, { 3, "Malheureusement, une erreur s'est produite et a empêché la mise à jour.\r\nVeuillez contacter notre support.\r\nToutes les informations nécessaires ont été enregistrées dans votre presse-papiers." }
                }
            },
            { "Das Update konnte nicht abgeschlossen werden.", new Dictionary<int, string>()
                {
                    { 1, "The update could not be completed." }, { 3, "La mise à jour n'a pas pu être terminée." }
                }
            },
            { "Bitte schließen Sie die folgenden Anwendungen und klicken Sie dann auf OK: {0}", new Dictionary<int, string>()
                {
                    { 1, "Please close the following applications and then click OK: {0}" }, { 3, "Veuillez fermer les applications suivantes, puis cliquez sur OK: {0}" }
                }
            },
            { "(Paket {0}/{1}: {2}/{3} MB, {4} %)", new Dictionary<int, string>()
                {
                    { 1, "(Package {0}/{1}: {2}/{3} MB, {4} %)" }, { 3, "(Paquet {0}/{1}: {2}/{3} MB, {4} %)" }
                }
            },
            { "(Paket {0}/{1}: {2}/{3} KB, {4} %)", new Dictionary<int, string>()
                {
                    { 1, "(Package {0}/{1}: {2}/{3} KB, {4} %)" }, { 3, "(Paquet {0}/{1}: {2}/{3} KB, {4} %)" }
                }
            },
            { "Test-System", new Dictionary<int, string>()
                {
                    { 1, "Test system" }, { 3, "Système de test" }
                }
            },
            { "Produktiv-System", new Dictionary<int, string>()
                {
                    { 1, "Productive system" }, { 3, "Système productif" }
                }
            },
            { "Offline Test-System", new Dictionary<int, string>()
                {
                    { 1, "Offline test system" }, { 3, "Système de test hors ligne" }
                }
            },
            { "Offline Produktiv-System", new Dictionary<int, string>()
                {
                    { 1, "Offline productive system" }, { 3, "Système productif hors ligne" }
                }
            },
            { "Test", new Dictionary<int, string>()
                {
                    { 1, "Test" }, { 3, "Test" }
                }
            },
            { "Produktiv", new Dictionary<int, string>()
                {
                    { 1, "Productive" }, { 3, "Productif" }
                }
            },
            { "Offline Test", new Dictionary<int, string>()
                {
                    { 1, "Offline test" }, { 3, "Test hors ligne" }
                }
            },
            { "Offline", new Dictionary<int, string>()
                {
                    { 1, "Offline" }, { 3, "Hors ligne" }
                }
            },
            { "ändern...", new Dictionary<int, string>()
                {
                    { 1, "change..." }, { 3, "changer..." }
                }
            },
            { "Einstellungen", new Dictionary<int, string>()
                {
                    { 1, "Settings" }, { 3, "Paramètres" }
                }
            },
            { "Wählen Sie bitte für die Installation des ixmelix.net Clients das jeweilige System aus.", new Dictionary<int, string>()
                {
                    { 1, "Please select the respective system for the installation of the ixmelix.net client." }, { 3, "Veuillez sélectionner le système respectif pour l'installation du client ixmelix.net." }
                }
            },
            { "Fortfahren?", new Dictionary<int, string>()
                {
                    { 1, "Coninue?" }, { 3, "Continuer?" }
                }
            },
            { "Bitte nur bei Verwendung eines Offline-Systems ausführen!", new Dictionary<int, string>()
                {
                    { 1, "Please only execute when using an offline system!" }, { 3, "Veuillez exécuter uniquement lorsque vous utilisez un système hors ligne!" }
                }
            },
            { "Die Serveradresse konnte nicht automatisch bestimmt werden.\r\nBitte geben Sie diese manuell an.", new Dictionary<int, string>()
                {
                    { 1, "The server address could not be determined automatically.\r\nPlease enter manually." }, { 3, "L'adresse du serveur n'a pas pu être déterminée automatiquement.\r\nVeuillez la saisir manuellement." }
                }
            },
            { "Bestätigen", new Dictionary<int, string>()
                {
                    { 1, "Confirm" }, { 3, "Confirmer" }
                }
            },
            { "Serveradresse:", new Dictionary<int, string>()
                {
                    { 1, "Server address:" }, { 3, "Adresse du serveur:" }
                }
            },
            { "Die Angabe, ob der Client eine Offline-Installation sein soll passt nicht zu der Server-Adresse.", new Dictionary<int, string>()
                {
                    { 1, "The specification of whether the client should be an offline installation does not match the server address." }, { 3, "La spécification indiquant si le client doit être une installation hors ligne ne correspond pas à l'adresse du serveur." }
                }
            },
            { "Fehler beim Aktualisieren der veralteten Pakete.", new Dictionary<int, string>()
                {
                    { 1, "Error updating the outdated packages." }, { 3, "Erreur lors de la mise à jour des packages obsolètes." }
                }
            },
            { "Die aktuellen Paketversionen konnten nicht bei dem Server angefragt werden.", new Dictionary<int, string>()
                {
                    { 1, "The current package versions could not be requested from the server." }, { 3, "Les versions actuelles du package n'ont pas pu être demandées au serveur." }
                }
            },
            { "Die Konfiguration wurde nicht erfolgreich abgeschlossen.", new Dictionary<int, string>()
                {
                    { 1, "The configuration was not completed successfully." }, { 3, "La configuration n'a pas abouti." }
                }
            },
            { "Die Konfiguration ist ungültig.", new Dictionary<int, string>()
                {
                    { 1, "The configuration is invalid." }, { 3, "La configuration n'est pas valide." }
                }
            },
            { "Der Updatevorgang wird beendet, da die Konfiguration unvollständig ist.", new Dictionary<int, string>()
                {
                    { 1, "The update process is terminated because the configuration is incomplete." }, { 3, "Le processus de mise à jour est interrompu car la configuration est incomplète." }
                }
            },
            { "Die ausführbare Client-Datei konnte nicht gefunden werden.", new Dictionary<int, string>()
                {
                    { 1, "The client executable could not be found." }, { 3, "L'exécutable client est introuvable." }
                }
            },
            { "Bei dem ausgewähltem ixmelix.net Server handelt es sich um ein Offline-System.", new Dictionary<int, string>()
                {
                    { 1, "The selected ixmelix.net server is an offline system." }, { 3, "Le serveur ixmelix.net sélectionné est un système hors ligne." }
                }
            },
            { "Bei dem ausgewähltem ixmelix.net Server handelt es sich nicht um ein Offline-System.", new Dictionary<int, string>()
                {
                    { 1, "The selected ixmelix.net server is not an offline system." }, { 3, "Le serveur ixmelix.net sélectionné n'est pas un système hors ligne." }
                }
            },
            { "Der Updater konnte nicht mit administrativen Rechten gestartet werden.", new Dictionary<int, string>()
                {
                    { 1, "The updater could not be started with administrative rights." }, { 3, "Le programme de mise à jour n'a pas pu être démarré avec les droits d'administration." }
                }
            },
        };

        private static readonly int LanguageID;

        #region Static-Constructor
        static Translator()
        {
            LanguageID = GetLanguageID();
        }
        #endregion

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
                    GermanRunstate = AddSystem ? "Offline Produktiv-System" : "Offline";
                    break;
                case EnumRunstate.OfflineTest:
                    GermanRunstate = AddSystem ? "Offline Test-System" : "Offline Test";
                    break;
            }

            return Translate(GermanRunstate);
        }

        public static string Translate(string German)
        {
            if (LanguageID != 10)
            {
                return TranslateTarget(German, LanguageID);
            }

            return German;
        }

        /// <summary>
        /// Die Hilfsmethode übersetzt den Eingangstext falls die Sprache Englisch oder Französisch ist.
        /// </summary>
        /// <param name="German">Der Text auf Deutsch.</param>
        /// <returns>Der übersetzte Text.</returns>
        private static string TranslateTarget(string German, int TargetLanguage)
        {
            if (string.IsNullOrWhiteSpace(German))
            {
                German = string.Empty;
            }

            string Result = null;

            if (TranslateDic.ContainsKey(German))
            {
                Dictionary<int, string> Options = TranslateDic[German];

                if (Options.ContainsKey(TargetLanguage))
                {
                    Result = Options[TargetLanguage];
                }
                else if (TargetLanguage == 3)
                {
                    //Falls Französisch nicht vorhanden versuchen auf Englisch zu übersetzen...
                    Result = TranslateTarget(German, 1);
                }
            }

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
        private static int GetLanguageID()
        {
            switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName.ToLower())
            {
                case "en":
                case "us":
                    return 1;
                case "fr":
                    return 3;
                case "de":
                    return 10;
                default:
                    return 10;
            }
        }
    }
}
