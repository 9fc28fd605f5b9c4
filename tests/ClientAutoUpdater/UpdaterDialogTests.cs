/*
 * Tests the updater's settings dialogs, its failure path and its preparation step inside the test
 * process. The forms are built through their non-public constructors, and their private fields and
 * click handlers are reached by name through reflection. For the URL dialog, a small HttpListener
 * on a background thread answers Ping and ExecuteCustomCommand as the SOAP server would. A
 * separate AppDomain shows the settings dialog under an English UI culture, leaving the test
 * thread's own culture unchanged. FreePort is shared with the end-to-end tests.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using ClientAutoUpdater;
using Common.Constants;
using Common.Supervisor.BaseObject;
using IxmelixUtil;
using Microsoft.Win32;
using Xunit;

namespace Tests
{
    /// <summary>The updater's dialogs and its failure path (needs an X display).</summary>
    public class UpdaterDialogTests
    {
        private static T Create<T>(UpdateConfig Config) where T : Form
        {
            // Needs a non-public instance constructor that takes one UpdateConfig; without one,
            // CreateInstance throws MissingMethodException.
            return (T)Activator.CreateInstance(typeof(T), BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] { Config }, null);
        }

        private static T Field<T>(object Owner, string Name)
        {
            // When no such field exists, GetField gives null and the GetValue call throws
            // NullReferenceException.
            return (T)Owner.GetType().GetField(Name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Owner);
        }

        private static void Call(object Owner, string Name, params object[] Args)
        {
            // An exception thrown inside the handler reaches the test wrapped in
            // TargetInvocationException.
            Owner.GetType().GetMethod(Name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Owner, Args);
        }

        private static UpdateConfig ConfigWithFolders()
        {
            // Every runstate gets its own folder "/tmp/cau/" plus its name, for example Test gives
            // "/tmp/cau/Test". The folders are not created. Runstate is set last, to Produktiv.
            var Config = new UpdateConfig();
            foreach (EnumRunstate State in Enum.GetValues(typeof(EnumRunstate)))
                Config.SetDirectory(State, "/tmp/cau/" + State);
            Config.Runstate = EnumRunstate.Produktiv;
            return Config;
        }

        [Fact]
        public void SettingsDialog_ShowsFolders_RunstateChoiceSetsFolderAndColour()
        {
            var Config = ConfigWithFolders();
            using (var Dialog = Create<FormSettingsDirectory>(Config))
            {
                Assert.Equal("/tmp/cau/Test", Field<Label>(Dialog, "lPathTest").Text);
                // The OfflineProduktiv folder appears in the label whose name ends in
                // ProduktivOffline.
                Assert.Equal("/tmp/cau/OfflineProduktiv", Field<Label>(Dialog, "lPathProduktivOffline").Text);
                Assert.Equal(SystemColors.ButtonFace, Dialog.BackColor);

                // The handler is called with the Test button as sender. Choosing that runstate
                // switches the config's client folder and turns the background red.
                Call(Dialog, "bUpdate_Click", Field<Button>(Dialog, "bUpdateTest"), EventArgs.Empty);

                Assert.Equal(EnumRunstate.Test, Config.Runstate);
                Assert.Equal("/tmp/cau/Test", Config.ClientDirectory);
                Assert.Equal(Color.Red, Dialog.BackColor);
            }
        }

        /// <summary>Answers Ping and ExecuteCustomCommand("GetServerSetting") with the given setting (the offline kind).</summary>
        private static HttpListener StartServer(object Setting, out int Port)
        {
            var Listener = new HttpListener();
            Port = FreePort();
            Listener.Prefixes.Add($"http://127.0.0.1:{Port}/");
            Listener.Start();
            // The listener runs on a background thread, so it cannot keep the test process alive.
            new Thread(() =>
            {
                while (Listener.IsListening)
                {
                    HttpListenerContext Context;
                    // GetContext throws once the listener is closed, which ends the thread.
                    try { Context = Listener.GetContext(); } catch { return; }
                    var Body = new StreamReader(Context.Request.InputStream).ReadToEnd();
                    var Result = string.Empty;
                    // A body with a <Data> element is answered as ExecuteCustomCommand, whose
                    // base64 holds the BinaryFormatter bytes of a TCustomCommand. Any other body
                    // is answered as Ping.
                    var Data = Regex.Match(Body, "<Data>(.*)</Data>");
                    if (Data.Success)
                    {
                        var Command = (TCustomCommand)new BinaryFormatter().Deserialize(new MemoryStream(Convert.FromBase64String(Data.Groups[1].Value)));
                        var Answer = new MemoryStream();
                        // GetServerSetting gets the given setting, for example true for an offline
                        // server. Every other command gets an empty string.
                        new BinaryFormatter().Serialize(Answer, Command.Name == "GetServerSetting" ? Setting : string.Empty);
                        Result = $"<ExecuteCustomCommandResult>{Convert.ToBase64String(Answer.ToArray())}</ExecuteCustomCommandResult>";
                    }
                    var Method = Data.Success ? "ExecuteCustomCommand" : "Ping";
                    // The response element is named after the method and placed in the tempuri
                    // namespace. For Ping it is empty.
                    var Bytes = Encoding.UTF8.GetBytes($"<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body><{Method}Response xmlns=\"http://tempuri.org/\">{Result}</{Method}Response></soap:Body></soap:Envelope>");
                    Context.Response.ContentType = "text/xml; charset=utf-8";
                    Context.Response.OutputStream.Write(Bytes, 0, Bytes.Length);
                    Context.Response.Close();
                }
            }) { IsBackground = true }.Start();
            return Listener;
        }

        internal static int FreePort()
        {
            // Port 0 lets the system pick a free port. The probe is stopped so that the caller can
            // bind the same number.
            var Probe = new TcpListener(IPAddress.Loopback, 0);
            Probe.Start();
            var Port = ((IPEndPoint)Probe.LocalEndpoint).Port;
            Probe.Stop();
            return Port;
        }

        [Fact]
        public void UrlDialog_JoinsAddressAndPort_ChecksServerAndOfflineKind()
        {
            var Config = ConfigWithFolders();
            using (var Dialog = Create<FormSettingsUrl>(Config))
            {
                var Url = Field<TextBox>(Dialog, "tbServerUrl");
                var Errors = Field<ErrorProvider>(Dialog, "ePWrongInput");
                Url.Text = "127.0.0.1";
                Field<TextBox>(Dialog, "tbPort").Text = FreePort().ToString();
                // The URL text box and the port text box, once set, already appear joined as
                // "address:port" in the config.
                Assert.Matches(@"^127\.0\.0\.1:\d+$", Config.ServerURL);

                // Nobody answers at that port.
                Call(Dialog, "bAccept_Click", null, EventArgs.Empty);
                // The expected text goes through Translator, so it matches the message under the
                // current UI culture.
                Assert.Equal(Translator.Translate("Der Server konnte nicht kontaktiert werden. Bitte überprüfen Sie ihre Eingaben."), Errors.GetError(Url));

                // An offline server does not fit the runstate Produktiv; it fits OfflineProduktiv.
                var Listener = StartServer(true, out var Port);
                try
                {
                    Field<TextBox>(Dialog, "tbPort").Text = Port.ToString();
                    Call(Dialog, "bAccept_Click", null, EventArgs.Empty);
                    // The setting true marks an offline server, which the runstate Produktiv
                    // refuses.
                    Assert.Equal(Translator.Translate("Bei dem ausgewähltem ixmelix.net Server handelt es sich um ein Offline-System."), Errors.GetError(Url));

                    Config.Runstate = EnumRunstate.OfflineProduktiv;
                    Call(Dialog, "bAccept_Click", null, EventArgs.Empty);
                    Assert.Equal(string.Empty, Errors.GetError(Url));
                    // With no error, the accept button's DialogResult becomes OK.
                    Assert.Equal(DialogResult.OK, Field<Button>(Dialog, "bAccept").DialogResult);
                }
                finally
                {
                    Listener.Close();
                }

                // A server setting of any type but a simple value is refused, never built.
                Listener = StartServer(new OtherSetting(), out Port);
                try
                {
                    // Setting ServerURL directly, with no dialog, makes the config ask this
                    // listener for the setting.
                    Config.ServerURL = "127.0.0.1:" + Port;
                    Assert.False(Config.IsServerOfflineInstallation);
                    // Built stays false, which shows that no OtherSetting was deserialized from
                    // the answer.
                    Assert.False(OtherSetting.Built);
                }
                finally
                {
                    Listener.Close();
                }
            }
        }

        /// <summary>
        /// A serializable class whose OnDeserialized callback sets a static flag. Any deserializer
        /// that built an instance would run that callback. The flag is static and never reset.
        /// </summary>
        [Serializable]
        private class OtherSetting
        {
            public static bool Built;

            [OnDeserialized]
            private void OnBuilt(StreamingContext Context) => Built = true;
        }

        [Fact]
        public void IncompleteConfigWithoutUserInput_EndsWithSoftErrorAndLogFile()
        {
            // Invisible is set so that no dialog can ask for the missing folders.
            using (var Updater = new FormClientAutoUpdater() { Invisible = true })
            {
                // No folder configured: the config is incomplete, and with Invisible no dialog can fill it.
                Updater.CurrentStage = EnumUpdateStage.GetUpdaterConfig;

                // These asserts read the outcome right after the assignment, so setting
                // CurrentStage runs the stages through to Fail within the setter.
                Assert.Equal(EnumUpdateStage.Fail, Updater.CurrentStage);
                Assert.True(Field<bool>(Updater, "ErrorIsSoft"));
                Assert.Equal("Die Konfiguration wurde nicht erfolgreich abgeschlossen.", Field<string>(Updater, "Error"));
                Assert.Contains("Stage change: InputAdditionalConfig => Fail", TSimpleLogger.GetSessionLog());
                // The stage change must appear both in the in-memory session log and in the log
                // file.
                Assert.Contains("Stage change: InputAdditionalConfig => Fail", File.ReadAllText(TSimpleLogger.LogFile));
            }
        }

        [Fact]
        public void Preparation_RemovesTheClientsUninstallEntry()
        {
            // Mono keeps this registry in files; the entry's key name differs from its display name.
            const string Uninstall = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall", Entry = "{0F6A1E2B-Client}";
            // The entry is created under a key name that differs from its DisplayName value, so
            // the preparation step must find the entry by its DisplayName.
            using (var Key = Registry.LocalMachine.CreateSubKey(Uninstall + "\\" + Entry))
                Key.SetValue("DisplayName", "ixmelix.net Client");
            try
            {
                using (var Updater = new FormClientAutoUpdater() { Invisible = true })
                    Updater.CurrentStage = EnumUpdateStage.Preparation;

                // Null means the preparation step deleted the entry.
                Assert.Null(Registry.LocalMachine.OpenSubKey(Uninstall + "\\" + Entry));
            }
            finally
            {
                using (var Key = Registry.LocalMachine.OpenSubKey(Uninstall, true))
                    Key.DeleteSubKey(Entry, false);
            }
        }

        [Fact]
        public void EnglishUiCulture_GivesEnglishDialogTexts()
        {
            // The new domain gets the same setup information as this one, so it can load the same
            // assemblies, while its threads' UI culture is changed separately.
            var Domain = AppDomain.CreateDomain("English", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                // DoCallBack runs the static method inside the other domain. The texts come back
                // through SetData and GetData as a string array, which can cross the domain
                // boundary.
                Domain.DoCallBack(ReadSettingsDialogTexts);
                Assert.Equal(new[] { "Settings", "Please select the respective system for the installation of the ixmelix.net client.", "Productive", "change...", "Offline" },
                    (string[])Domain.GetData("Texts"));
            }
            finally
            {
                AppDomain.Unload(Domain);
            }
        }

        private static void ReadSettingsDialogTexts()
        {
            var Culture = Thread.CurrentThread.CurrentUICulture;
            // The thread's UI culture is switched to en-US before the dialog is built, so the
            // dialog loads the English texts checked by the caller. The culture is restored in
            // finally.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");
            try
            {
                using (var Dialog = Create<FormSettingsDirectory>(ConfigWithFolders()))
                    AppDomain.CurrentDomain.SetData("Texts", new[] { Dialog.Text, Field<Label>(Dialog, "lExplanation").Text,
                        Field<Button>(Dialog, "bUpdateProduktiv").Text, Field<Button>(Dialog, "bChooseDirTest").Text, Field<Button>(Dialog, "bUpdateProduktivOffline").Text });
            }
            finally
            {
                Thread.CurrentThread.CurrentUICulture = Culture;
            }
        }
    }
}
