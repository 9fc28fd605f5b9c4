/*
 * Carries module parameters as a dictionary. Serialize writes them with AltSerializer as a count
 * followed by name and value string pairs, and Deserialize reads them back in the same order.
 */
using Common.Constants;
using System.Collections.Generic;

namespace Common.BaseObject {

    [System.Serializable]
    public class TTransportModulParameterObject {

        public Dictionary<EnumModulParameter, string> modulParameter;

        internal static TTransportModulParameterObject Deserialize(AltSerialize.AltSerializer reader) {
            Dictionary<EnumModulParameter, string> modulParameter = new Dictionary<EnumModulParameter, string>();
            int count = reader.ReadInt32();

            for (int i = 0; i < count; ++i) {
                // Keys are sent as enum names, so an unknown name makes Enum.Parse throw, and a
                // repeated name makes Dictionary.Add throw.
                EnumModulParameter parameter = (EnumModulParameter)System.Enum.Parse(typeof(EnumModulParameter), reader.ReadString());
                string value = reader.ReadString();

                modulParameter.Add(parameter, value);
            }

            return new TTransportModulParameterObject(modulParameter);
        }

        public void Serialize(AltSerialize.AltSerializer writer) {
            writer.Write(modulParameter.Count);

            foreach (KeyValuePair<EnumModulParameter, string> parameter in modulParameter) {
                writer.Write(parameter.Key.ToString());
                writer.Write(parameter.Value);
            }
        }

        /// <summary>
        /// Keeps a reference to the given dictionary, not a copy.
        /// </summary>
        public TTransportModulParameterObject(Dictionary<EnumModulParameter, string> modulParameter) {
            this.modulParameter = modulParameter;
        }
    }
}
