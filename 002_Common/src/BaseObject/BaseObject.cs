/*
 * Classes that carry datasets, GUI state and appointment data between the parts of the program.
 * The dataset classes each write themselves to an AltSerializer in a fixed field order and read
 * back in exactly that order. A dataset writes its tables, a table writes its columns, rows and
 * commands, and each row tags every value with a one-byte type. Any change to one Serialize must
 * be matched at the same position in the paired Deserialize, or every later read shifts. The GUI
 * classes hold request, modify and module-state data, and TAnnahmeDispoTermin travels as a single
 * string through the transport helper.
 */
namespace Common.BaseObject
{
    using Common.Supervisor.BaseObject;
    using DavidUtil;
    using System;
    using System.Collections;
    using System.Data;
    using System.Collections.Generic;
    using System.Linq;
    using AltSerialize;
    using DavidHelperUtil;
    using Common.Constants;
    using DavidDiagnostics.DavidTrace;
    using Common.Supervisor.BaseDataset;

    #region Dataset

    /// <summary>
    /// Metadata for one column of a transported table. The wire format is fixed by Serialize and
    /// Deserialize below, which must stay in step. The property-backed flags IsStandardSorting and
    /// IsLookupHelperExtended sit between and after the two list blocks in the stream, not next to
    /// the other booleans.
    /// </summary>
    [Serializable]
    public class TTransportDataColumn
    {
        public string ColumnName;
        public bool isSelectionColumn;
        public bool IsDecimalPlacesPreisColumn;
        public bool IsDecimalPlacesMengeColumn;
        public int ColumnLength;
        public bool Obligation;
        public bool IsStandardSorting { get; set; }
        public bool IsLookupHelperExtended { get; set; }

        public enColumnGUIState ColumnGuiState;
        public string IDColumnName;
        public string IDFilterColumnName;
        public string IDColumnTable;
        public string SearchValue;
        public string ColumnModulName;
        public string ColumnSearchName;
        public bool AlwaysEdit;
        public TLookupList LookupList;
        public IList<TGenericComboBoxItem> ComboBoxItems;
        public enColumnTypes ColumnType;
        public enSyncFlagg SyncFlagg;
        public enLocation Location;

        /// <summary>
        /// Writes the column as a flat sequence with no field names or version marker. The reader
        /// depends only on position, so the order here is the format.
        /// </summary>
        public void Serialize(AltSerializer writer)
        {
            writer.Write(ColumnName);
            writer.Write(isSelectionColumn);
            writer.Write(IsDecimalPlacesPreisColumn);
            writer.Write(IsDecimalPlacesMengeColumn);
            writer.Write(ColumnModulName);
            writer.Write(ColumnSearchName);
            writer.Write(ColumnLength);
            writer.Write(Obligation);
            // Each enum travels as a single byte, so its values must stay within 0..255 to survive
            // the round trip.
            writer.Write((byte)ColumnGuiState);
            writer.Write(IDColumnName);
            writer.Write(IDColumnTable);
            writer.Write(IDFilterColumnName);
            writer.Write((byte)ColumnType);
            writer.Write((byte)SyncFlagg);
            writer.Write((byte)Location);
            writer.Write(AlwaysEdit);
            // Lists are written as an int count followed by the items. A null list is written as
            // count 0, the same as an empty one.
            if (LookupList != null)
            {
                writer.Write(LookupList.Count);
                foreach (TLookupItem item in LookupList)
                {
                    // Each lookup item is written as two ints and two strings, in the order
                    // Deserialize reads them.
                    writer.Write(item.GroupEnum);
                    writer.Write(item.GroupIndex);
                    writer.Write(item.Text);
                    writer.Write(item.Beschreibung);
                }
            }
            else
            {
                writer.Write((int)0);
            }
            writer.Write(IsStandardSorting);
            if (ComboBoxItems != null)
            {
                writer.Write(ComboBoxItems.Count);
                foreach (var item in ComboBoxItems)
                {
                    // The key is an object of any type, so the transport helper turns it into a
                    // string first. The display text is written as a plain string after it.
                    writer.Write(TDavidTransportHelper.SerializeToString(item.Key, false));
                    writer.Write(item.TextValue);
                }
            }
            else
            {
                writer.Write((int)0);
            }
            writer.Write(IsLookupHelperExtended);
        }

