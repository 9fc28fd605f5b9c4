/*
 * Wraps a System.Data.DataTable and keeps base row and column lists, a selected row, view filters
 * between related tables, sync flags and a transport form in step with it. BindDataTable or Unpack
 * attaches the DataTable, fills BaseRowList and BaseColumnList and subscribes to its row events,
 * which ReciveEvents gates. TraverseTableHirarchie walks the relations once from a starting table
 * and sets each reached table's PrevTable, RelationKind, RelationAction and Deepth. Each
 * assignment to SelectedRow then runs SelectRowActionPart, which, depending on RunLevel, filters
 * the DefaultView of deeper neighbours through UpdateNextTable and so cascades outward. Pack turns
 * the table state into a TTRansportTable and resets the outgoing sync flag. Unpack applies one
 * back and raises the Incomming/IncomingColumnChange flags that ProcessTable later reports to the
 * owning object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Text;
using DavidHelperUtil;
using System.Linq;

namespace Common.BaseObject
{

    /// <summary>
    /// Most state lives in public fields that neighbouring tables read and write directly: a table
    /// reaches other tables through ParentRelations, ChildRelations, PrevTable and NextTables, and
    /// its owning set through ParentObject and ParentDataTableList.
    /// </summary>
    public class TBaseDataTable
    {
        public bool ReciveSubEvents = true;
        public bool IgnoreLookupWithoutCustomizing;
        public bool LimitTableSize;
        public bool ForceServerSearch;
        public bool ResetFilter;
        public string alternateLeistungIDCol = String.Empty;
        public int CustomTableSize;
        public bool QuickEditMode;
        public bool QuickSearch;
        public bool ShowAllMode;
        /// <summary>
        /// Created by the constructor; ClearPersistenceParameter sets its Command back to None and
        /// its ID to 0.
        /// </summary>
        public TBasePersistenceParameter PersistenceParameter;
        /// <summary>
        /// The constructor creates both lists through the virtual Create methods, so a subclass can
        /// supply its own list types.
        /// </summary>
        public TBaseDataRowList BaseRowList;
        public TBaseColumnList BaseColumnList;
        public String ExternalEditModul;
        public String ExtternalChooseModul;
        public String ExternalSearchColumnName;
        public bool CollectSave;
        public bool OverrideCloseOnChildSave;
        public bool OpenAsMemoryLinked;
        public String CustomFilterExtender;
        public String genTableGrp = String.Empty;
        public String genTableLinkGrp = String.Empty;
        /// <summary>
        /// Chooses the key scheme in GetNextPrimaryKey: true derives the next key from the keys
        /// already in BaseRowList, false asks TDataRowHelper.
        /// </summary>
        public bool LinearPrimarys;
        /// <summary>
        /// Works as a one-shot switch: NewRowAction skips SetMandantKeys once while it is true and
        /// then always sets it back to false.
        /// </summary>
        public bool OverrideSetMandantKeys;
        public TExternalForeigenKey ExternalForeigenKey;
        public TBaseDataTable TransparentSourceTable;
        public TDataTableControl TableControl;
        public string PhysicalTableName;
        /// <summary>
        /// Decides which steps SelectRowActionPart runs after a selection change; BindDataTable,
        /// Pack, Unpack, ProcessTable and Reset each move it to their own stage.
        /// </summary>
        public enRunlevel RunLevel;
        /// <summary>
        /// TraverseTableHirarchie sets OneToN on tables it reaches through a child relation and
        /// NToOne on tables it reaches through a parent relation; UpdateNextTable and
        /// NewRowRelationPart branch on this value.
        /// </summary>
        public enRelationKind RelationKind;
        public Constants.enTableImportAction ImportAction;
       
        public TBaseDataRelationList ParentRelations;
        public TBaseDataRelationList ChildRelations;
        public TBaseDataTableList ParentTables;
        public TBaseDataTableList ChildTables;
        /// <summary>
        /// The table from which TraverseTableHirarchie reached this one; UpdatePrevTable and the
        /// NToOne branch of UpdateNextTable read its selection and view.
        /// </summary>
        public TBaseDataTable PrevTable;
        /// <summary>
        /// TraverseTableHirarchie appends every neighbour it descends into, except the relation it
        /// arrived through.
        /// </summary>
        public TBaseDataTableList NextTables;
      
        /// <summary>
        /// Set by UpdateNextTable from the calling relation; NewRowRelationPart writes
        /// CurrentFilterID into this column on new OneToN rows so that they match the current
        /// filter.
        /// </summary>
        public TBaseDataColumn CurrentFilterColumn;
        public TBaseDataTable CurrentFilterTable;
       
        /// <summary>
        /// When the conversion in UpdateNextTable throws, this keeps its earlier value, and the
        /// filter string is built from that value.
        /// </summary>
        public long CurrentFilterID;
        
        /// <summary>
        /// Set by BindDataTable, or created empty by the first Unpack; view returns null while it
        /// is null.
        /// </summary>
        public System.Data.DataTable table;
        public TBaseObject ParentObject;
        public int Offset;
        public bool NewCreated = false;
        public bool SubLinkTable;
        public bool LinkShowTable;
       
        public bool MandExists;
        public bool ExtendedLog;
        public bool LockIfChild;
        public bool TreeViewMode;
        
        public TBaseDataTableList ParentDataTableList;
        /// <summary>
        /// Gathers the kinds of change since the last Pack: UpdateSync merges each new flag in
        /// through SyncMatrix.Transfer, and Pack sends the result and sets it back to None.
        /// </summary>
        private Common.Constants.enSyncFlagg OutgoingSyncFlagg;
        public Common.Constants.enSyncFlagg OutgoingSyncFlagg1
        {
            get { return OutgoingSyncFlagg; }
            set { OutgoingSyncFlagg = value; }
        }
        /// <summary>
        /// Holds the sync flag of the last transport table that was unpacked; Reset sets it back to
        /// None.
        /// </summary>
        public Common.Constants.enSyncFlagg LastIncommingSyncFlagg;
        /// <summary>
        /// Gates every DataTable event handler of this class. Bind, Pack and Unpack turn it off
        /// while they change rows themselves, so their own changes are not recorded as sync
        /// changes.
        /// </summary>
        private bool FReciveEvents;
        public bool ReciveEvents
        {
            get { return FReciveEvents;}
            set
            {

                FReciveEvents = value;
            }
        }
        /// <summary>
        /// State reads through this object. Pack calls its Pack method and reads its rights, and
        /// Unpack creates it on demand through CreateTablePrivileges.
        /// </summary>
        public TDataTablePrivileges TablePrivileges;
        public TBaseDataColumn SelectedColumn;
        /// <summary>
        /// Without privileges the getter reports None and the setter drops the value.
        /// </summary>
        public Common.Constants.enFrmState State
        {
            get
            {
                if (TablePrivileges != null)
                    return TablePrivileges.State;
                else
                    return Common.Constants.enFrmState.None;
            }
            set
            {
                if (TablePrivileges != null)
                    TablePrivileges.State = value;
            }
        }

        public bool IsEditOrNew
        {
            get
            {
                return State == Constants.enFrmState.Edit || State == Constants.enFrmState.New;
            }
        }
        public bool DescendingSortOrder;
        /// <summary>
        /// Keyed by column name. Unpack compares the incoming values with these to detect a sort or
        /// filter change and then replaces the dictionary object with the incoming one.
        /// </summary>
        public Dictionary<string, Common.Supervisor.BaseDataset.FilterValue> FilterValues { get; private set; }
        public TBaseDataTable MergeListTable;
        public bool IsRoot;
        public bool IsViewTable;
        public String ViewRefenceTableName;
      
        public bool Arrive;
        public bool DissableNew;
        public bool DissableImport;
        public bool DissableEdit;
        public bool DissableAllManipulate;
        public bool DissableDelete;
        public bool DeleteComplete;
        public bool DeferDeleteToSave;
        public bool OverrideRelationPart;
        
        public bool UseRootWahrung;
        public string SyncTable { get; set; }
        /// <summary>
        /// Created lazily by the BackupTable getter as DataTable.Clone, which copies the schema but
        /// no rows. ReadFromBackuptable and ClearBackupTable use the field directly, so they never
        /// create it.
        /// </summary>
        private DataTable _BackupTable = null;
        public DataTable BackupTable
        {
            get
            {
                if (_BackupTable == null && table != null)
                {
                    _BackupTable = table.Clone();
                }
                return _BackupTable;
            }
            set { _BackupTable = value; }
        }
        /// <summary>
        /// Filled from BaseColumnList.CountTransportColumns in Pack and Unpack; Pack sends its
        /// Count as ColumnCount.
        /// </summary>
        public ArrayList ColumnsToTransport;
        public Common.Constants.enProcessFlagg ProcessFlagg;
        public Common.Constants.enLocation Location;
        /// <summary>
        /// Holds only the relation part of the filter; SetViewFilter combines it with
        /// CustomFilterExtender before it reaches the view.
        /// </summary>
        public String FilterString;
        public int PrimCount;
        /// <summary>
        /// Unpack sets these three flags, ProcessTable reads them to choose which notifications to
        /// send, and only Reset clears them.
        /// </summary>
        public bool IncommingRowChange;
        public bool IncomingColumnChange;
        public bool IncommingSortValueChange;

        public bool IsSelectFirstRowAfterAutomaticSort { get; set; }
        
       
        /// <summary>
        /// Collects the rows that fail each column's VerifyRegex check, in column order. A row that
        /// fails two columns appears twice, for example column A failing rows 1 and 2 and column B
        /// failing row 2 gives [1, 2, 2]. Returns null rather than an empty array when nothing
        /// fails.
        /// </summary>
        public DataRow[] VerifyRegEx()
        {
            ArrayList rows = new ArrayList();
            foreach (TBaseDataColumn col in this.BaseColumnList.Values)
            {
                System.Data.DataRow[] error = col.VerifyRegex();
                if (error != null)
                {
                    foreach (System.Data.DataRow errRow in error)
                        rows.Add(errRow);
                }
            }
            if (rows.Count == 0)
                return null;
            // Copies the ArrayList into a typed array in the same order.
            int counter = 0;
            DataRow[] errorRows = new DataRow[rows.Count];
            foreach (DataRow row in rows)
            {
                errorRows[counter] = row;
                counter++;
            }
            return errorRows;
        }

        /// <summary>
        /// ProcessTable sets OnChange, while Pack and Unpack set None.
        /// </summary>
        public enRowSelectAction RowSelectAction;
        public bool RowActFlagg;
        public enRelationAction RelationAction;
        public bool MustHaveField;
        /// <summary>
        /// The distance from the table where TraverseTableHirarchie started. UpdateAllNextTables
        /// only updates neighbours with a larger Deepth, so a cascade runs away from that start and
        /// does not come back to shallower tables.
        /// </summary>
        public int Deepth;
        public bool Registred;
        /// <summary>
        /// Re-entry guard for SelectRowActionPart. It also blocks UpdatePrevTable from pushing a
        /// selection back into a table that is still spreading its own change.
        /// </summary>
        public bool InUpdateNextTable;
        public bool FirstUpdatedTable;
        public int SelectCallDeepth;
        public bool SubRootTable;
        public bool ForceInternalEdit;

        public bool EnableReverseFill;
        public bool IsLinkTable;
        public bool IsTemporaer;
        public bool ExternalNew;
        public String ReverseFillTable;
        public String ReverseFillColumn;

        /// <summary>
        /// Stores the target table and column and switches reverse filling on; nothing here reads
        /// them.
        /// </summary>
        public void SetReverseFill(String ReverseFillColumn,String ReverseFillTable)
        {
            this.ReverseFillColumn = ReverseFillColumn;
            this.ReverseFillTable = ReverseFillTable;
            this.EnableReverseFill = true;
        }

        /// <summary>
        /// Each column becomes read-only, except those that have a ColumnControl, which stay usable
        /// for searching.
        /// </summary>
        public void SetGuiStateReadOnly()
        {
            foreach (TBaseDataColumn column in this.BaseColumnList.Values)
            {
                if (column.ColumnControl == null)
                    column.CGuiState = Constants.enColumnGUIState.ReadOnly;
                else
                    column.CGuiState = Constants.enColumnGUIState.SearchOnly;
            }
        }

        /// <summary>
        /// Returns the backup row with the same ID, compared as strings, from a linear scan that
        /// stops at the first match. Returns null when no backup table exists yet or when the
        /// helper reports the row as deleted. Both tables need an "ID" column.
        /// </summary>
        public DataRow ReadFromBackuptable(DataRow row)
        {
            if (_BackupTable == null)
                return null;
            if (!TDataRowHelper.IsRowNotDeleted(row))
                return null;
            String rowID=row["ID"].ToString();
            foreach (DataRow drow in _BackupTable.Rows)
            {
                if (drow["ID"].ToString() == rowID)
                {
                    return drow;
                }
            }
            return null;
        }

        /// <summary>
        /// Removes the backup rows but keeps the schema. Does nothing when no backup has been
        /// created.
        /// </summary>
        public void ClearBackupTable()
        {
            if (this._BackupTable != null)
                this._BackupTable.Clear();
        }

        public bool CheckRegEx;
        public TBaseDataTableCommandList CommandList;
        /// <summary>
        /// Delegates to BaseRowList.SyncRow.
        /// </summary>
        public void SyncRow(TBaseDataRow Row)
        {
            BaseRowList.SyncRow(Row);
            
        }
        void Assign(TBaseDataTable tbl)
        {
           this.table.NewRow();
            foreach (DataRow row in tbl.table.Rows)
            {
                
            }
        }
        public TBaseDataColumn GetColumn(DataColumn col)
        {
            return BaseColumnList.Get(col);
        }

        public TBaseDataColumn GetColumn(String ColumnName)
        {
            return BaseColumnList.Get(ColumnName);
        }
        void RecursiveUpdateSelectedRows(TBaseDataTable tbl )
        {
        }
        /// <summary>
        /// For a Subselecting (parent-side) table, pushes the selection back: PrevTable selects the
        /// row whose relation child column holds this table's selected key. This is skipped while
        /// PrevTable is itself spreading an update, which keeps the two tables from selecting each
        /// other back and forth.
        /// </summary>
        public void UpdatePrevTable()
        {
            if (PrevTable != null)
            {
                if (!PrevTable.InUpdateNextTable)
                {
                    // A table without rows has no SelectedRow and pushes nothing back.
                    if (this.RelationAction == enRelationAction.Subselecting && SelectedRow != null)
                    {
                        // Looks up the relation that links this table with PrevTable in the owning
                        // set; its ChildColumn is the column matched against the selected key.
                        TBaseDataRelation rel = ParentObject.Set.RelationList.Get(this, PrevTable);
                        PrevTable.SelectRow(rel.ChildColumn, SelectedRow.PrimaryKey);
                    }
                }
            }
        }
        /// <summary>
        /// Narrows table.DefaultView. Every user of DefaultView sees the same filter, so this also
        /// changes what FindFirstInView and FindRowInd return.
        /// </summary>
        public void SetViewFilter()
        {
            view.RowFilter = DavidStringHelper.CombineFilterStrings(FilterString, CustomFilterExtender);
        }
        /// <summary>
        /// Called by a shallower neighbour's UpdateAllNextTables, with the relation that links the
        /// two tables. For OneToN the caller is the parent side: this child table is filtered to
        /// rows whose child column equals the parent's selected value, for example a selected value
        /// of 42 on column ParentID gives "ParentID = 42". The earlier selection is kept if it is
        /// still visible; otherwise the first visible row is selected. Always returns 0.
        /// </summary>
        public int UpdateNextTable(TBaseDataRelation Caller)
        {
            if (RelationKind == enRelationKind.OneToN)
            {
                long? lastRowID = null;
                DavidDiagnostics.DavidTrace.TTrace.Instance.Write(DavidDiagnostics.DavidTrace.EnumTraceLevel.Method, this.table.TableName);
                CurrentFilterColumn = Caller.ChildColumn;
                CurrentFilterTable = Caller.ChildTable;
                TBaseDataRow prevRow = Caller.ParentTable.SelectedRow;
                if (prevRow != null)
                {
                    // A conversion that throws is only traced, and CurrentFilterID keeps its
                    // earlier value.
                    try
                    {
                        CurrentFilterID = TConvertHelper.ToInt64D(Caller.ParentColumn.SelectedValue,0);
                    }
                    catch(Exception ex)
                    {
                        DavidDiagnostics.DavidTrace.TTrace.Instance.Write(ex);
                    }
                    FilterString = CurrentFilterColumn.ColumnName + " = " + CurrentFilterID.ToString();
                    
                    // Remembers the ID of the current selection before the filter can hide it, so
                    // that the same record can be selected again afterwards.
                    if (SelectedRow != null && SelectedRow.row.RowState != System.Data.DataRowState.Deleted && SelectedRow.row.RowState != System.Data.DataRowState.Detached)
                    {
                        lastRowID = TConvertHelper.ToInt64N(SelectedRow.row["ID"]);
                    }
                    SetViewFilter();
                    
                    // Each assignment to SelectedRow runs SelectRowActionPart, so restoring the
                    // row and then settling on the first-or-selected row can start two cascades.
                    if (lastRowID.HasValue)
                        SelectRow(lastRowID.Value);

                    SelectFirstOrSelectedInView();
                }

                
                
                
            }
            // For NToOne the caller is the child side and this table is the parent. Subselecting
            // tables show only the parents that are referenced from the rows PrevTable currently
            // has in its view. Other NToOne tables filter by CurrentFilterID, or show nothing when
            // the caller has no selection.
            if (RelationKind == enRelationKind.NToOne)
            {

                try
                {
                    CurrentFilterColumn = Caller.ParentColumn;
                    CurrentFilterTable = Caller.ParentTable;
                    TBaseDataRow prevRow = Caller.ChildTable.SelectedRow;

                    if (this.RelationAction == enRelationAction.Subselecting)
                    {
                        // Builds a filter such as "False  or ID IN (7,3)". The leading False makes
                        // an empty list a valid expression that matches no row. For view values 7,
                        // 3, 7 and null the result is the IN list (7,3): nulls are skipped and
                        // repeats are dropped.
                        StringBuilder stb = new StringBuilder();
                        stb.Append("False ");
                        HashSet<long> subSelectIDs = new HashSet<long>();
                        bool hasValues=false;
                        // Iterates PrevTable's filtered view, not all of its rows, so the parents
                        // shown follow whatever filter PrevTable itself has.
                        foreach (DataRowView rowView in PrevTable.view)
                        {
                            DataRow subrow = rowView.Row;
                            try
                            {
                                if (!(subrow[Caller.ChildColumn.column] is System.DBNull))
                                {
                                    // A value that Convert.ToInt64 cannot convert throws. The
                                    // catch below traces it and moves on to the next row, so one
                                    // bad row does not stop the filter.
                                    long subValue=Convert.ToInt64(subrow[Caller.ChildColumn.column]);
                                    if (subSelectIDs.Contains(subValue))
                                        continue;
                                    subSelectIDs.Add(subValue);
                                    if (!hasValues)
                                    {
                                        hasValues = true;
                                        stb.Append(" or " + CurrentFilterColumn.ColumnName + " IN (" + subValue.ToString());
                                    }
                                    else
                                    {
                                        stb.Append(","+subValue.ToString());
                                    }
                                    
                                }
                            }
                            catch (Exception ex)
                            {
                                DavidDiagnostics.DavidTrace.TTrace.Instance.Write(ex);
                            }
                            
                        }
                        if (hasValues)
                            stb.Append(")");

                        FilterString = stb.ToString();
                        SetViewFilter();
                        DavidDiagnostics.DavidTrace.TTrace.Instance.Write(DavidDiagnostics.DavidTrace.EnumTraceLevel.Method, "Filter=" + FilterString);

                        // Selects the parent row that PrevTable's selected row points to, when
                        // that row is live and its reference is not null.
                        try
                        {
                            if (PrevTable.SelectedRow != null && PrevTable.SelectedRow.row.RowState != System.Data.DataRowState.Deleted && PrevTable.SelectedRow.row.RowState != System.Data.DataRowState.Detached)
                            {
                                if (!(PrevTable.SelectedRow.row[Caller.ChildColumn.column] is System.DBNull))
                                {
                                    long value = Convert.ToInt64(PrevTable.SelectedRow.row[Caller.ChildColumn.column]);
                                    SelectRow(Caller.ParentColumn, value);

                                }

                            }
                        }
                        catch (Exception ex)
                        {
                            DavidDiagnostics.DavidTrace.TTrace.Instance.Write(ex);
                        }
                    }
                    else
                    {
                        if (prevRow != null)
                        {
                            this.FilterString = CurrentFilterColumn.ColumnName + " = " + CurrentFilterID.ToString();
                            SetViewFilter();
                        }
                        else
                        {
                            // The literal filter "false" hides every row.
                            view.RowFilter = "false";
                        }
                        
                    }

                    // Only with a selected row in the caller does the selection settle on a
                    // visible row. Without one, the current SelectedRow stays as it is, even
                    // though the view is empty.
                    if (prevRow != null)
                    {
                        SelectFirstOrSelectedInView();
                    }

                }

                catch (Exception ex)
                {
                    // Any failure in this branch leaves the view empty instead of half filtered.
                    view.RowFilter = "false";
                    DavidDiagnostics.DavidTrace.TTrace.Instance.Write(ex);
                }
               
                
            }

            return 0;
        }
        /// <summary>
        /// Calls UpdateNextTable on every neighbour deeper than this table, child relations first
        /// and then parent relations. Each of those calls sets the neighbour's SelectedRow, which
        /// in turn runs its own UpdateAllNextTables, so one call spreads through the whole subtree.
        /// An exception is traced and skips the neighbours still left in the loops.
        /// </summary>
        public int UpdateAllNextTables()
        {
            DavidDiagnostics.DavidTrace.TTrace.Instance.Write(DavidDiagnostics.DavidTrace.EnumTraceLevel.Method, this.table.TableName);
            try
            {
                foreach (TBaseDataRelation rel in ChildRelations)
                {
                    if (rel.ChildTable.Deepth > this.Deepth)
                        rel.ChildTable.UpdateNextTable(rel);

                }
                foreach (TBaseDataRelation rel in ParentRelations)
                {
                    if (rel.ParentTable.Deepth > this.Deepth)
                    {
                        rel.ParentTable.UpdateNextTable(rel);
                    }
                }
            }
            catch (Exception ex)
            {
                DavidDiagnostics.DavidTrace.TTrace.Instance.Write(ex);
            }
            return 0;
        }


        /// <summary>
        /// Depth-first walk from the table it is first called on with deepth 0. Tables reached
        /// through a child relation become OneToN with action None, and tables reached through a
        /// parent relation become NToOne and Subselecting. The relation the call arrived through is
        /// skipped, so a chain root to child to grandchild gets Deepth 0, 1 and 2. Always returns
        /// 0.
        /// </summary>
        public int TraverseTableHirarchie(int Direction, TBaseDataRelation Caller, int deepth)
        {
            DavidDiagnostics.DavidTrace.TTrace.Instance.Write(DavidDiagnostics.DavidTrace.EnumTraceLevel.Method, this.table.TableName);
            Deepth = deepth;
            foreach (TBaseDataRelation rel in ChildRelations)
            {
                if (rel != Caller)
                {
                    rel.ChildTable.PrevTable = this;
                    rel.ChildTable.RelationAction = enRelationAction.None;
                    rel.ChildTable.RelationKind = enRelationKind.OneToN;
                    NextTables.Add(rel.ChildTable);
                    rel.ChildTable.TraverseTableHirarchie(1, rel, deepth + 1);
                }

            }
            foreach (TBaseDataRelation rel in ParentRelations)
            {
                if (rel != Caller)
                {
                    rel.ParentTable.PrevTable = this;
                    rel.ParentTable.RelationAction = enRelationAction.Subselecting;
                    rel.ParentTable.RelationKind = enRelationKind.NToOne;
                    NextTables.Add(rel.ParentTable);
                    rel.ParentTable.TraverseTableHirarchie(1, rel, deepth + 1);
                }
            }

            return 0;
        }

        /// <summary>
        /// True when the selected row is the same object as FLastActedRow; this is a reference
        /// comparison, not a comparison of keys.
        /// </summary>
        public bool RowActed()
        {
            return this.FSelectedRow == this.FLastActedRow;
        }

        /// <summary>
        /// Runs the steps that follow a selection change, chosen by RunLevel. In ProcessSet and
        /// AfterUnpacking it refreshes the row and updates next tables. In Idle and Processing it
        /// also records a Change sync flag first. AfterBinding only updates next tables. Packing,
        /// Unpacking, AfterPacking and Binding do nothing, so changing the selection during
        /// transport starts no cascade. RowActFlagg is set on each call that is not blocked by the
        /// guard.
        /// </summary>
        public void SelectRowActionPart(TBaseDataRow oldRow)
        {
            if (!InUpdateNextTable)
            {
                InUpdateNextTable = true;
                RowActFlagg = true;
                try
                {


                    if (RunLevel == enRunlevel.ProcessSet)
                    {
                        this.UpdateSelectedRow(this.FSelectedRow);
                        UpdateAllNextTables();
                    }
                    else if (RunLevel == enRunlevel.Idle)
                    {
                        // Only parent-side tables push their selection back to PrevTable, and this
                        // happens only while idle.
                        if (this.RelationAction == enRelationAction.Subselecting)
                        {
                            UpdatePrevTable();

                        }

                        // Records the change before the next tables are updated, so the owning set
                        // is notified before the cascade starts.
                        UpdateSync(Constants.enSyncFlagg.Change);
                        UpdateSelectedRow(FSelectedRow);
                        UpdateAllNextTables();
                    }
                    else if (RunLevel == enRunlevel.Packing || RunLevel == enRunlevel.Unpacking)
                    {
                    }
                    else if (RunLevel == enRunlevel.AfterUnpacking)
                    {
                        UpdateSelectedRow(FSelectedRow);
                        UpdateAllNextTables();
                    }
                    else if (RunLevel == enRunlevel.AfterBinding)
                    {

                        UpdateAllNextTables();
                    }
                    else if (RunLevel == enRunlevel.AfterPacking)
                    {
                    }
                    else if (RunLevel == enRunlevel.Processing)
                    {

                        // Beachte: Sync muss im Prozess geschehen



                        UpdateSync(Constants.enSyncFlagg.Change);
                        // The row hook runs before the cascade, so a subclass sees the new row
                        // before any neighbour is filtered.
                        UpdateSelectedRow(FSelectedRow);

                        UpdateAllNextTables();
                    }

                }
                finally
                {
                    // The flag is reset even when a step above throws, so later selection
                    // changes on this table are not ignored.
                    InUpdateNextTable = false;
                }
            }
        }
        
        /// <summary>
        /// Public backing field. Assigning to it directly changes the selection without running
        /// SelectRowActionPart.
        /// </summary>
        public TBaseDataRow FSelectedRow;
        public TBaseDataRow FLastActedRow;

        /// <summary>
        /// The getter falls back to the first row of BaseRowList, not of the view, when nothing is
        /// selected, and stores it in the field without starting a cascade. Every assignment
        /// through the setter runs SelectRowActionPart, even when the same row is assigned again.
        /// </summary>
        public TBaseDataRow SelectedRow
        {
            get
            {
                if (FSelectedRow == null)
                {
                    FSelectedRow = BaseRowList.Get(0);
                    return FSelectedRow;
                }
                else
                {
                    return FSelectedRow;
                }

            }
            set
            {
                DavidDiagnostics.DavidTrace.TTrace.Instance.Write(DavidDiagnostics.DavidTrace.EnumTraceLevel.Method, this.table.TableName);
                TBaseDataRow oldRow = FSelectedRow;
                this.FSelectedRow = value;
                SelectRowActionPart(oldRow);
            }
        }
        
        /// <summary>
        /// DefaultView of the wrapped table, shared by every caller, so filters set through it
        /// apply everywhere.
        /// </summary>
        public System.Data.DataView view
        {
            get
            {
                if (this.table == null)
                    return null;
                else
                    return table.DefaultView;
            }
        }

        /// <summary>
        /// A key of 0 or an unknown key makes the selection null.
        /// </summary>
        public void SelectRow(long PrimaryKey)
        {
            SelectedRow = FindRow(PrimaryKey);
        }

        public void SelectRow(DataRow row)
        {
            SelectedRow = FindRow(row);
        }

        public void SelectRowInd(int index)
        {
            SelectedRow = FindRowInd(index);
        }

        /// <summary>
        /// When the DataColumn is not in BaseColumnList, the selection and the cascade are left
        /// untouched, unlike the overload that takes a TBaseDataColumn.
        /// </summary>
        public void SelectRow(DataColumn col, object value)
        {
            TBaseDataColumn column = GetColumn(col);
            if (column != null)
                SelectedRow = FindRow(column, value);
        }

        public void SelectRow(String col, object value)
        {
            TBaseDataColumn column = GetColumn(col);
            if (column != null)
                SelectedRow = FindRow(column, value);
        }

        /// <summary>
        /// Assigns the result even when no visible row matches, so a miss clears the selection.
        /// </summary>
        public TBaseDataRow SelectRowInView(DataColumn col, object value)
        {
            TBaseDataRow row = BaseRowList.FindRowInView(col, value);
            SelectedRow = row;
            return row;
        }

        public void SelectRow(TBaseDataColumn column, object value)
        {
            SelectedRow = FindRow(column, value);
        }

        public void SelectFirstInView()
        {
            SelectedRow = FindFirstInView();
        }

        public void SelectFirst()
        {
            SelectedRow = FindFirst();
        }

        public void SelectFirstOrSelectedInView()
        {
            SelectedRow = FindFirstOrSelectedInView();
        }

        public TBaseDataRow FindFirstInView()
        {
            return BaseRowList.GetFromView(0);
        }

        /// <summary>
        /// Reading SelectedRow here can pick the first row of BaseRowList when nothing was
        /// selected; that row is returned only if it is visible.
        /// </summary>
        public TBaseDataRow FindFirstOrSelectedInView()
        {
            if (BaseRowList.RowInView(SelectedRow))
                return SelectedRow;
            return FindFirstInView();
        }

        /// <summary>
        /// Returns null on an empty list instead of calling Get(0).
        /// </summary>
        public TBaseDataRow FindFirst()
        {
            if (BaseRowList.Count > 0)
                return BaseRowList.Get(0);
            return null;
        }

        /// <summary>
        /// Linear scan that compares the string forms of the values, so the integer 5 matches "5",
        /// and a null value matches a DBNull cell because both become empty strings. Deleted and
        /// detached rows are skipped, the first match wins, and a row whose lookup throws is traced
        /// and skipped.
        /// </summary>
        public TBaseDataRow FindRow(TBaseDataColumn col, object value)
        {
            if (col == null)
                return null;
            foreach (TBaseDataRow bRow in BaseRowList)
            {
                try
                {
                    if (bRow.row.RowState != System.Data.DataRowState.Deleted && bRow.row.RowState != System.Data.DataRowState.Detached)
                    {
                        if (Convert.ToString(bRow.row[col.column]) == Convert.ToString(value))
                            return bRow;
                    }
                }
                catch (Exception ex)
                {
                    DavidDiagnostics.DavidTrace.TTrace.Instance.Write(ex);
                }
            }
            return null;
        }

        /// <summary>
        /// The index counts rows in the filtered, sorted view, not rows in the table.
        /// </summary>
        public TBaseDataRow FindRowInd(int index)
        {
            return BaseRowList.GetFromView(index);
        }

        /// <summary>
        /// First tries the ID dictionary, where an ID that cannot be converted falls back to -1. A
        /// hit there is returned on ID alone. An exception in that lookup, for example a missing ID
        /// column, is swallowed, and the method then scans for the same DataRow object.
        /// </summary>
        public TBaseDataRow FindRow(DataRow row)
        {
            if (row != null)
            {
                try
                {
                    TBaseDataRow dictRow = null;
                    if (BaseRowList.DictBaseRowList.TryGetValue(TConvertHelper.ToInt64D(row["ID"], -1), out dictRow))
                        return dictRow;
                }
                catch
                { }
                foreach (TBaseDataRow bRow in BaseRowList)
                {
                    if (bRow.row == row)
                        return bRow;
                }
            }
            return null;
        }

        /// <summary>
        /// Position in BaseRowList order, found by matching the DataRow object; returns -1 when the
        /// row is not there.
        /// </summary>
        public int FindRowIndex(DataRow row)
        {
            int index = -1;
            for (int i = 0; i < BaseRowList.Count; i++)
            {
                if (((TBaseDataRow)BaseRowList[i]).row == row)
                {
                    index = i;
                    break;
                }
            }
            return index;
        }

        /// <summary>
        /// A key of 0 means no row. The dictionary is tried first, and then a scan covers rows that
        /// are not in the dictionary.
        /// </summary>
        public TBaseDataRow FindRow(long PrimaryKey)
        {
            if (PrimaryKey == 0)
                return null;
            TBaseDataRow dictRow = null;
            if (BaseRowList.DictBaseRowList.TryGetValue(PrimaryKey, out dictRow))
                return dictRow;
            foreach (TBaseDataRow bRow in BaseRowList)
            {
                if (bRow.PrimaryKey == PrimaryKey)
                    return bRow;
            }
            return null;
        }

        /// <summary>
        /// Hook for subclasses; the base class does nothing and returns 0.
        /// </summary>
        public virtual int UpdateFormState(Common.Constants.enFrmState FrmState)
        {
            return 0;
        }

        /// <summary>
        /// Called from SelectRowActionPart with the new selection, before the next tables are
        /// updated.
        /// </summary>
        public virtual int UpdateSelectedRow(TBaseDataRow row)
        {
            return 0;
        }

        /// <summary>
        /// Reading SelectedRow can first pick the first row when nothing is selected.
        /// </summary>
        public void SelfUpdateRow()
        {
            UpdateSelectedRow(SelectedRow);
        }

        void Next()
        {
        }

        void Prev()
        {
        }

        /// <summary>
        /// Returns the table to Idle and clears every incoming change flag before the row and
        /// column lists reset their own state; table must not be null because of the trace call.
        /// </summary>
        public void Reset()
        {
            RunLevel = enRunlevel.Idle;
            DavidDiagnostics.DavidTrace.TTrace.Instance.Write(DavidDiagnostics.DavidTrace.EnumTraceLevel.Method, this.table.TableName);
            IncommingRowChange = false;
            IncomingColumnChange = false;
            IncommingSortValueChange = false;
            LastIncommingSyncFlagg = Constants.enSyncFlagg.None;
            BaseRowList.Reset();
            BaseColumnList.Reset();
        }

        /// <summary>
        /// Records the table's own flag and reports a SubProcess upward to the owning object.
        /// </summary>
        public void SetProcess(Common.Constants.enProcessFlagg processFlagg)
        {
            ProcessFlagg = processFlagg;
            ParentObject.UpdateProcess(Constants.enProcessFlagg.SubProcess);
        }

        public virtual void OnProcessTable()
        {
        }

        public virtual void OnNewRow()
        {
        }

        public virtual void OnPageDown()
        {
        }

        public virtual void OnPageUp()
        {
        }

        public virtual void OnProcessTableCommand(TBaseDataTableCommand cmd)
        {
        }

        /// <summary>
        /// Handles a table after it has arrived. It enables events, runs the subclass hook and
        /// reports changes to the owning object, where a column change also reports a sort change.
        /// Each queued command goes to the table hook and then to the owning object, after which
        /// the queue is emptied. Arrive and QuickSearch are cleared, but the incoming change flags
        /// are left for Reset.
        /// </summary>
        public void ProcessTable()
        {
            RunLevel = enRunlevel.Processing;
            DavidDiagnostics.DavidTrace.TTrace.Instance.Write(DavidDiagnostics.DavidTrace.EnumTraceLevel.Method, this.table.TableName);
            ReciveEvents = true;
            RowSelectAction = enRowSelectAction.OnChange;
            OnProcessTable();
            if (IncomingColumnChange)
            {
                ParentDataTableList.ParentSet.ParentObject.OnProcessTableColumnChange(this);
                ParentDataTableList.ParentSet.ParentObject.OnProcessTableSortValueChange(this);
            }
            else if (IncommingSortValueChange)
            {
                ParentDataTableList.ParentSet.ParentObject.OnProcessTableSortValueChange(this);
            }
            foreach (TBaseDataTableCommand cmd in CommandList)
            {
                OnProcessTableCommand(cmd);
                ParentDataTableList.ParentSet.ParentObject.OnProcessTableCmd(cmd);
            }
            CommandList.Clear();
            Arrive = false;
            QuickSearch = false;
        }

        public void ClearPersistenceParameter()
        {
            DavidDiagnostics.DavidTrace.TTrace.Instance.Write(DavidDiagnostics.DavidTrace.EnumTraceLevel.Method, this.table.TableName);
            PersistenceParameter.Command = Constants.enPersistenceLayerCommand.None;
            PersistenceParameter.ID = 0;
        }

        public virtual void CallPersistenceLayer()
        {
        }

        /// <summary>
        /// Factory that Unpack calls when privileges arrive before this table has any; a subclass
        /// can return its own type.
        /// </summary>
        public virtual TDataTablePrivileges CreateTablePrivileges()
        {
            return new TDataTablePrivileges();
        }

        /// <summary>
        /// Called from the constructor, so an override runs before the body of the derived class's
        /// constructor and cannot rely on fields that body sets.
        /// </summary>
        public virtual TBaseDataRowList CreateBaseDataRowList()
        {
            BaseRowList = new TBaseDataRowList();
            BaseRowList.ParentTable = this;
            return BaseRowList;
        }

        public virtual TBaseColumnList CreateBaseDataColumnList()
        {
            BaseColumnList = new TBaseColumnList();
            BaseColumnList.ParentTable = this;
            return BaseColumnList;
        }

        /// <summary>
        /// The first change after a Pack, when the flag is still None, notifies the owning set with
        /// SubChange once. Every call marks the table for processing and merges the new flag into
        /// the outgoing one through SyncMatrix.Transfer.
        /// </summary>
        public void UpdateSync(Common.Constants.enSyncFlagg syncFlagg)
        {
            if (OutgoingSyncFlagg1 == Constants.enSyncFlagg.None)
                ParentDataTableList.ParentSet.UpdateSync(Constants.enSyncFlagg.SubChange);
            ProcessFlagg = Constants.enProcessFlagg.Process;
            Common.Constants.SyncMatrix matrix = new Common.Constants.SyncMatrix();
            OutgoingSyncFlagg1 = matrix.Transfer(OutgoingSyncFlagg1, syncFlagg);
        }

        /// <summary>
        /// Events stay off while the lists are built and are switched on at the end, so no handler
        /// sees a half-built table.
        /// </summary>
        public TBaseDataTable()
        {

            FilterValues = new Dictionary<string, Common.Supervisor.BaseDataset.FilterValue>();
            DavidDiagnostics.DavidTrace.TTrace.Instance.Write();
            this.ReciveEvents = false;
            PersistenceParameter = new TBasePersistenceParameter();
            CreateBaseDataColumnList();
            CreateBaseDataRowList();
            CommandList = new TBaseDataTableCommandList();
            CommandList.ParentBaseDataTable = this;
            ParentRelations = new TBaseDataRelationList();
            ChildRelations = new TBaseDataRelationList();
            ParentTables = new TBaseDataTableList();
            ChildTables = new TBaseDataTableList();
            NextTables = new TBaseDataTableList();
            ReciveEvents = true;

            ViewRefenceTableName = String.Empty;
        }
                       
        /// <summary>
        /// The Registred guard keeps handlers from being subscribed twice. BindDataTable clears it
        /// when a different DataTable is attached, so the new table gets its own handlers. table
        /// must be set before the call.
        /// </summary>
        public void RegisterTableEvents()
        {
            DavidDiagnostics.DavidTrace.TTrace.Instance.Write(DavidDiagnostics.DavidTrace.EnumTraceLevel.Method, this.table.TableName);
            if (!Registred)
            {
                table.RowChanging += new System.Data.DataRowChangeEventHandler(table_RowChanging);
                table.TableNewRow += new System.Data.DataTableNewRowEventHandler(table_TableNewRow);
                table.RowDeleting += new System.Data.DataRowChangeEventHandler(table_RowDeleting);
                table.RowDeleted += new System.Data.DataRowChangeEventHandler(table_RowDeleted);
                table.TableCleared += new System.Data.DataTableClearEventHandler(table_TableCleared );
                this.Registred = true;
            }
        }

        void table_RowChanged(object sender, System.Data.DataRowChangeEventArgs e)
        {
        }
        public virtual void OnAfterBindTable()
        {
        }
        /// <summary>
        /// Attaches a DataTable and rebuilds the base lists from its rows and columns with events
        /// off. CleanUpAndInsert first drops the existing base rows and their dictionary. The run
        /// level moves from Binding to AfterBinding, so a later selection change only updates the
        /// next tables. A Change sync flag is recorded on every bind.
        /// </summary>
        public void BindDataTable(System.Data.DataTable bindTable, Common.Constants.enSyncFlagg tblSyncFlagg)
        {
            RunLevel = enRunlevel.Binding;


            DavidDiagnostics.DavidTrace.TTrace.Instance.Write(DavidDiagnostics.DavidTrace.EnumTraceLevel.Method, "BindFirst" + bindTable.TableName);
            this.ReciveEvents = false;

            if (this.table != bindTable)
            {
                this.table = bindTable;
                // The new table has no handlers yet.
                this.Registred = false;

                Register();
            }
            BaseRowList.Rows = bindTable.Rows;
            PhysicalTableName = bindTable.TableName;

            UpdateSync(Constants.enSyncFlagg.Change);
            if (tblSyncFlagg == Constants.enSyncFlagg.CleanUpAndInsert)
            {
                BaseRowList.Clear();

                BaseRowList.ClearDict();
            }
            foreach (System.Data.DataRow dataRow in bindTable.Rows)
            {
                BaseRowList.BindDataRow(dataRow, tblSyncFlagg);
            }

            foreach (System.Data.DataColumn col in bindTable.Columns)
            {
                BaseColumnList.BindDataColumn(col);
            }
            this.ReciveEvents = true;

            // After Register above, this call finds Registred already true and subscribes nothing
            // more.
            RegisterTableEvents();
            RunLevel = enRunlevel.AfterBinding;
            OnAfterBindTable();
        }
                              
        /// <summary>
        /// A modified row first gets its original values back and is then deleted. DataRow.Delete
        /// removes an Added row from the table outright and only marks an Unchanged row as Deleted.
        /// Nothing happens when no row is selected.
        /// </summary>
        public void DeleteSelectedRow()
        {
            TBaseDataRow Row = this.SelectedRow;
            if (Row != null)
            {
                System.Data.DataRow drRow = Row.row;
                if (drRow != null)
                {
                    if (drRow.RowState == System.Data.DataRowState.Modified)
                    {
                        drRow.RejectChanges();
                    }
                    if (TBaseObject.IsRowNotDeleted(drRow))
                        drRow.Delete();
                }
            }
        }
       
        /// <summary>
        /// DataTable.NewRow raises TableNewRow. When events are on, that handler runs NewRowAction,
        /// which adds the row and selects it, so the new row is returned here. With events off the
        /// row is never added, and the current selection is returned.
        /// </summary>
        public TBaseDataRow NewRow()
        {

            table.NewRow();
           
            return this.SelectedRow;
        }
       
        /// <summary>
        /// When the outgoing flag is Add, meaning the table has no earlier state to report, the
        /// base rows are just dropped locally; otherwise the clear is recorded as a Delete for the
        /// next Pack.
        /// </summary>
        public void table_TableCleared(object sender, DataTableClearEventArgs e)
        {

            if (ReciveEvents)
            {
                if (OutgoingSyncFlagg1 != Constants.enSyncFlagg.Add)
                    UpdateSync(Constants.enSyncFlagg.Delete);
                else
                {
                    BaseRowList.Clear();
                    BaseRowList.ClearDict();
                }
            }
        }
        /// <summary>
        /// Records the deletion on the base row and then moves the selection to the first visible
        /// row, which starts the usual cascade.
        /// </summary>
        void table_RowDeleted(object sender, System.Data.DataRowChangeEventArgs e)
        {

            if (ReciveEvents)
            {
                TBaseDataRow r = this.BaseRowList.GetBaseDataRow(e.Row);
                if (r != null)
                {
                    r.UpdateSync(Constants.enSyncFlagg.Delete);
                    SelectedRow = this.FindFirstInView();
                }
                

            }
        }
        void table_RowDeleting(object sender, System.Data.DataRowChangeEventArgs e)
        {
        }
        /// <summary>
        /// Fills DBNull cells with 0, "", false or 0d for int, string, bool, float and double
        /// columns. Columns of other types, such as long, DateTime or decimal, keep DBNull.
        /// </summary>
        public void ReplaceNullValuesOnNew(DataRow nRow)
        {
            foreach (DataColumn column in nRow.Table.Columns)
            {
                if (column.DataType == typeof(int))
                {
                    if (nRow[column] is DBNull)
                        nRow[column] = 0;
                }
                else if (column.DataType == typeof(string))
                {
                    if (nRow[column] is DBNull)
                        nRow[column] = "";
                }
                else if (column.DataType == typeof(Boolean))
                {
                    if (nRow[column] is DBNull)
                        nRow[column] = false;
                }
                else if (column.DataType == typeof(float) || (column.DataType == typeof(double)))
                {
                    if (nRow[column] is DBNull)
                        nRow[column] = 0d;
                }
            }
        }

        /// <summary>
        /// Links a new row into the current relation context unless OverrideRelationPart is set. A
        /// parent-side NToOne table expects at least one child relation: when it is Subselecting it
        /// also creates a row in that child table unless SubLinkTable is set, stores the new key in
        /// the child column if that column is still DBNull, and selects the new row. A OneToN row
        /// receives the current filter ID, so under "ParentID = 42" the new row gets ParentID 42
        /// and stays visible.
        /// </summary>
        public void NewRowRelationPart(TBaseDataRow newRow)
        {
            if (!OverrideRelationPart)
            {
                if (this.RelationKind == enRelationKind.NToOne )
                {
                    if (RelationAction == enRelationAction.Subselecting)
                    {
                        TBaseDataTable subTable = this.ChildRelations.Get(0).ChildTable;
                        if (!this.SubLinkTable)
                            subTable.NewRow();
                    }
                    if (this.ChildRelations.Get(0).ChildColumn.SelectedValue is System.DBNull)
                        this.ChildRelations.Get(0).ChildColumn.SelectedValue = newRow.PrimaryKey;

                    this.SelectedRow = newRow;

                }
                if (this.RelationKind == enRelationKind.OneToN && this.CurrentFilterColumn != null)
                {
                    newRow.row[this.CurrentFilterColumn.column] = this.CurrentFilterID;
                }
            }

        }

        /// <summary>
        /// Hook that lets a subclass fill mandant key columns on a new DataRow; the base class does
        /// nothing.
        /// </summary>
        public virtual void SetMandantKeys(DataRow row)
        {

        }
        /// <summary>
        /// Turns a DataRow raised by TableNewRow into a base row. It sets mandant keys, gives the
        /// row a key and null-free values when its key is still 0, registers it in the ID
        /// dictionary, adds it to the table and selects it. The selection cascade runs before
        /// NewRowRelationPart writes relation values into the row.
        /// </summary>
        public void NewRowAction(System.Data.DataRow eRow)
        {
   
            TBaseDataRow bRow = BaseRowList.Add(null, Constants.enLocation.Both);
            bRow.row = eRow; 
            // Debug.Print is compiled only into debug builds.
            System.Diagnostics.Debug.Print("Next Primary Key=" + bRow.PrimaryKey);
            if (!OverrideSetMandantKeys)
            {
                
                SetMandantKeys(eRow);
            }
            OverrideSetMandantKeys = false;
            // A PrimaryKey of 0 means the row has no key yet; only such rows get their DBNull
            // cells filled.
            if (bRow.PrimaryKey == 0)
            {
                ReplaceNullValuesOnNew(bRow.row);
                bRow.PrimaryKey = GetNextPrimaryKey();
            }

            BaseRowList.AddRowToDict(bRow);
            try
            {
                // A failure to add the row is swallowed, and the base row stays registered and
                // selected regardless.
                table.Rows.Add(bRow.row);
            }
            catch
            { }
            SelectedRow = bRow;
            NewRowRelationPart(bRow);
        }
        private long GetNextPrimaryKey()
        {
            if (this.LinearPrimarys)
            {
                // Linear keys follow the largest key in use, for example 1, 2 and 5 give 6, so a
                // key freed by a delete is not handed out while a larger one is still in use.
                return BaseRowList.Cast<TBaseDataRow>().Select(o => o.PrimaryKey).DefaultIfEmpty(0).Max() + 1;
            }
            else
                return TDataRowHelper.GetNextPrimaryKey();
        }

        /// <summary>
        /// DataTable.NewRow creates a detached row, so IndexOf is -1 for it and NewRowAction
        /// handles it; a row that is already in the table is ignored.
        /// </summary>
        void table_TableNewRow(object sender, DataTableNewRowEventArgs e)
        {
            if (this.ReciveEvents)
            {
                if (this.table.Rows.IndexOf(e.Row) < 0)
                {
                    this.NewRowAction(e.Row);
                }
            }


        }
        /// <summary>
        /// Removes every foreign key constraint and then every unique constraint from the table.
        /// The i-- after each Remove keeps the index on the element that moved into the freed slot,
        /// so [FK, Unique, FK] loses both FKs in the first pass. An exception is traced and leaves
        /// the remaining constraints in place. Always returns 0.
        /// </summary>
        public int IterateConstraints()
        {
            DavidDiagnostics.DavidTrace.TTrace.Instance.Write(DavidDiagnostics.DavidTrace.EnumTraceLevel.Method, this.table.TableName);
            try
            {
                if (table.Constraints.Count == 0)
                    return 0;
                for (int i = 0; i < table.Constraints.Count; ++i)
                {

                    Constraint constraint = table.Constraints[i];
                    if (constraint is System.Data.ForeignKeyConstraint)
                    {
                        table.Constraints.Remove(constraint);
                        i--;
                    }
                }
                for (int i = 0; i < table.Constraints.Count; ++i)
                {

                    Constraint constraint = table.Constraints[i];
                    if (constraint is System.Data.UniqueConstraint)
                    {
                        table.Constraints.Remove(constraint);
                        i--;
                    }
                }
            }
            catch (Exception ex)
            {
                DavidDiagnostics.DavidTrace.TTrace.Instance.Write(ex);
            }
            return 0;
        }
        /// <summary>
        /// Only DataRowAction.Change marks the base row as changed; additions and deletions are
        /// recorded by the new-row and deleted handlers. RowChanging fires before the new values
        /// are committed.
        /// </summary>
        void table_RowChanging(object sender, System.Data.DataRowChangeEventArgs e)
        {

            if (ReciveEvents)
            {
                if (e.Action == DataRowAction.Change)
                {
                    TBaseDataRow baseRow = BaseRowList.GetBaseDataRow(e.Row);
                    if (baseRow != null)
                    {
                        baseRow.UpdateSync(Constants.enSyncFlagg.Change);

                    }
                }
            }




        }

        /// <summary>
        /// Pack joins each list into one string and Unpack splits it back, both through
        /// TStringHelper.
        /// </summary>
        public List<String> PersistentParameterList = new List<string>();
        public List<String> NonpersistentParameterList = new List<string>();
        
        public void Register()
        {
            RegisterTableEvents();
        }
        public bool PersistRead = true;
        public bool PersistWrite = true;
        public bool PersistTable = true;
        public bool ShowGroupBox = true;
        /// <summary>
        /// Builds the transport form with events off and run level Packing, so nothing cascades
        /// while the state is read. Columns and key columns are left out when the outgoing flag is
        /// Delete. Rows are packed only with read, choose or new rights, and the filter values are
        /// copied entry by entry into the transport dictionary. After packing, the outgoing flag
        /// returns to None, the command queue is emptied and the run level becomes AfterPacking.
        /// TablePrivileges must not be null.
        /// </summary>
        public TTRansportTable Pack()
        {
            RunLevel = enRunlevel.Packing;
            DavidDiagnostics.DavidTrace.TTrace.Instance.Write(DavidDiagnostics.DavidTrace.EnumTraceLevel.Method, this.table.TableName + ":" + this.OutgoingSyncFlagg1.ToString());

            ReciveEvents = false;
            RowSelectAction = enRowSelectAction.None;
            TTRansportTable TransTable = new TTRansportTable();
            TransTable.LimitTableSize = this.LimitTableSize;
            TransTable.ForceServerSearch = this.ForceServerSearch;
            TransTable.ResetFilter = this.ResetFilter;
            TransTable.IsViewTable = this.IsViewTable;
            TransTable.ViewRefenceTableName = this.ViewRefenceTableName;
            TransTable.TransportRows = null;
            TransTable.TransportColumns = null;
            TransTable.Location = Location;
            foreach (var filterParam in FilterValues)
            {
                TransTable.FilterValues.Add(filterParam.Key, filterParam.Value);
            }
            TransTable.QuickEditMode = this.QuickEditMode;
            TransTable.QuickSearch = this.QuickSearch;
            TransTable.DescendingSortOrder = this.DescendingSortOrder;
            TransTable.RelationAction = this.RelationAction;
            // TransTable.SyncFlagg is set from OutgoingSyncFlagg1 only further down, so these
            // checks read the outgoing flag itself.
            if (OutgoingSyncFlagg1 != Constants.enSyncFlagg.Delete)
                TransTable.TransportColumns = BaseColumnList.PackObjects();



            // With the flag Delete, TransportColumns and PrimaryKeyColumns both stay null.
            if (OutgoingSyncFlagg1 != Constants.enSyncFlagg.Delete)
            {
                

                // A key column that is unknown or local only is left out of PrimaryKeyColumns.
                var keyColumns = new List<TTransportDataColumn>();
                for (int i = 0; i < table.PrimaryKey.Length; i++)
                {
                    DataColumn curKey = table.PrimaryKey[i];
                    TBaseDataColumn col = GetColumn(curKey);
                    if (col != null)
                    {
                        if (col.Location == Constants.enLocation.Both || col.Location == Constants.enLocation.Remote)
                        {
                            keyColumns.Add(col.Pack());
                        }
                    }
                }
                TransTable.PrimaryKeyColumns = keyColumns.ToArray();



            }
            TransTable.TableName = table.TableName;
            TransTable.Deepth = Deepth;
            TransTable.TransportCommands = CommandList.PackObjects();
            // Counted after the columns are packed; only the Count is sent.
            ColumnsToTransport = BaseColumnList.CountTransportColumns();
            TransTable.ColumnCount = ColumnsToTransport.Count;
            try
            {
                if (SelectedColumn != null)
                    TransTable.SelectedColumn = SelectedColumn.ColumnName;
            }
            catch (Exception ex)
            {
                DavidDiagnostics.DavidTrace.TTrace.Instance.Write(ex);
            }
            // Marks rows to remove before the rows are packed; RemoveRowsFromDeltetList further
            // down runs after packing, so both steps see the same list.
            this.BaseRowList.CreateRowsToRemove();
            // Without any of these rights TransportRows stays null, and the receiver unpacks no
            // rows.
            if (TablePrivileges.ReadRights || TablePrivileges.ChooseRights || TablePrivileges.NewRights)
            {
                TransTable.TransportRows = BaseRowList.PackObjects();
            }
            TransTable.TablePrivileges = TablePrivileges.Pack();


            if (SelectedRow != null)
            {
                TransTable.SelectedRowID = SelectedRow.PrimaryKey;
            }
            TransTable.SyncFlagg = OutgoingSyncFlagg1;
            // Going back to None means the next UpdateSync notifies the owning set again.
            OutgoingSyncFlagg1 = Constants.enSyncFlagg.None;
            RegisterTableEvents();
            ReciveEvents = true;


            CommandList.Clear();
            RunLevel = enRunlevel.AfterPacking;
            BaseRowList.RemoveRowsFromDeltetList();

            TransTable.IsSelectFirstRowAfterAutomaticSort = this.IsSelectFirstRowAfterAutomaticSort;
            TransTable.PersistentParameterList = DavidUtil.TStringHelper.ArrayToString(this.PersistentParameterList.ToArray());
            TransTable.NonpersistentParameterList = DavidUtil.TStringHelper.ArrayToString(this.NonpersistentParameterList.ToArray()); 
            TransTable.TreeViewMode = this.TreeViewMode;
            TransTable.ShowGroupBox = this.ShowGroupBox;

            TransTable.NewButtons = this.NewButtons;
            TransTable.UseRootWahrung = this.UseRootWahrung;
            return TransTable;
        }

        public Dictionary<string, string> NewButtons = new Dictionary<string, string>();
        /// <summary>
        /// Applies a transport table with events off and run level Unpacking, so clearing and
        /// loading rows records no sync flags and the final selection starts no cascade. A Delete
        /// or CleanUpAndInsert flag clears the rows first; Delete also empties the base list and
        /// its dictionary. After loading it compares selection, sort order, selected column and
        /// filters with the previous state and sets the incoming change flags that ProcessTable
        /// reports.
        /// </summary>
        public void Unpack(TTRansportTable packTbl)
        {

            RunLevel = enRunlevel.Unpacking;
            this.ReciveEvents = false;
            if (packTbl.SyncFlagg == Common.Constants.enSyncFlagg.Delete || packTbl.SyncFlagg == Common.Constants.enSyncFlagg.CleanUpAndInsert)
            {
                if (this.table != null)
                {
                    this.table.Clear();
                }
            }
            this.RowSelectAction = enRowSelectAction.None;
            bool registerTableEvents = false;
            // Clearing both dictionaries makes the comparison below see two empty sets, so a reset
            // alone does not count as a filter change.
            if (packTbl.ResetFilter)
            {
                packTbl.FilterValues.Clear();
                FilterValues.Clear();
            }

            if (packTbl.FilterValues != null)
            {

                // A different count counts as a change. With equal counts, each local key must
                // exist in the incoming set with an equal value.
                if (this.FilterValues.Count != packTbl.FilterValues.Count)
                {
                    this.IncommingSortValueChange = true;
                }
                else
                {
                    foreach (var kp in this.FilterValues)
                    {
                        Common.Supervisor.BaseDataset.FilterValue filterValue;
                        if (packTbl.FilterValues.TryGetValue(kp.Key, out filterValue))
                        {

                            if (filterValue != kp.Value)
                            {
                                this.IncommingSortValueChange = true;
                                break;

                            }
                        }
                        else
                        {
                            this.IncommingSortValueChange = true;
                            break;
                        }
                    }
                }

            }
            FilterValues = packTbl.FilterValues;
            IsSelectFirstRowAfterAutomaticSort = packTbl.IsSelectFirstRowAfterAutomaticSort;
            // The first Unpack on a table without data creates an empty DataTable and asks for its
            // events to be registered.
            if (this.table == null)
            {
                this.table = new DataTable();
                registerTableEvents = true;

            }

            if (packTbl.SyncFlagg == Common.Constants.enSyncFlagg.Delete)
            {
                this.table.Rows.Clear();
                this.BaseRowList.Clear();
                this.BaseRowList.ClearDict();
            }
            // BeginLoadData suspends notifications, index upkeep and constraints while rows load;
            // EndLoadData below turns them back on and throws ConstraintException when the loaded
            // rows break a constraint.
            this.table.BeginLoadData();
            this.BaseRowList.Rows = this.table.Rows;
            this.BaseColumnList.DataColumns = this.table.Columns;

            this.table.TableName = packTbl.TableName;
            this.PhysicalTableName = packTbl.TableName;
            this.Deepth = packTbl.Deepth;

            this.QuickEditMode = packTbl.QuickEditMode;
            this.QuickSearch = packTbl.QuickSearch;
            this.LimitTableSize = packTbl.LimitTableSize;
            this.ForceServerSearch = packTbl.ForceServerSearch;
            this.ResetFilter = packTbl.ResetFilter;
            this.IsViewTable = packTbl.IsViewTable;
            this.ViewRefenceTableName = packTbl.ViewRefenceTableName;
            this.SyncTable = packTbl.ViewRefenceTableName;
            Arrive = true;
            LastIncommingSyncFlagg = packTbl.SyncFlagg;
            if (packTbl.TransportColumns != null)
            {
                for (int i = 0; i < packTbl.TransportColumns.Length; i++)
                {
                    TTransportDataColumn tCol = packTbl.TransportColumns[i];
                    BaseColumnList.UnpackObject(tCol);
                }
            }

            // Incoming key columns are added to the existing primary key when they exist in the
            // table and are not yet part of it; columns already in the key are never removed. For
            // example, [ID] with incoming [ID, Pos] becomes [ID, Pos] once Pos exists.
            if (packTbl.PrimaryKeyColumns != null)
            {
                for (int i = 0; i < packTbl.PrimaryKeyColumns.Length; i++)
                {
                    TTransportDataColumn primaryCol = packTbl.PrimaryKeyColumns[i];
                    List<DataColumn> l = table.PrimaryKey.ToList();
                    if (!l.Any(o => o.ColumnName.Equals(primaryCol.ColumnName)))
                    {
                        if (table.Columns.Contains(primaryCol.ColumnName))
                            l.Add(table.Columns[primaryCol.ColumnName]);
                    }
                    table.PrimaryKey = l.ToArray();
                }
            }

            ColumnsToTransport = BaseColumnList.CountTransportColumns();
            RelationAction = packTbl.RelationAction;
            if (packTbl.TransportRows != null)
            {
                for (int i = 0; i < packTbl.TransportRows.Length; i++)
                {
                    TTransportRow tRow = packTbl.TransportRows[i];
                    this.BaseRowList.UnpackObject(tRow);
                }
            }
            try
            {
                this.table.EndLoadData();
            }
            catch(System.Data.ConstraintException cex)
            {
               
                // When rows carry errors, the rethrown exception names the table and lists each
                // row's RowError on its own line; otherwise the original exception is thrown
                // again.
                if (this.table.HasErrors)
                {
                    List<String> rowErrors = this.table.Rows.Cast<DataRow>().Where(o => !string.IsNullOrWhiteSpace(o.RowError)).Select(o => o.RowError).ToList();
                    throw new ConstraintException("Einschränkungen konnten nicht aktiviert werden." + Environment.NewLine
                        + "Tabelle: " + this.table.TableName + Environment.NewLine
                        + "Fehler: " + Environment.NewLine + string.Join(Environment.NewLine, rowErrors));
                }
                throw cex;
            }

            if (packTbl.TransportCommands != null)
            {
                for (int i = 0; i < packTbl.TransportCommands.Length; i++)
                {
                    TBaseDataTableTransportCommand tCmd = packTbl.TransportCommands[i];
                    this.CommandList.UnpackObject(tCmd);

                }
            }
            // A selected ID of 0 or an unknown ID gives null. Comparing with the SelectedRow
            // getter can first pick the first row, so a null incoming selection on a filled table
            // also counts as a row change.
            TBaseDataRow selectRow = FindRow(packTbl.SelectedRowID);
            if (selectRow != this.SelectedRow)
                this.IncommingRowChange = true;
            this.SelectedRow = selectRow;
            // A change of sort direction counts as a column change.
            if (this.DescendingSortOrder != packTbl.DescendingSortOrder)
            {
                this.IncomingColumnChange = true;
                
            }
            this.DescendingSortOrder = packTbl.DescendingSortOrder;

            // Only a column with the same name is adopted. A different column counts as a column
            // change. The same column in QuickSearch mode counts as one when its selected value
            // differs from the stored filter text, ignoring case, so "Abc" against "abc" is no
            // change.
            if(packTbl.SelectedColumn != null)
            {
                foreach (var c in this.BaseColumnList.Values)
                {
                    if (c.ColumnName == packTbl.SelectedColumn)
                    {
                        if (this.SelectedColumn != null)
                        {
                            if (!this.SelectedColumn.Equals(c))
                                this.IncomingColumnChange = true;
                            else
                            {
                                if (this.SelectedColumn.SelectedValue != null)
                                {
                                    if (this.QuickSearch)
                                    {
                                        if(this.FilterValues != null)
                                        {
                                            if(this.FilterValues.ContainsKey(c.ColumnName))
                                            {
                                                var filterValue = this.FilterValues[c.ColumnName];
                                                if (this.SelectedColumn.SelectedValue.ToString().ToLower() != filterValue.Suchtext.ToLower())
                                                    this.IncomingColumnChange = true;
                                            }
                                        }
                                    }
                                }
                                
                            }
                        }
                        this.SelectedColumn = c;
                        break;
                    }
                        
                }
            }
            this.RegisterTableEvents();
            this.ReciveEvents = true;

            if (registerTableEvents)
                this.Register();

            // Privileges are created only when some arrive and are linked to this table before
            // they are unpacked.
            if (packTbl.TablePrivileges != null)
            {
                if (TablePrivileges == null)
                {
                    TablePrivileges = CreateTablePrivileges();
                    TablePrivileges.Table = this;
                }

                TablePrivileges.Unpack(packTbl.TablePrivileges);
            }
            this.PersistentParameterList = DavidUtil.TStringHelper.StringToArray(packTbl.PersistentParameterList).ToList();
            this.NonpersistentParameterList = DavidUtil.TStringHelper.StringToArray(packTbl.NonpersistentParameterList).ToList();
            this.TreeViewMode = packTbl.TreeViewMode;
            this.ShowGroupBox = packTbl.ShowGroupBox;
            this.NewButtons = packTbl.NewButtons;
            this.UseRootWahrung = packTbl.UseRootWahrung;
            // From here on a selection change refreshes the row and updates the next tables.
            RunLevel = enRunlevel.AfterUnpacking;
            
        }

        #region CommonBaseObject Member

        /// <summary>
        /// Reads table.TableName, so table must be set; empty lists show as null.
        /// </summary>
        public override string ToString()
        {
            return GetType().Name + " [" +
                     " Name: \"" + table.TableName + "\"" +
                     " Rows: " + ((BaseRowList == null) ? "null" : BaseRowList.Count.ToString()) +
                     " Cols: " + ((BaseColumnList == null) ? "null" : BaseColumnList.Count.ToString()) + " ]";

            
        }



        #endregion

        /// <summary>
        /// With AddToCommandList and a command list, the command is queued, so Pack sends it and
        /// ProcessTable dispatches it; otherwise it stands alone, linked only to this table. In
        /// both cases the command, column, sync flag and values passed in are written onto the
        /// result.
        /// </summary>
        public TBaseDataTableCommand CreateCommand(Common.Constants.enTableCommand Command, bool AddToCommandList = false, TBaseDataColumn Column = null, Common.Constants.enSyncFlagg SyncFlagg = Constants.enSyncFlagg.None, String Value1 = null, String CustParam = null, String DataType = null)
        {
            TBaseDataTableCommand result;
            if (AddToCommandList && this.CommandList != null)
            {
               result = this.CommandList.Add(Location);
            }
            else
            {
                result = new TBaseDataTableCommand
                {
                    ParentCommandList = null,
                    Table = this,
                    Location = this.Location,
                    Value1 = Value1,
                    CustParam = CustParam,
                    DataType=DataType
                };
            }
            result.TableCommand = Command;
            result.Column = Column;
            result.SyncFlagg = SyncFlagg;
            result.Value1 = Value1;
            result.CustParam = CustParam;
            result.DataType = DataType;
            return result;
        }
    }
}
