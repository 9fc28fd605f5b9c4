/*
 * Holds a document's identity, location and sync flags, and passes flag changes up to the object
 * that owns its parent list.
 */
using Common.Constants;

namespace Common.BaseObject {

    public class TBaseDocument {

        public enSyncFlagg OutgoingSyncFlagg;
        public enSyncFlagg LastIncommingSyncFlagg;
        public enLocation Location;
        public TBaseDocumentList ParentDocumentList;
        public long DocumentID;
        

        public TTransportDocument Pack() {
            return new TTransportDocument();
        }


        public void Reset() {
            LastIncommingSyncFlagg = enSyncFlagg.None;
        }


        public void Unpack(TTransportDocument trans) {
        }

        /// <summary>
        /// The owner is told of a sub-change only on the first change while the flag is None; later
        /// changes are just combined through SyncMatrix.Transfer.
        /// </summary>
        public void UpdateSync(enSyncFlagg syncFlagg) {
            if (OutgoingSyncFlagg == enSyncFlagg.None) {
                ParentDocumentList.ParentObject.UpdateSync(enSyncFlagg.SubChange);
            }

            SyncMatrix syncMatrix = new SyncMatrix();
            OutgoingSyncFlagg = syncMatrix.Transfer(OutgoingSyncFlagg, syncFlagg);
        }

    }
}
