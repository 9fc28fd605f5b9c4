/*
 * Carries table privileges in the AltSerialize wire format. Ten booleans come first, followed by
 * the sync flag and the form state as one byte each. Deserialize must read the values in the same
 * order Serialize writes them, because the stream carries no field names.
 */
using AltSerialize;
using Common.Constants;
using System;

namespace Common.BaseObject
{
    [Serializable]
    public class TTransportTablePrivileges
    {
        public Boolean Edit;
        public Boolean New;
        public Boolean Delete;
        public Boolean Import;
        public Boolean Ok;
        public Boolean Cancel;
        public Boolean Choose;
        public Boolean Read;
        public Constants.enSyncFlagg SyncFlagg;
        public Constants.enFrmState State;
        public Boolean Auswertungen = false;
        public Boolean ExtendedRights = false;

        public void Serialize(AltSerializer writer)

        {
            writer.Write(Edit);
            writer.Write(New);
            writer.Write(Delete);
            writer.Write(Import);
            writer.Write(Ok);
            writer.Write(Cancel);
            writer.Write(Choose);
            writer.Write(Read);
            writer.Write(Auswertungen);
            writer.Write(ExtendedRights);
            // The byte casts keep only the low eight bits, so enSyncFlagg and enFrmState values
            // need to stay within 0 to 255.
            writer.Write((byte)SyncFlagg);
            writer.Write((byte)State);

        }

        public static TTransportTablePrivileges Deserialize(AltSerializer reader)
        {
            TTransportTablePrivileges result = new TTransportTablePrivileges
            {
                Edit = reader.ReadBool(),
                New = reader.ReadBool(),
                Delete = reader.ReadBool(),
                Import = reader.ReadBool(),
                Ok = reader.ReadBool(),
                Cancel = reader.ReadBool(),
                Choose = reader.ReadBool(),
                Read = reader.ReadBool(),
                Auswertungen = reader.ReadBool(),
                ExtendedRights = reader.ReadBool(),
                SyncFlagg = (enSyncFlagg)reader.ReadByte(),
                State = (enFrmState)reader.ReadByte(),







            };

            return result;
        }
    }
}
