using Ionic.Zip;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Resources;
using System.Runtime.InteropServices;
using System.Security.AccessControl;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Text.RegularExpressions;
using System.Web.Services.Protocols;
using System.Xml.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using TSimpleLogger = IxmelixUtil.TSimpleLogger;

namespace ClientAutoUpdater
{
    /// <summary>
    /// Holds all update state in instance fields; one instance drives one update run from its Shown
    /// event until Close.
    /// </summary>
    public class FormClientAutoUpdater : Form
    {
        /// <summary>
        /// Executable name of the client: combined with the client directory for its path and the
        /// shortcut target, and, without its extension, used as the process name to look for after
        /// starting it.
        /// </summary>
        internal static readonly string ClientExe = "ClientApplication.exe";

        /// <summary>
        /// InitializeComponent must run first because TranslateStrings reads the designer-set texts
        /// of the form and labels; LoadArgs only sets flags that the Shown handler and GetConfig
        /// read later.
        /// </summary>
        public FormClientAutoUpdater()
        {
            this.InitializeComponent();
            this.CenterToScreen();
            this.TranslateStrings();
            this.LoadArgs();

            this.LogEmptyLine();
        }

        private void LoadArgs()
        {
            // Element 0 is the executable path, so it is tested against the flag names too; flags
            // must match a whole argument, case-insensitively, in any position.
            var cmdArgs = Environment.GetCommandLineArgs();
            Log("Command line arguments: {0}", string.Join(", ", cmdArgs));

            // SkipFirstUserInput and Invisible both make GetConfig skip the prompt; Invisible also
            // hides the form, turns both settings dialogs into Abort and suppresses the final
            // error message, and NoClient skips the shortcut steps and the client start.
            this.SkipFirstUserInput = cmdArgs.Any(o => o.Equals("SkipFirstUserInput", StringComparison.InvariantCultureIgnoreCase));
            this.Invisible = cmdArgs.Any(o => o.Equals("Invisible", StringComparison.InvariantCultureIgnoreCase));
            this.NoClient = cmdArgs.Any(o => o.Equals("NoClient", StringComparison.InvariantCultureIgnoreCase));

            Log("Started from Client: SkipFirstUserInput={0}, Invisible={1}, NoClient={2}", this.SkipFirstUserInput ? "Yes" : "No", this.Invisible ? "Yes" : "No", this.NoClient ? "Yes" : "No");
        }

        /// <summary>
        /// Resolves a missing assembly from a byte[] entry in the project resources. The key is the
        /// simple name before the first comma, or the name without .dll, with '.' and '-' replaced
        /// by '_', e.g. 'Ionic.Zip, Version=…' gives 'Ionic_Zip' and 'Foo-Bar.dll' gives 'Foo_Bar'.
        /// </summary>
        public static System.Reflection.Assembly CurrentDomain_AssemblyResolve(Object sender, ResolveEventArgs args)
        {
            Byte[] rawAssembly = null;

            // Requests whose name starts with the updater's own .resources name are not looked up;
            // rawAssembly stays null and null is returned for them.
            if (!args.Name.ToLower().StartsWith(@"ClientAutoUpdater.resources".ToLower()))
            {
                string assemblyFile = args.Name.Contains(',') ? args.Name.Substring(0, args.Name.IndexOf(',')) : args.Name.Replace(@".dll", string.Empty);
                assemblyFile = assemblyFile.Replace(".", "_").Replace("-", "_");

                try
                {
                    // An unknown key makes GetObject return null, so resolution fails with null; a
                    // non-byte[] entry makes the cast throw, which is only logged.
                    var rm = new ResourceManager(typeof(FormClientAutoUpdater).Namespace + ".Properties.Resources", Assembly.GetExecutingAssembly());
                    rawAssembly = (Byte[])rm.GetObject(assemblyFile);
                }
                catch (Exception Ex)
                {
                    Log(Ex, @"Exception: {0}");
                }

                Log(@"Loaded ""{0}"" in this method: {1}", args.Name, (rawAssembly != null && rawAssembly.Length > 0) ? "Yes" : "No");
            }

            // A zero-length resource is treated like a missing one, and null is returned instead
            // of passing it to Assembly.Load.
            if (rawAssembly == null || rawAssembly.Length <= 0)
                return null;
            else
                return Assembly.Load(rawAssembly);
        }

        /// <summary>
        /// Translated form caption; SetProdTest rebuilds Text from it on every UI update, so the
        /// runstate suffix never accumulates.
        /// </summary>
        private string Title = string.Empty;
        /// <summary>
        /// Translated base text of the download label; UpdateDownloadText appends per-package
        /// progress to it and resets the label to it when no progress is shown.
        /// </summary>
        private string strDownload = string.Empty;

        /// <summary>
        /// Set only from the command line in LoadArgs, and passed on again when the updater
        /// relaunches itself elevated.
        /// </summary>
        private bool SkipFirstUserInput = false;
        public bool Invisible = false;
        /// <summary>
        /// Set by Start once the pipeline begins; it stays false when the updater relaunched itself
        /// elevated and closed instead.
        /// </summary>
        public bool WasStartet = false;

        private bool NoClient = false;

        /// <summary>
        /// Created in GetConfig and null before the GetUpdaterConfig stage, which is why
        /// GetClientDirectory and SetProdTest check it while the later stage methods assume it is
        /// set.
        /// </summary>
        private UpdateConfig Config;
        /// <summary>
        /// Set only on PromptUserConfig's failure path; HandleError then uses the softer message
        /// and an information icon.
        /// </summary>
        private bool ErrorIsSoft;
        /// <summary>
        /// Backing field for CurrentStage; null until the first stage is assigned, and read as
        /// Undefined while null.
        /// </summary>
        private EnumUpdateStage? nullableCurrentStage;

        /// <summary>
        /// Designer container that owns timer1 and is disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Panel pBackground;
        private System.Windows.Forms.Label lPreparation;
        private System.Windows.Forms.ProgressBar pbPreparation;
        private System.Windows.Forms.ProgressBar pbCleanUp;
        private System.Windows.Forms.Label lCleanUp;
        private System.Windows.Forms.Label lPackageUpdate;
        private System.Windows.Forms.Label lPackageDownload;
        private System.Windows.Forms.Label lPackageEvaluation;
        private System.Windows.Forms.ProgressBar pbPackageUpdate;
        private System.Windows.Forms.ProgressBar pbPackageDownload;
        private System.Windows.Forms.ProgressBar pbPackageEvaluation;

        /// <summary>
        /// PackageInfo.xml in the client directory holds the installed version text and, for each
        /// package, its file tree; it supplies the current version and the files to delete, and
        /// LogPackages rewrites it.
        /// </summary>
        private string PackageInfoFileName
        {
            get
            {
                return Path.Combine(this.GetClientDirectory(), "PackageInfo.xml");
            }
        }

        /// <summary>
        /// Assigning this property is what advances the update: the setter stores the stage and
        /// runs its handler at once, which usually assigns the next stage, so each transition nests
        /// one call deeper until a handler closes the form or stops assigning.
        /// </summary>
        public EnumUpdateStage CurrentStage
        {
            get
            {
                if (!this.nullableCurrentStage.HasValue)
                    return EnumUpdateStage.Undefined;
                return this.nullableCurrentStage.Value;
            }
            set
            {
                // The old stage is read before it is overwritten so that HandleError receives the
                // stage that was running when the failure happened.
                var oldStage = this.CurrentStage;
                this.nullableCurrentStage = value;
                this.OnSetStageChange(value, oldStage);
            }
        }

        /// <summary>
        /// These messages start in German and TranslateStrings replaces them; Error holds an
        /// untranslated detail that HandleError translates and appends below them.
        /// </summary>
        private string msgError = "Es ist leider ein Fehler aufgetreten, der das Update verhinderte.\r\nBitte melden Sie sich bei unserem Support.\r\nAlle nötigen Informationen wurden in ihrer Zwichenablage gespeichert.";
        private string msgSoftError = "Das Update konnte nicht abgeschlossen werden.";
        private string Error = string.Empty;
        /// <summary>
        /// Maps a config file name to the client subfolder that holds it; SaveConfigs copies each
        /// existing file into SavedConfigs before packages overwrite it, and RestoreSavedConfigs
        /// copies it back during post-processing.
        /// </summary>
        private Dictionary<string, string> configsToSave = new Dictionary<string, string>() { { "IxmelixScanTray.exe.config", "Scan" }

        };

        /// <summary>
        /// Prefers Config.ClientDirectory when it passes IsPathValid, otherwise takes the first
        /// candidate that UpdateConfig.IsClientInstall accepts. DefaultIfEmpty only guarantees one
        /// element to test, so the result is null when no candidate qualifies.
        /// </summary>
        private string GetClientDirectory()
        {
            string clientDir = string.Empty;
            if (this.Config != null && IsPathValid(this.Config.ClientDirectory))
                clientDir = this.Config.ClientDirectory;
            else
                clientDir = UpdateConfig.GetClientDirectoryPossibilities().DefaultIfEmpty(string.Empty).FirstOrDefault(o => UpdateConfig.IsClientInstall(o));

            return clientDir;
        }

        /// <summary>
        /// Accepts a path only when it parses as an absolute Uri whose IsLoopback is true; blank
        /// input and any exception during parsing give false.
        /// </summary>
        private bool IsPathValid(string Path)
        {
            bool result = false;

            Log("Start IsPathValid. Path=\"{0}\"", Path);

            try
            {
                if (!string.IsNullOrWhiteSpace(Path))
                {
                    Uri uriPath;
                    result = Uri.TryCreate(Path, UriKind.Absolute, out uriPath) && uriPath != null && uriPath.IsLoopback;
                }
            }
            catch (Exception Ex)
            {
                Log(Ex, "Exception: {0}");
            }

            Log("End IsPathValid. Result: {0}", result ? "True" : "False");
            return result;
        }

        /// <summary>
        /// Each text is translated once, at construction; later label and title changes build on
        /// these translated values instead of translating again.
        /// </summary>
        private void TranslateStrings()
        {
            Log("Translating texts.");
            this.Title = Translator.Translate(this.Text);

            msgError = Translator.Translate(msgError);
            msgSoftError = Translator.Translate(msgSoftError);
            this.lPreparation.Text = Translator.Translate(this.lPreparation.Text);
            this.lPackageEvaluation.Text = Translator.Translate(this.lPackageEvaluation.Text);
            this.lPackageDownload.Text = Translator.Translate(this.lPackageDownload.Text);
            this.strDownload = this.lPackageDownload.Text;
            this.lPackageUpdate.Text = Translator.Translate(this.lPackageUpdate.Text);
            this.lCleanUp.Text = Translator.Translate(this.lCleanUp.Text);
        }

        /// <summary>
        /// The form is hidden as soon as it is shown in Invisible mode; the whole update then runs
        /// inside this handler's call.
        /// </summary>
        private void FormClientAutoUpdater_Shown(object sender, EventArgs e)
        {
            Log("Auto updater shown.");

            if (this.Invisible)
                this.Hide();

            // When CloseAndRestartAdmin returns true, the form is closing or has already been sent
            // to Fail, so the pipeline must not also start here.
            if (!this.CloseAndRestartAdmin())
                this.CurrentStage = EnumUpdateStage.Start;
        }

        /// <summary>
        /// Relaunches the updater elevated only on Windows Server without administrator rights. It
        /// returns true whenever a relaunch was attempted, including when the relaunch failed and
        /// the stage was set to Fail.
        /// </summary>
        private bool CloseAndRestartAdmin()
        {
            Log("Start 'CloseAndRestartAdmin'.");

            bool result = false;
            try
            {
                bool isServer = OS.IsWindowsServer();
                Log("Is Windows Server: {0}", isServer ? "Yes" : "No");
                bool isAdmin = IsAdmin();

                // On client editions or when already elevated the result stays false; an exception
                // from either check also leaves it false, so the update goes on unelevated.
                result = isServer && !isAdmin;
            }
            catch (Exception Ex)
            {
                Log(Ex, "Exception: {0}");
            }

            Log("Close and restart as admin: {0}", result ? "Yes" : "No");

            if (result)
            {
                try
                {
                    // Rebuilds the argument string from the flags and drops the unset ones, e.g.
                    // SkipFirstUserInput and NoClient give 'SkipFirstUserInput NoClient', so the
                    // elevated instance behaves the same way.
                    ExecuteAsAdmin(Assembly.GetExecutingAssembly().Location, string.Join(" ", new[] { this.SkipFirstUserInput ? "SkipFirstUserInput" : null, this.Invisible ? "Invisible" : null, this.NoClient ? "NoClient" : null }.Where(o => o != null)));
                    this.Close();
                }
                catch (Exception Ex)
                {
                    // Starting with runas throws when elevation is refused or not possible; the
                    // updater then ends in Fail with its own message.
                    Log(Ex, "Exception: {0}");
                    this.Error = @"Der Updater konnte nicht mit administrativen Rechten gestartet werden.";
                    this.CurrentStage = EnumUpdateStage.Fail;
                }
            }

            return result;
        }

        /// <summary>
        /// Shell execution is required for the runas verb, which makes Windows ask for elevation;
        /// blank arguments are left unset.
        /// </summary>
        private void ExecuteAsAdmin(string FileName, string Arguments = null)
        {
            Process proc = new Process();
            proc.StartInfo.FileName = FileName;
            proc.StartInfo.UseShellExecute = true;
            proc.StartInfo.Verb = "runas";
            if (!string.IsNullOrWhiteSpace(Arguments))
                proc.StartInfo.Arguments = Arguments;
            proc.Start();
        }

        /// <summary>
        /// Pumps pending messages on every tick; during stages the same is done by Delay and by
        /// each Log call.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            Application.DoEvents();
        }

        /// <summary>
        /// Central dispatcher: it logs, refreshes the UI for the new stage, waits 250 ms, then runs
        /// that stage's method. An exception escaping a stage method becomes the Error text and
        /// moves to Fail, whose HandleError also runs inside this try.
        /// </summary>
        private void OnSetStageChange(EnumUpdateStage NewStage, EnumUpdateStage OldStage)
        {
            this.LogEmptyLine();
            Log(@"Stage change: {0} => {1}", OldStage.ToString(), NewStage.ToString());
            this.UpdateUI();
            this.Delay(250);

            try
            {
                switch (NewStage)
                {
                    case EnumUpdateStage.Start:
                        this.Start();
                        break;
                    case EnumUpdateStage.Preparation:
                        this.Preparation();
                        break;
                    case EnumUpdateStage.GetUpdaterConfig:
                        this.GetConfig();
                        break;
                    case EnumUpdateStage.InputAdditionalConfig:
                        this.PromptUserConfig();
                        break;
                    case EnumUpdateStage.VersionTextEvaluation:
                        this.EvaluateVersionTexts();
                        break;
                    case EnumUpdateStage.SaveConfigs:
                        this.SaveConfigs();
                        break;
                    case EnumUpdateStage.LoadPackages:
                        this.LoadPackages();
                        break;
                    case EnumUpdateStage.DeletePackages:
                        this.DeletePackages();
                        break;
                    case EnumUpdateStage.UpdatePackages:
                        this.UpdatePackages();
                        break;
                    case EnumUpdateStage.LogPackages:
                        this.LogPackages();
                        break;
                    case EnumUpdateStage.PostProcessing:
                        this.DoPostProcessing();
                        break;
                    case EnumUpdateStage.Success:
                        this.HandleSuccess();
                        break;
                    case EnumUpdateStage.Fail:
                        this.HandleError(OldStage);
                        break;
                    // Undefined runs nothing, so assigning it ends the chain without closing the
                    // form.
                    case EnumUpdateStage.Undefined:
                        break;
                    // An enum value without a case fails the update instead of stalling it
                    // silently.
                    default:
                        Log("Stage \"{0}\" is not Implemented!", NewStage);
                        this.CurrentStage = EnumUpdateStage.Fail;
                        break;
                }
            }
            catch (Exception Ex)
            {
                Log(Ex, @"Exception: {0}");
                // The exception message replaces any earlier Error, so HandleError shows the cause
                // of this failure.
                this.Error = Ex.Message;
                this.CurrentStage = EnumUpdateStage.Fail;
            }
        }