        /// <summary>
        /// Rebuilds a column by reading fields in the same order Serialize wrote them, into a fresh
        /// instance.
        /// </summary>
        public static TTransportDataColumn Deserialize(AltSerializer reader)
        {

            TTransportDataColumn ret = new TTransportDataColumn();

            ret.ColumnName = reader.ReadString();
            ret.isSelectionColumn = reader.ReadBool();
            ret.IsDecimalPlacesPreisColumn = reader.ReadBool();
            ret.IsDecimalPlacesMengeColumn = reader.ReadBool();
            ret.ColumnModulName = reader.ReadString();
            ret.ColumnSearchName = reader.ReadString();
            ret.ColumnLength = reader.ReadInt32();
            ret.Obligation = reader.ReadBool();
            ret.ColumnGuiState = (enColumnGUIState)reader.ReadByte();
            ret.IDColumnName = reader.ReadString();
            ret.IDColumnTable = reader.ReadString();
            ret.IDFilterColumnName = reader.ReadString();
            ret.ColumnType = (enColumnTypes)reader.ReadByte();
            ret.SyncFlagg = (enSyncFlagg)reader.ReadByte();
            ret.Location = (enLocation)reader.ReadByte();
            ret.AlwaysEdit = reader.ReadBool();
            // A count of 0 leaves LookupList null. A column written with an empty list therefore
            // comes back with null, and readers of LookupList must check for null.
            int lookupListCount = reader.ReadInt32();
            if (lookupListCount > 0)
            {
                ret.LookupList = new TLookupList();
                for (int i = 0; i < lookupListCount; i++)
                {

                    TLookupItem li = new TLookupItem();
                    li.GroupEnum = reader.ReadInt32();
                    li.GroupIndex = reader.ReadInt32();
                    li.Text = reader.ReadString();
                    li.Beschreibung = reader.ReadString();
                    ret.LookupList.Add(li);
                }
            }
            ret.IsStandardSorting = reader.ReadBool();
            int comboCount = reader.ReadInt32();
            // As with the lookup list, a zero count leaves ComboBoxItems null rather than empty.
            if (comboCount > 0)
            {
                ret.ComboBoxItems = new List<TGenericComboBoxItem>();
                for (int i = 0; i < comboCount; i++)
                {
                    // C# evaluates arguments left to right, so the key string is read before the
                    // text string. This matches the order in which Serialize wrote them.
                    ret.ComboBoxItems.Add(new TGenericComboBoxItem(TDavidTransportHelper.DeserializeFromString(reader.ReadString()), reader.ReadString()));
                }
            }
            ret.IsLookupHelperExtended = reader.ReadBool();
            return ret;
        }
    }

    /// <summary>
    /// Top-level transport form of a dataset: name, root table name, two status bytes, then the
    /// tables and the relations between them.
    /// </summary>
    [Serializable]
    public class TTransportDataSet
    {
        public string DataSetName;
        public string RootTableName;
        public TTRansportTable[] TransportTables;
        public TTransportDataRelation[] TransportRelations;
        public enSyncFlagg SyncFlagg;
        public enLocation Location;


        /// <summary>
        /// Reads the header fields, then the table block, then the relation block. Each block is an
        /// int count followed by that many entries.
        /// </summary>
        public static TTransportDataSet Deserialize(AltSerializer reader)
        {
            TTransportDataSet transportDataSet = new TTransportDataSet();

            transportDataSet.DataSetName = reader.ReadString();
            transportDataSet.RootTableName = reader.ReadString();
            transportDataSet.SyncFlagg = (enSyncFlagg)reader.ReadByte();
            transportDataSet.Location = (enLocation)reader.ReadByte();

            int transportTableCount = reader.ReadInt32();
            // With a count of 0 the array is left null. Code using TransportTables after
            // deserialization must allow for null.
            if (transportTableCount > 0)
            {
                List<TTRansportTable> tables = new List<TTRansportTable>();
                for (int i = 0; i < transportTableCount; i++)
                {
                    tables.Add(TTRansportTable.Deserialize(reader));
                }
                transportDataSet.TransportTables = tables.ToArray();
            }

            int transportRelationCount = reader.ReadInt32();
            if (transportRelationCount > 0)
            {
                List<TTransportDataRelation> relations = new List<TTransportDataRelation>();
                for (int i = 0; i < transportRelationCount; i++)
                {
                    relations.Add(TTransportDataRelation.Deserialize(reader));
                }
                transportDataSet.TransportRelations = relations.ToArray();
            }

            return transportDataSet;
        }

        /// <summary>
        /// Mirrors Deserialize. A null array and an empty array both produce a count of 0. For
        /// example, TransportTables = new TTRansportTable[0] is written as 0 and is read back as
        /// null.
        /// </summary>
        public void Serialize(AltSerializer writer)
        {
            writer.Write(DataSetName);
            writer.Write(RootTableName);
            writer.Write((byte)SyncFlagg);
            writer.Write((byte)Location);
            // trcount starts at 0 so the null branch writes the same zero count the reader
            // expects.
            int trcount = 0;
            if (TransportTables != null)
            {
                trcount = TransportTables.Length;
                writer.Write(trcount);

                for (int i = 0; i < trcount; i++)
                {
                    TransportTables[i].Serialize(writer);
                }
            }
            else
                writer.Write(trcount);

            int rcount = 0;
            if (TransportRelations != null)
            {
                rcount = TransportRelations.Length;
                writer.Write(rcount);

                for (int i = 0; i < rcount; i++)
                {
                    TransportRelations[i].Serialize(writer);
                }
            }
            else
                writer.Write(rcount);
        }
    }

    /// <summary>
    /// One transported row: its key, two status bytes and the column values in Data. Values are
    /// stored by position, following the parent table's columns.
    /// </summary>
    [Serializable]
    public class TTransportRow
    {
        public long PrimaryKey;
        public enSyncFlagg SyncFlagg;
        public enLocation Location;

        public object[] Data;

