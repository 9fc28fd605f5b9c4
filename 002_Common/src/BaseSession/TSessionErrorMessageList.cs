using Common.Constants;
using System.Collections;
using static Common.Constants.SyncMatrix;

namespace Common.BaseSession
{
    /// <summary>
    /// Klasse zum Verwalten der Error-Meldungen
    /// </summary>
    public class TSessionErrorMessageList : ArrayList
    {
        /// <summary>
        /// Elements are cast to TSessionErrorMessage in every foreach, so no other type may be
        /// stored.
        /// </summary>
        public TBaseSession ParentSession;
        public bool OverrideSync;

        #region New
        public virtual TSessionErrorMessage New()
        {
            return new TSessionErrorMessage();
        }
        #endregion

        #region PackObjects
        /// <summary>
        /// Ein Objekt als Struktur packen
        /// </summary>
        /// <returns></returns>
        public TTransportErrorMessage[] PackObjects()
        {
            // Counts first so the result array is sized exactly. Only messages with a pending flag
            // and location Remote or Both are sent. If none qualify, the result is null, not an
            // empty array.
            int ItemCount = 0;
            TTransportErrorMessage[] res;

            /// Fehlermeldungen zaehlen, die uebertragen werden muessen
            foreach (TSessionErrorMessage err in this)
            {
                if (err.OutgoingSyncFlagg != enSyncFlagg.None &&
                    (err.Location == enLocation.Both || err.Location == enLocation.Remote))
                {
                    ItemCount++;
                }
            }
            /// Wenn keine Items gefunden worden sind, null zurueck geben
            if (ItemCount == 0)
            {
                return null;
            }
            /// Struktur fuer die Fehlermeldungen erstellen
            res = new TTransportErrorMessage[ItemCount];
            // Reused as the write index for the second pass, which must apply the same filter as
            // the count.
            ItemCount = 0;
            /// Alle Fehlermeldungen verpacken, die uebertragen werden muessen
            foreach (TSessionErrorMessage err in this)
            {
                /// Remote oder beides und auch nicht loeschen
                if (err.OutgoingSyncFlagg != enSyncFlagg.None &&
                    (err.Location == enLocation.Both || err.Location == enLocation.Remote))
                {
                    /// Fehlermeldung verpacken
                    res[ItemCount] = err.Pack();
                    ItemCount++;
                }
            }
            return res;
        }
        #endregion

        #region UnpackObject
        /// <summary>
        /// Null input or a None flag returns null. The location is mirrored, so the sender's Remote
        /// becomes Local here. OverrideSync stops Add from marking the message as Add again.
        /// </summary>
        public TSessionErrorMessage UnpackObject(TTransportErrorMessage transRow)
        {
            if (transRow == null)
            {
                return null;
            }
            if (transRow.SyncFlagg == enSyncFlagg.None)
            {
                return null;
            }
            if (transRow.SyncFlagg == enSyncFlagg.Change || transRow.SyncFlagg == enSyncFlagg.Delete)
            {
                foreach (TSessionErrorMessage error in this)
                {
                }
            }
            TLocationProcessor LocationProcessor = new TLocationProcessor();
            /// Neue Fehlermeldung hinzufuegen
            /// OverrideSync wird gesetzt,
            /// damit nicht geaendert wird was als Flag ankommt !!
            OverrideSync = true;
            TSessionErrorMessage res = Add(null, LocationProcessor.UnpackLocation(transRow.Location));
            /// Objekt mit den Werten fuellen
            res.Unpack(transRow);
            return res;
        }
        #endregion

        #region Add
        /// <summary>
        /// A null errorMessage creates one through New. OverrideSync is one-shot: it is reset on
        /// every call, so it only affects the Add directly after it is set.
        /// </summary>
        public TSessionErrorMessage Add (TSessionErrorMessage errorMessage, enLocation Location)
        {
            TSessionErrorMessage res = errorMessage;
            if (res == null)
            {
                res = New();
            }
            res.ParentErrorList = this;
            this.Add(res);
            /// Lokation setzen
            res.Location = Location;
            if (!OverrideSync)
            {
                res.UpdateSync(enSyncFlagg.Add);
            }
            OverrideSync = false;
            return res;
        }

        #endregion


    }
}
