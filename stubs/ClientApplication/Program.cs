// Stand-in for the product's client program ClientApplication.exe, which is not here. The updater
// installs it from the Client package, rewrites its ClientApplication.exe.config and starts it;
// it must then find a running process named ClientApplication. This one stays open and shows the
// settings the updater wrote.
// Under Mono a managed program's process is named after the runtime binary (mono-sgen), so here
// the program starts itself again under a copy of the runtime named ClientApplication.
using System;
using System.Collections.Specialized;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace ClientApplication
{
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            string Runtime = Process.GetCurrentProcess().MainModule.FileName;
            if (Type.GetType("Mono.Runtime") != null && Path.GetFileName(Runtime) != "ClientApplication")
            {
                string Named = Path.Combine(Path.GetTempPath(), "ClientApplicationRuntime", "ClientApplication");
                if (!File.Exists(Named))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(Named));
                    string Part = Named + "." + Process.GetCurrentProcess().Id;
                    File.Copy(Runtime, Part, true);
                    File.Move(Part, Named);
                }
                Process.Start(new ProcessStartInfo(Named, "\"" + typeof(Program).Assembly.Location + "\"") { UseShellExecute = false });
                return;
            }

            ShowClient();
        }

        private static void ShowClient()
        {
            var Trace = ConfigurationManager.GetSection("ixmelixDiagnostics/trace") as NameValueCollection;

            var Form = new Form() { Text = "ClientApplication", Width = 520, Height = 140 };
            Form.Controls.Add(new Label()
            {
                Dock = DockStyle.Fill,
                Text = string.Format("ServerUrl: {0}\r\nrunstate: {1}\r\ntracePath: {2}",
                    ConfigurationManager.AppSettings["ServerUrl"],
                    ConfigurationManager.AppSettings["runstate"],
                    Trace != null ? Trace["tracePath"] : string.Empty)
            });
            Application.Run(Form);
        }
    }
}