        /// <summary>
        /// Entry stage: records that the pipeline ran and moves on to Preparation.
        /// </summary>
        private void Start()
        {
            this.WasStartet = true;
            this.CurrentStage = EnumUpdateStage.Preparation;
        }

        /// <summary>
        /// Deletes the whole Packages folder under the client directory; errors are only logged, so
        /// the downloads that follow can still run.
        /// </summary>
        private void RemovePackageFolder()
        {
            try
            {
                Log("Deleting Packages.");
                var oPackageFolder = new DirectoryInfo(this.GetPackageFolder());
                if (oPackageFolder.Exists)
                    oPackageFolder.Delete(true);
            }
            catch (Exception Ex)
            {
                Log(Ex, @"Exception: {0}");
            }
        }

        /// <summary>
        /// Removing old installer entries is best-effort; the next stage is GetUpdaterConfig
        /// whether or not it worked.
        /// </summary>
        private void Preparation()
        {
            EnumUpdateStage Next = EnumUpdateStage.GetUpdaterConfig;

            try
            {
                this.RemoveOldVersions();
            }
            catch (Exception Ex)
            {
                Log(Ex, @"Exception: {0}");
            }

            this.CurrentStage = Next;
        }

        /// <summary>
        /// Kills the process if it is still running, disposes it and pauses 250 ms. It returns true
        /// also when the process had already exited, and false only when an exception occurred.
        /// </summary>
        private bool CloseProcess(Process process)
        {
            bool result = false;

            try
            {
                if (!process.HasExited)
                {
                    process.Kill();
                    process.Dispose();
                    this.Delay(250);
                }
                result = true;
            }
            catch (Exception Ex)
            {
                Log(Ex, @"Exception: {0}");
            }

            return result;
        }

        /// <summary>
        /// Running clients are found by process name, which is ClientExe without its extension.
        /// </summary>
        private List<Process> GetRunningClients()
        {
            string clientProcessName = Path.GetFileNameWithoutExtension(ClientExe);
            return GetRunningProcesses(clientProcessName);
        }

        /// <summary>
        /// For each name, queries processes both as 'name.exe' and as 'name', keeps those that have
        /// not exited and collects them. HasExited can throw for processes the updater cannot open;
        /// the catch then keeps that step's unfiltered list.
        /// </summary>
        private List<Process> GetRunningProcesses(params string[] appList)
        {
            List<Process> result = new List<Process>();
            for (int i = 0; i < appList.Length; i++)
            {
                var collectedProcess = new List<Process>();

                var appName = appList[i];
                var fileName = appName + ".exe";
                Log(@"App {0}/{1}: FileName=""{2}"" ApplicationName=""{3}""", i + 1, appList.Length, fileName, appName);

                collectedProcess.AddRange(Process.GetProcessesByName(fileName));
                collectedProcess.AddRange(Process.GetProcessesByName(appName));

                try
                {
                    collectedProcess = collectedProcess.Where(o => !o.HasExited).ToList();
                }
                catch (Exception Ex)
                {
                    Log(Ex, @"Exception: {0}");
                }

                if (collectedProcess.Any())
                {
                    Log(@"Found: {0}", collectedProcess.Count);
                    result.AddRange(collectedProcess);
                }
            }

            try
            {
                // A second filter over the combined list drops processes that exited while later
                // names were being searched.
                result = result.Where(o => !o.HasExited).ToList();
            }
            catch (Exception Ex)
            {
                Log(Ex, @"Exception: {0}");
            }

            Log(@"Processes found overall: {0}", result.Count);
            return result;
        }

        /// <summary>
        /// Downloads each package zip with up to five tries and a 1 s pause between them; the first
        /// package that still fails ends the loop and the stage goes to Fail. With no packages to
        /// load, result starts true and the stage goes straight to DeletePackages.
        /// </summary>
        private void LoadPackages()
        {
            // Clearing the Packages folder first means zips left over from earlier runs are not
            // taken as downloads.
            this.RemovePackageFolder();

            var packagesToLoad = this.Config.PackagesToLoad;
            var packagesToRemove = this.Config.PackagesToRemove;

            this.pbPackageDownload.Maximum = packagesToLoad.Length;
            // The update bar covers removals and installs together: with 3 packages to load and 2
            // to remove its maximum is 5, DeletePackages sets it to 0, UpdatePackages shows 2, 3
            // and 4, and it is filled once the stage has passed.
            this.pbPackageUpdate.Maximum = packagesToLoad.Length + packagesToRemove.Length;

            var result = !packagesToLoad.Any();
            Log(@"Begin download of {0} packages from ""{1}""", packagesToLoad.Length, this.Config.ServerURL);
            for (int i = 0; i < packagesToLoad.Length; i++)
            {
                var singlePackageName = packagesToLoad[i];
                Log(@"Loading package {0}/{1}: {2}", i + 1, packagesToLoad.Length, singlePackageName);

                this.Delay(250);
                // Marks i packages as done on the download bar before package i starts.
                this.UpdateUI(DownloadValue: i);

                result = false;
                int maxRetries = 5;
                // The zip path drops the '_' suffix of the name, e.g. 'Core_12' is stored as
                // Packages\Core.zip.
                string zipFile = this.GetPackageFileName(singlePackageName);
                for (int retries = 1; retries <= maxRetries; retries++)
                {
                    if (retries != 1)
                        Log("Try {0}/{1}", retries, maxRetries);

                    try
                    {
                        // A zip that is already present counts as success without downloading.
                        if (File.Exists(zipFile))
                        {
                            result = true;
                            Log(@"Zip file already exists!");
                        }
                        else
                        {
                            result = GetPackageFromServer(singlePackageName, i + 1, packagesToLoad.Length);
                        }

                        if (!result)
                            Log("No data received!");
                    }
                    catch (Exception Ex)
                    {
                        Log(@"Exception loading ""{0}"": {1}", singlePackageName, Ex.Message);
                    }

                    Log("Try was successful: {0}", result ? "Yes" : "No");
                    if (result)
                        break;
                    else
                        Delay(1000);
                }

                // Stops at the first package that could not be loaded; the remaining ones are not
                // tried.
                if (!result)
                {
                    Log(@"Could not load ""{0}""", singlePackageName);
                    break;
                }
            }

            Log("Downloading packages successfull: {0}", result ? "Yes" : "No");
            if (!result)
                this.Error = @"Fehler beim herunterladen der fehlenden Pakete.";
            this.CurrentStage = result ? EnumUpdateStage.DeletePackages : EnumUpdateStage.Fail;
        }

        /// <summary>
        /// Waits without freezing the window by sleeping in 100 ms slices with DoEvents after each:
        /// 250 ms becomes two 100 ms sleeps and a final 50 ms sleep. Values of 100 or less give one
        /// sleep.
        /// </summary>
        private void Delay(int Milliseconds = 250)
        {
            Log("Waiting for {0} ms.", Milliseconds);
            
            while (Milliseconds > 100)
            {
                Milliseconds -= 100;
                System.Threading.Thread.Sleep(100);
                Application.DoEvents();
            }
            System.Threading.Thread.Sleep(Milliseconds);
            Application.DoEvents();
        }

        /// <summary>
        /// Zip path of a package: its folder path plus '.zip'.
        /// </summary>
        private string GetPackageFileName(string packageName)
        {
            return GetPackageFolder(packageName) + ".zip";
        }

        /// <summary>
        /// Without a name returns ClientDirectory\Packages; with a name, cuts it at the last '_',
        /// so 'A_B_3' gives Packages\A_B. Config must already be set.
        /// </summary>
        private string GetPackageFolder(string packageName = null)
        {
            string localFilePath;

            string appFolder = Path.Combine(this.Config.ClientDirectory, "Packages");
            if (!string.IsNullOrWhiteSpace(packageName))
            {
                if (packageName.Contains('_'))
                    packageName = packageName.Substring(0, packageName.LastIndexOf('_'));
                localFilePath = Path.Combine(appFolder, packageName);
            }
            else
            {
                localFilePath = appFolder;
            }

            try
            {
                // Building a DirectoryInfo only checks the path syntax; a malformed path throws,
                // which is logged together with the path and rethrown to the stage.
                new DirectoryInfo(localFilePath);
            }
            catch
            {
                Log("This directory is invalid:{0}{1}", Environment.NewLine, localFilePath);
                throw;
            }

            return localFilePath;
        }

        /// <summary>
        /// Copies each existing listed config file into SavedConfigs, overwriting older copies, and
        /// moves on to LoadPackages even when copying failed.
        /// </summary>
        private void SaveConfigs()
        {
            Log("Saving configs.");

            try
            {
                this.CreateSavedConfigsFolder();

                foreach (var item in configsToSave)
                {
                    string configFile = Path.Combine(Config.ClientDirectory, item.Value, item.Key);
                    if (File.Exists(configFile))
                    {
                        string configFileBak = GetSavedConfigsFolder(item.Key);
                        File.Copy(configFile, configFileBak, true);
                    }
                }
            }
            catch (Exception Ex)
            {
                Log(Ex, @"Exception: {0}");
            }

            this.CurrentStage = EnumUpdateStage.LoadPackages;
        }

        /// <summary>
        /// Copies the saved configs back over what the packages installed; it returns early when
        /// nothing was saved, e.g. when the client was already up to date.
        /// </summary>
        private void RestoreSavedConfigs()
        {
            Log("Restoring configs.");

            try
            {
                if (!Directory.Exists(GetSavedConfigsFolder()))
                    return;

                foreach (var item in configsToSave)
                {
                    string configFileBak = GetSavedConfigsFolder(item.Key);
                    if (File.Exists(configFileBak))
                    {
                        string configFile = Path.Combine(Config.ClientDirectory, item.Value, item.Key);
                        File.Copy(configFileBak, configFile, true);
                    }
                }
            }
            catch (Exception Ex)
            {
                Log(Ex, @"Exception: {0}");
            }
        }

        /// <summary>
        /// Without a file name returns the SavedConfigs folder in the client directory, otherwise
        /// the path of that file inside it.
        /// </summary>
        private string GetSavedConfigsFolder(string fileName = "")
        {
            return string.IsNullOrWhiteSpace(fileName)
                ? Path.Combine(this.Config.ClientDirectory, "SavedConfigs") 
                : Path.Combine(this.Config.ClientDirectory, "SavedConfigs", fileName);
        }

        private void CreateSavedConfigsFolder()
        {
            Log("Creating saved configs folder.");

            try
            {
                string saveFolder = GetSavedConfigsFolder();
                if (Directory.Exists(saveFolder))
                    return;

                Log("Creating Directory");
                Directory.CreateDirectory(saveFolder);
            }
            catch (Exception Ex)
            {
                Log(Ex, @"Exception: {0}");
            }
        }

        /// <summary>
        /// Called after RestoreSavedConfigs in post-processing, so the backups are deleted only
        /// after they have been copied back.
        /// </summary>
        private void RemoveSavedConfigsFolder()
        {
            try
            {
                Log("Deleting saved configs.");
                var oSavedConfigs = new DirectoryInfo(GetSavedConfigsFolder());
                if (!oSavedConfigs.Exists)
                    return;
                oSavedConfigs.Delete(true);
            }
            catch (Exception Ex)
            {
                Log(Ex, @"Exception: {0}");
            }
        }

        /// <summary>
        /// Asks the server for the package's remote file name, downloads
        /// ServerHttp/Download/Packages/&lt;remote name&gt; to the local zip path, and reports
        /// success by whether the zip exists afterwards. A failed name lookup is logged and leaves
        /// the name blank, so nothing is downloaded and the result depends only on a file already
        /// being there.
        /// </summary>
        private bool GetPackageFromServer(string PackageName, int CurrentPackage, int PackageCount)
        {
            Log("Start \"GetPackageFromServer\".");

            var result = false;

            try 
            {
                if (!string.IsNullOrWhiteSpace(PackageName))
                {
                    Log(@"Packagename: {0}", PackageName);
                    string localFilePath = this.GetPackageFileName(PackageName);
                    string remoteFileName = string.Empty;

                    Application.DoEvents();

                    try
                    {
                        remoteFileName = ServerCommunication.GetPackageFileName(this.Config, PackageName);
                        Log("Remote file name: {0}", remoteFileName);
                    }
                    catch (Exception Ex)
                    {
                        Log(Ex, @"Exception: {0}");
                    }

                    if (!string.IsNullOrWhiteSpace(remoteFileName))
                    {
                        string appFolder = this.GetPackageFolder();
                        if (!Directory.Exists(appFolder))
                        {
                            Log(@"Creating directory: ""{0}""", appFolder);
                            Directory.CreateDirectory(appFolder);
                        }

                        var downloader = new FileDownload();
                        // The progress handlers get the 1-based package number and the package
                        // count so the label can show 'package n of m'.
                        downloader.DownloadPackage(this.Config.ServerHttp + "/Download/Packages/" + remoteFileName, localFilePath);
                        downloader.ProgressChanged += (o, e) => this.FileDownload_ProgressChanged(o, e, CurrentPackage, PackageCount);
                        downloader.ProgressCompleted += (o, e) => this.FileDownload_ProgressCompleted(o, e, CurrentPackage, PackageCount);

                        downloader.Start();
                        downloader.WaitFor();
                        
                    }

                    // Success is judged only by the local file existing, not by any result
                    // reported by the downloader.
                    result = File.Exists(localFilePath);
                }
                else
                {
                    Log("PackageName empty!");
                }
            }
            catch (Exception Ex)
            {
                Log(Ex, @"Exception: {0}");
            }

            Log("\"GetPackageFromServer\" was successfull: {0}", result ? "Yes" : "No");

            return result;
        }

        /// <summary>
        /// On completion the download bar shows the current 1-based package number as finished.
        /// </summary>
        private void FileDownload_ProgressCompleted(object Obj, RunWorkerCompletedEventArgs Args, int CurrentPackage, int PackageCount)
        {
            this.UpdateUI(DownloadValue: CurrentPackage);
        }

