/*
 * Runs the built updater under Mono as a child process against the update server program built
 * from stubs, and checks what it leaves behind: the client folder, PackageInfo.xml, the desktop
 * shortcut file and the log of that run. The constructor gives each test a fresh temporary root,
 * writes the updater's config for it and starts the server on a free loopback port with that root.
 * Each test first sets which zip packages the server holds with Packages, then calls Run with the
 * updater's command-line switches. Dispose kills the server and the client processes started from
 * this test's client folder, then deletes the temporary tree.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Threading;
using System.Xml.Linq;
using Xunit;

namespace Tests
{
    /// <summary>
    /// End to end: ClientAutoUpdater.exe started as a user starts it, against the
    /// update server stand-in (stubs/UpdateServer) that holds packages of the client stand-in
    /// (stubs/ClientApplication), as stubs/make-packages.sh lays them out. Needs an X display.
    /// </summary>
    public class UpdateEndToEndTests : IDisposable
    {
        /// <summary>
        /// FindRepo climbs from the test's output folder to the first folder holding All.sln. The
        /// paths of the built updater, server and client projects are all taken relative to that
        /// folder.
        /// </summary>
        private static readonly string Repo = FindRepo(AppDomain.CurrentDomain.BaseDirectory);
        /// <summary>
        /// Keys are package base names, the part of a package name before its underscore. Values
        /// are the files zipped into that package, as paths relative to the client project's build
        /// output. Each path is also the entry name in the zip, so the Scan file is expected under
        /// a Scan subfolder of the client folder.
        /// </summary>
        private static readonly Dictionary<string, string[]> PackageFiles = new Dictionary<string, string[]>()
        {
            { "Client", new[] { "ClientApplication.exe", "ClientApplication.exe.config" } },
            { "Scan", new[] { "Scan/IxmelixScanTray.exe.config" } },
            { "Help", new[] { "Help/Hilfe.txt" } },
        };

        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own root and shares no
        /// client, home or package folder with another.
        /// </summary>
        private readonly string Dir = Path.Combine(Path.GetTempPath(), "UpdateEndToEnd_" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Home is passed to Mono as HOME, so the desktop shortcut is looked for under
        /// Home/Desktop. PackageFolder is the same Download/Packages folder that the server builds
        /// from the root it is given.
        /// </summary>
        private readonly string Client, Updater, Home, PackageFolder;
        private readonly int Port;
        private readonly Process Server;

        public UpdateEndToEndTests()
        {
            Client = Path.Combine(Dir, "client");
            Updater = Path.Combine(Dir, "updater");
            Home = Path.Combine(Dir, "home");
            PackageFolder = Path.Combine(Dir, "Download", "Packages");
            // Client and Home are deliberately not created. The first run is then a fresh install,
            // and the invisible test can check that no Desktop folder was made.
            Directory.CreateDirectory(Updater);
            Directory.CreateDirectory(PackageFolder);

            // The built updater with its own settings: client folder and server address of this test.
            foreach (var File in Directory.GetFiles(Path.Combine(Repo, "001_ClientAutoUpdater", "bin", "Debug", "net48")).Where(o => !o.EndsWith(".log")))
                System.IO.File.Copy(File, Path.Combine(Updater, Path.GetFileName(File)));
            // The same port goes into the updater's config and onto the server's command line, so
            // the two meet.
            Port = UpdaterDialogTests.FreePort();
            File.WriteAllText(Path.Combine(Updater, "ClientAutoUpdater.exe.config"),
                $"<configuration><appSettings><add key='Runstate' value='Produktiv'/><add key='DirectoryProduktiv' value='{Client}'/>" +
                $"<add key='ServerAddress' value='127.0.0.1'/><add key='ServerPort' value='{Port}'/></appSettings></configuration>");

            // The server's root is Dir, so the packages it serves are the ones in PackageFolder.
            Server = Mono(Path.Combine(Repo, "stubs", "UpdateServer", "bin", "Debug", "net48", "UpdateServer.exe"), $"\"{Dir}\" {Port}");
            // Polls up to 100 times with 100 ms pauses, about 10 seconds, until a TCP connect
            // succeeds. If the server never listens, the constructor still returns without
            // throwing.
            for (int i = 0; i < 100 && !Listening(); i++)
                Thread.Sleep(100);
        }

        public void Dispose()
        {
            // The server is killed before the clients are stopped and the folder is deleted.
            // Errors from the deletion are swallowed so that a leftover file cannot fail the test.
            Server.Kill();
            StopClients();
            try { Directory.Delete(Dir, true); } catch { }
        }

        [Fact]
        public void FreshInstall_ThenUpdate_ThenUpToDate()
        {
            // Empty folder, every package is installed.
            Packages("Client_1", "Help_1", "Scan_1");
            // The three runs share one client folder, so each later run starts from what the run
            // before it installed.
            var Log = Run("SkipFirstUserInput");

            Assert.Contains("Begin download of 3 packages", Log);
            // For each Package element this builds "Name: path path". Each path joins the names of
            // the file's Folder ancestors, outermost first, with the file name; for example, File
            // Hilfe.txt inside Folder Help gives "Help/Hilfe.txt". The lines are sorted so that
            // package order in the XML does not matter.
            Assert.Equal(new[] { "Client: ClientApplication.exe ClientApplication.exe.config", "Help: Help/Hilfe.txt", "Scan: Scan/IxmelixScanTray.exe.config" },
                PackageInfo().Descendants("Package").Select(o => o.Attribute("Name").Value + ": " + string.Join(" ", o.Descendants("File")
                    .Select(f => string.Join("/", f.Ancestors("Folder").Reverse().Select(d => d.Attribute("Name").Value).Concat(new[] { f.Attribute("Name").Value }))))).OrderBy(o => o));
            var Config = XDocument.Load(Path.Combine(Client, "ClientApplication.exe.config"));
            // These settings must have been rewritten to this test's port, runstate and client
            // folder, not left as they were in the packaged config.
            Assert.Equal($"http://127.0.0.1:{Port}/Ixmelix.asmx", Setting(Config, "ServerUrl"));
            Assert.Equal("0", Setting(Config, "runstate"));
            Assert.Equal(Path.Combine(Client, "Save", "Trace"), Setting(Config, "tracePath"));
            Assert.Contains("Newtonsoft.Json", Config.Root.Element("runtime").ToString());
            Assert.True(File.Exists(Path.Combine(Client, "Shortcut_RS0_V1.ico")));
            // The shortcut is written by the WshShell under stubs as plain Name=Value lines, so
            // its TargetPath can be matched as text.
            Assert.Contains("TargetPath=" + Path.Combine(Client, "ClientApplication.exe"), File.ReadAllText(Path.Combine(Home, "Desktop", "client.lnk")));
            // Exactly one client process, counted only among those started from this client
            // folder.
            Assert.Single(Clients());

            // The server gets a newer Scan and drops Help; the changed scan config stays.
            StopClients();
            string ScanConfig = Path.Combine(Client, "Scan", "IxmelixScanTray.exe.config");
            // Scan_2 also contains this file. The check further down shows the update keeps a
            // config the user changed.
            File.WriteAllText(ScanConfig, "<configuration><!-- geändert --></configuration>");
            // Packages removes the old zips first, so the server now holds only Client_1 and
            // Scan_2.
            Packages("Client_1", "Scan_2");
            Log = Run("SkipFirstUserInput");

            // Only Scan_2 is loaded, because Client_1 matches what is already installed.
            Assert.Contains("Begin download of 1 packages", Log);
            Assert.Contains("Loading package 1/1: Scan_2", Log);
            Assert.False(Directory.Exists(Path.Combine(Client, "Help")));
            Assert.Equal("<configuration><!-- geändert --></configuration>", File.ReadAllText(ScanConfig));
            // The installed version text is the sorted package names joined by "|", the same form
            // as the server's GetPackageVersion answer.
            Assert.Equal("Client_1|Scan_2", PackageInfo().Root.Element("VersionText").Attribute("value").Value);
            Assert.Single(Clients());

            // Nothing to load, the client is started again.
            StopClients();
            Log = Run("SkipFirstUserInput");

            Assert.Contains("Client is up to date: Yes", Log);
            Assert.DoesNotContain("Begin download", Log);
            Assert.Single(Clients());
        }

        [Fact]
        public void InvisibleAndNoClient_InstallWithoutDialogClientOrShortcut()
        {
            // Under a French UI culture Windows Forms looks for satellite assemblies while it starts.
            Culture = "fr_FR.UTF-8";
            Packages("Client_1", "Scan_1");
            // The run is without SkipFirstUserInput; the log line checked next reports all three
            // switches.
            var Log = Run("Invisible", "NoClient");

            Assert.Contains("SkipFirstUserInput=No, Invisible=Yes, NoClient=Yes", Log);
            Assert.Contains("The update completed successfully. Closing Updater.", Log);
            Assert.True(File.Exists(Path.Combine(Client, "ClientApplication.exe")));
            // With NoClient set, no icon, no desktop folder and no client process may appear.
            Assert.False(File.Exists(Path.Combine(Client, "Shortcut_RS0_V1.ico")));
            Assert.False(Directory.Exists(Path.Combine(Home, "Desktop")));
            Assert.Empty(Clients());
        }

        /// <summary>
        /// Taken from libc, so this test runs only where libc is present.
        /// </summary>
        [DllImport("libc")]
        private static extern int symlink(string Target, string LinkPath);

        [Fact]
        public void PackageTheServerCannotGive_EndsInFailure()
        {
            // The server lists Lost_1, but its zip file is gone.
            Packages("Client_1");
            // A link to a target that does not exist still shows as a *.zip entry in the folder,
            // but it cannot be opened, so the server lists Lost_1 and its download fails.
            symlink("gone.zip", Path.Combine(PackageFolder, "Lost_1.zip"));
            var Log = Run("SkipFirstUserInput", "Invisible");

            Assert.Contains("Try 5/5", Log);
            Assert.Contains("Could not load \"Lost_1\"", Log);
            Assert.Contains("Stage change: LoadPackages => Fail", Log);
            // Client_1 could be served, yet it is not installed either: the failed package ends
            // the run before any install.
            Assert.False(File.Exists(Path.Combine(Client, "ClientApplication.exe")));
            Assert.Empty(Clients());
        }

        #region Helpers

        private static string FindRepo(string Dir)
        {
            // TrimEnd('/') matters because BaseDirectory ends in a slash:
            // GetDirectoryName("/x/bin/") gives "/x/bin", while "/x/bin" gives "/x". With no
            // All.sln above, the climb reaches the root, where GetDirectoryName gives null and
            // Path.Combine throws.
            return File.Exists(Path.Combine(Dir, "All.sln")) ? Dir : FindRepo(Path.GetDirectoryName(Dir.TrimEnd('/')));
        }

        /// <summary>The server then holds exactly these packages, zipped from the client stand-in's build.</summary>
        private void Packages(params string[] Names)
        {
            // Every file is deleted, including links left by an earlier step, so the server holds
            // exactly the named packages.
            foreach (var Old in Directory.GetFiles(PackageFolder))
                File.Delete(Old);
            string Build = Path.Combine(Repo, "stubs", "ClientApplication", "bin", "Debug", "net48");
            // The part before the underscore picks the file list, for example "Scan_2" gives
            // "Scan". Versions differ only in their zip names, not their content, and a base name
            // not in PackageFiles throws KeyNotFoundException.
            foreach (var Name in Names)
                using (var Zip = ZipFile.Open(Path.Combine(PackageFolder, Name + ".zip"), ZipArchiveMode.Create))
                    foreach (var Entry in PackageFiles[Name.Split('_')[0]])
                        Zip.CreateEntryFromFile(Path.Combine(Build, Entry), Entry);
        }

        /// <summary>LANG and LC_ALL of the updater, when set.</summary>
        private string Culture;

        /// <summary>Runs the updater to its end and gives its log file of this run.</summary>
        private string Run(params string[] Args)
        {
            string Log = Path.Combine(Updater, "ClientAutoUpdater.log");
            // The old log is deleted so the returned text covers this run only. File.Delete does
            // not throw when the file is missing.
            File.Delete(Log);
            // Waits up to 90 seconds for the updater to exit; if it does not exit in time, the
            // assertion fails the test.
            using (var Process = Mono(Path.Combine(Updater, "ClientAutoUpdater.exe"), string.Join(" ", Args)))
                Assert.True(Process.WaitForExit(90000), "The updater did not close.");
            return File.ReadAllText(Log);
        }

        private Process Mono(string Exe, string Args)
        {
            // Output is not redirected: Mono closes a disposed process's pipes while their readers still read them,
            // and those then take from whatever file or socket gets the descriptor next.
            var Info = new ProcessStartInfo("mono", $"\"{Exe}\" {Args}") { UseShellExecute = false };
            Info.EnvironmentVariables["HOME"] = Home;
            // MONO_IOMAP=all lets Mono accept backslashes and resolve paths regardless of case.
            Info.EnvironmentVariables["MONO_IOMAP"] = "all";
            // LANG and LC_ALL are both set because LC_ALL takes precedence over LANG.
            if (Culture != null)
                Info.EnvironmentVariables["LANG"] = Info.EnvironmentVariables["LC_ALL"] = Culture;
            return System.Diagnostics.Process.Start(Info);
        }

        private bool Listening()
        {
            try { using (new TcpClient("127.0.0.1", Port)) return true; }
            catch (SocketException) { return false; }
        }

        /// <summary>The running client stand-ins started from this test's client folder.</summary>
        private Process[] Clients()
        {
            // Processes are filtered by a command line that contains this test's client path. This
            // way, clients from other tests' folders are neither counted nor killed.
            return Process.GetProcessesByName("ClientApplication").Where(o => CommandLine(o).Contains(Client)).ToArray();
        }

        private static string CommandLine(Process Process)
        {
            // Reads /proc, so this works on Linux only. A process that exits between listing and
            // reading gives an IOException and an empty string, so it is not counted.
            try { return File.ReadAllText($"/proc/{Process.Id}/cmdline"); }
            catch (IOException) { return string.Empty; }
        }

        private void StopClients()
        {
            foreach (var Process in Clients())
                Process.Kill();
            // Kill returns without waiting for the process to exit; the pause gives the killed
            // clients a short time to go.
            Thread.Sleep(200);
        }

        private XDocument PackageInfo()
        {
            return XDocument.Load(Path.Combine(Client, "PackageInfo.xml"));
        }

        private static string Setting(XDocument Config, string Key)
        {
            // Takes the first add element with that key. First throws InvalidOperationException
            // when there is none.
            return Config.Descendants("add").First(o => (string)o.Attribute("key") == Key).Attribute("value").Value;
        }

        #endregion
    }
}
