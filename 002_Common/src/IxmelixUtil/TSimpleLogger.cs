using System;
using System.IO;
using System.Text;

namespace IxmelixUtil
{
    /// <summary>
    /// Einfacher Logger: schreibt jede Zeile mit Zeitstempel in die Logdatei neben der Anwendung
    /// und merkt sich die Zeilen dieser Sitzung.
    /// </summary>
    public static class TSimpleLogger
    {
        private static readonly object LockObject = new object();
        private static readonly StringBuilder SessionLog = new StringBuilder();

        /// <summary>
        /// Die Logdatei: &lt;Anwendungsordner&gt;\&lt;Prozessname&gt;.log
        /// </summary>
        public static string LogFile
        {
            get
            {
                return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, AppDomain.CurrentDomain.FriendlyName.Replace(".exe", string.Empty) + ".log");
            }
        }

        public static void Log(string Text, params object[] Parameter)
        {
            Write(string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} {1}", DateTime.Now, Parameter != null && Parameter.Length > 0 ? string.Format(Text, Parameter) : Text));
        }

        public static void Log(Exception Ex, string IntroText)
        {
            Log(IntroText, Ex);
        }

        public static void LogEmptyLine(int Count)
        {
            for (int i = 0; i < Count; i++)
            {
                Write(string.Empty);
            }
        }

        /// <summary>
        /// Alle Zeilen, die seit dem Start dieser Sitzung geloggt wurden.
        /// </summary>
        public static string GetSessionLog()
        {
            lock (LockObject)
            {
                return SessionLog.ToString();
            }
        }

        private static void Write(string Line)
        {
            lock (LockObject)
            {
                SessionLog.AppendLine(Line);

                try
                {
                    File.AppendAllText(LogFile, Line + Environment.NewLine);
                }
                catch (Exception)
                {
                    // Ohne Logdatei läuft die Anwendung weiter; die Sitzung behält die Zeile.
                }
            }
        }
    }
}
