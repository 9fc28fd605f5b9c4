using System;
using DavidUtil;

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
            return TDavidTransportHelper.Serialize(this);
        }

        public static TStateModul Deserialize(byte[] Data)
        {
            return (TStateModul)TDavidTransportHelper.Deserialize(Data);
        }
    }
}
