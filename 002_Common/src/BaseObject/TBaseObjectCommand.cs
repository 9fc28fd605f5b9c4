/*
 * Holds one command for an object, with up to three string values, and marks itself and its owning
 * object as changed through sync flags.
 */
using Common.Constants;

namespace Common.BaseObject {

    [System.Diagnostics.DebuggerDisplay("ObjectCommand:{ObjectCommand}, Location:{Location}, enSyncFlagg:{enSyncFlagg}, ID:{PrimaryKey}, Value:{Value}")]
    public class TBaseObjectCommand {

        public TBaseObjectCommandList ParentCommandList;

        public enObjectCommand ObjectCommand;
        public enLocation Location;
        public enSyncFlagg SyncFlagg;

        public int PrimaryKey;
        public string Value;
        public string Value2;
        public string Value3;

        public bool Global;


        /// <summary>
        /// Only the first change while the flag is None notifies the owning object through the
        /// parent list; the flags are combined by SyncMatrix.Transfer.
        /// </summary>
        public void UpdateSync(enSyncFlagg syncFlagg) {
            if(SyncFlagg == enSyncFlagg.None) {
                ParentCommandList.ParentBaseObject.UpdateSync(enSyncFlagg.SubChange);
            }

            SyncMatrix syncMatrix = new SyncMatrix();
            SyncFlagg = syncMatrix.Transfer(SyncFlagg, syncFlagg);
        }

        /// <summary>
        /// PrimaryKey and SyncFlagg are not carried in the transport command.
        /// </summary>
        public TBaseObjectTransportCommand Pack() {
            return new TBaseObjectTransportCommand {
                ObjectCommand = ObjectCommand,
                Value = Value,
                Value2 = Value2,
                Value3 = Value3,
                Location = Location,
                Global = Global
            };
        }

        public void Unpack(TBaseObjectTransportCommand transCmd) {
            ObjectCommand = transCmd.ObjectCommand;
            Value = transCmd.Value;
            Value2 = transCmd.Value2;
            Value3 = transCmd.Value3;
            Global = transCmd.Global;
        }

        /// <summary>
        /// Lists only the three values, not the command or the key.
        /// </summary>
        public override string ToString() {
            return string.Format("value1: {0}, value2: {1}, value3: {2}", this.Value, this.Value2, this.Value3);
        }
    }
}
