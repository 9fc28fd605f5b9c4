/*
 * Describes a module by internal name, table name, texts and type, and packs five of these into
 * one delimited string that FromString reads back; Group is not part of that string.
 */
using CommonFramework;
using System;
using System.Text;

namespace Common.BaseSupervisor
{
    [Serializable]
    public class TBaseModule
    {
        public string InternalName { get; private set; }
        public string TableName { get; private set; }

        public string DisplayName { get; protected set; }
        public string Description { get; protected set; }
        public string Group { get; protected set; }

        private enModuleType _Type;
        public enModuleType Type
        {
            get { return _Type; }
            protected set { _Type = value; }
        }

        /// <summary>
        /// Writes five fields, each followed by the separator, so splitting the result gives six
        /// parts with an empty last one; a module with type value 2 ends in "2;?#+#?;".
        /// </summary>
        public override string ToString()
        {
            string separator = ";?#+#?;";
            StringBuilder sb = new StringBuilder();

            sb.Append(InternalName);
            sb.Append(separator);
            sb.Append(TableName);
            sb.Append(separator);
            sb.Append(DisplayName);
            sb.Append(separator);
            sb.Append(Description);
            sb.Append(separator);
            sb.Append((int)Type); //Hier als int, damit der von int Datentyp lesen kann
            sb.Append(separator);

            return sb.ToString();
        }

        public static TBaseModule FromString(string Module)
        {
            if (!string.IsNullOrEmpty(Module))
            {
                string[] fields = Module.Split(new string[] { ";?#+#?;" }, StringSplitOptions.None);

                // Six parts is exactly what ToString produces; a field whose text contains the
                // separator changes the count and gives null. Enum.Parse reads the numeric type
                // text and throws on text it cannot parse. TableName is taken from the string, not
                // from TTableModuleMapper.
                if (fields != null && fields.Length == 6)
                {
                    return new TBaseModule() { InternalName = fields[0], TableName = fields[1], DisplayName = fields[2], Description = fields[3], Type = (enModuleType)Enum.Parse(typeof(enModuleType), fields[4]) };
                }

            }

            return null;
        }

        public TBaseModule(string InternalName)
        {
            this.InternalName = InternalName;
            this.TableName = TTableModuleMapper.GetTableName(InternalName);
        }

        protected TBaseModule()
        {

        }
    }
}