        /// <summary>
        /// Null args leave all counters at zero, which makes UpdateDownloadText show only the base
        /// label.
        /// </summary>
        private void FileDownload_ProgressChanged(object Obj, DownloadProgressChangedEventArgs Args, int CurrentPackage, int PackageCount)
        {
            long DownloadedBytes = 0, TotalBytes = 0;
            int Percentage = 0;
            if (Args != null)
            {
                DownloadedBytes = Args.DownloadedSize;
                TotalBytes = Args.TotalSize;
                Percentage = Args.PercentDone;
            }

            this.UpdateProgressBars(DownloadValue: CurrentPackage);
            this.UpdateDownloadText(CurrentPackage, PackageCount, DownloadedBytes, TotalBytes, Percentage);
        }

        /// <summary>
        /// Deletes every file that PackageInfo.xml lists for each package to remove, then deletes
        /// directories left empty. A failed file delete is only logged, and the stage still moves
        /// on to UpdatePackages.
        /// </summary>
        private void DeletePackages()
        {
            var packagesToLoad = this.Config.PackagesToLoad;
            var packagesToRemove = this.Config.PackagesToRemove;
            this.UpdateUI(packagesToLoad.Length, 0);

            List<List<string>> lstPossibleDirectories = new List<List<string>>(packagesToLoad.Length);

            for (int i = 0; i < packagesToRemove.Length; i++)
            {
                var singlePackageName = packagesToRemove[i];
                Log(@"Deleting package {0}/{1}: {2}", i + 1, packagesToRemove.Length, singlePackageName);

                bool result = false;
                // The file list comes from PackageInfo.xml, resolved against the client directory;
                // a package missing from it gives no files.
                var packageFilesInfo = this.GetFilesOfPackage(singlePackageName);
                var lstDirs = new List<string>(packageFilesInfo.Length);
                lstPossibleDirectories.Add(lstDirs);
                foreach (var packageFile in packageFilesInfo)
                {
                    Log(@"Deleting file: {0}", packageFile);
                    var fileInfo = new FileInfo(packageFile);
                    try
                    {
                        if (fileInfo.Exists)
                        {
                            try
                            {
                                // Clearing the attributes first lets read-only files be deleted;
                                // if that fails it is logged and the delete is still attempted.
                                File.SetAttributes(fileInfo.FullName, FileAttributes.Normal);
                            }
                            catch (Exception Ex)
                            {
                                Log(Ex, @"Exception removing attributes: {0}");
                            }
                            fileInfo.Delete();
                        }
                        else
                        {
                            Log("File did not exist.");
                        }

                        // The directory of a listed file is remembered even when the file was
                        // already gone, so empty folders from earlier runs are cleaned up as well.
                        if (fileInfo.Directory != null)
                            lstDirs.Add(fileInfo.Directory.FullName);
                        result = !File.Exists(packageFile);

                    }
                    catch (Exception Ex)
                    {
                        Log(@"Exception deleting ""{0}"": {1}", singlePackageName, Ex.Message);
                        
                    }

                    if (!result)
                        Log("Could not delete file");
                }
            }

            try
            {
                // Expands each remembered directory to itself and all its existing ancestors, then
                // orders by path length descending so deeper folders are tried first; e.g.
                // C:\Client\a\b is deleted before C:\Client\a is checked.
                string[] possibleDirectories = lstPossibleDirectories.SelectMany(o => o)
                    .Distinct()
                    .SelectMany(o => this.GetParentDirectories(o))
                    .Distinct()
                    .OrderByDescending(o => o.Length).ToArray();

                List<string> deletedDirectories = new List<string>(possibleDirectories.Length);
                foreach (var item in possibleDirectories)
                {
                    DirectoryInfo dirInfo = new DirectoryInfo(item);
                    // Only directories with no files and no subdirectories are deleted; because
                    // ancestors up to the drive root are included, an ancestor emptied by these
                    // deletions is removed too.
                    if (dirInfo.Exists &&
                        !dirInfo.GetFiles().Any() &&
                        !dirInfo.GetDirectories().Any()
                        )
                    {
                        deletedDirectories.Add(dirInfo.FullName);
                        dirInfo.Delete();
                    }
                }

                // For the log only: drops each deleted path that contains another deleted path,
                // keeping the topmost; deleting C:\Client\a\b and C:\Client\a logs just
                // C:\Client\a.
                deletedDirectories = deletedDirectories
                    .Where(o => !deletedDirectories.Any(k => o.Contains(k) && !o.Equals(k)))
                    .OrderBy(o => o).ToList();

                if (deletedDirectories.Any())
                {
                    if (deletedDirectories.Count == 1)
                        Log("Deleted directory: {0}", deletedDirectories.First());
                    else
                        Log("Deleted directories:{0}{1}", Environment.NewLine, string.Join(Environment.NewLine, deletedDirectories));
                }
                else
                {
                    Log("No empty directories deleted.");
                }
            }
            catch (Exception Ex)
            {
                Log("Exception deleting empty directories: {0}", Ex.Message);
            }

            this.CurrentStage = EnumUpdateStage.UpdatePackages;
        }

        /// <summary>
        /// Returns the path and every existing ancestor by recursing on Parent, e.g. C:\Client\a
        /// gives C:\Client\a, C:\Client, C:\. A blank or missing path gives an empty list; the
        /// ArgumentNullException for blank input is only logged.
        /// </summary>
        private IEnumerable<string> GetParentDirectories(string Path)
        {
            List<string> result = new List<string>();

            try
            {
                if (string.IsNullOrWhiteSpace(Path))
                    throw new ArgumentNullException();

                var dirInfo = new DirectoryInfo(Path);
                if (dirInfo.Exists)
                {
                    result.Add(dirInfo.FullName);
                    if (dirInfo.Parent != null)
                        result.AddRange(this.GetParentDirectories(dirInfo.Parent.FullName));
                }
            }
            catch (Exception Ex)
            {
                Log(Ex, @"Exception in GetParentDirectories: {0}");
            }

            return result;
        }

        /// <summary>
        /// Finds the Package element under FileInfo whose Name matches the package name (trimmed,
        /// case-insensitive) and returns the full paths of its files. Returns an empty array when
        /// PackageInfo.xml, FileInfo or the package entry is missing.
        /// </summary>
        private string[] GetFilesOfPackage(string packageName)
        {
            string[] result = new string[0];

            var infoFilePath = this.PackageInfoFileName;
            if (File.Exists(infoFilePath))
            {
                // Only the text before the first '_' is used, e.g. 'Core_12' looks up 'Core'.
                packageName = packageName.Split('_').First();
                var doc = XDocument.Load(infoFilePath);
                var elemFileInfo = doc.Root.Elements().FirstOrDefault(o => "FileInfo".Equals(o.Name.ToString(), StringComparison.InvariantCultureIgnoreCase));
                if (elemFileInfo != null && elemFileInfo.HasElements)
                {
                    var elemPackage = elemFileInfo.Elements().Where(o => "Package".Equals(o.Name.ToString(), StringComparison.InvariantCultureIgnoreCase))
                        .Where(o => o.HasAttributes)
                        .ToDictionary(o => o, o => o.Attributes().FirstOrDefault(a => "Name".Equals(a.Name.ToString(), StringComparison.InvariantCultureIgnoreCase)))
                        .Where(o => o.Value != null && packageName.Trim().Equals(o.Value.Value.Trim(), StringComparison.InvariantCultureIgnoreCase))
                        .Select(o => o.Key).FirstOrDefault();
                    if (elemPackage != null)
                        result = GetPathsFromElement(elemPackage, this.GetClientDirectory()).ToArray();
                }
            }

            return result;
        }