        /// <summary>
        /// Reads exactly parentTbl.ColumnCount values, each preceded by a one-byte type tag. The
        /// parent's ColumnCount must therefore already be set and must equal the Data.Length the
        /// writer used.
        /// </summary>
        public static TTransportRow Deserialize(AltSerializer reader, TTRansportTable parentTbl)
        {
            TTransportRow result = new TTransportRow();

            result.PrimaryKey = reader.ReadInt64();
            result.SyncFlagg = (enSyncFlagg)reader.ReadByte();
            result.Location = (enLocation)reader.ReadByte();

            List<object> data = new List<object>();
            for (int i = 0; i < parentTbl.ColumnCount; i++)
            {
                object value = null;
                // The tag alone decides how many bytes follow. DbNull has no payload, and an
                // unrecognised tag reads nothing and stores null.
                enColumnTypes columnType = (enColumnTypes)(reader.ReadByte());
                switch (columnType)
                {
                    case enColumnTypes.Boolean:
                        value = reader.ReadBool();
                        break;
                    case enColumnTypes.Binary:
                        // Binary values carry their own length. For example, tag Binary, int 3,
                        // then 3 bytes gives a 3-byte array.
                        int cnt = reader.ReadInt32();
                        value = reader.ReadBytes(cnt);
                        break;
                    case enColumnTypes.DataTime:
                        value = reader.ReadDateTime();
                        break;
                    case enColumnTypes.Double:
                        value = reader.ReadDouble();
                        break;
                    case enColumnTypes.Int16:
                        value = reader.ReadInt16();
                        break;
                    case enColumnTypes.Int32:
                        value = reader.ReadInt32();
                        break;
                    case enColumnTypes.Int64:
                        value = reader.ReadInt64();
                        break;
                    case enColumnTypes.String:
                        value = reader.ReadString();
                        break;
                    case enColumnTypes.DbNull:
                        value = DBNull.Value;
                        break;
                    case enColumnTypes.Guid:
                        value = reader.ReadGuid();
                        break;
                }
                data.Add(value);
            }
            result.Data = data.ToArray();


            return result;
        }

        /// <summary>
        /// Writes the key and status bytes, then each element of Data as a type tag plus payload.
        /// The element count itself is not written, because the reader takes it from the parent
        /// table.
        /// </summary>
        public void Serialize(AltSerializer writer, TTRansportTable parentTbl)
        {
            writer.Write(PrimaryKey);
            writer.Write((byte)SyncFlagg);
            writer.Write((byte)Location);

            for (int i = 0; i < Data.Length; i++)
            {
                object tmp = Data[i];

                // Null and DBNull both become a DbNull tag with no payload. Either one is read
                // back as DBNull.Value, so a null in Data does not survive as null.
                if (tmp == null)
                    writer.Write((byte)enColumnTypes.DbNull);
                else if (tmp is DBNull)
                    writer.Write((byte)enColumnTypes.DbNull);
                else if (tmp is byte[])
                {
                    byte[] bytes = (byte[])tmp;
                    writer.Write((byte)enColumnTypes.Binary);
                    writer.Write(bytes.Length);
                    writer.Write(bytes, 0, bytes.Length);
                }
                else if (tmp is string)
                {
                    writer.Write((byte)enColumnTypes.String);
                    writer.Write((string)tmp);
                }
                else if (tmp is int)
                {
                    writer.Write((byte)enColumnTypes.Int32);
                    writer.Write((int)tmp);
                }
                else if (tmp is short)
                {
                    writer.Write((byte)enColumnTypes.Int16);
                    writer.Write((short)tmp);
                }
                else if (tmp is Boolean)
                {
                    writer.Write((byte)enColumnTypes.Boolean);
                    writer.Write((bool)tmp);
                }
                else if (tmp is double)
                {
                    writer.Write((byte)enColumnTypes.Double);
                    writer.Write((double)tmp);
                }
                else if (tmp is DateTime)
                {
                    writer.Write((byte)enColumnTypes.DataTime);
                    writer.Write((DateTime)tmp);
                }
                else if (tmp is long)
                {
                    writer.Write((byte)enColumnTypes.Int64);
                    writer.Write((long)tmp);
                }
                else if (tmp is Guid)
                {
                    writer.Write((byte)enColumnTypes.Guid);
                    writer.Write((Guid)tmp);
                }
            }
        }
    }

    /// <summary>
    /// One transported table: view and search settings, sync state, selection, filter values,
    /// optional privileges, column and primary-key column metadata, rows, commands, and trailing
    /// display flags. Serialize and Deserialize define its byte layout.
    /// </summary>
    [Serializable]
    public class TTRansportTable
    {

        public bool LimitTableSize;
        public bool ForceServerSearch;
        public bool ResetFilter;
        public bool IsViewTable;
        public string ViewRefenceTableName;
        public bool QuickEditMode;
        public bool QuickSearch;
        public string TableName;
        /// <summary>
        /// ColumnCount, not TransportColumns.Length, tells TTransportRow.Deserialize how many
        /// values each row holds. It must match the width of the rows' Data arrays.
        /// </summary>
        public int ColumnCount;
        /// <summary>
        /// RowCount is its own field. The row block carries a separate count taken from
        /// TransportRows.
        /// </summary>
        public int RowCount;
        public enRelationAction RelationAction;
        public enLocation Location;
        public enTableSyncCommand TableSyncCommand;
        public enSyncFlagg SyncFlagg;
        public string PersistentParameterList;
        public string NonpersistentParameterList;
        public long SelectedRowID;
        public string SelectedColumn = null;
        public bool DescendingSortOrder;
        public bool IsSelectFirstRowAfterAutomaticSort { get; set; }
        public int Deepth;

