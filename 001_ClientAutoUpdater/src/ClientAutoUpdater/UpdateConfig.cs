#region Using-Direktiven
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Common.Constants;
#endregion

namespace ClientAutoUpdater
{
    /// <summary>
    /// Einstellungen des Updates. Die Vorgaben stehen in den appSettings der Konfigurationsdatei des
    /// Updaters (ClientAutoUpdater.exe.config): Runstate, Directory&lt;Runstate&gt; je Laufzeitumgebung,
    /// ServerAddress und ServerPort. Was fehlt, ergänzen die Dialoge.
    /// </summary>
    public class UpdateConfig
    {
        #region Konstanten
        private const string WebServicePath = "/Ixmelix.asmx";
        private const string SettingOfflineInstallation = "IsOfflineInstallation";
        #endregion

        #region Private Felder
        private readonly Dictionary<EnumRunstate, string> Directories = new Dictionary<EnumRunstate, string>();
        private EnumRunstate runstate;
        private string serverVersion;
        #endregion

        #region Laufzeitumgebung und Client-Ordner
        /// <summary>
        /// Die gewählte Laufzeitumgebung; der Client-Ordner folgt ihr.
        /// </summary>
        public EnumRunstate Runstate
        {
            get { return runstate; }
            set
            {
                runstate = value;
                ClientDirectory = GetDirectoryPath(value);
            }
        }

        public string ClientDirectory { get; set; } = string.Empty;

        public bool IsRunstateOffline
        {
            get { return Runstate == EnumRunstate.OfflineProduktiv || Runstate == EnumRunstate.OfflineTest; }
        }

        public Color AccentColor
        {
            get { return RunstateColor.Instance[Runstate]; }
        }

        public string GetDirectoryPath(EnumRunstate State)
        {
            return Directories.TryGetValue(State, out var Directory) ? Directory : string.Empty;
        }

        public void SetDirectory(EnumRunstate State, string Directory)
        {
            Directories[State] = Directory;
        }

        /// <summary>
        /// Die Ordner, in denen ein Client installiert sein kann: die Ordner aller Laufzeitumgebungen.
        /// </summary>
        public static IEnumerable<string> GetClientDirectoryPossibilities()
        {
            return Enum.GetValues(typeof(EnumRunstate)).Cast<EnumRunstate>()
                .Select(o => ReadDirectorySetting(o))
                .Where(o => !string.IsNullOrWhiteSpace(o));
        }

        public static bool IsClientInstall(string Directory)
        {
            return !string.IsNullOrWhiteSpace(Directory) && File.Exists(Path.Combine(Directory, FormClientAutoUpdater.ClientExe));
        }
        #endregion

        #region Server
        /// <summary>
        /// Adresse und Port wie im Dialog verbunden, z. B. "srv:8080"; ohne Port nur die Adresse.
        /// </summary>
        public string ServerURL { get; set; } = string.Empty;

        public string ServerAddress
        {
            get { return AddressAndPort.Success ? AddressAndPort.Groups[1].Value : ServerURL; }
        }

        public string ServerPort
        {
            get { return AddressAndPort.Success ? AddressAndPort.Groups[2].Value : string.Empty; }
        }

        private Match AddressAndPort
        {
            get { return Regex.Match(ServerURL ?? string.Empty, @"^(.*):(\d+)$"); }
        }

        /// <summary>
        /// Die Serveradresse als HTTP-Adresse ohne abschließenden Schrägstrich, z. B. "http://srv:8080".
        /// </summary>
        public string ServerHttp
        {
            get
            {
                var Url = (ServerURL ?? string.Empty).Trim().TrimEnd('/');
                return Url.Contains("://") ? Url : "http://" + Url;
            }
        }

        /// <summary>
        /// Die Adresse des Webservice, z. B. "http://srv:8080/Ixmelix.asmx".
        /// </summary>
        public string ServerIxmelixAsmx
        {
            get { return ServerCommunication.MergeUriParts(ServerHttp, WebServicePath).ToString(); }
        }

        /// <summary>
        /// True, wenn unter der Serveradresse ein Server auf den Ping antwortet.
        /// </summary>
        public bool IsServerUrlValid
        {
            get { return !string.IsNullOrWhiteSpace(ServerURL) && ServerCommunication.Ping(this); }
        }

        public bool IsServerOfflineInstallation
        {
            get
            {
                object Response = ServerCommunication.GetServerSetting(this, SettingOfflineInstallation);
                return Response is bool && (bool)Response;
            }
        }
        #endregion

