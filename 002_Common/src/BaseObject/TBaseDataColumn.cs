using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Common.Constants;
using DavidDiagnostics.DavidTrace;

namespace Common.BaseObject
{
    /// <summary>
    /// Base Class für eine Spalte einer Basetabelle
    /// </summary>
    public class TBaseDataColumn
    {
        #region Objekt variablen

        /// <summary>
        /// Wenn sich etwas an der Spalte geändert hat, wird die Sync auf ungleich "none" gesetzt;
        /// Pack setzt sie wieder zurück.
        /// </summary>
        public enSyncFlagg OutgoingSyncFlagg;
        public enSyncFlagg LastIncommingSyncFlagg;

        /// <summary>
        /// gibt an wo die Spalte supportet wird; Local wird nicht übertragen
        /// </summary>
        public enLocation Location;

        public TBaseDataTable ParentBaseDataTable;

        #endregion
        #region Spaltenvariablen

        public DataColumn column;

        /// <summary>
        /// Index der Spalte in ihrer Tabelle
        /// </summary>
        public int idx;

        public string ColumnName
        {
            get { return column.ColumnName; }
        }

        public enColumnGUIState CGuiState;
        public TColumnControl ColumnControl;

        /// <summary>
        /// Die ID-Spalte, zu der diese Textspalte nachschlägt (aus ColumnControl, gesetzt von SetIDLinks).
        /// </summary>
        public TBaseDataColumn lookupHelpColumn;
        public bool IsLookupHelperExtended;

        /// <summary>
        /// Wert der Spalte in der ausgewählten Zeile der Tabelle; null, wenn keine lebende Zeile gewählt ist
        /// </summary>
        public object SelectedValue
        {
            get
            {
                TBaseDataRow row = ParentBaseDataTable.SelectedRow;
                return TBaseObject.IsRowNotDeleted(row) ? row.row[column] : null;
            }
            set
            {
                TBaseDataRow row = ParentBaseDataTable.SelectedRow;
                if (TBaseObject.IsRowNotDeleted(row))
                    row.row[column] = value;
            }
        }

        /// <summary>
        /// Beim Unpack: ein Wert dieser Spalte hat sich geändert; LastOValue hält den alten Wert,
        /// LastValue dessen Text, wenn WatchLastValue gesetzt ist.
        /// </summary>
        public bool ValueChanged;
        public object LastOValue;
        public bool WatchLastValue;
        public string LastValue;

        #endregion

        public void Reset()
        {
            // Only the incoming state is cleared here. The outgoing flag is cleared by Pack.
            LastIncommingSyncFlagg = enSyncFlagg.None;
            ValueChanged = false;
        }

        /// <summary>
        /// Bindet eine DataColumn auf die Basespalte
        /// </summary>
        public void BindDataColumn(DataColumn col)
        {
            column = col;
            idx = col.Ordinal;
            UpdateSync(enSyncFlagg.Add);
        }

        /// <summary>
        /// Updated die syncmatrix; die erste Änderung seit dem letzten Pack meldet SubChange an die Tabelle.
        /// </summary>
        public void UpdateSync(enSyncFlagg syncFlagg)
        {
            if (OutgoingSyncFlagg == enSyncFlagg.None)
                ParentBaseDataTable.UpdateSync(enSyncFlagg.SubChange);
            SyncMatrix mat = new SyncMatrix();
            OutgoingSyncFlagg = mat.Transfer(OutgoingSyncFlagg, syncFlagg);
        }

        /// <summary>
        /// Spalten ohne Prüfmuster haben keine fehlerhaften Zeilen: null.
        /// </summary>
        public DataRow[] VerifyRegex()
        {
            return null;
        }

        #region Pack / Unpack

        public TTransportDataColumn Pack()
        {
            TTransportDataColumn ret = new TTransportDataColumn();
            ret.ColumnName = ColumnName;
            ret.ColumnType = ToColumnType(column.DataType);
            ret.ColumnGuiState = CGuiState;
            ret.IsLookupHelperExtended = IsLookupHelperExtended;
            ret.SyncFlagg = OutgoingSyncFlagg;
            ret.Location = Location;
            if (ColumnControl != null)
            {
                ret.LookupList = ColumnControl.lookupList;
                ret.IDColumnName = ColumnControl.IDColumn;
                ret.IDColumnTable = ColumnControl.IDTable;
            }
            // Packing consumes the pending change.
            OutgoingSyncFlagg = enSyncFlagg.None;
            return ret;
        }

        public void Unpack(TTransportDataColumn transCol)
        {
            CGuiState = transCol.ColumnGuiState;
            IsLookupHelperExtended = transCol.IsLookupHelperExtended;
            Location = transCol.Location;
            LastIncommingSyncFlagg = transCol.SyncFlagg;
            // Auswahlliste und ID-Spalte kommen mit der Spalte; ihr ColumnControl wird bei Bedarf
            // angelegt. SetIDLinks löst die ID-Spalte auf, wenn alle Tabellen da sind.
            if (transCol.LookupList != null || transCol.IDColumnName != null)
            {
                if (ColumnControl == null)
                    ColumnControl = new TColumnControl(null, null);
                ColumnControl.lookupList = transCol.LookupList;
                ColumnControl.IDColumn = transCol.IDColumnName;
                ColumnControl.IDTable = transCol.IDColumnTable;
            }
        }

