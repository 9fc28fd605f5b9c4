/*
 * All four public Write overloads pass into WriteEntry, which puts time, level and the caller's
 * Type.Method on one line written through Trace.
 */
using System;
using System.Diagnostics;

namespace DavidDiagnostics.DavidTrace
{
    /// <summary>
    /// Stufe eines Trace-Eintrags.
    /// </summary>
    public enum EnumTraceLevel
    {
        Debug,
        Verbose,
        Fine,
        LowLevel,
        Method,
        Success,
        MessageBox
    }

    /// <summary>
    /// Anwendungsweiter Trace: schreibt über System.Diagnostics.Trace an die konfigurierten Listener,
    /// jeder Eintrag mit der aufrufenden Methode.
    /// </summary>
    public class TTrace
    {
        public static readonly TTrace Instance = new TTrace();

        private TTrace()
        {
        }

        /// <summary>Vermerkt den Aufruf der aufrufenden Methode.</summary>
        public void Write()
        {
            this.WriteEntry(EnumTraceLevel.Method, null);
        }

        public void Write(EnumTraceLevel Level)
        {
            this.WriteEntry(Level, null);
        }

        public void Write(EnumTraceLevel Level, string Text)
        {
            this.WriteEntry(Level, Text);
        }

        public void Write(Exception Ex)
        {
            // Exceptions always go out at MessageBox level; a null exception writes only the
            // caller.
            this.WriteEntry(EnumTraceLevel.MessageBox, Ex == null ? null : Ex.ToString());
        }

        private void WriteEntry(EnumTraceLevel Level, string Text)
        {
            // Frame 2 skips WriteEntry and the Write overload, so it names the code that called
            // Write; a new overload must call WriteEntry directly or the name shifts by one frame.
            var method = new StackFrame(2).GetMethod();
            string caller = method == null ? string.Empty : method.DeclaringType?.Name + "." + method.Name;
            // Write(EnumTraceLevel.Success, "ok") called from Foo.Bar at 09:05:01.250 gives
            // "09:05:01.250 [Success] Foo.Bar: ok".
            Trace.WriteLine(string.Format("{0:HH:mm:ss.fff} [{1}] {2}{3}", DateTime.Now, Level, caller, Text == null ? string.Empty : ": " + Text));
        }
    }
}