        #region Versionen und Pakete
        /// <summary>
        /// Versionstext des installierten Clients: die Pakete "Name_Version", mit "|" verbunden.
        /// </summary>
        public string CurrentVersion { get; set; } = string.Empty;

        public string[] ClientPackages { get; set; } = new string[0];

        /// <summary>
        /// Versionstext des Servers, sortiert wie der des Clients. Er wird einmal abgefragt und bis
        /// ClearServerVersionCache zwischengespeichert.
        /// </summary>
        public string ServerVersion
        {
            get
            {
                if (serverVersion == null)
                    serverVersion = FormClientAutoUpdater.JoinParts(FormClientAutoUpdater.SplitParts(ServerCommunication.GetPackageVersion(this)));

                return serverVersion;
            }
        }

        public string[] ServerPackages
        {
            get { return FormClientAutoUpdater.SplitParts(ServerVersion); }
        }

        public string[] PackagesToLoad
        {
            get { return ServerPackages.Except(ClientPackages, StringComparer.InvariantCultureIgnoreCase).ToArray(); }
        }

        public string[] PackagesToRemove
        {
            get { return ClientPackages.Except(ServerPackages, StringComparer.InvariantCultureIgnoreCase).ToArray(); }
        }

        public void ClearServerVersionCache()
        {
            serverVersion = null;
        }
        #endregion

        #region Verknüpfung
        /// <summary>
        /// Version des Verknüpfungssymbols; sie steht im Dateinamen Shortcut_RS{n}_V{m}.ico, damit ein
        /// geändertes Symbol eine neue Datei bekommt.
        /// </summary>
        public int ShortcutVersion
        {
            get { return 1; }
        }

        /// <summary>
        /// Symbol der Desktop-Verknüpfung in der Farbe der Laufzeitumgebung.
        /// </summary>
        public Icon StateIconShortcut
        {
            get
            {
                using (var Image = new Bitmap(32, 32))
                {
                    using (var Graphic = Graphics.FromImage(Image))
                        Graphic.Clear(AccentColor);

                    return Icon.FromHandle(Image.GetHicon());
                }
            }
        }
        #endregion

        #region Prüfung
        /// <summary>
        /// Ungültig: der Client-Ordner ist angegeben, aber kein absoluter Pfad.
        /// </summary>
        public bool IsInvalid
        {
            get { return !string.IsNullOrWhiteSpace(ClientDirectory) && !Path.IsPathRooted(ClientDirectory); }
        }

        /// <summary>
        /// Unvollständig: kein Client-Ordner oder kein erreichbarer Server.
        /// </summary>
        public bool IsIncomplete
        {
            get { return string.IsNullOrWhiteSpace(ClientDirectory) || !IsServerUrlValid; }
        }
        #endregion

        #region Einlesen
        /// <summary>
        /// Liest die Vorgaben aus der Konfigurationsdatei. Mit Overwrite = false werden nur fehlende
        /// Werte ergänzt; Laufzeitumgebung und Client-Ordner bleiben dann, wie sie sind.
        /// </summary>
        public void ReadConfig(bool Overwrite = true)
        {
            var Settings = ConfigurationManager.AppSettings;

            foreach (EnumRunstate State in Enum.GetValues(typeof(EnumRunstate)))
                if (Overwrite || string.IsNullOrWhiteSpace(GetDirectoryPath(State)))
                    SetDirectory(State, ReadDirectorySetting(State));

            if (Overwrite || string.IsNullOrWhiteSpace(ServerURL))
                ServerURL = string.IsNullOrWhiteSpace(Settings["ServerPort"])
                    ? Settings["ServerAddress"] ?? string.Empty
                    : $"{Settings["ServerAddress"]}:{Settings["ServerPort"]}";

            if (Overwrite)
                Runstate = Enum.TryParse(Settings["Runstate"], out EnumRunstate State) ? State : EnumRunstate.Produktiv;

            IxmelixUtil.TSimpleLogger.Log("ReadConfig: Runstate={0}, ClientDirectory=\"{1}\", ServerURL=\"{2}\"", Runstate, ClientDirectory, ServerURL);
        }

        private static string ReadDirectorySetting(EnumRunstate State)
        {
            return ConfigurationManager.AppSettings["Directory" + State] ?? string.Empty;
        }
        #endregion
    }
}
