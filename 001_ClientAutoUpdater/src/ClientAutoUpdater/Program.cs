using System;
using System.Windows.Forms;

namespace ClientAutoUpdater
{
    internal static class Program
    {
        #region Private methods

        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Registered after Windows Forms is set up (its Log calls Application.DoEvents) and
            // before the form type is used, so assemblies the form needs go through this handler.
            AppDomain.CurrentDomain.AssemblyResolve += FormClientAutoUpdater.CurrentDomain_AssemblyResolve;
            Application.Run(new FormClientAutoUpdater());
        }

        #endregion Private methods
    }
}
