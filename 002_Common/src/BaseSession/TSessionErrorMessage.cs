/*
 * Holds one error message with its code, text and location, plus a pending outgoing sync flag that
 * the owning list reads to decide which messages to send.
 */
using Common.Constants;
using static Common.Constants.SyncMatrix;

namespace Common.BaseSession
{
    /// <summary>
    /// Klasse fuer eine Fehlermeldung
    /// </summary>
    public class TSessionErrorMessage
    {
        public int ErrorCode;
        public int MessageTextCode;
        public string MessageText;
        public TSessionErrorMessageList ParentErrorList;
        /// <summary>
        /// Pending change for the next transfer. The list's PackObjects sends this message only
        /// when the flag is not None and Location is Remote or Both.
        /// </summary>
        public enSyncFlagg OutgoingSyncFlagg;
        public enSyncFlagg LastIncommingSyncFlagg;
        /// <summary>
        /// Lokation der Meldungen,
        /// Local = Local,
        /// Remote = Remote,
        /// Boths = beide
        /// </summary>
        public enLocation Location;

        #region Pack
        public TTransportErrorMessage Pack()
        {
            return null;
        }
        #endregion






        #region Unpack
        public void Unpack(TTransportErrorMessage packedMessage)
        {
        }
        #endregion 


        #region UpdateSync
        /// <summary>
        /// Merges the requested flag into the pending one via SyncMatrix.Transfer. For example, a
        /// pending Add followed by Delete becomes None, so a message added and removed between
        /// transfers is not sent. Always returns 0.
        /// </summary>
        public int UpdateSync(enSyncFlagg syncFlagg)
        {
            SyncMatrix syncMatrix = new SyncMatrix();
            OutgoingSyncFlagg = syncMatrix.Transfer(OutgoingSyncFlagg, syncFlagg);
            return 0;
        }
        #endregion
    }
}
