namespace ClientAutoUpdater.Properties
{
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// Typisierter Zugriff auf Properties/Resources.resx. Die Datei enthält außerdem die
    /// eingebetteten Abhängigkeiten (z. B. "DotNetZip"), die FormClientAutoUpdater.CurrentDomain_AssemblyResolve
    /// über den Namen der Assembly nachlädt.
    /// </summary>
    internal class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new ResourceManager("ClientAutoUpdater.Properties.Resources", typeof(Resources).Assembly);

                return resourceMan;
            }
        }

        internal static CultureInfo Culture { get; set; }

        internal static System.Drawing.Bitmap Annotate_info
        {
            get
            {
                return (System.Drawing.Bitmap)ResourceManager.GetObject("Annotate_info", Culture);
            }
        }
    }
}
