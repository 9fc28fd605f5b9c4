using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace Common.Supervisor.StateModul
{
    /// <summary>
    /// Zustand eines Moduls, der mit der Anmeldung reist.
    /// </summary>
    [Serializable]
    public class TStateModul
    {
        public byte[] Serialized()
        {
            using (var stream = new MemoryStream())
            {
                new BinaryFormatter().Serialize(stream, this);
                return stream.ToArray();
            }
        }

        public static TStateModul Deserialize(byte[] Data)
        {
            using (var stream = new MemoryStream(Data))
            {
                return (TStateModul)new BinaryFormatter().Deserialize(stream);
            }
        }
    }
}