        /// <summary>
        /// Never null for a table built here: the constructor creates it and Deserialize replaces
        /// it with a filled dictionary. Serialize enumerates it without a null check.
        /// </summary>
        public Dictionary<string, FilterValue> FilterValues { get; private set; }

        /// <summary>
        /// Reads scalar settings, filter values, depth, the optional privileges, columns,
        /// primary-key columns, rows and commands, then the trailing fields. The order is the same
        /// as in Serialize.
        /// </summary>
        public static TTRansportTable Deserialize(AltSerializer reader)
        {
            TTRansportTable result = new TTRansportTable();

            result.LimitTableSize = reader.ReadBool();
            result.ForceServerSearch = reader.ReadBool();
            result.ResetFilter = reader.ReadBool();
            result.IsViewTable = reader.ReadBool();
            result.ViewRefenceTableName = reader.ReadString();
            result.QuickEditMode = reader.ReadBool();
            result.QuickSearch = reader.ReadBool();
            result.TableName = reader.ReadString();
            // ColumnCount is read here, well before the row block. It must be set on result before
            // TTransportRow.Deserialize(reader, result) runs.
            result.ColumnCount = reader.ReadInt32();
            result.RowCount = reader.ReadInt32();
            result.RelationAction = (enRelationAction)reader.ReadByte();
            result.Location = (enLocation)reader.ReadByte();
            result.TableSyncCommand = (enTableSyncCommand)reader.ReadByte();
            result.SyncFlagg = (enSyncFlagg)reader.ReadByte();
            result.SelectedRowID = reader.ReadInt64();
            result.SelectedColumn = reader.ReadString();
            result.DescendingSortOrder = reader.ReadBool();

            // Each filter entry is a column name followed by a FilterValue in its own packed form.
            // Dictionary.Add throws if the same column name appears twice in the stream.
            int filterValueCount = reader.ReadInt32();
            result.FilterValues = new Dictionary<string, FilterValue>();
            for (int i = 0; i < filterValueCount; i++)
            {
                string column = reader.ReadString();
                FilterValue value = FilterValue.Unpack(reader);
                result.FilterValues.Add(column, value);
            }

            result.Deepth = reader.ReadInt32();
            // A boolean flag says whether a privileges block follows. If it is false,
            // TablePrivileges stays null.
            if (reader.ReadBool())
            {
                result.TablePrivileges = TTransportTablePrivileges.Deserialize(reader);
            }

            // Regular columns and primary-key columns use the same column format in two separate
            // counted blocks. A zero count leaves the array null.
            int columnCount = reader.ReadInt32();
            if (columnCount > 0)
            {
                List<TTransportDataColumn> columns = new List<TTransportDataColumn>();
                for (int i = 0; i < columnCount; i++)
                {
                    columns.Add(TTransportDataColumn.Deserialize(reader));
                }
                result.TransportColumns = columns.ToArray();
            }

            int pkColumnCount = reader.ReadInt32();
            if (pkColumnCount > 0)
            {
                List<TTransportDataColumn> pkColumns = new List<TTransportDataColumn>();
                for (int i = 0; i < pkColumnCount; i++)
                {
                    pkColumns.Add(TTransportDataColumn.Deserialize(reader));
                }
                result.PrimaryKeyColumns = pkColumns.ToArray();
            }

            int rowCount = reader.ReadInt32();
            if (rowCount > 0)
            {
                List<TTransportRow> rows = new List<TTransportRow>();
                for (int i = 0; i < rowCount; i++)
                {
                    // Each row is read with this table as its parent, which supplies the
                    // ColumnCount set earlier.
                    rows.Add(TTransportRow.Deserialize(reader, result));
                }
                result.TransportRows = rows.ToArray();
            }

            int commandCount = reader.ReadInt32();
            if (commandCount > 0)
            {
                List<TBaseDataTableTransportCommand> commands = new List<TBaseDataTableTransportCommand>();
                for (int i = 0; i < commandCount; i++)
                {
                    commands.Add(TBaseDataTableTransportCommand.Deserialize(reader));
                }
                result.TransportCommands = commands.ToArray();
            }

            result.IsSelectFirstRowAfterAutomaticSort = reader.ReadBool();
            result.PersistentParameterList = reader.ReadString();
            result.NonpersistentParameterList = reader.ReadString();
            result.TreeViewMode = reader.ReadBool();
            result.ShowGroupBox = reader.ReadBool();
            // NewButtons travels as one helper-produced string. The cast throws
            // InvalidCastException if that string decodes to anything other than a
            // Dictionary<string, string>.
            result.NewButtons = (Dictionary<string, string>)TDavidTransportHelper.DeserializeFromString(reader.ReadString());
            result.UseRootWahrung = reader.ReadBool();

            return result;
        }

