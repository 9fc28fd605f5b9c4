/*
 * Carries a table command in the AltSerialize wire format. Serialize writes the command as one
 * byte followed by four strings, and Deserialize reads them back in exactly that order, so any new
 * field must go at the same position in both.
 */
using AltSerialize;
using Common.Constants;
using System;


namespace Common.BaseObject
{
    [Serializable]
    public class TBaseDataTableTransportCommand
    {
        public Constants.enTableCommand TableCommand;
        public string TableColumn;
        public string Value1;
        public String CustParam;
        public String DataType;

        public void Serialize(AltSerializer writer)
        {
            // The Byte cast keeps only the low eight bits, so enTableCommand values need to stay
            // within 0 to 255 to survive the round trip.
            writer.Write((Byte)TableCommand);
            writer.Write(TableColumn);
            writer.Write(Value1);
            writer.Write(CustParam);
            writer.Write(DataType);
        }
        public static TBaseDataTableTransportCommand Deserialize(AltSerializer reader)
        {
            return new TBaseDataTableTransportCommand
            {
                TableCommand = (enTableCommand)reader.ReadByte(),
                TableColumn = reader.ReadString(),
                Value1 = reader.ReadString(),
                CustParam = reader.ReadString(),
                DataType = reader.ReadString(),
            };
        }
    }
}
