using System.Data;
using System.Threading;

namespace DavidHelperUtil
{
    public static class TDataRowHelper
    {
        private static long lastPrimaryKey;

        /// <summary>
        /// Die Zeile ist weder gelöscht noch von ihrer Tabelle gelöst.
        /// </summary>
        public static bool IsRowNotDeleted(DataRow Row)
        {
            return Row != null && Row.RowState != DataRowState.Deleted && Row.RowState != DataRowState.Detached;
        }

        /// <summary>
        /// Vorläufiger Schlüssel für eine neue Zeile: negativ und im Prozess eindeutig, so dass er
        /// keinem Schlüssel der Datenbank gleicht.
        /// </summary>
        public static long GetNextPrimaryKey()
        {
            return Interlocked.Decrement(ref lastPrimaryKey);
        }

        /// <summary>
        /// Übernimmt die Zeile mit ihren Werten und ihrem Zustand in die Tabelle.
        /// </summary>
        public static void SafeImportRow(DataTable Table, DataRow Row)
        {
            Table.ImportRow(Row);
        }
    }
}
