namespace Common.Constants
{
    public class SyncMatrix
    {
        /// <summary>
        /// Merges a new change (SollZustand) into the pending flag (IstZustand). A later Add or
        /// Delete overrides Change and SubChange, and SubChange never replaces Change or Add. For
        /// example, Delete then Change stays Delete. A SollZustand of None, or an unknown
        /// IstZustand, always yields None.
        /// </summary>
        public enSyncFlagg Transfer (enSyncFlagg IstZustand, enSyncFlagg SollZustand)
        {
            enSyncFlagg res = enSyncFlagg.None; 
            switch (IstZustand)
            {

                case enSyncFlagg.None:
                    /// wenn der Istzustand gleich null ist:
                    /// wird der Sollzustand uebernommen
                    if (SollZustand == enSyncFlagg.Add) res = enSyncFlagg.Add;
                    if (SollZustand == enSyncFlagg.Delete) res = enSyncFlagg.Delete;
                    if (SollZustand == enSyncFlagg.Change) res = enSyncFlagg.Change;
                    if (SollZustand == enSyncFlagg.SubChange) res = enSyncFlagg.SubChange;
                    break;
                case enSyncFlagg.Add:
                    /// Wenn der Istzustand gleich Add ist:
                    /// wird bei dem Sollzustand Add ein add behalten
                    /// wird bei dem Sollzustand Delete wird das Add entfernt
                    /// wird bei bei einem Change ein Add behalten
                    if (SollZustand == enSyncFlagg.Add) res = enSyncFlagg.Add;
                    // Created and deleted before any sync, so there is nothing left to send.
                    if (SollZustand == enSyncFlagg.Delete) res = enSyncFlagg.None;
                    if (SollZustand == enSyncFlagg.Change) res = enSyncFlagg.Add;
                    if (SollZustand == enSyncFlagg.SubChange) res = enSyncFlagg.Add;
                    break;
                case enSyncFlagg.Delete:
                    /// Wenn der Istzustand gleich Delete ist:
                    if (SollZustand == enSyncFlagg.Add) res = enSyncFlagg.Add;
                    if (SollZustand == enSyncFlagg.Delete) res = enSyncFlagg.Delete;
                    if (SollZustand == enSyncFlagg.Change) res = enSyncFlagg.Delete;
                    if (SollZustand == enSyncFlagg.SubChange) res = enSyncFlagg.Delete;
                    break;
                case enSyncFlagg.Change:
                    /// Wenn der Istzustand gleich Change ist:
                    if (SollZustand == enSyncFlagg.Add) res = enSyncFlagg.Add;
                    if (SollZustand == enSyncFlagg.Delete) res = enSyncFlagg.Delete;
                    if (SollZustand == enSyncFlagg.Change) res = enSyncFlagg.Change;
                    if (SollZustand == enSyncFlagg.SubChange) res = enSyncFlagg.Change;
                    break;
                case enSyncFlagg.SubChange:
                    /// Wenn der Istzustand gleich SubChange ist:
                    if (SollZustand == enSyncFlagg.Add) res = enSyncFlagg.Add;
                    if (SollZustand == enSyncFlagg.Delete) res = enSyncFlagg.Delete;
                    if (SollZustand == enSyncFlagg.Change) res = enSyncFlagg.Change;
                    if (SollZustand == enSyncFlagg.SubChange) res = enSyncFlagg.SubChange;
                    break;
            }
            return res;
        }
        
    }
}