        /// <summary>
        /// Writes every field in the same order Deserialize reads it. Each optional part is
        /// preceded by a flag or a count so the reader knows what follows.
        /// </summary>
        public void Serialize(AltSerializer writer)
        {
            writer.Write(LimitTableSize);
            writer.Write(ForceServerSearch);
            writer.Write(ResetFilter);
            writer.Write(IsViewTable);
            writer.Write(ViewRefenceTableName);
            writer.Write(QuickEditMode);
            writer.Write(QuickSearch);
            writer.Write(TableName);
            writer.Write(ColumnCount);
            writer.Write(RowCount);
            writer.Write((byte)RelationAction);
            writer.Write((byte)Location);
            writer.Write((byte)TableSyncCommand);
            writer.Write((byte)SyncFlagg);
            writer.Write(SelectedRowID);
            writer.Write(SelectedColumn);
            writer.Write(DescendingSortOrder);
            // FilterValues must not be null here. The constructor guarantees that for tables
            // created in code.
            int filterValueCount = FilterValues.Count;
            writer.Write(filterValueCount);
            foreach (KeyValuePair<String, FilterValue> pair in FilterValues)
            {
                writer.Write(pair.Key);
                pair.Value.Pack(writer);
            }
            writer.Write(this.Deepth);
            // The flag true is followed by the privileges payload, and false is written alone.
            // This matches the reader's ReadBool check.
            if (this.TablePrivileges != null)
            {
                writer.Write(true);
                this.TablePrivileges.Serialize(writer);
            }
            else
            {
                writer.Write(false);
            }

            // As in the dataset, a null array is written as count 0. On reading, a zero count
            // gives null again.
            int tcCount = 0;
            if (TransportColumns != null)
            {
                tcCount = TransportColumns.Length;
                writer.Write(tcCount);
                for (int i = 0; i < tcCount; i++)
                {
                    TransportColumns[i].Serialize(writer);
                }
            }
            else
                writer.Write(tcCount);

            int pkcCount = 0;
            if (PrimaryKeyColumns != null)
            {
                pkcCount = PrimaryKeyColumns.Length;
                writer.Write(pkcCount);
                for (int i = 0; i < pkcCount; i++)
                {
                    PrimaryKeyColumns[i].Serialize(writer);
                }
            }
            else
                writer.Write(pkcCount);

            int rowCount = 0;
            if (TransportRows != null)
            {
                rowCount = TransportRows.Length;
                writer.Write(rowCount);
                for (int i = 0; i < rowCount; i++)
                {
                    // Passes this table as the parent, matching how the reader supplies the table
                    // when rebuilding each row.
                    TransportRows[i].Serialize(writer, this);
                }
            }
            else
                writer.Write(rowCount);

            int commandCount = 0;
            if (TransportCommands != null)
            {
                commandCount = TransportCommands.Length;
                writer.Write(commandCount);
                for (int i = 0; i < commandCount; i++)
                {
                    TransportCommands[i].Serialize(writer);
                }
            }
            else
                writer.Write(commandCount);
            writer.Write(IsSelectFirstRowAfterAutomaticSort);
            writer.Write(PersistentParameterList);
            writer.Write(NonpersistentParameterList);
            writer.Write(TreeViewMode);
            writer.Write(ShowGroupBox);
            // The dictionary is turned into a single string by the transport helper. The reader
            // casts its result back to Dictionary<string, string>.
            writer.Write(TDavidTransportHelper.SerializeToString(NewButtons));
            writer.Write(UseRootWahrung);
        }

        /// <summary>
        /// Creating the dictionary here lets Serialize run on a freshly built table without a null
        /// check on FilterValues.
        /// </summary>
        public TTRansportTable()
        {
            this.FilterValues = new Dictionary<string, FilterValue>();
        }

        /// <summary>
        /// Starts as an empty dictionary, so a new table writes an empty map rather than relying on
        /// how the helper treats null.
        /// </summary>
        public Dictionary<string, string> NewButtons = new Dictionary<string, string>();

        public bool TreeViewMode;
        public bool ShowGroupBox;
        public enRowSyncCommand[] RowSyncCommands;
        public TTransportTablePrivileges TablePrivileges;
        public TTransportRow[] TransportRows;
        public TTransportDataColumn[] TransportColumns;
        public TTransportDataColumn[] PrimaryKeyColumns;
        public TBaseDataTableTransportCommand[] TransportCommands;
        public bool UseRootWahrung;
    }

    #endregion



    #region GUI-Transportklassen

    /// <summary>
    /// ArrayList-based list of modify commands. Its Add overload is private, so outside code cannot
    /// use it to add through this type.
    /// </summary>
    public class TDocModifyList : ArrayList
    {

        public TDocCommandModifyDocument[] PackObjects()
        {

            return null;
        }

        public void UnpackObject(TDocCommandModifyDocument modDok)
        {

        }

        /// <summary>
        /// A null argument is replaced by a new default command. The object actually stored is
        /// returned so the caller can fill it in.
        /// </summary>
        private TDocCommandModifyDocument Add(TDocCommandModifyDocument modDok)
        {

            TDocCommandModifyDocument tmp = modDok;
            if (tmp == null)
                tmp = new TDocCommandModifyDocument();
            base.Add(tmp);
            return tmp;
        }

    }



    /// <summary>
    /// ArrayList-based list of error entries, shaped like TDocModifyList.
    /// </summary>
    public class TDocErrorReturnList : ArrayList
    {

        public TDocErrorReturn[] PackObjects()
        {

            return null;
        }

        public void UnpackObject(TDocErrorReturn errorRet)
        {

        }

