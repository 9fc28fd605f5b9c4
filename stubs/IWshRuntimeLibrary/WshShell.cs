// Stand-in for IWshRuntimeLibrary.WshShell, the Windows Script Host COM object (no COM here).
// It is compiled into 001_ClientAutoUpdater (see its .csproj), because the shortcut it returns
// implements that project's IWshShortcut interface. The shortcut file is plain text, one
// "Name=Value" line each for TargetPath and IconLocation, not the Windows .lnk format.
using System.IO;
using System.Linq;

namespace IWshRuntimeLibrary
{
    public class WshShell
    {
        public string CurrentDirectory { get; set; } = Directory.GetCurrentDirectory();

        /// <summary>
        /// Opens the shortcut file (relative to CurrentDirectory); an existing file is read, a new
        /// one is written by Save.
        /// </summary>
        public object CreateShortcut(string PathLink)
        {
            return new WshShortcut(Path.Combine(CurrentDirectory, PathLink));
        }

        private class WshShortcut : IWshShortcut
        {
            public string FullName { get; }
            public string IconLocation { get; set; } = string.Empty;
            public string TargetPath { get; set; } = string.Empty;

            public WshShortcut(string FullName)
            {
                this.FullName = FullName;
                if (!File.Exists(FullName))
                    return;

                var Values = File.ReadAllLines(FullName).Where(o => o.Contains('='))
                    .ToDictionary(o => o.Substring(0, o.IndexOf('=')), o => o.Substring(o.IndexOf('=') + 1));
                IconLocation = Values.TryGetValue(nameof(IconLocation), out var Icon) ? Icon : string.Empty;
                TargetPath = Values.TryGetValue(nameof(TargetPath), out var Target) ? Target : string.Empty;
            }

            public void Save()
            {
                File.WriteAllLines(FullName, new[] { nameof(TargetPath) + "=" + TargetPath, nameof(IconLocation) + "=" + IconLocation });
            }
        }
    }
}