        /// <summary>
        /// Walks Folder elements recursively, combining their Name with the containing folder, and
        /// yields one path per File element; elements without a Name attribute are skipped along
        /// with their contents. E.g. Folder 'bin' holding File 'a.dll' yields
        /// &lt;client&gt;\bin\a.dll.
        /// </summary>
        private IEnumerable<string> GetPathsFromElement(XElement DirectoryElement, string ContainingFolder)
        {
            if (DirectoryElement != null && DirectoryElement.HasElements)
            {
                foreach (var item in DirectoryElement.Elements())
                {
                    var nameAttr = item.Attributes().FirstOrDefault(o => "Name".Equals(o.Name.ToString(), StringComparison.InvariantCultureIgnoreCase));
                    if (nameAttr != null)
                    {
                        if ("Folder".Equals(item.Name.ToString(), StringComparison.InvariantCultureIgnoreCase))
                        {
                            foreach (var path in this.GetPathsFromElement(item, Path.Combine(ContainingFolder, nameAttr.Value)))
                                yield return path;
                        }
                        else if ("File".Equals(item.Name.ToString(), StringComparison.InvariantCultureIgnoreCase))
                        {
                            yield return Path.Combine(ContainingFolder, nameAttr.Value);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Updates PackageInfo.xml in place, or writes a new one when the file is missing or the
        /// update could not be saved. An exception, e.g. from unreadable XML, is only logged and
        /// neither happens; the stage still goes on to PostProcessing.
        /// </summary>
        private void LogPackages()
        {
            var filePath = this.PackageInfoFileName;

            try
            {
                if (!File.Exists(filePath) || !this.UpdatePackageLog(filePath))
                    this.CreatePackageLog(filePath);
            }
            catch (Exception Ex)
            {
                Log(Ex, @"Exception: {0}");
            }

            this.CurrentStage = EnumUpdateStage.PostProcessing;
        }

        /// <summary>
        /// Rebuilds the whole log from the server version text and the folders in Packages: each
        /// subfolder becomes a Package named after it with its full file tree. It needs the
        /// extracted folders, which the PostProcessing stage deletes afterwards.
        /// </summary>
        private void CreatePackageLog(string PackageLogFile)
        {
            Log(@"Creating new log file in ""{0}""", PackageLogFile);

            var version = this.Config.ServerVersion;
            // The attribute is written as lowercase 'value'; the readers look up 'Value'
            // case-insensitively, so they still find it.
            var elemVersionInfo = new XElement("VersionText", new XAttribute("value", version));
            Log("Version: {0}", version);

            var packageFolder = this.GetPackageFolder();
            DirectoryInfo packageDirInfo = Directory.Exists(packageFolder) ? new DirectoryInfo(packageFolder) : null;
            List<XElement> elemPackages = new List<XElement>();
            if (packageDirInfo != null)
            {
                foreach (var package in packageDirInfo.GetDirectories())
                {
                    var xPackage = new XElement("Package",
                          new XAttribute("Name", package.Name),
                          this.GetXmlDirectory(package)
                        );
                    elemPackages.Add(xPackage);
                }
            }

            var elemFileInfo = new XElement("FileInfo", elemPackages);
            Log("Packages: {0}", string.Join(", ", elemPackages.SelectMany(o => o.Attributes()).Where(o => "Name".Equals(o.Name.ToString(), StringComparison.InvariantCultureIgnoreCase)).Select(o => o.Value).OrderBy(o => o)));

            var elemClientInfo = new XElement("ClientInfo", elemVersionInfo, elemFileInfo);
            var xDoc = new XDocument(elemClientInfo);
            try
            {
                xDoc.Save(PackageLogFile);
                Log("Log saved successfully.");
            }
            catch (Exception Ex)
            {
                Log(Ex, @"Exception: {0}");
            }
        }

        /// <summary>
        /// Yields a File element for each file first, then a Folder element per subdirectory with
        /// its contents nested lazily; the XElement constructor enumerates the sequence when it
        /// builds the element.
        /// </summary>
        private IEnumerable<XElement> GetXmlDirectory(DirectoryInfo DirInfo)
        {
            if (DirInfo != null)
            {
                foreach (var file in DirInfo.GetFiles())
                    yield return new XElement("File", new XAttribute("Name", file.Name));

                foreach (var dir in DirInfo.GetDirectories())
                    yield return new XElement("Folder", new XAttribute("Name", dir.Name), this.GetXmlDirectory(dir));
            }
        }

        /// <summary>
        /// Sets the VersionText value to the server version and, when FileInfo has children, merges
        /// duplicate packages, removes the packages to remove and replaces the loaded ones. Returns
        /// true as soon as the document is saved, whatever the version or package updates reported.
        /// </summary>
        private bool UpdatePackageLog(string PackageLogFile)
        {
            bool result = false;

            Log(@"Updating logfile ""{0}"".", PackageLogFile);

            var doc = XDocument.Load(PackageLogFile);
            if (doc != null)
            {
                Log("Start updating version text.");
                var versionUpdated = false;
                var elemVersionInfo = doc.Root.Elements().FirstOrDefault(o => "VersionText".Equals(o.Name.ToString(), StringComparison.InvariantCultureIgnoreCase));
                if (elemVersionInfo != null && elemVersionInfo.HasAttributes)
                {
                    var valueAttr = elemVersionInfo.Attributes().FirstOrDefault(o => "Value".Equals(o.Name.ToString(), StringComparison.InvariantCultureIgnoreCase));
                    if (valueAttr != null)
                    {
                        valueAttr.Value = this.Config.ServerVersion;
                        versionUpdated = true;
                    }
                }
                Log("Updating version text successfull: {0}", versionUpdated ? "Yes" : "No");

                Log("Start updating package info.");
                
                // Both flags start true, so with a missing or empty FileInfo the log line reports
                // success and no package entries change.
                bool packagesAdded = true, packagesRemoved = true;
                var elemFileInfo = doc.Root.Elements().FirstOrDefault(o => "FileInfo".Equals(o.Name.ToString(), StringComparison.InvariantCultureIgnoreCase));
                if (elemFileInfo != null && elemFileInfo.HasElements)
                {
                    // Merging first collapses entries of one exact name, so the removal below,
                    // which deletes only the first match, does not leave a duplicate behind.
                    this.MergePackagesInLog(elemFileInfo);
                    packagesRemoved = this.RemovePackagesFromLog(elemFileInfo);
                    packagesAdded = this.AddPackagesToLog(elemFileInfo);
                }
                Log("Updating package info successfull: {0}", packagesAdded && packagesRemoved ? "Yes" : "No");

                try
                {
                    doc.Save(PackageLogFile);
                    Log("XML-File saved succesfull.");
                    result = true;
                }
                catch (Exception Ex)
                {
                    Log(Ex, @"Exception: {0}");
                }
            }
            else
            {
                Log("XML-File is null!");
            }

            return result;
        }

        /// <summary>
        /// Collapses Package elements with the same exact Name into the first one: each is first
        /// pruned of entries no longer on disk, then later duplicates have their content merged
        /// into the first and are removed. Matching here is case-sensitive, unlike most lookups in
        /// this file.
        /// </summary>
        private void MergePackagesInLog(XElement elemFileInfo)
        {
            var dicPacks = new Dictionary<string, XElement>();

            // The children are copied to an array so elements can be removed while looping.
            var packages = elemFileInfo.Elements().ToArray();
            foreach (var element in packages)
            {
                if(element.Name.ToString() == "Package" && element.HasAttributes)
                {
                    var nameAttribute = element.Attribute("Name");
                    if (nameAttribute != null)
                    {
                        var packName = nameAttribute.Value;
                        this.RemoveNonExistingEntries(element);
                        if (!dicPacks.ContainsKey(packName))
                        {
                            dicPacks[packName] = element;
                        }
                        else
                        {
                            this.AddEntries(dicPacks[packName], element);
                            element.Remove();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Merges Source's children into Target by Name: files missing from Target are added,
        /// missing folders are added whole, and folders present in both are merged recursively.
        /// Adding an element that still has a parent adds a copy in LINQ to XML, so Source keeps
        /// its children until the caller removes it.
        /// </summary>
        private void AddEntries(XElement Target, XElement Source)
        {
            var lstCur = Target.Elements().ToArray();
            var lstNew = Source.Elements().ToArray();

            Dictionary<string, XElement> dicCurFiles = new Dictionary<string, XElement>();
            Dictionary<string, XElement> dicCurDirs = new Dictionary<string, XElement>();
            foreach(var curElem in lstCur)
            {
                if(curElem.HasAttributes)
                {
                    var nameAttr = curElem.Attribute("Name");
                    if(nameAttr != null)
                    {
                        var name = nameAttr.Value;
                        switch(curElem.Name.ToString())
                        {
                            case "File":
                                // For duplicate names inside Target the last one wins, and that is
                                // the folder merged into.
                                dicCurFiles[name] = curElem;
                                break;
                            case "Folder":
                                dicCurDirs[name] = curElem;
                                break;
                        }
                    }
                }
            }

            foreach(var newElem in lstNew)
            {
                if (newElem.HasAttributes)
                {
                    var nameAttr = newElem.Attribute("Name");
                    if (nameAttr != null)
                    {
                        var name = nameAttr.Value;
                        switch (newElem.Name.ToString())
                        {
                            case "File":
                                if (!dicCurFiles.ContainsKey(name))
                                    Target.Add(newElem);
                                break;
                            case "Folder":
                                if (!dicCurDirs.ContainsKey(name))
                                    Target.Add(newElem);
                                else
                                    AddEntries(dicCurDirs[name], newElem);
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Removes File and Folder entries whose path no longer exists; directory is the path
        /// relative to the client directory, built up during recursion, because DirectoryCopy
        /// mirrors package content one-to-one into the client directory.
        /// </summary>
        private void RemoveNonExistingEntries(XElement xPackage, string directory = null)
        {
            XElement[] xContents = xPackage.Elements().ToArray();
            foreach(var xContent in xContents)
            {
                if(xContent.HasAttributes)
                {
                    var nameAttr = xContent.Attribute("Name");
                    if(nameAttr != null)
                    {
                        var name = nameAttr.Value;
                        switch(xContent.Name.ToString())
                        {
                            case "File":
                                {
                                    var path = string.IsNullOrWhiteSpace(directory)? Path.Combine(this.Config.ClientDirectory, name) : Path.Combine(this.Config.ClientDirectory, directory, name);
                                    if (!File.Exists(path))
                                        xContent.Remove();
                                }
                                break;
                            case "Folder":
                                {
                                    var path = string.IsNullOrWhiteSpace(directory) ? Path.Combine(this.Config.ClientDirectory, name) : Path.Combine(this.Config.ClientDirectory, directory, name);
                                    string newContainingFolder = string.IsNullOrWhiteSpace(directory) ? name : Path.Combine(directory, name);
                                    // Children are pruned before the folder itself is checked, so
                                    // a folder that still exists keeps only entries that exist.
                                    this.RemoveNonExistingEntries(xContent, newContainingFolder);
                                    if (!Directory.Exists(path))
                                        xContent.Remove();
                                }
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// For each loaded package whose extracted folder exists, removes every Package entry with
        /// that folder's name (case-insensitive) and appends a freshly scanned one. Returns false
        /// if any package folder is missing, leaving that package's old entry as it was.
        /// </summary>
        private bool AddPackagesToLog(XElement elemFileInfo)
        {
            bool result = true;
            foreach (var pck in this.Config.PackagesToLoad)
            {
                var dirInfo = new DirectoryInfo(this.GetPackageFolder(pck));
                if (dirInfo.Exists)
                {
                    // Loops over a copy because matching entries are removed inside the loop.
                    foreach (var xPack in elemFileInfo.Elements().ToArray())
                    {
                        if (xPack.HasAttributes)
                        {
                            var hadName = false;
                            foreach (var attr in xPack.Attributes())
                            {
                                if (attr.Name.ToString().Equals("Name", StringComparison.InvariantCultureIgnoreCase) &&
                                    attr.Value.Equals(dirInfo.Name, StringComparison.InvariantCultureIgnoreCase))
                                {
                                    hadName = true;
                                    break;
                                }
                            }

                            if(hadName)
                                xPack.Remove();
                        }
                    }

                    elemFileInfo.Add(new XElement("Package",
                        new XAttribute("Name", dirInfo.Name),
                        GetXmlDirectory(dirInfo)
                        ));
                }
                else
                {
                    result = false;
                }
            }

            return result;
        }

        /// <summary>
        /// Removes the first Package entry whose Name equals the text before the first '_' of each
        /// package to remove; returns false if any such name had no entry, but still handles the
        /// rest.
        /// </summary>
        private bool RemovePackagesFromLog(XElement elemFileInfo)
        {
            bool result = true;

            // Taken once before the loop; entries are removed from the document, not from this
            // array.
            var xPackages = elemFileInfo.Elements().Where(o => "Package".Equals(o.Name.ToString(), StringComparison.InvariantCultureIgnoreCase)).ToArray();

            foreach (var pckName in this.Config.PackagesToRemove)
            {
                var remPackageName = pckName.Split('_').First();
                var xPackage = xPackages.FirstOrDefault(o => o.HasAttributes && o.Attributes().Any(a => a.Name.ToString().Equals("Name", StringComparison.InvariantCultureIgnoreCase) && a.Value.Equals(remPackageName, StringComparison.InvariantCultureIgnoreCase)));
                if (xPackage != null)
                    xPackage.Remove();
                else
                    result = false;
            }

            return result;
        }

        /// <summary>
        /// For each package: extracts its zip into Packages\&lt;name&gt;, deletes the zip, stops
        /// running programs that would be overwritten, then copies the folder over the client
        /// directory. The first package whose copy fails stops the loop and ends in Fail; an
        /// extraction error is rethrown and reaches Fail through OnSetStageChange.
        /// </summary>
        private void UpdatePackages()
        {
            var clientFolder = this.GetClientDirectory();
            var packagesToLoad = this.Config.PackagesToLoad;

            var result = !packagesToLoad.Any();
            for (int i = 0; i < packagesToLoad.Length; i++)
            {
                var singlePackageName = packagesToLoad[i];
                var zipFile = this.GetPackageFileName(singlePackageName);
                var appFolder = this.GetPackageFolder(singlePackageName);
                Log(@"Updating package {0}/{1}: {2}", i + 1, packagesToLoad.Length, singlePackageName);
                this.Delay(250);
                this.UpdateUI(packagesToLoad.Length, this.Config.PackagesToRemove.Length + i);

                result = false;
                if (!Directory.Exists(appFolder))
                {
                    Log("Creating Directory");
                    Directory.CreateDirectory(appFolder);
                }

                try
                {
                    using (ZipFile zip = ZipFile.Read(zipFile))
                    {
                        foreach (ZipEntry e in zip)
                        {
                            Application.DoEvents();
                            // Existing files are overwritten without asking; DoEvents between
                            // entries keeps the window responsive on large archives.
                            e.Extract(appFolder, ExtractExistingFileAction.OverwriteSilently);
                        }
                    }
                }
                catch (Exception Ex)
                {
                    // The wrapper keeps only the message; OnSetStageChange stores it as Error and
                    // moves to Fail.
                    throw new Exception(String.Format("Error unzipping files: {0}", Ex.Message));
                }
                Application.DoEvents();
                // Only the zip is deleted here; the extracted folder stays until post-processing
                // so LogPackages can scan it.
                File.Delete(zipFile);

                // Must run before the copy, because Windows does not let a running executable's
                // file be overwritten.
                this.EvaluateExeFilesRunning(appFolder, clientFolder);

                try
                {
                    DirectoryCopy(appFolder, clientFolder);
                    result = true;
                }
                catch (Exception Ex)
                {
                    Log(Ex, string.Format("Exception updating \"{0}\". Unable to Copy Files: {1}", singlePackageName, "{0}"));
                }

                if (result)
                    Log(@"Updated ""{0}"" successfully.", singlePackageName);
                else
                {
                    Log(@"Could not update ""{0}"".", singlePackageName);
                    break;
                }
            }

            Log("Updating packages successfull: {0}", result ? "yes" : "no");

            if(!result)
                this.Error = @"Fehler beim Aktualisieren der veralteten Pakete.";
            this.CurrentStage = result ? EnumUpdateStage.LogPackages : EnumUpdateStage.Fail;
        }

        /// <summary>
        /// Lists every .exe in the extracted package, maps each to its destination by replacing the
        /// package folder prefix with the client folder, e.g. Packages\Core\bin\tool.exe becomes
        /// &lt;client&gt;\bin\tool.exe, and kills running processes whose main module is one of
        /// those paths. Processes it cannot kill are named in a message box that waits for OK.
        /// </summary>
        private void EvaluateExeFilesRunning(string packageFolder, string clientFolder)
        {
            try
            {
                DirectoryInfo packageDirInfo = new DirectoryInfo(packageFolder);
                FileInfo[] exeFiles = packageDirInfo.GetFiles("*.exe", SearchOption.AllDirectories);
                if (exeFiles.Any())
                {
                    var newFilePaths = exeFiles.Select(o => o.FullName.Replace(packageFolder, clientFolder)).ToArray();
                    var potProcesses = this.GetRunningProcesses(exeFiles.Select(o => Path.GetFileNameWithoutExtension(o.FullName)).ToArray());
                    List<Process> lstMatchingProcesses = new List<Process>(potProcesses.Count);
                    for (int i = 0; i < potProcesses.Count; i++)
                    {
                        var process = potProcesses[i];
                        bool match = false;
                        try
                        {
                            // Reading MainModule can throw for processes the updater may not
                            // inspect; such a process is counted as a match and killed, so a
                            // same-named program running from elsewhere can be closed as well.
                            var exeName = process.MainModule.FileName;
                            match = newFilePaths.Any(o => exeName.Equals(o, StringComparison.InvariantCultureIgnoreCase));
                            Log($"Process {i + 1}/{potProcesses.Count} ({exeName}) is a match: {(match ? "Yes" : "No")}");
                        }
                        catch (Exception Ex)
                        {
                            Log(Ex, @"Process """ + this.GetProcessname(process) + @""" will be regarded as match because of the Eception: {0}");
                            match = true;
                        }

                        if(match)
                            lstMatchingProcesses.Add(process);

                    }

                    if (lstMatchingProcesses.Any())
                    {
                        Log(@"Problematic processes running: {0}", lstMatchingProcesses.Count);

                        List<Process> lstUnclosedProcesses = new List<Process>();
                        foreach (var process in lstMatchingProcesses)
                        {
                            if (!this.CloseProcess(process))
                                lstUnclosedProcesses.Add(process);
                        }

                        // Only processes that could not be killed are listed; after OK the update
                        // goes on without checking again.
                        if (lstUnclosedProcesses.Any())
                        {
                            string processNames = string.Join(", ", lstUnclosedProcesses.Select(o => this.GetProcessname(o)).Distinct());
                            Log("Uncloseable processes: {0}", processNames);

                            MessageBox.Show(string.Format(Translator.Translate("Bitte schließen Sie die folgenden Anwendungen und klicken Sie dann auf OK: {0}"), processNames), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                Log(Ex, @"Exception in ""EvaluateExeFilesRunning"": {0}");
            }
        }

        /// <summary>
        /// Returns a placeholder text instead of throwing when the process is null or its name
        /// cannot be read, so building logs and messages does not fail.
        /// </summary>
        private string GetProcessname(Process process)
        {
            if (process != null)
            {
                try
                {
                    return process.ProcessName;
                }
                catch (Exception Ex)
                {
                    Log(Ex, @"Exception in ""GetProcessname"" (process.ProcessName): {0}");
                    return Translator.Translate("<Prozessname unbekannt>");
                }
            }
            else
            {
                return Translator.Translate("<Prozess ist NULL>");
            }
        }

        /// <summary>
        /// Recursively copies all files and subfolders into the destination, creating folders and
        /// overwriting files; an existing target's attributes are reset to Normal first so a
        /// read-only file can be overwritten. Throws when the source folder is missing, which
        /// UpdatePackages treats as a failed package.
        /// </summary>
        private static void DirectoryCopy(string sourceDirName, string destDirName)
        {
            var dir = new DirectoryInfo(sourceDirName);

            if (!dir.Exists)
                throw new DirectoryNotFoundException("Source directory does not exist or could not be found: " + sourceDirName);

            if (!Directory.Exists(destDirName))
                Directory.CreateDirectory(destDirName);

            var files = dir.GetFiles();
            foreach (var file in files)
            {
                string temppath = Path.Combine(destDirName, file.Name);
                if (System.IO.File.Exists(temppath))
                {
                    var fileInfo = new FileInfo(temppath);
                    try
                    {
                        File.SetAttributes(fileInfo.FullName, FileAttributes.Normal);
                    }
                    catch (Exception Ex)
                    {
                        Log(Ex, @"Exception removing attributes: {0}");
                    }
                }

                file.CopyTo(temppath, true);
            }

            var subdirs = dir.GetDirectories();
            foreach (var subdir in subdirs)
            {
                string temppath = Path.Combine(destDirName, subdir.Name);
                DirectoryCopy(subdir.FullName, temppath);
            }
        }

        /// <summary>
        /// Reads the server version, sorts the client's version parts and compares the two texts
        /// case-insensitively. Equal texts go straight to PostProcessing; different texts or an
        /// empty client version go to SaveConfigs for an update; a missing server version or
        /// package list ends in Fail.
        /// </summary>
        private void EvaluateVersionTexts()
        {
            var isUpToDate = false;

            this.Config.ClearServerVersionCache();
            this.Config.CurrentVersion = this.GetClientVersion();

            string serverVersion = this.Config.ServerVersion;

            Log(@"Literal versions:{0}Client: ""{1}""{0}Server: ""{2}""", Environment.NewLine, this.Config.CurrentVersion, serverVersion);

            // The client package list is the sorted '|'-split version text, e.g. 'b|a' gives [a,
            // b].
            this.Config.ClientPackages = SplitParts(this.Config.CurrentVersion);

            if (!string.IsNullOrWhiteSpace(serverVersion) && this.Config.ServerPackages.Any())
            {
                if (this.Config.ClientPackages.Any())
                {
                    // The client text is rejoined in sorted order, while the server text is
                    // compared as returned, so equality needs the server text to list its parts in
                    // the same sorted order.
                    this.Config.CurrentVersion = JoinParts(this.Config.ClientPackages);
                    Log(@"Sorted versions:{0}Client: ""{1}""{0}Server: ""{2}""", Environment.NewLine, this.Config.CurrentVersion, serverVersion);

                    isUpToDate = string.Equals(this.Config.CurrentVersion, serverVersion, StringComparison.InvariantCultureIgnoreCase);
                }
                else
                {
                    Log("The client seems to be uninstalled.");
                }

                Log("Client is up to date: {0}", isUpToDate ? "Yes" : "No");

                if (isUpToDate)
                    this.CurrentStage = EnumUpdateStage.PostProcessing;
                else
                    this.CurrentStage = EnumUpdateStage.SaveConfigs;
            }
            else
            {
                Log("Could not get package list from server!");
                this.Error = @"Die aktuellen Paketversionen konnten nicht bei dem Server angefragt werden.";
                this.CurrentStage = EnumUpdateStage.Fail;
            }
        }

        /// <summary>
        /// Splits on '|', drops empty parts and sorts with the default string comparer, e.g.
        /// 'c||a|b' gives [a, b, c]; blank input gives an empty array.
        /// </summary>
        internal static string[] SplitParts(string Text)
        {
            if (!string.IsNullOrWhiteSpace(Text))
            {
                return Text
                    .Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries)
                    .OrderBy(o => o).ToArray();
            }

            return new string[] { };
        }

        /// <summary>
        /// Reverse of SplitParts: sorts and joins with '|', so JoinParts(SplitParts(x)) is the
        /// normalised form of x.
        /// </summary>
        internal static string JoinParts(IEnumerable<string> Parts)
        {
            return string.Join("|", Parts.OrderBy(o => o));
        }

        /// <summary>
        /// Reads the VersionText Value attribute from PackageInfo.xml and returns its parts sorted
        /// and rejoined; a missing or unreadable file, element or attribute gives an empty string,
        /// which EvaluateVersionTexts treats as an uninstalled client.
        /// </summary>
        private string GetClientVersion()
        {
            Log("Starting GetClientVersion.");

            string currentVersion = string.Empty;

            var infoFilePath = this.PackageInfoFileName;
            if (File.Exists(infoFilePath))
            {
                try
                {
                    var doc = XDocument.Load(infoFilePath);
                    var elemVersionInfo = doc.Root.Elements().FirstOrDefault(o => "VersionText".Equals(o.Name.ToString(), StringComparison.InvariantCultureIgnoreCase));
                    if (elemVersionInfo != null && elemVersionInfo.HasAttributes)
                    {
                        var valueAttr = elemVersionInfo.Attributes().FirstOrDefault(o => "Value".Equals(o.Name.ToString(), StringComparison.InvariantCultureIgnoreCase));
                        if (valueAttr != null)
                            currentVersion = string.Join("|", valueAttr.Value.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries).OrderBy(o => o));
                    }
                }
                catch (Exception Ex)
                {
                    Log(@"The file ""{0}"" could not be read: {1}", infoFilePath, Ex.Message);
                }
            }
            else
            {
                Log(@"File ""{0}"" does not exist.", infoFilePath);
            }

            Log(@"End of GetClientVersion. Result=""{0}""", currentVersion);

            return currentVersion;
        }

        /// <summary>
        /// Refreshes title and colours, sets the bars for the current stage with optional explicit
        /// values, and resets the download label; -1 means the value is derived from the stage.
        /// </summary>
        private void UpdateUI(int DownloadValue = -1, int UpdateValue = -1)
        {
            this.SetProdTest();
            this.UpdateProgressBars(DownloadValue, UpdateValue);
            // Passing zeros always resets the label to its base text; progress details are only
            // set from FileDownload_ProgressChanged.
            this.UpdateDownloadText(0, 0, 0, 0, 0);
            Application.DoEvents();
        }

        /// <summary>
        /// Appends '(package n/m: x/y KB, p %)' to the base text only during LoadPackages, with all
        /// values non-zero and the download not complete; e.g. 512000 of 1024000 bytes at 50 %
        /// shows 500/1000 KB. Otherwise only the base text is shown.
        /// </summary>
        private void UpdateDownloadText(int CurrentPackage, int PackageCount, long DownloadedBytes, long TotalBytes, int Percentage)
        {
            if(CurrentPackage == 0 || PackageCount == 0 || DownloadedBytes == 0 || TotalBytes == 0 || DownloadedBytes == TotalBytes || Percentage == 0 || this.CurrentStage != EnumUpdateStage.LoadPackages)
            {
                this.lPackageDownload.Text = this.strDownload;
            }
            else
            {
                string pattern = Translator.Translate(@"(Paket {0}/{1}: {2}/{3} KB, {4} %)");
                this.lPackageDownload.Text = this.strDownload + " " + String.Format(pattern, CurrentPackage, PackageCount, DownloadedBytes / 1_024, TotalBytes / 1_024, Percentage);
            }
            this.lPackageDownload.Refresh();
        }

        /// <summary>
        /// Derives every progress bar from the current stage and relies on EnumUpdateStage values
        /// being declared in pipeline order, since several bars compare stages with &lt; and &gt;.
        /// </summary>
        private void UpdateProgressBars(int DownloadValue = -1, int UpdateValue = -1)
        {
            var stage = this.CurrentStage;

            #region Controlls

            var preparationStages = new EnumUpdateStage[]
            {
                EnumUpdateStage.Start,
                EnumUpdateStage.Preparation,
                EnumUpdateStage.GetUpdaterConfig,
                EnumUpdateStage.InputAdditionalConfig
            };

            // Within the preparation stages the bar shows their index out of 4, e.g.
            // GetUpdaterConfig shows 2; stages after them in enum order show it full, earlier ones
            // empty.
            int index = preparationStages.ToList().IndexOf(stage);
            this.pbPreparation.Maximum = preparationStages.Length;
            this.pbPreparation.Value = index >= 0 ? index : (stage <= preparationStages.Min() ? 0 : this.pbPreparation.Maximum);

            // The form stays 100 px high, showing only the preparation bar, until a later stage
            // begins, then it grows to 294 px; equal minimum and maximum sizes stop the user from
            // resizing it.
            int formHeight = preparationStages.Contains(stage) || stage == EnumUpdateStage.Undefined ? 100 : 294;
            this.MinimumSize = new Size(this.Width, formHeight);
            this.MaximumSize = this.MinimumSize;
            this.Height = formHeight;

            #endregion
            #region Package info

            // While versions are compared the evaluation bar runs as a marquee; before that it is
            // empty and afterwards it is set to 100, its default maximum.
            if (stage == EnumUpdateStage.VersionTextEvaluation)
            {
                this.pbPackageEvaluation.MarqueeAnimationSpeed = 10;
                this.pbPackageEvaluation.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
                this.pbPackageEvaluation.Value = 0;
            }
            else
            {
                this.pbPackageEvaluation.MarqueeAnimationSpeed = 0;
                this.pbPackageEvaluation.Style = System.Windows.Forms.ProgressBarStyle.Blocks;
                this.pbPackageEvaluation.Value = stage > EnumUpdateStage.VersionTextEvaluation ? 100 : 0;
            }

            // Explicit values win; otherwise the download and update bars are empty until their
            // stage has passed and full afterwards.
            this.pbPackageDownload.Value = DownloadValue >= 0 ? DownloadValue : (stage > EnumUpdateStage.LoadPackages ? this.pbPackageDownload.Maximum : 0);
            this.pbPackageUpdate.Value = UpdateValue >= 0 ? UpdateValue : (stage > EnumUpdateStage.UpdatePackages ? this.pbPackageUpdate.Maximum : 0);

            #endregion
            #region CleanUp

            // The clean-up bar animates during PostProcessing and is filled only in Success.
            if (stage == EnumUpdateStage.PostProcessing)
            {
                this.pbCleanUp.MarqueeAnimationSpeed = 10;
                this.pbCleanUp.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
                this.pbCleanUp.Value = 0;
            }
            else
            {
                this.pbCleanUp.MarqueeAnimationSpeed = 0;
                this.pbCleanUp.Style = System.Windows.Forms.ProgressBarStyle.Blocks;
                this.pbCleanUp.Value = stage == EnumUpdateStage.Success ? 100 : 0;
            }

            #endregion
            // Refresh repaints at once, since the UI thread is busy running stages and would
            // otherwise delay painting.
            this.pbPreparation.Refresh();
            this.pbPackageEvaluation.Refresh();
            this.pbPackageDownload.Refresh();
            this.pbPackageUpdate.Refresh();
            this.pbCleanUp.Refresh();
        }

        /// <summary>
        /// The title shows the runstate, using the enum's default value before Config exists; the 5
        /// px margin around the white panel shows the configured accent colour.
        /// </summary>
        private void SetProdTest()
        {
            this.Text = string.Format("{0} ({1})", this.Title, Translator.TranslateRunstate(this.Config != null ? this.Config.Runstate : default(Common.Constants.EnumRunstate), false));
            this.pBackground.BackColor = Color.White;
            this.BackColor = this.Config != null ? this.Config.AccentColor : this.pBackground.BackColor;
        }

        /// <summary>
        /// Asks for the directory, then the URL, then validates, which may set the next stage.
        /// Cancelling either dialog, or running Invisible, throws and ends in a soft Fail with an
        /// information message.
        /// </summary>
        private void PromptUserConfig()
        {
            Log("Prompting user to input additional configuration.");

            try
            {
                this.AskDirectory();
                this.AskUrl();
                this.ValidateConfig();
            }
            catch (Exception Ex)
            {
                Log(Ex, @"Exception: {0}");
                this.Error = @"Die Konfiguration wurde nicht erfolgreich abgeschlossen.";
                this.ErrorIsSoft = true;
                this.CurrentStage = EnumUpdateStage.Fail;
            }
        }

        /// <summary>
        /// Shows the URL dialog only when Config reports the current URL as invalid; any result
        /// other than OK or Yes clears the URL and throws. In Invisible mode the result is Abort,
        /// so an invalid URL ends the update.
        /// </summary>
        private void AskUrl()
        {
            if (!this.Config.IsServerUrlValid)
            {
                Log("Asking server url from user.");

                var urlResult = this.Invisible ? DialogResult.Abort : FormSettingsUrl.ShowDialog(this.Config);
                Log("User input: State = {0}", urlResult);

                switch (urlResult)
                {
                    case DialogResult.OK:
                    case DialogResult.Yes:
                        break;
                    default:
                        this.Config.ServerURL = string.Empty;
                        throw new Exception($"{typeof(DialogResult).Name}: {urlResult.ToString()}");
                }
            }
            else
            {
                Log("The server url is already valid.");
            }

            Log("Server Url: {0}", this.Config.ServerURL);
        }

        /// <summary>
        /// Always shows the directory dialog, or takes Abort when Invisible. If the user picked
        /// another directory, the server URL is cleared and the config re-read for it while keeping
        /// the runstate chosen so far; a cancel clears the directory and throws.
        /// </summary>
        private void AskDirectory()
        {
            string previousClientDir = this.Config.ClientDirectory;

            Log("Asking client directory from user.");

            var dirResult = this.Invisible ? DialogResult.Abort : FormSettingsDirectory.ShowDialog(this.Config);
            Log("User input: State = {0}", dirResult);

            switch (dirResult)
            {
                case DialogResult.OK:
                case DialogResult.Yes:

                    if (!previousClientDir.Equals(this.Config.ClientDirectory))
                    {
                        this.Config.ServerURL = string.Empty;
                        var initial = this.Config.Runstate;
                        this.Config.ReadConfig(false);
                        this.Config.Runstate = initial;
                    }

                    Log("Client directory: {0}", this.Config.ClientDirectory);
                    break;
                default:
                    this.Config.ClientDirectory = string.Empty;
                    throw new Exception($"{typeof(DialogResult).Name}: {dirResult.ToString()}");
            }
        }

        /// <summary>
        /// Only with administrator rights, runs both registry clean-ups in turn; each has its own
        /// try, so a failure in the first does not skip the second.
        /// </summary>
        private void RemoveOldVersions()
        {
            Log("Trying to remove ixmelix.NET entries from programm list.");
            if (this.IsAdmin())
            {
                Action[] Actions = new Action[] { this.RemoveDeinstallEntries, this.RemoveEntriesThemselves };

                for (int i = 0; i < Actions.Length; i++)
                {
                    Log("Executing action {0}/{1}.", i + 1, Actions.Length);
                    Action Act = Actions[i];
                    try
                    {
                        Act.Invoke();
                        Log("Success");
                    }
                    catch (Exception Ex)
                    {
                        Log(Ex, @"Exception: {0}");
                    }
                }
            }
        }

        /// <summary>
        /// Checks whether the current Windows identity is in the built-in Administrators role; with
        /// UAC this is true only for an elevated process.
        /// </summary>
        private bool IsAdmin()
        {
            bool result;
            using (var identity = WindowsIdentity.GetCurrent())
            {
                var principal = new WindowsPrincipal(identity);
                result = principal.IsInRole(WindowsBuiltInRole.Administrator);
            }

            Log("Has administative privileges: {0}", result ? "Yes" : "No");
            return result;
        }

        private void RemoveInstallEntries()
        {
        }

        /// <summary>
        /// Deletes every product key under HKCR Installer\Products whose ProductName contains the
        /// product text, case-insensitively; this needs write access to HKCR, which is why
        /// RemoveOldVersions checks for admin rights.
        /// </summary>
        private void RemoveEntriesThemselves()
        {
            // Rausschmeißen des einträge, die durch den Autoinstaller selbst entstehen
            
            Log("Removing entries in programs and features.");

            string SubKey = @"\Installer\Products";
            using (RegistryKey regClasses = Registry.ClassesRoot.OpenSubKey(SubKey, true))
            {
                foreach (var strProductKey in regClasses.GetSubKeyNames())
                {
                    using (RegistryKey regProduct = regClasses.OpenSubKey(strProductKey))
                    {
                        if (regProduct != null)
                        {
                            var productValue = regProduct.GetValue("ProductName");
                            var productName = productValue != null ? productValue.ToString() : string.Empty;
                            if (productName.ToLower().Contains("ixmelix.net"))
                            {
                                Log(@"Registry-key found: {0}", productName);
                                // DeleteSubKeyTree needs a name relative to regClasses, so the
                                // last segment of the opened key's full name is passed.
                                regClasses.DeleteSubKeyTree(regProduct.Name.Split('\\', '/').Last());
                                Log(@"Registry-key deleted.");
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same clean-up for the HKLM Uninstall list, matched on DisplayName; DeleteSubKey removes
        /// a key only when it has no subkeys and throws otherwise, which the calling action logs.
        /// </summary>
        private void RemoveDeinstallEntries()
        {
            Log("Removing deinstallation entries");

            string SubKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";
            using (RegistryKey regUninstall = Registry.LocalMachine.OpenSubKey(SubKey, true))
            {
                foreach (var strProductKey in regUninstall.GetSubKeyNames())
                {
                    using (RegistryKey regProduct = regUninstall.OpenSubKey(strProductKey))
                    {
                        var productValue = regProduct.GetValue("DisplayName");
                        var productName = productValue != null ? productValue.ToString() : string.Empty;
                        if (productName.ToLower().Contains("ixmelix.net"))
                        {
                            using (RegistryKey regInstallUninstall = regUninstall.OpenSubKey(strProductKey))
                            {
                                if (regInstallUninstall != null)
                                {
                                    Log(@"Registry-key found: {0}", productName);
                                    regUninstall.DeleteSubKey(strProductKey);
                                    Log(@"Registry-key deleted.");
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs the clean-up steps in a fixed order, each in its own try, so a failure is only
        /// logged and the next step still runs; the stage then always becomes Success. Order
        /// matters: configs are restored before their backup folder is removed, and the icon is
        /// written before the shortcuts that use it.
        /// </summary>
        private void DoPostProcessing()
        {
            var postProcessingList = new List<Action>() 
            { 
                DeletePackageFolder,
                RestoreSavedConfigs,
                RemoveSavedConfigsFolder,
                UpdateClientConfig,
                SetPermissions, 
            };

            // The shortcut, icon and version-file steps run only when NoClient was not passed.
            if (!NoClient)
            {
                postProcessingList.Add(DeleteLegacyShortcuts);
                postProcessingList.Add(WriteIcoFile);
                postProcessingList.Add(ManageShortcut);
                postProcessingList.Add(RemoveVersionFile);
            }


            for (int i = 0; i < postProcessingList.Count; i++ )
            {
                var postProcess = postProcessingList[i];
                string action = string.Empty;
                // The step's method name is used only for the log line.
                if (postProcess.Method != null && !string.IsNullOrWhiteSpace(postProcess.Method.Name))
                    action = postProcess.Method.Name;

                this.LogEmptyLine();
                Log("Post processing step {0}/{1}: {2}", i + 1, postProcessingList.Count, action);

                try
                {
                    postProcess();
                }
                catch(Exception Ex)
                {
                    Log(Ex, string.Format("Exception in step {0}/{1}: {2}", i + 1, postProcessingList.Count, "{0}"));
                }
            }

            this.CurrentStage = EnumUpdateStage.Success;
        }

        /// <summary>
        /// Grants BUILTIN\Users full control on the client directory: one rule set on the folder
        /// itself and one inherit-only rule added for files and subfolders. The ACL is written only
        /// if both modifications report a change.
        /// </summary>
        private void SetPermissions()
        {
            bool result;
            try
            {
                string PackagePath = Config.ClientDirectory;
                FileSystemRights rights = FileSystemRights.FullControl;
                string Group = new SecurityIdentifier(WellKnownSidType.BuiltinUsersSid, null).Translate(typeof(NTAccount)).Value;

                //Since "Translate" doesn't automatically use the CurrentUICulture, "Users" always appeared in german. Exclude group in such case
                if (Group.Contains("\\"))
                    Group = Group.Split(new char[] { '\\' }, StringSplitOptions.RemoveEmptyEntries).LastOrDefault();

                var dirInfo = new DirectoryInfo(PackagePath);
                var dirSecurity = dirInfo.GetAccessControl(AccessControlSections.Access);

                // The && adds the inheritable rule only after the Set succeeded; Set replaces
                // existing allow rules of that group on the folder with this rule.
                result = SetPermissions(Group, dirSecurity, rights, InheritanceFlags.None, PropagationFlags.NoPropagateInherit, AccessControlModification.Set) &&
                          SetPermissions(Group, dirSecurity, rights, InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit, PropagationFlags.InheritOnly, AccessControlModification.Add);

                if (result)
                    dirInfo.SetAccessControl(dirSecurity);
            }
            catch (Exception Ex)
            {
                result = false;
                Log(Ex, @"Exception in SetPermissions: {0}");
            }

            Log("Permissions have been set: {0}", result ? "Yes" : "No");
        }

        /// <summary>
        /// Wraps ModifyAccessRule and returns true only when the call succeeded and the access
        /// rules actually changed, so a rule that already exists unchanged gives false.
        /// </summary>
        private bool SetPermissions(string Group, DirectorySecurity DsTarget, FileSystemRights SetRights, InheritanceFlags SetInheritance, PropagationFlags SetPropagation, AccessControlModification SetModification)
        {
            FileSystemAccessRule accessRule = new FileSystemAccessRule(Group, SetRights, SetInheritance, SetPropagation, AccessControlType.Allow);
            bool Changed;
            return DsTarget.ModifyAccessRule(SetModification, accessRule, out Changed) && Changed;
        }

        /// <summary>
        /// Deletes shortcuts on the common and the user's desktop whose target lies in the Windows
        /// Installer folder and resolves, through the registry, to the client directory.
        /// </summary>
        private void DeleteLegacyShortcuts()
        {
            var files = new List<FileInfo>();
            files.AddRange(GetShortcuts(Environment.SpecialFolder.CommonDesktopDirectory, true, true));
            files.AddRange(GetShortcuts(Environment.SpecialFolder.DesktopDirectory, true, true));

            Log("Legacy shortcuts: {0}", string.Join(", ", files.Select(o => o.Name)));

            foreach (var file in files)
            {
                Log("Deleting legacy shortcut: {0}", file.Name);
                try
                {
                    if (File.Exists(file.FullName))
                        file.Delete();
                }
                catch (Exception Ex)
                {
                    Log(Ex, @"Exception: {0}");
                }
            }
        }

        /// <summary>
        /// Keeps one shortcut on the common desktop: creates it when missing or updates the icon of
        /// existing ones. If the common desktop then has one, per-user desktop shortcuts are
        /// deleted; otherwise the current user's desktop gets its own.
        /// </summary>
        private void ManageShortcut()
        {
            bool originFolderSucceed = false;
            bool desktopFolderSucceed = false;

            var publicShortcuts = GetShortcuts(Environment.SpecialFolder.CommonDesktopDirectory).ToArray();
            Log("Public shortcuts: {0}", string.Join(", ", publicShortcuts.Select(o => o.Name)));
            if (!publicShortcuts.Any())
            {
                Log("Writing public shortcut.");
                originFolderSucceed = CreateShortcutFile(Environment.SpecialFolder.CommonDesktopDirectory);
                Log("Public shortcut created sucessfully: {0}", originFolderSucceed ? "Yes" : "No");
            }
            else
            {
                Log("Public shortcut exists.");
                originFolderSucceed = true;

                this.RefreshShortcuts(publicShortcuts);
            }
            
            if (originFolderSucceed)
                this.DeleteAllPrivateShortcuts();
            else
            {
                var privateShortcuts = GetShortcuts(Environment.SpecialFolder.DesktopDirectory).ToArray();
                Log("Private shortcuts: {0}", string.Join(", ", privateShortcuts.Select(o => o.Name)));
                if (!privateShortcuts.Any())
                {
                    Log("Writing private shortcut.");
                    desktopFolderSucceed = CreateShortcutFile(Environment.SpecialFolder.DesktopDirectory);
                    Log("Private shortcut created sucessfully: {0}", desktopFolderSucceed ? "Yes" : "No");
                }
                else
                {
                    Log("Private shortcut exists.");
                    desktopFolderSucceed = true;

                    this.RefreshShortcuts(privateShortcuts);
                }
            }
        }

        /// <summary>
        /// Points each shortcut's icon at the current icon file and saves it; nothing happens if
        /// the icon file does not exist, and a shortcut that fails is left unchanged without
        /// logging.
        /// </summary>
        private void RefreshShortcuts(FileInfo[] Shortcuts)
        {
            string pathIco = GetIcoPath();
            if (Shortcuts != null && File.Exists(pathIco))
            {
                foreach (var Shortcut in Shortcuts)
                {
                    try
                    {
                        string strPath = Path.GetDirectoryName(Shortcut.FullName);
                        string strFile = Path.GetFileName(Shortcut.FullName);

                        var objShell = new IWshRuntimeLibrary.WshShell(); //Create a new WSH object
                        objShell.CurrentDirectory = strPath;
                        var objShortCut = (IWshRuntimeLibrary.IWshShortcut)objShell.CreateShortcut(strFile); //Link the Interface to our shortcut 
                        objShortCut.IconLocation = pathIco;
                        objShortCut.Save(); // Save the shortcut
                    }
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Treats every folder beside the current user's profile as a user profile and collects
        /// client shortcuts, legacy ones included, from its Desktop folder, skipping the common
        /// desktop. Folders the updater may not read are logged and skipped.
        /// </summary>
        private void DeleteAllPrivateShortcuts()
        {
            try
            {
                var publicDir = new DirectoryInfo(Environment.GetFolderPath(Environment.SpecialFolder.CommonDesktopDirectory));
                var shortcutsToDelete = new List<FileInfo>();

                var privateDir = new DirectoryInfo(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile));
                if (privateDir.Parent != null)
                {
                    var localisedUsers = privateDir.Parent.GetDirectories();
                    foreach (var user in localisedUsers)
                    {
                        Log(@"Searching shortcuts on the private desktop of user '{0}'.", user.Name);
                        try
                        {
                            // The folder name must be exactly 'Desktop', compared
                            // case-sensitively.
                            var desktop = user.GetDirectories().FirstOrDefault(o => o.Name.Equals("Desktop"));
                            if (desktop != null)
                            {
                                if (!desktop.FullName.Equals(publicDir.FullName))
                                {
                                    var privateShortcuts = this.GetShortcuts(desktop, false, true).ToArray();
                                    shortcutsToDelete.AddRange(privateShortcuts);
                                }
                            }
                            else
                            {
                                Log(@"Desktop does not exist.");
                            }
                        }
                        catch (UnauthorizedAccessException Ex)
                        {
                            Log(Ex, @"Unauthorized access. This is ok: {0}");
                        }
                        catch (Exception Ex)
                        {
                            Log(Ex, @"Exception: {0}");
                        }
                    }
                }

                foreach (var item in shortcutsToDelete)
                {
                    Log("Deleting public shortcut: {0}", item.FullName);
                    try
                    {
                        if (File.Exists(item.FullName))
                            item.Delete();
                    }
                    catch (Exception Ex)
                    {
                        Log(Ex, @"Exception: {0}");
                    }
                }
            }
            catch (Exception Ex)
            {
                Log(Ex, @"Exception: {0}");
            }
        }

        /// <summary>
        /// Unlike RemovePackageFolder, errors here propagate to DoPostProcessing, which logs them.
        /// </summary>
        private void DeletePackageFolder()
        {
            var oPackageFolder = new DirectoryInfo(GetPackageFolder());
            if (oPackageFolder.Exists)
                oPackageFolder.Delete(true);
        }

        /// <summary>
        /// Deletes version.txt from the client directory when present.
        /// </summary>
        private void RemoveVersionFile()
        {
            string versionFileName = Path.Combine(this.Config.ClientDirectory, "version.txt");
            if (File.Exists(versionFileName))
            {
                Log("File found: {0}", versionFileName);
                File.Delete(versionFileName);
                Log("File deleted.");
            }
            else
            {
                Log("File not found.");
            }
        }

        /// <summary>
        /// Uses Path when it names an existing file, otherwise a free name from
        /// GetShortcutFullPath; returns false instead of throwing.
        /// </summary>
        private bool CreateShortcutFile(Environment.SpecialFolder Folder, string Path = null)
        {
            Log(@"Creating shortcut file in folder ""{0}"".", Folder);

            bool result;

            try
            {
                string strInputPath = string.IsNullOrEmpty(Path) || !File.Exists(Path) ? this.GetShortcutFullPath(Folder) : Path;
                Log("Full path: {0}", strInputPath);

                this.CreateShortcut(strInputPath);
                result = true;
            }
            catch (Exception Ex)
            {
                Log(Ex, @"Exception: {0}");
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Saves the configured icon as Shortcut_RS&lt;runstate&gt;_V&lt;version&gt;.ico in the
        /// client directory, then deletes other top-level icons that match the shortcut naming
        /// pattern, so only the current icon file remains.
        /// </summary>
        private void WriteIcoFile()
        {
            try
            {
                string icoPath = GetIcoPath();

                Log("Saving *.ico to client directory.");

                var oIcon = this.Config.StateIconShortcut;
                using (MemoryStream oBuffer = new MemoryStream())
                {
                    oIcon.Save(oBuffer);
                    File.WriteAllBytes(icoPath, oBuffer.ToArray());
                }

                if(File.Exists(icoPath))
                {
                    var newIcoFileName = new FileInfo(icoPath).Name;
                    var dirInfo = new DirectoryInfo(this.Config.ClientDirectory);
                    var icoFileInfos = dirInfo.GetFiles("*.ico", SearchOption.TopDirectoryOnly);
                    foreach(var icoFileInfo in icoFileInfos)
                    {
                        try
                        {
                            // The pattern accepts 'shortcut.ico', 'shortcut<digits>.ico' and
                            // 'shortcut_rs<digits>_v<digits>.ico' in any case; with a new
                            // Shortcut_RS2_V5.ico, an older Shortcut_RS2_V4.ico is deleted and the
                            // new one is kept.
                            if (icoFileInfo.Exists
                                && Regex.IsMatch(icoFileInfo.Name, @"^shortcut(\d+|_rs\d+_v\d+|)\.ico$", RegexOptions.IgnoreCase) 
                                && !newIcoFileName.Equals(icoFileInfo.Name, StringComparison.InvariantCultureIgnoreCase))
                            {
                                icoFileInfo.Delete();
                            }
                        }
                        catch
                        {
                        }
                    }
                }
            }
            catch(Exception Ex)
            {
                Log(Ex, @"Exception: {0}");
            }
        }

        /// <summary>
        /// The file name changes with runstate and shortcut version, e.g. runstate value 1 and
        /// version 3 give Shortcut_RS1_V3.ico, so a new version gets a new path that shortcuts pick
        /// up.
        /// </summary>
        private string GetIcoPath()
        {
            return Path.Combine(this.Config.ClientDirectory, string.Format("Shortcut_RS{0}_V{1}.ico", (int)this.Config.Runstate, this.Config.ShortcutVersion));
        }

        /// <summary>
        /// Creates or overwrites a .lnk through the Windows Script Host object, pointing at
        /// ClientExe in the client directory with the current icon; the shell's current directory
        /// is set to the folder and only the file name is passed to CreateShortcut.
        /// </summary>
        private void CreateShortcut(string ShortcutFullPath)
        {
            string strPath = Path.GetDirectoryName(ShortcutFullPath);
            string strFile = Path.GetFileName(ShortcutFullPath);

            Log(@"Directory=""{0}"", File=""{1}""", strPath, strFile);

            if (!Directory.Exists(strPath))
            {
                Log("Creating directory.");
                Directory.CreateDirectory(strPath);
            }
                
            var objShell = new IWshRuntimeLibrary.WshShell(); //Create a new WSH object
            objShell.CurrentDirectory = strPath;
            var objShortCut = (IWshRuntimeLibrary.IWshShortcut)objShell.CreateShortcut(strFile); //Link the Interface to our shortcut 
            objShortCut.IconLocation = this.GetIcoPath();
            objShortCut.TargetPath = Path.Combine(this.Config.ClientDirectory, ClientExe);

            Log("Saving shortcut.");
            objShortCut.Save(); // Save the shortcut
        }

        /// <summary>
        /// Builds '&lt;client folder name&gt;.lnk' in the special folder, then '&lt;name&gt;
        /// (1).lnk' up to '(9)' until one does not exist; if all ten exist the '(9)' path is
        /// returned and gets overwritten. WithoutTest returns the first name. E.g. client
        /// C:\Apps\Client gives Client.lnk.
        /// </summary>
        private string GetShortcutFullPath(Environment.SpecialFolder Folder, bool WithoutTest = false)
        {
            string result = new DirectoryInfo(this.Config.ClientDirectory).Name;

            int retryCount = 10;
            for (int i = 0; i < retryCount; i++)
            {
                string potName;
                if (i == 0)
                    potName = result + ".lnk";
                else
                    potName = string.Format("{0} ({1}){2}", result, i.ToString(), ".lnk");

                string potPath = Path.Combine(Environment.GetFolderPath(Folder), potName);

                if (!File.Exists(potPath) || WithoutTest)
                {
                    result = potPath;
                    break;
                }
                else if (i + 1 == retryCount)
                {
                    result = potPath;
                }
            }

            return result;
        }

        /// <summary>
        /// Returns client shortcuts in a special folder; a folder path that cannot be resolved
        /// gives none.
        /// </summary>
        private IEnumerable<FileInfo> GetShortcuts(Environment.SpecialFolder SearchFolder, bool OnlyLegacyShortcuts = false, bool AllowLegacyShortcuts = false)
        {
            // Unter Mono ist der öffentliche Desktop (CommonDesktopDirectory) leer: dort liegt keine Verknüpfung.
            if (string.IsNullOrEmpty(Environment.GetFolderPath(SearchFolder)))
                return Enumerable.Empty<FileInfo>();
            DirectoryInfo SearchDir = new DirectoryInfo(Environment.GetFolderPath(SearchFolder));
            return GetShortcuts(SearchDir, OnlyLegacyShortcuts, AllowLegacyShortcuts);
        }

        /// <summary>
        /// Lazily yields .lnk files whose target directory equals Config.ClientDirectory. Targets
        /// under C:\Windows\Installer\ are legacy: with AllowLegacyShortcuts their directory is
        /// mapped to the install location from the registry, otherwise they are rejected, and
        /// OnlyLegacyShortcuts rejects all other targets. So (false,false) finds direct shortcuts,
        /// (true,true) only legacy ones and (false,true) both.
        /// </summary>
        private IEnumerable<FileInfo> GetShortcuts(DirectoryInfo SearchFolder, bool OnlyLegacyShortcuts = false, bool AllowLegacyShortcuts = false)
        {
            // Extension includes the dot, so EndsWith('lnk') matches '.lnk'; this listing and its
            // log line only run once the result is enumerated.
            var files = (SearchFolder != null && SearchFolder.Exists ? SearchFolder.GetFiles().Where(o => o.Extension.EndsWith("lnk")).ToArray() : new FileInfo[]{}); //Desktopsuche
            Log("{0} *.lnk files found in '{2}': {1}", files.Length, string.Join(", ", files.Select(o => o.Name)), SearchFolder.FullName);

            foreach (var file in files)
            {
                bool isInstallerFolder = false;
                string targetPath = string.Empty;

                try
                {
                    string strPath = Path.GetDirectoryName(file.FullName);
                    string strFile = Path.GetFileName(file.FullName);
                    var objShell = new IWshRuntimeLibrary.WshShell(); //Create a new WSH object
                    objShell.CurrentDirectory = strPath;
                    var objShortCut = (IWshRuntimeLibrary.IWshShortcut)objShell.CreateShortcut(strFile); //Link the Interface to our shortcut
                    targetPath = objShortCut.TargetPath;
                }
                catch (Exception Ex)
                {
                    Log(Ex, @"Exception reading shortcut target.");
                }

                if (!string.IsNullOrWhiteSpace(targetPath))
                {
                    string targetDirectory = Path.GetDirectoryName(targetPath);

                    bool validTargetDir = true;
                    if (targetDirectory.StartsWith(@"C:\Windows\Installer\"))
                    {
                        if (AllowLegacyShortcuts)
                            targetDirectory = this.GetInstallerDirectory(targetDirectory).TrimEnd(new char[] { '\\' });
                        else
                            validTargetDir = false;
                    }
                    else
                    {
                        if(OnlyLegacyShortcuts)
                            validTargetDir = false;
                    }

                    // The comparison is ordinal and case-sensitive, so the target must use the
                    // same spelling and trailing-backslash form as Config.ClientDirectory.
                    if (validTargetDir && targetDirectory.Equals(this.Config.ClientDirectory))
                    {
                        Log("Shortcut found. File: {0}", file);
                        isInstallerFolder = true;
                    }
                }
                else
                {
                    Log("Path ist invalid, possibly because the *.lnk file belongs to a windows store app.");
                }

                if (isInstallerFolder && File.Exists(file.FullName))
                    yield return file;
            }
        }

        /// <summary>
        /// Maps a Windows Installer cache folder to an install location: cuts the first and last
        /// characters off the folder name, e.g. '{ABC}' gives 'ABC', and searches the LocalSystem
        /// product entries in HKLM for one whose display name contains the product text and whose
        /// ModifyPath or UninstallString contains that code. Returns its InstallLocation, or the
        /// input unchanged when nothing matches or reading fails.
        /// </summary>
        private string GetInstallerDirectory(string targetDirectory)
        {
            string result = targetDirectory;

            try
            {
                DirectoryInfo targetDirInfo = new DirectoryInfo(targetDirectory);
                string targetDirName = targetDirInfo.Name.Substring(1, targetDirInfo.Name.Length - 2);

                string SubKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Installer\UserData\S-1-5-18\Products";
                using (RegistryKey regProducts = Registry.LocalMachine.OpenSubKey(SubKey, false))
                {
                    foreach (var strProductKey in regProducts.GetSubKeyNames())
                    {
                        using (RegistryKey regProduct = regProducts.OpenSubKey(strProductKey))
                        {
                            if(regProduct != null)
                            {
                                using (RegistryKey regInstallerProperties = regProduct.OpenSubKey("InstallProperties"))
                                {
                                    if (regInstallerProperties != null)
                                    {
                                        var paramDisplayName = regInstallerProperties.GetValue("DisplayName");
                                        var displayName = paramDisplayName != null ? paramDisplayName.ToString() : string.Empty;
                                        if (displayName.ToLower().Contains("ixmelix.net"))
                                        {
                                            var paramModifyPath = regInstallerProperties.GetValue("ModifyPath");
                                            var paramUninstallPath = regInstallerProperties.GetValue("UninstallString");
                                            if (
                                                (paramModifyPath != null && paramModifyPath.ToString().Contains(targetDirName)) ||
                                                (paramUninstallPath != null && paramUninstallPath.ToString().Contains(targetDirName))
                                                )
                                            {
                                                var paramInstallLocation = regInstallerProperties.GetValue("InstallLocation");
                                                if (paramInstallLocation != null)
                                                {
                                                    result = paramInstallLocation.ToString();
                                                    Log("Installer location: {0}", result);
                                                    // Break leaves only the product loop, keeping the
                                                    // first matching location.
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                Log(Ex, @"Exception: {0}");
            }

            return result;
        }

        /// <summary>
        /// Rewrites the client's .config: the ServerUrl app setting gets the server endpoint from
        /// Config, the runstate setting the adjusted runstate, the trace path becomes
        /// &lt;client&gt;\Save\Trace, and every runtime section is replaced by the one embedded in
        /// the updater. A missing file throws to DoPostProcessing, which logs it.
        /// </summary>
        private void UpdateClientConfig()
        {
            string clientConfigPath = Path.Combine(this.Config.ClientDirectory, "ClientApplication.exe.config");

            var xConfig = XDocument.Load(clientConfigPath);

            var xAppSettings = xConfig.Root.Elements().FirstOrDefault(o => "appSettings".Equals(o.Name.ToString(), StringComparison.InvariantCultureIgnoreCase));
            if (xAppSettings != null && xAppSettings.HasElements)
            {
                var lstAdds = xAppSettings.Elements().Where(o => "add".Equals(o.Name.ToString(), StringComparison.InvariantCultureIgnoreCase) && o.HasAttributes).ToArray();
                // Finds the first add element whose key is ServerUrl, case-insensitively, and
                // takes its value attribute; entries without a value attribute are skipped.
                var attrServerUrl = lstAdds.Select(o => o.Attributes().ToArray()).Where(o => o.Any(a => "key".Equals(a.Name.ToString(), StringComparison.InvariantCultureIgnoreCase) && "ServerUrl".Equals(a.Value, StringComparison.InvariantCultureIgnoreCase)))
                    .Select(o => o.FirstOrDefault(a => "value".Equals(a.Name.ToString(), StringComparison.InvariantCultureIgnoreCase))).Where(o => o != null).FirstOrDefault();
                if(attrServerUrl != null)
                {
                    attrServerUrl.Value = this.Config.ServerIxmelixAsmx;
                    Log("New URL: {0}", attrServerUrl.Value);
                }

                var attrRunstate = lstAdds.Select(o => o.Attributes().ToArray()).Where(o => o.Any(a => "key".Equals(a.Name.ToString(), StringComparison.InvariantCultureIgnoreCase) && "runstate".Equals(a.Value, StringComparison.InvariantCultureIgnoreCase)))
                    .Select(o => o.FirstOrDefault(a => "value".Equals(a.Name.ToString(), StringComparison.InvariantCultureIgnoreCase))).Where(o => o != null).FirstOrDefault();
                if(attrRunstate != null)
                {
                    // When the runstate's offline flag disagrees with the server's installation
                    // type, Produktiv and OfflineProduktiv are swapped; other runstates are
                    // written unchanged, stored as their integer value.
                    if(this.Config.IsRunstateOffline != this.Config.IsServerOfflineInstallation)
                    {
                        switch(this.Config.Runstate)
                        {
                            case Common.Constants.EnumRunstate.Produktiv:
                                this.Config.Runstate = Common.Constants.EnumRunstate.OfflineProduktiv;
                                break;
                            case Common.Constants.EnumRunstate.OfflineProduktiv:
                                this.Config.Runstate = Common.Constants.EnumRunstate.Produktiv;
                                break;
                        }
                    }
                    attrRunstate.Value = ((int)this.Config.Runstate).ToString();
                    Log("New runstate: {0}", attrRunstate.Value);
                }
            }

            var xDiagnostics = xConfig.Root.Elements().FirstOrDefault(o => "ixmelixDiagnostics".Equals(o.Name.ToString(), StringComparison.InvariantCultureIgnoreCase));
            if(xDiagnostics != null && xDiagnostics.HasElements)
            {
                var xDiagnosticsTrace = xDiagnostics.Elements().FirstOrDefault(o => "trace".Equals(o.Name.ToString(), StringComparison.InvariantCultureIgnoreCase));
                if(xDiagnosticsTrace != null && xDiagnosticsTrace.HasElements)
                {
                    var attrTracePath = xDiagnosticsTrace.Elements().Where(o => "add".Equals(o.Name.ToString(), StringComparison.InvariantCultureIgnoreCase) && o.HasAttributes)
                        .Select(o => o.Attributes().ToArray()).Where(o => o.Any(a => "key".Equals(a.Name.ToString(), StringComparison.InvariantCultureIgnoreCase) && "tracePath".Equals(a.Value, StringComparison.InvariantCultureIgnoreCase)))
                        .Select(o => o.FirstOrDefault(a => "value".Equals(a.Name.ToString(), StringComparison.InvariantCultureIgnoreCase))).Where(o => o != null).FirstOrDefault();
                    if(attrTracePath != null)
                    {
                        attrTracePath.Value = Path.Combine(this.Config.ClientDirectory, "Save", "Trace");
                        Log("New tracePath: {0}", attrTracePath.Value);
                    }
                }
            }

            // All existing runtime sections are removed first, so EnsureConfig adds the embedded
            // one as a new element instead of merging it into an old one.
            foreach (var item in xConfig.Root.Elements().Where(o => string.Equals(o.Name.LocalName, "runtime", StringComparison.OrdinalIgnoreCase)).ToArray())
                item.Remove();

            this.EnsureConfig(xConfig, this.GetRuntimeElement(), EnumConfigChange.Always);

            xConfig.Save(clientConfigPath);
        }

        /// <summary>
        /// Modes for EnsureConfig and AllowSettingChange: Always overwrites, OnlyAdd never changes
        /// existing values, OnlyIncrement and OnlyDecrement change only toward a larger or smaller
        /// value, and RemoveAttribute deletes the listed attributes from existing elements.
        /// </summary>
        protected enum EnumConfigChange
        {
            Always,
            OnlyAdd,
            OnlyIncrement,
            OnlyDecrement,
            RemoveAttribute
        }

        /// <summary>
        /// Merges xElement into the document's configuration element: children are matched by local
        /// name case-insensitively, values and attributes are updated as the mode allows, missing
        /// elements and attributes are added, and matched children are handled recursively.
        /// </summary>
        protected void EnsureConfig(XDocument config, XElement xElement, EnumConfigChange EnConfigChange)
        {
            XElement xeConfig = null;

            void recursiveEnsureElement(XElement indexElement, XElement[] SetElements, EnumConfigChange enConfigChange)
            {
                foreach (var setElement in SetElements)
                {
                    string targetName = setElement.Name.LocalName;
                    var xTargetElement = indexElement.Elements().FirstOrDefault(o => string.Equals(o.Name.LocalName, targetName, StringComparison.OrdinalIgnoreCase));

                    // An empty top-level element without attributes or children in Always mode
                    // means the section is to be removed: an existing match is deleted and a
                    // missing one is not added.
                    bool removeDefault = string.IsNullOrWhiteSpace(setElement.Value)
                        && !setElement.Elements().Any()
                        && !setElement.Attributes().Any()
                        && enConfigChange == EnumConfigChange.Always
                        && indexElement == xeConfig;
                    bool removeAttribute = enConfigChange == EnumConfigChange.RemoveAttribute;

                    if (xTargetElement != null) //Element exitiert bereits -> Wert anpassen
                    {
                        // Setting Value replaces all child nodes of the target with text, so the
                        // recursion below re-adds the children of setElement as missing elements.
                        if (this.AllowSettingChange(xTargetElement.Value, setElement.Value, enConfigChange))
                        {
                            if (removeDefault)
                                xTargetElement.Remove();
                            else
                                xTargetElement.Value = setElement.Value;
                        }

                        if (!removeDefault)
                        {
                            recursiveEnsureElement(xTargetElement, setElement.Elements().ToArray(), enConfigChange);

                            foreach (var attr in setElement.Attributes())
                            {
                                var xAttrTarget = xTargetElement.Attribute(attr.Name);
                                if (xAttrTarget != null)
                                {
                                    if (this.AllowSettingChange(xAttrTarget.Value, attr.Value, enConfigChange))
                                    {
                                        xAttrTarget.Value = attr.Value;
                                    }
                                    else if (removeAttribute)
                                    {
                                        xAttrTarget.Remove();
                                    }
                                }
                                else
                                {
                                    // An attribute that already belongs to setElement is copied
                                    // when added, since LINQ to XML clones parented content.
                                    xTargetElement.Add(attr);
                                }
                            }
                        }
                    }
                    else //Element nicht vorhanden -> neuen erstellen
                    {
                        // Missing elements are added whole, nested content included; in
                        // RemoveAttribute mode nothing is added.
                        if (!removeDefault && !removeAttribute)
                            indexElement.Add(setElement);
                    }
                }
            }

            if (config != null && xElement != null)
            {
                // Uses the first descendant named configuration, with no namespace; a document
                // without one is left unchanged.
                var xConfig = config.Descendants(XName.Get("configuration")).FirstOrDefault();
                if (xConfig != null)
                {
                    xeConfig = xConfig;
                    recursiveEnsureElement(xeConfig, new XElement[] { xElement }, EnConfigChange);
                }
            }
        }

        /// <summary>
        /// Evaluates if the defined order indicates, that the new value is valid
        /// </summary>
        private bool AllowSettingChange(string Old, string New, EnumConfigChange updateIfExists)
        {
            bool result = false;

            switch (updateIfExists)
            {
                case EnumConfigChange.Always:
                    {
                        result = true;
                    }
                    break;
                case EnumConfigChange.OnlyAdd:
                    {
                        result = false;
                    }
                    break;
                // Numbers compare numerically using the current culture, e.g. '9' to '10' is
                // allowed; otherwise the strings must differ and the old one must sort first, e.g.
                // 'abc' to 'abd' is allowed but 'b' to 'a' is not.
                case EnumConfigChange.OnlyIncrement:
                    {
                        double oldI, newI;
                        if (double.TryParse(Old, out oldI) && double.TryParse(New, out newI))
                        {
                            result = (oldI < newI);
                        }
                        else
                        {
                            string oldS = Old ?? string.Empty;
                            string newS = New ?? string.Empty;
                            result = oldS != newS;

                            string smallerString = new string[] { oldS, newS }.OrderBy(o => o).FirstOrDefault();
                            result &= smallerString == oldS;
                        }
                    }
                    break;
                case EnumConfigChange.OnlyDecrement:
                    {
                        // Decrement is increment with the two values swapped.
                        result = AllowSettingChange(New, Old, EnumConfigChange.OnlyIncrement);
                    }
                    break;
                case EnumConfigChange.RemoveAttribute:
                    {
                        result = false;
                    }
                    break;
            }

            return result;

        }

        /// <summary>
        /// Loads the updater's embedded copy of the client app.config and returns a detached copy
        /// of its runtime section, so adding it to another document leaves the embedded one
        /// untouched; throws when the resource or the section is missing.
        /// </summary>
        private XElement GetRuntimeElement()
        {
            var asm = typeof(FormClientAutoUpdater).Assembly;
            const string embeddedResourceName = "ClientAutoUpdater.ClientApplication.app.config";

            using (var stream = asm.GetManifestResourceStream(embeddedResourceName))
            {
                if (stream == null)
                    throw new InvalidOperationException("Embedded client app.config not found (resource '" + embeddedResourceName + "').");

                var embeddedDoc = XDocument.Load(stream);

                var embeddedRuntime = embeddedDoc.Root.Elements()
                    .FirstOrDefault(o => string.Equals(o.Name.LocalName, "runtime", StringComparison.OrdinalIgnoreCase));

                if (embeddedRuntime == null)
                    throw new InvalidOperationException("Embedded client app.config ('" + embeddedResourceName + "') has no <runtime> section.");

                return new XElement(embeddedRuntime);
            }
        }

        /// <summary>
        /// Creates a fresh Config from stored settings; without either skip flag the user confirms
        /// directory and URL first, otherwise the config is validated as read.
        /// </summary>
        private void GetConfig()
        {
            Log("Starting configuration");

            this.Config = new UpdateConfig();
            this.Config.ReadConfig();

            if (!this.SkipFirstUserInput && !this.Invisible)
                this.PromptUserConfig();
            else
                this.ValidateConfig();
        }

        /// <summary>
        /// An invalid config fails at once; an incomplete one sends the user back to
        /// InputAdditionalConfig once and fails the next time; a complete one resets the counter
        /// and continues to VersionTextEvaluation.
        /// </summary>
        private void ValidateConfig()
        {
            Log("Validating Configuration.");

            if (this.Config == null || this.Config.IsInvalid)
            {
                Log("Configuration is invalid or missing.");
                this.Error = @"Die Konfiguration ist ungültig.";
                this.CurrentStage = EnumUpdateStage.Fail;
            }
            else if (this.Config.IsIncomplete)
            {
                // With maxAttempts 1, the first incomplete pass raises ConfigCount to 1 and
                // prompts again, and the second raises it to 2 and fails.
                var maxAttempts = 1;
                Log("Configuration is incomplete. Retried {0}/{1} times.", this.ConfigCount, maxAttempts);
                this.ConfigCount++;

                if(this.ConfigCount > maxAttempts)
                    this.Error = @"Der Updatevorgang wird beendet, da die Konfiguration unvollständig ist.";
                this.CurrentStage = this.ConfigCount > maxAttempts ? EnumUpdateStage.Fail : EnumUpdateStage.InputAdditionalConfig;
            }
            else
            {
                this.ConfigCount = 0;
                Log("Configuration is complete.");
                this.CurrentStage = EnumUpdateStage.VersionTextEvaluation;
            }
        }

        /// <summary>
        /// Counts incomplete validations in a row; reset when a complete config is seen.
        /// </summary>
        private int ConfigCount = 0;

        /// <summary>
        /// Starts the client unless NoClient is set, waits 500 ms and closes only once a client
        /// process is found; a missing executable or no running client ends in Fail.
        /// </summary>
        private void HandleSuccess()
        {
            var FilePath = Path.Combine(this.GetClientDirectory(), ClientExe);
            if (File.Exists(FilePath))
            {
                if (this.NoClient)
                {
                    Log("The update completed successfully. Closing Updater.");
                    this.Close();
                }
                else
                {
                    Process.Start(FilePath);
                    this.Delay(500);
                    if (this.GetRunningClients().Any())
                    {
                        Log(@"The update completed successfully. Closing Updater.");
                        this.Close();
                    }
                    else
                    {
                        Log(@"""{0}"" is not running.", ClientExe);
                        this.Error = @"Der Client konnte nicht gestartet werden.";
                        this.CurrentStage = EnumUpdateStage.Fail;
                    }
                }
            }
            else
            {
                Log(@"""{0}"" not found.", ClientExe);
                this.Error = @"Die ausführbare Client-Datei konnte nicht gefunden werden.";
                this.CurrentStage = EnumUpdateStage.Fail;
            }
        }

        /// <summary>
        /// Copies the session log to the clipboard, shows the soft or hard message with the
        /// translated Error detail unless Invisible, and closes the form in every case through
        /// finally.
        /// </summary>
        private void HandleError(EnumUpdateStage oldStage)
        {
            try
            {
                // Clipboard access can throw, e.g. when another program holds the clipboard, so
                // failures here are ignored.
                Clipboard.SetText(TSimpleLogger.GetSessionLog());
            }
            catch
            {
            }

            try
            {
                if (!this.Invisible)
                {
                    string errorMsg = this.ErrorIsSoft ? this.msgSoftError : this.msgError;
                    if (!string.IsNullOrWhiteSpace(this.Error))
                        errorMsg += Environment.NewLine + Environment.NewLine + Translator.Translate(this.Error);

                    var msgIcon = this.ErrorIsSoft ? MessageBoxIcon.Information : MessageBoxIcon.Error;
                    var answer = MessageBox.Show(errorMsg, this.Text, MessageBoxButtons.OK, msgIcon);

                    if(answer != DialogResult.Cancel)
                        this.Close();
                }
            }
            catch(Exception Ex)
            {
                Log(Ex, "Exception: {0}");
            }
            finally
            {
                this.Close();
            }
        }


        /// <summary>
        /// Each log call also pumps messages, so stages that log often keep the window painted
        /// between steps.
        /// </summary>
        public static void Log(Exception Ex, string IntroText = "Exception: {0}")
        {
            TSimpleLogger.Log(Ex, IntroText);
            Application.DoEvents();
        }

        public static void Log(string Text, params object[] Parameter)
        {
            TSimpleLogger.Log(Text, Parameter);
            Application.DoEvents();
        }

        private void LogEmptyLine(int Count = 1)
        {
            TSimpleLogger.LogEmptyLine(Count);
            Application.DoEvents();
        }

        /// <summary>
        /// Disposes the designer components, timer1 among them, before the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-generated layout: timer1 starts enabled at 250 ms, pbPreparation's maximum of 2
        /// is replaced by UpdateProgressBars, and the Shown event is wired to start the update.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormClientAutoUpdater));
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.pBackground = new System.Windows.Forms.Panel();
            this.lPreparation = new System.Windows.Forms.Label();
            this.pbPreparation = new System.Windows.Forms.ProgressBar();
            this.pbCleanUp = new System.Windows.Forms.ProgressBar();
            this.lCleanUp = new System.Windows.Forms.Label();
            this.lPackageUpdate = new System.Windows.Forms.Label();
            this.lPackageDownload = new System.Windows.Forms.Label();
            this.lPackageEvaluation = new System.Windows.Forms.Label();
            this.pbPackageUpdate = new System.Windows.Forms.ProgressBar();
            this.pbPackageDownload = new System.Windows.Forms.ProgressBar();
            this.pbPackageEvaluation = new System.Windows.Forms.ProgressBar();
            this.pBackground.SuspendLayout();
            this.SuspendLayout();
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Interval = 250;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // pBackground
            // 
            this.pBackground.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pBackground.BackColor = System.Drawing.Color.White;
            this.pBackground.Controls.Add(this.lPreparation);
            this.pBackground.Controls.Add(this.pbPreparation);
            this.pBackground.Controls.Add(this.pbCleanUp);
            this.pBackground.Controls.Add(this.lCleanUp);
            this.pBackground.Controls.Add(this.lPackageUpdate);
            this.pBackground.Controls.Add(this.lPackageDownload);
            this.pBackground.Controls.Add(this.lPackageEvaluation);
            this.pBackground.Controls.Add(this.pbPackageUpdate);
            this.pBackground.Controls.Add(this.pbPackageDownload);
            this.pBackground.Controls.Add(this.pbPackageEvaluation);
            this.pBackground.Location = new System.Drawing.Point(5, 5);
            this.pBackground.Name = "pBackground";
            this.pBackground.Size = new System.Drawing.Size(400, 245);
            this.pBackground.TabIndex = 0;
            // 
            // lPreparation
            // 
            this.lPreparation.AutoSize = true;
            this.lPreparation.Location = new System.Drawing.Point(6, 8);
            this.lPreparation.Name = "lPreparation";
            this.lPreparation.Size = new System.Drawing.Size(101, 13);
            this.lPreparation.TabIndex = 27;
            this.lPreparation.Text = "Updatevorbereitung";
            // 
            // pbPreparation
            // 
            this.pbPreparation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pbPreparation.Location = new System.Drawing.Point(6, 24);
            this.pbPreparation.Maximum = 2;
            this.pbPreparation.Name = "pbPreparation";
            this.pbPreparation.Size = new System.Drawing.Size(388, 23);
            this.pbPreparation.TabIndex = 26;
            // 
            // pbCleanUp
            // 
            this.pbCleanUp.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pbCleanUp.Location = new System.Drawing.Point(6, 213);
            this.pbCleanUp.Name = "pbCleanUp";
            this.pbCleanUp.Size = new System.Drawing.Size(388, 23);
            this.pbCleanUp.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.pbCleanUp.TabIndex = 25;
            // 
            // lCleanUp
            // 
            this.lCleanUp.AutoSize = true;
            this.lCleanUp.Location = new System.Drawing.Point(6, 197);
            this.lCleanUp.Name = "lCleanUp";
            this.lCleanUp.Size = new System.Drawing.Size(172, 13);
            this.lCleanUp.TabIndex = 24;
            this.lCleanUp.Text = "Aufräumen nach der Aktualisierung";
            // 
            // lPackageUpdate
            // 
            this.lPackageUpdate.AutoSize = true;
            this.lPackageUpdate.Location = new System.Drawing.Point(6, 150);
            this.lPackageUpdate.Name = "lPackageUpdate";
            this.lPackageUpdate.Size = new System.Drawing.Size(110, 13);
            this.lPackageUpdate.TabIndex = 23;
            this.lPackageUpdate.Text = "Einspielen der Pakete";
            // 
            // lPackageDownload
            // 
            this.lPackageDownload.AutoSize = true;
            this.lPackageDownload.Location = new System.Drawing.Point(6, 103);
            this.lPackageDownload.Name = "lPackageDownload";
            this.lPackageDownload.Size = new System.Drawing.Size(122, 13);
            this.lPackageDownload.TabIndex = 22;
            this.lPackageDownload.Text = "Download neuer Pakete";
            // 
            // lPackageEvaluation
            // 
            this.lPackageEvaluation.AutoSize = true;
            this.lPackageEvaluation.Location = new System.Drawing.Point(6, 56);
            this.lPackageEvaluation.Name = "lPackageEvaluation";
            this.lPackageEvaluation.Size = new System.Drawing.Size(213, 13);
            this.lPackageEvaluation.TabIndex = 21;
            this.lPackageEvaluation.Text = "Bestimmung der zu aktualisierenden Pakete";
            // 
            // pbPackageUpdate
            // 
            this.pbPackageUpdate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pbPackageUpdate.Location = new System.Drawing.Point(6, 166);
            this.pbPackageUpdate.Name = "pbPackageUpdate";
            this.pbPackageUpdate.Size = new System.Drawing.Size(388, 23);
            this.pbPackageUpdate.TabIndex = 20;
            // 
            // pbPackageDownload
            // 
            this.pbPackageDownload.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pbPackageDownload.Location = new System.Drawing.Point(6, 119);
            this.pbPackageDownload.Name = "pbPackageDownload";
            this.pbPackageDownload.Size = new System.Drawing.Size(388, 23);
            this.pbPackageDownload.TabIndex = 19;
            // 
            // pbPackageEvaluation
            // 
            this.pbPackageEvaluation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pbPackageEvaluation.Location = new System.Drawing.Point(6, 72);
            this.pbPackageEvaluation.Name = "pbPackageEvaluation";
            this.pbPackageEvaluation.Size = new System.Drawing.Size(388, 23);
            this.pbPackageEvaluation.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.pbPackageEvaluation.TabIndex = 18;
            // 
            // FormClientAutoUpdater
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(410, 255);
            this.Controls.Add(this.pBackground);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormClientAutoUpdater";
            this.Text = "Automatischer Updater";
            this.Shown += new System.EventHandler(this.FormClientAutoUpdater_Shown);
            this.pBackground.ResumeLayout(false);
            this.pBackground.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