        /// <summary>
        /// Substitutes a new empty TDocErrorReturn for null and returns the stored instance.
        /// </summary>
        private TDocErrorReturn Add(TDocErrorReturn errorRet)
        {

            TDocErrorReturn tmp = errorRet;
            if (tmp == null)
                tmp = new TDocErrorReturn();
            base.Add(tmp);
            return tmp;
        }

    }


    /// <summary>
    /// Parameters of a document request: target key, kind, command, source, window offset and mode,
    /// plus one column and value pair.
    /// </summary>
    [Serializable]
    public class TDocCommandRequestDocument
    {

        public int PrimaryKey;
        public enDokRequestKind DocRequestKind;
        public enDokRequestCommand DocRequestCommand;
        public enDokRequestSource DocRequestSource;
        public int WindowOffset;
        public enDokRequestWindowMode DocRequestWindowMode;
        public bool ServerInjected;
        public string Column;
        public string Value;

    }



    [Serializable]
    public class TDocCommandStoreDocument
    {

        public int DocStoreCommand;
    }



    /// <summary>
    /// One modify instruction for a map and key. It carries a free parameter string and two int and
    /// string value pairs whose meaning depends on Command.
    /// </summary>
    [Serializable]
    public class TDocCommandModifyDocument
    {

        public string MapName;
        public int PrimaryKey;
        public enDokModifyDocumentCommand Command;
        public string Param;
        public int ValueI1;
        public string ValueS1;
        public int ValueI2;
        public string ValueS2;
    }



    [Serializable]
    public class TDocErrorReturn
    {
    }



    /// <summary>
    /// Data passed between frames: a command, a field with string and int values, source and
    /// destination module names, a return command and the selected row.
    /// </summary>
    [Serializable]
    public class TDocInterFrameExchangeInfo
    {

        public enDokInterchangeCommand Command;
        public string FieldName;
        public string ValueS;
        public int ValueI;
        public string ReturnCommand;
        public string SourceModul;
        public string DestinationModul;
        public int SelectedRow;

    }



    /// <summary>
    /// Working form of the process header, holding list objects. Pack turns it into the array-based
    /// TTransportProcessHeader, and Unpack reads one back.
    /// </summary>
    [Serializable]
    public class TBaseObjectProcessHeader
    {

        public TDocCommandRequestDocument RequestDocument;
        public TDocModifyList ModifyCommands;
        public TDocGuiElementList GuielementList;
        public TModulStateList SubModuleStates;
        public TDocInterFrameExchangeInfo[] InterFrameExchangeInfo;
        public TDocErrorReturnList ErrorReturnList;

        /// <summary>
        /// Creates the request document and three lists. GuielementList and InterFrameExchangeInfo
        /// are left null.
        /// </summary>
        public TBaseObjectProcessHeader()
        {
            RequestDocument = new TDocCommandRequestDocument();
            SubModuleStates = new TModulStateList();
            ModifyCommands = new TDocModifyList();
            ErrorReturnList = new TDocErrorReturnList();
        }

        public TTransportProcessHeader Pack()
        {
            // RequestDocument is passed by reference, so both headers share one object. The arrays
            // come from each list's PackObjects, and GuiElements and InterFrameExchangeInfo are
            // not set on the result.
            return new TTransportProcessHeader() { RequestDocument = RequestDocument, SubModuleStates = SubModuleStates.PackObjects(), ModifyCommands = ModifyCommands.PackObjects(), ErrorReturn = ErrorReturnList.PackObjects() };
        }

        public void Unpack(TTransportProcessHeader trans)
        {
            // Takes the request document by reference from trans rather than copying it.
            RequestDocument = trans.RequestDocument;

            // Recreates any list that is null, so the header always ends with usable list objects
            // after Unpack.
            if (SubModuleStates == null)
                SubModuleStates = new TModulStateList();
            if (ModifyCommands == null)
                ModifyCommands = new TDocModifyList();
            if (ErrorReturnList == null)
                ErrorReturnList = new TDocErrorReturnList();

            // A null array in trans counts as length zero, so a header with missing arrays does
            // not throw in these loops.
            for (int i = 0; i < (trans.SubModuleStates?.Length ?? 0); i++)
            {
                TModulState state = trans.SubModuleStates[i];
            }
            for (int i = 0; i < (trans.ModifyCommands?.Length ?? 0); i++)
            {
                TDocCommandModifyDocument Modify = trans.ModifyCommands[i];

            }
            for (int i = 0; i < (trans.ErrorReturn?.Length ?? 0); i++)
            {
                TDocErrorReturn Error = trans.ErrorReturn[i];
            }
        }

        /// <summary>
        /// Only builds the state. It is not added to SubModuleStates, so the caller must Add it if
        /// it should be kept.
        /// </summary>
        public TModulState CreateSubModulState(string MapName)
        {
            return new TModulState() { MapName = MapName };
        }

        /// <summary>
        /// Returns a new command that is not placed in ModifyCommands.
        /// </summary>
        public TDocCommandModifyDocument CreateModifyCommand()
        {

            return new TDocCommandModifyDocument();
        }

    }



    /// <summary>
    /// ArrayList of module states, looked up by MapName in UnpackObject.
    /// </summary>
    public class TModulStateList : ArrayList
    {