        public static enColumnTypes ToColumnType(Type DataType)
        {
            if (DataType == typeof(int)) return enColumnTypes.Int32;
            if (DataType == typeof(short)) return enColumnTypes.Int16;
            if (DataType == typeof(long)) return enColumnTypes.Int64;
            if (DataType == typeof(bool)) return enColumnTypes.Boolean;
            if (DataType == typeof(double) || DataType == typeof(decimal) || DataType == typeof(float)) return enColumnTypes.Double;
            if (DataType == typeof(DateTime)) return enColumnTypes.DataTime;
            if (DataType == typeof(byte[])) return enColumnTypes.Binary;
            if (DataType == typeof(Guid)) return enColumnTypes.Guid;
            return enColumnTypes.String;
        }

        public static Type ToDataType(enColumnTypes ColumnType)
        {
            switch (ColumnType)
            {
                case enColumnTypes.Int32: return typeof(int);
                case enColumnTypes.Int16: return typeof(short);
                case enColumnTypes.Int64: return typeof(long);
                case enColumnTypes.Boolean: return typeof(bool);
                case enColumnTypes.Double: return typeof(double);
                case enColumnTypes.DataTime: return typeof(DateTime);
                case enColumnTypes.Binary: return typeof(byte[]);
                case enColumnTypes.Guid: return typeof(Guid);
                default: return typeof(string);
            }
        }

        #endregion
    }

    /// <summary>
    /// Spalten einer Basetabelle nach Spaltenname
    /// </summary>
    public class TBaseColumnList : Dictionary<string, TBaseDataColumn>
    {
        public TBaseDataTable ParentTable;

        /// <summary>
        /// Spalten der gebundenen DataTable; Unpack legt fehlende Spalten hier an.
        /// </summary>
        public DataColumnCollection DataColumns;

        public TBaseDataColumn Get(DataColumn col)
        {
            return col == null ? null : Get(col.ColumnName);
        }

        public TBaseDataColumn Get(string ColumnName)
        {
            TBaseDataColumn col;
            return ColumnName != null && TryGetValue(ColumnName, out col) ? col : null;
        }

        public void Reset()
        {
            foreach (TBaseDataColumn col in Values)
                col.Reset();
        }

        /// <summary>
        /// Bindet eine DataColumn; eine Spalte gleichen Namens wird neu gebunden. Gebundene Spalten
        /// reisen mit (Both), bis sie als Local markiert werden.
        /// </summary>
        public TBaseDataColumn BindDataColumn(DataColumn col)
        {
            TTrace.Instance.Write(EnumTraceLevel.Fine, col.ColumnName);
            TBaseDataColumn baseCol = Get(col);
            if (baseCol == null)
            {
                baseCol = new TBaseDataColumn { ParentBaseDataTable = ParentTable, Location = enLocation.Both };
                Add(col.ColumnName, baseCol);
            }
            baseCol.BindDataColumn(col);
            return baseCol;
        }

        /// <summary>
        /// Die übertragenen Spalten (nicht Local) in der Reihenfolge ihrer Tabelle; beide Seiten
        /// ordnen die Werte einer TTransportRow danach.
        /// </summary>
        public ArrayList CountTransportColumns()
        {
            return new ArrayList(Values.Where(IsTransportColumn).OrderBy(o => o.idx).ToArray());
        }

        /// <summary>
        /// Packt die geänderten übertragenen Spalten.
        /// </summary>
        public TTransportDataColumn[] PackObjects()
        {
            TTrace.Instance.Write();
            return Values.Where(o => IsTransportColumn(o) && o.OutgoingSyncFlagg != enSyncFlagg.None)
                .OrderBy(o => o.idx).Select(o => o.Pack()).ToArray();
        }

        /// <summary>
        /// Legt eine unbekannte Spalte in der DataTable an und übernimmt den Stand der Spalte.
        /// </summary>
        public TBaseDataColumn UnpackObject(TTransportDataColumn transCol)
        {
            TBaseDataColumn baseCol = Get(transCol.ColumnName);
            if (baseCol == null)
            {
                DataColumn col = DataColumns.Contains(transCol.ColumnName)
                    ? DataColumns[transCol.ColumnName]
                    : DataColumns.Add(transCol.ColumnName, TBaseDataColumn.ToDataType(transCol.ColumnType));
                baseCol = new TBaseDataColumn { ParentBaseDataTable = ParentTable, column = col, idx = col.Ordinal };
                Add(col.ColumnName, baseCol);
            }
            baseCol.Unpack(transCol);
            return baseCol;
        }

        /// <summary>
        /// Löst die ID-Spalten der ColumnControls auf (IDTable/IDColumn), sobald alle Tabellen da sind.
        /// </summary>
        public void SetIDLinks()
        {
            foreach (TBaseDataColumn col in Values)
            {
                if (col.ColumnControl != null && !string.IsNullOrEmpty(col.ColumnControl.IDColumn))
                {
                    col.ColumnControl.IDColumnObject = ParentTable.ParentObject.GetColumn(col.ColumnControl.IDTable ?? ParentTable.table.TableName, col.ColumnControl.IDColumn);
                    col.lookupHelpColumn = col.ColumnControl.IDColumnObject;
                }
            }
        }

        private static bool IsTransportColumn(TBaseDataColumn col)
        {
            return col.Location == enLocation.Both || col.Location == enLocation.Remote;
        }
    }

    /// <summary>
    /// Eintrag einer Auswahlliste: Schlüssel und angezeigter Text.
    /// </summary>
    public class TGenericComboBoxItem
    {
        public object Key;
        public string TextValue;

        public TGenericComboBoxItem(object Key, string TextValue)
        {
            this.Key = Key;
            this.TextValue = TextValue;
        }
    }
}
