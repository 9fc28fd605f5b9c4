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
            // Registered first, before the form type is used, so assemblies it needs go through
            // this handler.
            AppDomain.CurrentDomain.AssemblyResolve += FormClientAutoUpdater.CurrentDomain_AssemblyResolve;
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new FormClientAutoUpdater());
        }

        #endregion Private methods
    }
}