        /// <summary>
        /// A null argument is replaced by a new default TModulState, and the stored instance is
        /// returned.
        /// </summary>
        public TModulState Add(TModulState state)
        {

            TModulState tmp = state;
            if (tmp == null)
                tmp = new TModulState();
            base.Add(tmp);
            return tmp;
        }

        public TModulState[] PackObjects()
        {

            return null;
        }

        /// <summary>
        /// Merges an incoming state into the list by MapName. It copies only AllowSubedit, Art and
        /// AutoSubedit, and leaves all other fields of the existing entry unchanged.
        /// </summary>
        public void UnpackObject(TModulState state)
        {

            foreach (TModulState existing in this)
            {
                // String equality here is ordinal and case-sensitive. Every entry with a matching
                // MapName is updated, and if none match nothing is added. A null state throws once
                // the list has at least one entry.
                if (existing.MapName == state.MapName)
                {

                    existing.AllowSubedit = state.AllowSubedit;
                    existing.Art = state.Art;
                    existing.AutoSubedit = state.AutoSubedit;
                }

            }
        }

    }

    public class TTransportState
    {

    }

    /// <summary>
    /// GUI state of one module: map, caption, filter, selection, window, edit and N-to-N settings,
    /// plus a private list of column names to transmit.
    /// </summary>
    [Serializable]
    public class TModulState
    {

        public string MapName;
        public string OriginalTableName;
        public string Caption;
        public string FilterString;
        public int SelectedRow;
        public string SelectColumn;
        public string SelectedValue;
        public enDokModulArt Art;
        public int FormState;
        public int Offset;
        public enDokStateModifyCommand StateUpdateCommand;
        public bool ExternalEdit;
        public bool AllowSubedit;
        public string MasterFilterColumn;
        public int WindowSize;
        public string LastSQLString;
        public bool AutoSubedit;
        public bool ExcludeFromNew;
        public bool FieldChanged;
        /// <summary>
        /// Names of the columns to transmit. An empty list means HasColumnList returns false.
        /// </summary>
        private ArrayList ColumnsToTransmit;
        public int NToNMode;
        public string NToNName;
        public int NToNPairID;



        /// <summary>
        /// Copies the scalar fields from stat. ColumnsToTransmit and the three NToN fields are not
        /// copied, so use AssignColumnsToTransmit for the column list.
        /// </summary>
        public void Assign(TModulState stat)
        {

            AllowSubedit = stat.AllowSubedit;
            Art = stat.Art;
            AutoSubedit = stat.AutoSubedit;
            Caption = stat.Caption;
            ExcludeFromNew = stat.ExcludeFromNew;
            ExternalEdit = stat.ExternalEdit;
            FieldChanged = stat.FieldChanged;
            FilterString = stat.FilterString;
            FormState = stat.FormState;
            LastSQLString = stat.LastSQLString;
            MapName = stat.MapName;
            MasterFilterColumn = stat.MasterFilterColumn;
            Offset = stat.Offset;
            OriginalTableName = stat.OriginalTableName;
            SelectColumn = stat.SelectColumn;
            SelectedRow = stat.SelectedRow;
            SelectedValue = stat.SelectedValue;
            StateUpdateCommand = stat.StateUpdateCommand;
            WindowSize = stat.WindowSize;
        }

        public TModulState()
        {
            // Creates the column list so AddColumnToTransmit, ColumnsCount and IsInColumnList work
            // on a new state without null checks.
            ColumnsToTransmit = new ArrayList();
        }



        /// <summary>
        /// Takes the other state's list by reference, so the two states share one list afterwards.
        /// A column added through either one shows up in both.
        /// </summary>
        public void AssignColumnsToTransmit(TModulState state)
        {

            ColumnsToTransmit = state.ColumnsToTransmit;
        }



        public void AddColumnToTransmit(string ColumnName)
        {

            ColumnsToTransmit.Add(ColumnName);
        }



        public int ColumnsCount()
        {

            return ColumnsToTransmit.Count;
        }



        /// <summary>
        /// True once at least one column has been added.
        /// </summary>
        public bool HasColumnList()
        {
            if (ColumnsToTransmit.Count > 0)
                return true;
            else
                return false;
        }



        /// <summary>
        /// Linear ordinal, case-sensitive search, so "Name" does not match "name". Duplicates can
        /// exist because AddColumnToTransmit does not check for them.
        /// </summary>
        public bool IsInColumnList(string ColumnName)
        {
            foreach (string compareStr in ColumnsToTransmit)
            {
                if (compareStr == ColumnName)
                    return true;
            }
            return false;
        }

    }

    #endregion



    #region Klassen für den Datenbankserver(BaseObject)

    /// <summary>
    /// Array-based header used for transport. It carries the same request document as
    /// TBaseObjectProcessHeader, with the lists flattened to arrays.
    /// </summary>
    [Serializable]
    public class TTransportProcessHeader
    {
        public TDocCommandRequestDocument RequestDocument;
        public TDocCommandModifyDocument[] ModifyCommands;
        public TDocGuiElement[] GuiElements;
        public TModulState[] SubModuleStates;
        public TDocInterFrameExchangeInfo[] InterFrameExchangeInfo;
        public TDocErrorReturn[] ErrorReturn;


        /// <summary>
        /// NonSerialized keeps this list out of serialized output, so commands collected in it do
        /// not travel with the header.
        /// </summary>
        [NonSerialized]
        private ArrayList TempModifyCommands;

