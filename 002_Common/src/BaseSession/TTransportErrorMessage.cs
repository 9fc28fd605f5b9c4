using Common.Constants;

namespace Common.BaseSession
{
    /// <summary>
    /// Transportstruktur fuer eine Fehlermeldung
    /// </summary>
    public class TTransportErrorMessage
    {
        /// <summary>
        /// Flag and location as seen by the sender. The receiver maps the location through
        /// TLocationProcessor.
        /// </summary>
        public enSyncFlagg SyncFlagg;
        public enLocation Location;
    }
}
