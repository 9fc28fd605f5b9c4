using AltSerialize;

namespace Common.Supervisor.BaseDataset
{
    /// <summary>
    /// Suchtext eines Spaltenfilters; reist mit der Tabelle.
    /// </summary>
    public class FilterValue
    {
        public string Suchtext;

        public void Pack(AltSerializer writer)
        {
            writer.Write(Suchtext);
        }

        public static FilterValue Unpack(AltSerializer reader)
        {
            return new FilterValue { Suchtext = reader.ReadString() };
        }
    }
}
