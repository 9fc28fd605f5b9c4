/*
 * Every path runs through Serialize and Deserialize, which use BinaryFormatter on memory streams;
 * TStateModul calls these two directly. SerializeToString may GZip the serialized bytes first and
 * always Base64-encodes the result. DeserializeFromString only decodes the Base64 text and
 * deserializes once. DeserializeFromBytes unzips when asked.
 */
using System.IO;
using System.IO.Compression;
using System.Runtime.Serialization.Formatters.Binary;

namespace DavidUtil
{
    /// <summary>
    /// Transportiert serialisierbare Objekte als Base64-Text.
    /// Komprimiert reist das Objekt als GZip-gepacktes Byte-Array seiner Serialisierung:
    /// DeserializeFromString liefert dann dieses Array, das DeserializeFromBytes(..., true) öffnet.
    /// Null wird zum leeren Text und kommt als null zurück.
    /// </summary>
    public static class TDavidTransportHelper
    {
        public static string SerializeToString(object Data, bool Compress = false)
        {
            if (Data == null)
                return string.Empty;

            if (Compress)
                Data = Zip(Serialize(Data));

            return System.Convert.ToBase64String(Serialize(Data));
        }

        public static object DeserializeFromString(string Data, bool Compressed = false)
        {
            if (string.IsNullOrEmpty(Data))
                return null;

            return Deserialize(System.Convert.FromBase64String(Data));
        }

        public static object DeserializeFromBytes(byte[] Data, bool Compressed)
        {
            if (Data == null || Data.Length == 0)
                return null;

            return Deserialize(Compressed ? Unzip(Data) : Data);
        }

        internal static byte[] Serialize(object Data)
        {
            using (var stream = new MemoryStream())
            {
                new BinaryFormatter().Serialize(stream, Data);
                return stream.ToArray();
            }
        }

        internal static object Deserialize(byte[] Data)
        {
            using (var stream = new MemoryStream(Data))
            {
                return new BinaryFormatter().Deserialize(stream);
            }
        }

        private static byte[] Zip(byte[] Data)
        {
            using (var target = new MemoryStream())
            {
                using (var zip = new GZipStream(target, CompressionMode.Compress))
                {
                    zip.Write(Data, 0, Data.Length);
                }
                // ToArray comes after the GZipStream is disposed, because only disposing it writes
                // the final block and trailer; reading earlier would give a cut-off archive.
                return target.ToArray();
            }
        }

        private static byte[] Unzip(byte[] Data)
        {
            // Disposing the GZipStream also disposes the MemoryStream it wraps.
            using (var zip = new GZipStream(new MemoryStream(Data), CompressionMode.Decompress))
            using (var target = new MemoryStream())
            {
                zip.CopyTo(target);
                return target.ToArray();
            }
        }
    }
}