        public TTransportProcessHeader()
        {
            RequestDocument = new TDocCommandRequestDocument();
            TempModifyCommands = new ArrayList();
        }

        /// <summary>
        /// Records the new command only in TempModifyCommands. The ModifyCommands array is not
        /// changed.
        /// </summary>
        public TDocCommandModifyDocument CreateModifyCommand()
        {
            TDocCommandModifyDocument command = new TDocCommandModifyDocument();
            TempModifyCommands.Add(command);
            return command;
        }


    }

    #endregion

    /// <summary>
    /// Appointment data built around a set of IDs: optional start and end times, minute offsets, an
    /// optional order ID, resources to set and remove, and a resolution in minutes.
    /// </summary>
    [Serializable]
    public class TAnnahmeDispoTermin
    {
        public long[] IDs { get; set; }
        public DateTime? StartTime { get; set; }
        public DateTime? EndTime { get; set; }
        public int? MinuteOffsetStart { get; set; }
        public int? MinuteOffsetEnd { get; set; }
        public long? AuftragID { get; set; }
        /// <summary>
        /// Both resource arrays start empty, so the Set methods can filter the other array without
        /// a null check.
        /// </summary>
        public string[] ResourceIDs { get; set; } = new string[0];
        public string[] ResourceRemoveIDs { get; set; } = new string[0];
        public int ResolutionMinutes { get; set; }

        /// <summary>
        /// Creates a new instance of the <see cref="TAnnahmeDispoTermin"/> class.
        /// </summary>
        public TAnnahmeDispoTermin(params long[] IDs)
        {
            // Duplicates are removed. For example, new TAnnahmeDispoTermin(5, 5, 7) gives IDs [5,
            // 7], and a call with no arguments gives an empty array through params.
            if (IDs != null)
                this.IDs = IDs.Distinct().ToArray();
            else
                this.IDs = new long[0];
        }

        /// <summary>
        /// Replaces ResourceIDs with the distinct, trimmed, non-blank string forms of the inputs. A
        /// null sequence gives an empty array, and ResourceRemoveIDs is then filtered to keep the
        /// two arrays disjoint.
        /// </summary>
        public void SetResourceIDs(IEnumerable<object> ResourceIDs)
        {
            HashSet<string> setResource = new HashSet<string>();
            if (ResourceIDs != null)
                foreach (object objResource in ResourceIDs)
                {
                    // Each object is converted to a string and trimmed before the blank and
                    // duplicate checks. So " A " and "A" count as the same resource, while "a" and
                    // "A" stay distinct.
                    string strResource = TConvertHelper.ToString(objResource, string.Empty).Trim();
                    if (!string.IsNullOrWhiteSpace(strResource))
                        if (!setResource.Contains(strResource))
                            setResource.Add(strResource);
                }
            this.ResourceIDs = setResource.ToArray();
            // Drops from the remove list any ID just set. For example, remove ["A","B"] followed
            // by SetResourceIDs([" A ","C","C"]) leaves ResourceIDs holding A and C and
            // ResourceRemoveIDs holding only B.
            this.ResourceRemoveIDs = this.ResourceRemoveIDs.Where(o => !this.ResourceIDs.Contains(o)).ToArray();
        }

        /// <summary>
        /// Mirror of SetResourceIDs for the remove list. The last call made wins for any ID that
        /// appears in both.
        /// </summary>
        public void SetResourceRemoveIDs(IEnumerable<object> ResourceRemoveIDs)
        {
            HashSet<string> setResource = new HashSet<string>();
            if (ResourceRemoveIDs != null)
                foreach (object objResource in ResourceRemoveIDs)
                {
                    string strResource = TConvertHelper.ToString(objResource, string.Empty).Trim();
                    if (!string.IsNullOrWhiteSpace(strResource))
                        if (!setResource.Contains(strResource))
                            setResource.Add(strResource);
                }
            this.ResourceRemoveIDs = setResource.ToArray();
            // Any ID now marked for removal is dropped from ResourceIDs, so an ID is never left in
            // both arrays by these two methods.
            this.ResourceIDs = this.ResourceIDs.Where(o => !this.ResourceRemoveIDs.Contains(o)).ToArray();
        }


        /// <summary>
        /// The whole object is turned into one string by the transport helper. Deserialize below
        /// reverses this.
        /// </summary>
        public string Serialize()
        {
            return TDavidTransportHelper.SerializeToString(this);
        }

        /// <summary>
        /// Returns false exactly when the string could not be turned into a TAnnahmeDispoTermin;
        /// Termin is then null.
        /// </summary>
        public static bool Deserialize(string SerializedString, out TAnnahmeDispoTermin Termin)
        {
            Termin = Deserialize(SerializedString);
            return Termin != null;
        }

        /// <summary>
        /// Any exception is written to the trace and turned into a null result, including one from
        /// the cast when the string holds a different type. A helper result of null also comes back
        /// as null.
        /// </summary>
        public static TAnnahmeDispoTermin Deserialize(string SerializedString)
        {
            try
            {
                return (TAnnahmeDispoTermin)TDavidTransportHelper.DeserializeFromString(SerializedString);
            }
            catch (Exception ex)
            {
                TTrace.Instance.Write(ex);
                return null;
            }
        }
    }
}
