/*
 * Stores one module's permission flags and converts them to and from a single delimited string.
 * ToString writes the module name and then eleven flags, joined by a fixed separator. FromString
 * splits on the same separator and reads the fields back in that order. A string produced by
 * ToString therefore parses back to equal values.
 */
using System;
using System.Linq;
using System.Text;

namespace Common.BaseSupervisor
{
    [Serializable]
    public class TBaseModulePermission
    {
        public string ModuleName { get; private set; }
        public bool Choose { get; set; }
        public bool Approve { get; set; }
        public bool Read { get; set; }
        public bool New { get; set; }
        public bool Edit { get; set; }
        public bool Delete { get; set; }
        public bool Auswertung { get; set; }
        public bool MandantFilter { get; set; }
        public bool MandantSave { get; set; }
        public bool StandortFilter { get; set; }
        public bool ExtendedRights { get; set; }

        public override string ToString()
        {
            // FromString splits on this same sequence. A ModuleName containing it splits into more
            // than 12 fields, so FromString returns null for that text.
            string TokenSplit = "+#?;?#+";
            StringBuilder sb = new StringBuilder();
            // The output has 12 fields and 11 separators, for example "M+#?;?#+False+#?;?#+True…".
            // Booleans are written as "True" or "False".
            sb.Append(ModuleName);
            sb.Append(TokenSplit);
            sb.Append(Choose);
            sb.Append(TokenSplit);
            sb.Append(Read);
            sb.Append(TokenSplit);
            sb.Append(New);
            sb.Append(TokenSplit);
            sb.Append(Edit);
            sb.Append(TokenSplit);
            sb.Append(Delete);
            sb.Append(TokenSplit);
            sb.Append(Auswertung);
            sb.Append(TokenSplit);
            sb.Append(MandantFilter);
            sb.Append(TokenSplit);
            sb.Append(MandantSave);
            sb.Append(TokenSplit);
            sb.Append(StandortFilter);
            sb.Append(TokenSplit);
            sb.Append(ExtendedRights);
            sb.Append(TokenSplit);
            // Approve comes last here even though it is the constructor's second flag. FromString
            // reads it from index 11.
            sb.Append(Approve);
            return sb.ToString();
        }
        /// <summary>
        /// Returns null for null or empty input, or when the split does not give exactly 12 fields.
        /// Convert.ToBoolean throws FormatException for a field that is not boolean text.
        /// </summary>
        public static TBaseModulePermission FromString(string ModulePermission)
        {
            if (!string.IsNullOrEmpty(ModulePermission))
            {
                string split = "+#?;?#+";
                // StringSplitOptions.None keeps empty fields, so an empty ModuleName still holds
                // index 0.
                string[] fields = ModulePermission.Split(new string[] { split }, StringSplitOptions.None);
                if (fields != null && fields.Length == 12)
                {
                    // The object initializer relies on the private constructor and on ModuleName's
                    // private setter.
                    return new TBaseModulePermission()
                    {
                        ModuleName = fields[0],
                        Choose = Convert.ToBoolean(fields[1]),
                        Read = Convert.ToBoolean(fields[2]),
                        New = Convert.ToBoolean(fields[3]),
                        Edit = Convert.ToBoolean(fields[4]),
                        Delete = Convert.ToBoolean(fields[5]),
                        Auswertung = Convert.ToBoolean(fields[6]),
                        MandantFilter = Convert.ToBoolean(fields[7]),
                        MandantSave = Convert.ToBoolean(fields[8]),
                        StandortFilter = Convert.ToBoolean(fields[9]),
                        ExtendedRights = Convert.ToBoolean(fields[10]),
                        Approve = Convert.ToBoolean(fields[11])
                    };
                }
            }
            return null;
        }
        public TBaseModulePermission(string ModuleName, bool Choose, bool Approve, bool Read, bool New, bool Edit, bool Delete, bool Auswertung, bool MandantFilter, bool MandantSave, bool StandortFilter, bool ExtendedRights)
        {
            this.ModuleName = ModuleName;
            this.Choose = Choose;
            this.Approve = Approve;
            this.Read = Read;
            this.New = New;
            this.Edit = Edit;
            this.Delete = Delete;
            this.Auswertung = Auswertung;
            this.MandantFilter = MandantFilter;
            this.MandantSave = MandantSave;
            this.StandortFilter = StandortFilter;
            this.ExtendedRights = ExtendedRights;
        }
        /// <summary>
        /// Exists only for FromString's object initializer.
        /// </summary>
        private TBaseModulePermission() { }
    }
}
