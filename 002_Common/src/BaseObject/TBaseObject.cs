/*
 * Holds one object's data set wrapper, GUI object, command list and module parameters, and moves
 * that state to and from a TTransportObject. Unpack copies incoming state, sets Arrive and
 * LastIncommingSyncFlagg, and queues incoming commands. ProcessObject then runs the hooks in a
 * fixed order and clears the commands and Arrive. Pack sends OutgoingSyncFlagg, the queued
 * commands and the diff objects, then resets the flag and empties the command list. Reset clears
 * the incoming flag, and when TerminateFlagg is set it also tears down and drops the data set.
 */
using Common.Constants;
using Common.Supervisor.Constants;
using DavidDiagnostics.DavidTrace;
using DavidHelperUtil;
using DavidUtil;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;

namespace Common.BaseObject
{
    /// <summary>
    /// The debugger shows the object and mask type names so instances can be told apart while
    /// stepping through a list.
    /// </summary>
    [DebuggerDisplay("ObjectTypeName:{ObjectTypeName}, MaskTypeName:{MaskTypeName}")]
    public class TBaseObject
    {
        /// <summary>
        /// Protected so subclasses can set it; in this class it is only copied by Pack and taken
        /// from the transport object by Unpack.
        /// </summary>
        protected string ModulCmdString;
        public int CollectSave;
        public string CustomStringVar;
        public long CustomIntVar;
        public string ObjectTypeName;
        public string ReturnCommand;
        public string FooterText;
        public string NoAccessText;
        public string CustVar1;
        public string CustVar2;
        public string CustVar3;
        public TBasePrintObject BasePrintObject;
        public TBaseDataColumn ReturnColumn;
        public enReturnCommand ChooseReturnCommand;
        public TBaseDataTableCommand ChooseTableCommand;
        public string MaskTypeName;
        /// <summary>
        /// Incremented once per Unpack call, so it counts how many transport objects this instance
        /// has received.
        /// </summary>
        public int HandshakeCounter;
        /// <summary>
        /// Starts true and is overwritten by every Unpack with the value from the transport object.
        /// </summary>
        public bool MaskVisible = true;
        public bool DissableSyncRow;
        /// <summary>
        /// Set to false at the start of Unpack and to true once the data set and print object have
        /// been unpacked.
        /// </summary>
        public bool UnpackState;
        public bool DisableAspects;
        public enObjectWorkMode WorkMode;
        public string ObjectID;
        public TBaseObject ChildObject;
        public string ChildObjectID;
        public TBaseObject ParentObject;
        public string ParentObjectID;
        public string ParentClientObjectID;
        /// <summary>
        /// Created in the constructor with a back reference to this object, then emptied after each
        /// Pack and after each successful ProcessObject.
        /// </summary>
        public TBaseObjectCommandList ObjectCommandList;
        public TBaseGuiObject CurrentGuiObject;
        /// <summary>
        /// Packed on every Pack call and kept afterwards, unlike IncomingDiffObject.
        /// </summary>
        public TBaseGuiObject OutgoingMasterObject;
        public TBaseGuiObject OutgoingDiffObject;
        /// <summary>
        /// Packed once by Pack and then set to null, so each incoming diff is sent only one time.
        /// </summary>
        public TBaseGuiObject IncomingMasterObject;
        public TBaseGuiObject IncomingDiffObject;
        public bool FirstArrive;
        /// <summary>
        /// Set by Unpack and cleared at the end of ProcessObject, so OnProcessArrivedObject runs
        /// once per received transport object.
        /// </summary>
        public bool Arrive;
        private bool _TerminateFlagg;
        /// <summary>
        /// Every assignment of true calls OnTerminate, including a repeated true and the copy made
        /// by Unpack; assigning false only stores the value.
        /// </summary>
        public bool TerminateFlagg
        {
            get => _TerminateFlagg;
            set
            {
                _TerminateFlagg = value;
                if (_TerminateFlagg)
                {
                    OnTerminate();
                }
            }
        }

        /// <summary>
        /// Hook called from the TerminateFlagg setter; during Unpack it runs before the commands,
        /// diff objects and module parameters are unpacked.
        /// </summary>
        protected virtual void OnTerminate()
        {
        }

        /// <summary>
        /// Points at Set.BaseTableList once AddBaseDataset has run; the GetTable overloads read
        /// this field, so it must be set before they are used.
        /// </summary>
        public TBaseDataTableList BaseDataTableList;
        public enProcessFlagg ProcessFlagg; //  empfangen, bearbeiten, senden
        public enLocation Location; // Incoming, Outgoing oder Beides  wo soll das Item bearbeitet werden
        public TBaseObjectList ParentObjectlist;
        public TBaseDataSet Set;
        /// <summary>
        /// Collects sync changes through SyncMatrix in UpdateSync; Pack sends it and then resets it
        /// to None.
        /// </summary>
        public enSyncFlagg OutgoingSyncFlagg;
        /// <summary>
        /// Taken from the transport object in Unpack; any value other than None makes ProcessObject
        /// call the parent list callbacks, and Reset sets it back to None.
        /// </summary>
        public enSyncFlagg LastIncommingSyncFlagg;
        /// <summary>
        /// One-shot switch: Unpack sets it so that a data set created from incoming data is not
        /// marked as Add, and AddBaseDataset clears it again.
        /// </summary>
        internal bool OverrideSync;
        public int StartLocationXY;
        /// <summary>
        /// Created on first use by Add, Get and RemoveModulParameter; Unpack replaces the whole
        /// dictionary reference when the transport carries one.
        /// </summary>
        public Dictionary<EnumModulParameter, string> modulParameter;

        /// <summary>
        /// CreateGuiObject is virtual and runs here, so a subclass override runs before the
        /// subclass constructor body. It already assigns CurrentGuiObject itself, and the
        /// assignment below stores the same instance again.
        /// </summary>
        public TBaseObject()
        {
            ObjectCommandList = new TBaseObjectCommandList();
            ObjectCommandList.ParentBaseObject = this;
            CurrentGuiObject = CreateGuiObject();
        }

        public virtual void JoinTableHandler()
        {
        }

        /// <summary>
        /// Takes the first setting whose code and key both match; when none matches it returns
        /// false. The base GetAuthInfo returns a new, empty TAuthInfo, so real values depend on an
        /// override.
        /// </summary>
        public bool GetUserSettingBoolValue(EnumUserSettingCode code, string key)
        {
            var boolResult = false;
            var settingRow = GetAuthInfo().userSettings.FirstOrDefault(o => o.Code == code && o.Key == key);
            if (settingRow != null)
                boolResult = settingRow.Value.ToBoolean();

            return boolResult;
        }

        /// <summary>
        /// Same lookup as the bool variant; a missing setting gives an empty string, which looks
        /// the same as a stored empty value.
        /// </summary>
        public string GetUserSettingStringValue(EnumUserSettingCode code, string key)
        {
            var result = string.Empty;
            var settingRow = GetAuthInfo().userSettings.FirstOrDefault(o => o.Code == code && o.Key == key);
            if (settingRow != null)
                result = settingRow.Value;

            return result;
        }

        /// <summary>
        /// CreateBaseDataSet assigns Set itself; the sync mark is then added unless OverrideSync
        /// was set. Either way OverrideSync is cleared, the set is placed at both locations, and
        /// BaseDataTableList is aliased to its table list.
        /// </summary>
        public TBaseDataSet AddBaseDataset()
        {
            TTrace.Instance.Write();
            var baseDataset = CreateBaseDataSet();
            if (this.OverrideSync == false)
            {
                this.Set.UpdateSync(enSyncFlagg.Add);
            }
            OverrideSync = false;
            this.Set.Location = enLocation.Both;
            this.BaseDataTableList = this.Set.BaseTableList;
            return baseDataset;
        }

        public virtual void AfterConstruct()
        {
        }

        public virtual void AfterProcessObject()
        {
        }

        public virtual void BeforeProcessObject()
        {
        }

        /// <summary>
        /// Creates the wrapper only if none exists, binds the given DataSet, and turns off
        /// constraint checking on the bound set so rows can be filled in any order.
        /// </summary>
        public void BindDataset(DataSet set, enSyncFlagg SetSyncFlagg, string RootTable)
        {
            TTrace.Instance.Write();
            if (this.Set == null)
            {
                AddBaseDataset();
            }
            this.Set.BindDataSet(set, SetSyncFlagg, RootTable);
            this.Set.Location = enLocation.Both;
            this.Set.set.EnforceConstraints = false;
        }

        /// <summary>
        /// Replaces any existing Set without carrying over its tables and gives the new wrapper a
        /// back reference to this object.
        /// </summary>
        public virtual TBaseDataSet CreateBaseDataSet()
        {
            TTrace.Instance.Write();
            var baseDataSet = new TBaseDataSet();
            this.Set = baseDataSet;
            this.Set.ParentObject = this;
            return baseDataSet;
        }

        /// <summary>
        /// A null ParentGuiObject marks the new GUI object as a root attached directly to this base
        /// object.
        /// </summary>
        public virtual TBaseGuiObject CreateGuiObject()
        {
            TTrace.Instance.Write();
            var guiObject = new TBaseGuiObject();
            this.CurrentGuiObject = guiObject;
            this.CurrentGuiObject.ParentBaseObject = this;
            this.CurrentGuiObject.ParentGuiObject = null;
            return guiObject;
        }

        public virtual void DoEnumAspects(bool includeNoShows = false)
        {
        }

        public virtual void DoRefreshStateParameter()
        {
        }

        public static long GetNextPrimaryKey()
        {
            return TDataRowHelper.GetNextPrimaryKey();
        }

        /// <summary>
        /// Returns null for a null column or when the column's table is not registered, so callers
        /// must check the result.
        /// </summary>
        public TBaseDataColumn GetColumn(DataColumn col)
        {
            if (col == null)
            {
                return null;
            }
            var btbl = this.GetTable(col.Table);
            if (btbl == null)
            {
                return null;
            }
            return btbl.GetColumn(col);
        }

        /// <summary>
        /// Removing before Add turns Add into an overwrite, so a second call with the same key
        /// replaces the value instead of throwing.
        /// </summary>
        public void AddModulParameter(EnumModulParameter ModulParameter, string ParamValue)
        {
            if (this.modulParameter == null)
            {
                this.modulParameter = new Dictionary<EnumModulParameter, string>();
            }
            if (this.modulParameter.ContainsKey(ModulParameter))
            {
                this.modulParameter.Remove(ModulParameter);
            }
            this.modulParameter.Add(ModulParameter, ParamValue);
        }

        /// <summary>
        /// Creates the dictionary as a side effect; a missing key gives string.Empty, the same
        /// result as a stored empty value.
        /// </summary>
        public string GetModulParameter(EnumModulParameter ModulParameter)
        {
            if (this.modulParameter == null)
            {
                this.modulParameter = new Dictionary<EnumModulParameter, string>();
            }
            if (this.modulParameter.ContainsKey(ModulParameter))
            {
                return this.modulParameter[ModulParameter];
            }
            return string.Empty;
        }

        /// <summary>
        /// Removing a key that is not present does nothing.
        /// </summary>
        public void RemoveModulParameter(EnumModulParameter ModulParameter)
        {
            if (this.modulParameter == null)
            {
                this.modulParameter = new Dictionary<EnumModulParameter, string>();
            }
            if (this.modulParameter.ContainsKey(ModulParameter))
            {
                this.modulParameter.Remove(ModulParameter);
            }
        }

        /// <summary>
        /// The column itself always comes first, followed by its ID column and then any linked
        /// columns; a null column gives an empty list, and duplicates are not removed.
        /// </summary>
        public List<DataColumn> GetAnyLinkedColumn(DataColumn col)
        {
            var list = new List<DataColumn>();
            if (col != null)
            {
                list.Add(col);
                var bcol = this.GetColumn(col);
                if (bcol != null && (bcol.ColumnControl != null))
                {
                    if ((bcol.ColumnControl.IDColumnObject != null) && (bcol.ColumnControl.IDColumnObject.column != null))
                    {
                        list.Add(bcol.ColumnControl.IDColumnObject.column);
                    }
                    if (bcol.ColumnControl.LinkedDataColumns != null)
                    {
                        foreach (DataColumn col2 in bcol.ColumnControl.LinkedDataColumns)
                        {
                            list.Add(col2);
                        }
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// A blank table or column name, or an unknown table, returns null without a lookup.
        /// </summary>
        public TBaseDataColumn GetColumn(string TableName, string ColumnName)
        {
            TBaseDataColumn bcol = null;
            if (!string.IsNullOrWhiteSpace(TableName) && !string.IsNullOrWhiteSpace(ColumnName))
            {
                var btbl = this.GetTable(TableName);
                if (btbl != null)
                {
                    bcol = btbl.GetColumn(ColumnName);
                }
            }
            return bcol;
        }

        /// <summary>
        /// Both GetRel overloads read Set.RelationList, so Set must exist.
        /// </summary>
        public TBaseDataRelation GetRel(string relation)
        {
            return this.Set.RelationList.Get(relation);
        }

        public TBaseDataRelation GetRel(DataRelation relation)
        {
            return this.Set.RelationList.Get(relation);
        }

        /// <summary>
        /// Both GetTable overloads look in BaseDataTableList, which is only set by AddBaseDataset.
        /// </summary>
        public TBaseDataTable GetTable(DataTable table)
        {
            return this.BaseDataTableList.Get(table);
        }

        public TBaseDataTable GetTable(string TableName)
        {
            return this.BaseDataTableList.Get(TableName);
        }

        /// <summary>
        /// Writes the exception to the trace only; ProcessObject uses this overload for every
        /// exception that is not one of the module exceptions.
        /// </summary>
        public virtual void HandleError(Exception ex)
        {
            TTrace.Instance.Write(ex);
        }

        /// <summary>
        /// The base version does nothing, so module exceptions passed here are only reported if a
        /// subclass overrides it.
        /// </summary>
        public virtual void HandleError(Exception exc, bool ShowStackTrace)
        {
        }

        public void Init()
        {
        }

        /// <summary>
        /// Each column must belong to a registered table, because the result of GetColumn is used
        /// without a null check before Location is set to Both.
        /// </summary>
        public void SetColumnsToTransmit(DataColumn[] columns)
        {
            for (var i = 0; i < columns.Length; i++)
            {
                var col = this.GetColumn(columns[i]);
                col.Location = enLocation.Both;
            }
        }

        /// <summary>
        /// Returns the raw DataRow of the table's selected row; unlike the overloads further down,
        /// this one does not filter out deleted rows.
        /// </summary>
        public DataRow GetSelectedRow(DataTable table)
        {
            var baseRow = this.GetSelectedBaseRow(table);
            if (baseRow == null)
            {
                return null;
            }
            return baseRow.row;
        }

        public TBaseDataRow GetSelectedBaseRow(DataTable table)
        {
            var btable = this.GetTable(table);
            if (btable == null)
            {
                return null;
            }
            return btable.SelectedRow;
        }

        /// <summary>
        /// A blank name falls back to the table registered as "Root".
        /// </summary>
        public bool IsSelectedRowNotDeleted(string TableName = null)
        {
            if (string.IsNullOrWhiteSpace(TableName))
                TableName = "Root";

            return IsSelectedRowNotDeleted(GetTable(TableName));
        }

        /// <summary>
        /// Subclasses override this to give the real session data; the base returns a new, empty
        /// TAuthInfo each time it is called.
        /// </summary>
        public virtual Common.BaseSession.TAuthInfo GetAuthInfo() => new Common.BaseSession.TAuthInfo();

        /// <summary>
        /// Compares the given code with StaatKZ ignoring case; a blank code returns false.
        /// </summary>
        public bool IsStaat(string Kennzeichen)
        {
            var authInfo = GetAuthInfo();
            return authInfo != null && !string.IsNullOrWhiteSpace(Kennzeichen) &&
                   string.Equals(authInfo.StaatKZ, Kennzeichen, StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Prüft ob die Interface zum Fibu-System passen.....
        /// </summary>
        public bool IsFibuSystem(params EnFibuInterfaces[] CheckSystems)
        {
            // Returns false when GetAuthInfo gives null, otherwise defers to
            // TAuthInfo.IsFibuSystem with the listed systems.
            var authInfo = GetAuthInfo();
            return authInfo != null && authInfo.IsFibuSystem(CheckSystems);
        }

        /// <summary>
        /// The overloads chain from DataTable to TBaseDataTable to TBaseDataRow to DataRow, and
        /// each null along the way returns false before TDataRowHelper is asked.
        /// </summary>
        public bool IsSelectedRowNotDeleted(DataTable Table)
        {
            return Table != null && IsSelectedRowNotDeleted(GetTable(Table));
        }

        public static bool IsSelectedRowNotDeleted(TBaseDataTable Table)
        {
            return Table != null && IsRowNotDeleted(Table.SelectedRow);
        }

        public static bool IsRowNotDeleted(TBaseDataRow Row)
        {
            return Row != null && IsRowNotDeleted(Row.row);
        }

        public static bool IsRowNotDeleted(DataRow Row)
        {
            return TDataRowHelper.IsRowNotDeleted(Row);
        }

        /// <summary>
        /// GetSelectedRow(DataTable) does not filter deleted rows, so the RowState check is made
        /// here. An unknown table or a missing, deleted or detached row returns default(T). An
        /// unsupported T throws NotSupportedException only when such a row exists.
        /// </summary>
        public T GetValueFromSelectedRow<T>(string TableName, string ColName)
        {
            var table = GetTable(TableName);
            if (table != null)
            {
                var Row = GetSelectedRow(table.table);
                if (Row != null && Row.RowState != DataRowState.Deleted && Row.RowState != DataRowState.Detached)
                {
                    if (typeof(T) == typeof(long))
                        return (T)(object)Row[ColName].ToInt64D();
                    else if (typeof(T) == typeof(int))
                        return (T)(object)Row[ColName].ToInt32D();
                    else if (typeof(T) == typeof(string))
                        return (T)(object)Row[ColName].ToString();
                    else if (typeof(T) == typeof(bool))
                        return (T)(object)Row[ColName].ToBoolean();
                    else if (typeof(T) == typeof(DateTime))
                        return (T)(object)Row[ColName].ToDateTimeD();
                    else
                        throw new NotSupportedException();
                }
            }
            return default;
        }

        /// <summary>
        /// Returns false when there is no selected row or it is deleted; Row is still set to what
        /// GetSelectedRow(string) returned.
        /// </summary>
        public bool GetSelectedRow(out DataRow Row, string TableName = null)
        {
            Row = GetSelectedRow(TableName);
            return IsRowNotDeleted(Row);
        }

        /// <summary>
        /// Selected Row von Root Table
        /// </summary>
        public DataRow GetSelectedRow(string TableName = null)
        {
            // With no name given, the root table's name is used; without a Set or root table the
            // name becomes empty, and the lookup below then fails.
            if (string.IsNullOrWhiteSpace(TableName))
                TableName = Set?.RootTable?.table?.TableName ?? string.Empty;

            // Looks in Set.BaseTableList, not the BaseDataTableList field, and returns null when
            // Set is missing or the name is not registered.
            if (this.Set != null && this.Set.BaseTableList is TBaseDataTableList BaseTableList && BaseTableList.ContainsKey(TableName))
            {
                var table = this.Set.BaseTableList[TableName];
                return GetSelectedRow(table);
            }
            return null;
        }

        /// <summary>
        /// Returns the row only when the table exists and its selected row is not deleted.
        /// </summary>
        public DataRow GetSelectedRow(TBaseDataTable table)
        {
            if (IsSelectedRowNotDeleted(table))
                return table.SelectedRow?.row;

            return null;
        }

        /// <summary>
        /// Public entry point that forwards to the OnObjectRemoved hook.
        /// </summary>
        public void ObjectRemoved()
        {
            this.OnObjectRemoved();
        }

        public virtual void OnCustomerCommand(TBaseObjectCommand cmd)
        {
        }

        public virtual void OnGlobalCommand(TBaseObjectCommand cmd)
        {
        }

        public virtual void OnLoadFromDatabase()
        {
        }

        public virtual void OnNewDokument()
        {
        }

        public virtual void OnObjectRemoved()
        {
        }

        public virtual void OnPageDown(TBaseDataTable tbl)
        {
        }

        public virtual void OnProcessArrivedObject()
        {
        }

        public virtual void OnProcessObject()
        {
        }

        public virtual void OnProcessObjectCommand(TBaseObjectCommand cmd)
        {
            TTrace.Instance.Write();
        }

        public virtual void OnProcessTableCmd(TBaseDataTableCommand cmd)
        {
        }

        public virtual void OnProcessTableColumnChange(TBaseDataTable tbl)
        {
        }

        public virtual void OnProcessTableSortValueChange(TBaseDataTable tbl)
        {
        }

        public void OnReset()
        {
        }

        public virtual void OnShowUnlicencedModuleErrorMessage(BaseSupervisor.UnlicencedModuleException exc)
        {
        }

        public virtual void OnShowUnallowedModuleAccessErrorMessage(BaseSupervisor.UnallowedModuleAccessException exc)
        {
        }

        /// <summary>
        /// Copies the object's state into a new transport object. OutgoingDiffObject and
        /// IncomingDiffObject need ParentObjectlist.ParentSession when present. Sync flag and
        /// commands are consumed, so a second Pack with no changes in between sends None and no
        /// commands.
        /// </summary>
        public TTransportObject Pack()
        {
            TTrace.Instance.Write(EnumTraceLevel.LowLevel, ObjectID);
            var transObject = new TTransportObject();
            if (this.Set != null)
            {
                transObject.TransportSet = this.Set.Pack();
            }
            if (this.BasePrintObject != null)
            {
                transObject.PrintObject = this.BasePrintObject.Pack();
            }

            transObject.MaskVisible = MaskVisible;
            transObject.ModulCmdString = this.ModulCmdString;
            transObject.ObjectID = this.ObjectID;
            transObject.ObjectTypeName = this.ObjectTypeName;
            transObject.ParentObjectID = this.ParentObjectID;
            transObject.ParentClientObjectID = this.ParentClientObjectID;
            transObject.MaskTypeName = this.MaskTypeName;
            transObject.Location = this.Location;
            transObject.TerminateFlagg = this.TerminateFlagg;
            transObject.WorkMode = this.WorkMode;
            transObject.CustVar1 = this.CustVar1;
            transObject.StartLocationXY = this.StartLocationXY;
            transObject.modulParameter = new TTransportModulParameterObject(this.modulParameter);
            transObject.FooterText = this.FooterText;
            transObject.NoAccessText = this.NoAccessText;
            transObject.CustomIntVar = this.CustomIntVar;
            transObject.CustomStringVar = this.CustomStringVar;
            transObject.TransportCommands = this.ObjectCommandList.PackObjects();
            transObject.DisableAspects = this.DisableAspects;
            // The session's RestoreSession value is passed to each diff object's Pack call.
            if (this.OutgoingDiffObject != null)
            {
                transObject.OutgoingDiffObject = this.OutgoingDiffObject.Pack(this.ParentObjectlist.ParentSession.RestoreSession);
            }
            if (this.IncomingDiffObject != null)
            {
                transObject.IncomingDiffObject = this.IncomingDiffObject.Pack(this.ParentObjectlist.ParentSession.RestoreSession);
                this.IncomingDiffObject = null;
            }

            transObject.SyncFlagg = OutgoingSyncFlagg;
            transObject.CustVar2 = this.CustVar2;
            transObject.CustVar3 = this.CustVar3;
            // Resetting after the flag was copied stops the same change from being sent twice.
            this.OutgoingSyncFlagg = enSyncFlagg.None;
            this.ObjectCommandList.Clear();
            return transObject;
        }

        /// <summary>
        /// Runs the steps in a fixed order: parent list arrival, BeforeProcessSet, the data set,
        /// AfterProcessSet, the arrived hook, each queued command, then OnProcessObject. The list
        /// callbacks only run when LastIncommingSyncFlagg is not None.
        /// </summary>
        public void ProcessObject()
        {
            try
            {
                this.BeforeProcessObject();
                TTrace.Instance.Write(EnumTraceLevel.LowLevel, "-------------------------------------(Process)" + LastIncommingSyncFlagg.ToString() + ObjectID);
                if (this.LastIncommingSyncFlagg != enSyncFlagg.None)
                {
                    this.ParentObjectlist.ObjectArrived(this);
                }
                if (this.LastIncommingSyncFlagg != enSyncFlagg.None)
                {
                    this.ParentObjectlist.BeforeProcessSet(this);
                }
                if (this.Set != null)
                {
                    this.Set.ProcessSet();
                }

                if (this.LastIncommingSyncFlagg != enSyncFlagg.None)
                {
                    this.ParentObjectlist.AfterProcessSet(this);
                }
                if (this.Arrive)
                {
                    this.OnProcessArrivedObject();
                }
                // Commands are handled after the data set has been processed, so their handlers
                // see the updated rows.
                foreach (TBaseObjectCommand objectCommand in this.ObjectCommandList)
                {
                    this.OnProcessObjectCommand(objectCommand);
                }
                this.OnProcessObject();
                // If an exception is thrown earlier, this clear and the Arrive reset are skipped,
                // so the commands stay queued until the next run.
                this.ObjectCommandList.Clear();
                this.Arrive = false;
            }
            catch (BaseSupervisor.UnlicencedModuleException e)
            {
                OnShowUnlicencedModuleErrorMessage(e);
                HandleError(e, false);
            }
            catch (BaseSupervisor.UnallowedModuleAccessException e)
            {
                OnShowUnallowedModuleAccessErrorMessage(e);
                HandleError(e, false);
            }
            catch (Exception exc)
            {
                HandleError(exc);
            }
        }

        /// <summary>
        /// Always clears the incoming sync flag and resets the data set. When TerminateFlagg is
        /// set, it also clears and disposes the DataSet, empties every table's rows, columns and
        /// transport columns, and sets Set to null. BaseDataTableList still points at the emptied
        /// table list.
        /// </summary>
        public void Reset()
        {
            TTrace.Instance.Write(EnumTraceLevel.LowLevel, LastIncommingSyncFlagg.ToString());
            this.LastIncommingSyncFlagg = enSyncFlagg.None;
            if (this.Set != null)
            {
                this.Set.Reset();
                if (this.TerminateFlagg)
                {
                    this.Set.set.Clear();
                    this.Set.set.Dispose();
                    this.Set.RelationList.Clear();

                    foreach (var table in this.Set.BaseTableList.Values)
                    {
                        table.BaseRowList.Clear();
                        table.BaseRowList.ClearDict();
                        table.BaseColumnList.Clear();
                        if (table.ColumnsToTransport != null)
                        {
                            table.ColumnsToTransport.Clear();
                        }
                    }
                    this.Set.BaseTableList.Clear();
                    this.Set = null;
                }
            }
            this.OnReset();
        }

        /// <summary>
        /// A null parent is ignored. Otherwise both sides are linked, and the parent stores the
        /// child's ObjectID as it is at this moment, so ObjectID must be set before this call.
        /// </summary>
        public virtual void SetParentObject(TBaseObject ParentObject)
        {
            if (ParentObject != null)
            {
                TTrace.Instance.Write();
                this.ParentObject = ParentObject;
                this.ParentObjectID = ParentObject.ObjectID;
                ParentObject.ChildObject = this;
                ParentObject.ChildObjectID = this.ObjectID;
            }
        }

        public virtual void TerminateHandler()
        {
        }

        /// <summary>
        /// Builds local state from a transport object. ObjectID and ObjectTypeName are not read
        /// from it, and MaskTypeName is only replaced when the transport carries one.
        /// </summary>
        public void Unpack(TTransportObject trans)
        {
            this.UnpackState = false;
            TTrace.Instance.Write(EnumTraceLevel.LowLevel, trans.ObjectID);
            if (trans.TransportSet != null)
            {
                // Set before AddBaseDataset so that creating the set for incoming data does not
                // mark it as Add. AddBaseDataset assigns Set itself and returns the same instance.
                this.OverrideSync = true;
                if (this.Set == null)
                {
                    this.Set = AddBaseDataset();
                }
                this.Set.Unpack(trans.TransportSet);
            }
            if (trans.PrintObject != null)
            {
                if (this.BasePrintObject == null)
                {
                    this.BasePrintObject = new TBasePrintObject();
                }
                this.BasePrintObject.Unpack(trans.PrintObject);
            }
            this.Arrive = true;
            this.UnpackState = true;
            this.HandshakeCounter++;
            MaskVisible = trans.MaskVisible;
            this.ModulCmdString = trans.ModulCmdString;
            this.ParentObjectID = trans.ParentObjectID;
            this.ParentClientObjectID = trans.ParentClientObjectID;
            this.WorkMode = trans.WorkMode;
            this.FooterText = trans.FooterText;
            this.NoAccessText = trans.NoAccessText;
            this.CustomIntVar = trans.CustomIntVar;
            this.CustomStringVar = trans.CustomStringVar;
            this.LastIncommingSyncFlagg = trans.SyncFlagg;
            this.CustVar1 = trans.CustVar1;
            this.StartLocationXY = trans.StartLocationXY;
            // Assigning true here calls OnTerminate right away, before the commands and diff
            // objects below are unpacked.
            this.TerminateFlagg = trans.TerminateFlagg;
            this.CustVar2 = trans.CustVar2;
            this.CustVar3 = trans.CustVar3;
            this.UpdateProcess(enProcessFlagg.Process);
            this.DisableAspects = trans.DisableAspects;


            if (trans.MaskTypeName != null)
            {
                this.MaskTypeName = trans.MaskTypeName;
            }
            // Incoming commands are appended to the list and handled by the next ProcessObject
            // call.
            if (trans.TransportCommands != null)
            {
                for (var j = 0; j < trans.TransportCommands.Length; j++)
                {
                    var objectCommand = trans.TransportCommands[j];
                    this.ObjectCommandList.UnpackObject(objectCommand);
                }
            }
            if (trans.OutgoingDiffObject != null)
            {
                if (this.OutgoingDiffObject == null)
                {
                    this.OutgoingDiffObject = new TBaseGuiObject();
                }
                this.OutgoingDiffObject.Unpack(trans.OutgoingDiffObject, false);
            }
            if (trans.IncomingDiffObject != null)
            {
                if (this.IncomingDiffObject == null)
                {
                    this.IncomingDiffObject = new TBaseGuiObject();
                }
                this.IncomingDiffObject.Unpack(trans.IncomingDiffObject, false);
            }
            //modul Parameter
            if ((trans.modulParameter != null) && (trans.modulParameter.modulParameter != null))
            {
                this.modulParameter = trans.modulParameter.modulParameter;
            }
        }

        public void UpdateProcess(enProcessFlagg processFlagg)
        {
            this.ProcessFlagg = processFlagg;
        }

        /// <summary>
        /// The new flag is combined with the pending one through SyncMatrix.Transfer instead of
        /// overwriting it; the trace line is written only when the requested flag differs from the
        /// current one.
        /// </summary>
        public void UpdateSync(enSyncFlagg syncFlagg)
        {
            var matrix = new SyncMatrix();
            if (this.OutgoingSyncFlagg != syncFlagg)
            {
                TTrace.Instance.Write(EnumTraceLevel.LowLevel, syncFlagg.ToString());
            }
            this.OutgoingSyncFlagg = matrix.Transfer(this.OutgoingSyncFlagg, syncFlagg);
            // Any sync change marks the object for processing.
            this.ProcessFlagg = enProcessFlagg.Process;
        }

        /// <summary>
        /// Unlike GetModulParameter, this does not create the dictionary when it is missing.
        /// </summary>
        public string ReadModulParameter(EnumModulParameter key)
        {
            if (modulParameter != null && modulParameter.ContainsKey(key))
                return modulParameter[key];

            return string.Empty;
        }

        // ModulParameter: ParameterName = AvailableInterfaces
        public IEnumerable<EnumInterfaceType> GetAvailableInterfacesFromParameter()
        {
            // Reads the AvailableInterfaces module parameter, which holds a serialized list of
            // interface types.
            IEnumerable<EnumInterfaceType> interfaces = null;

            try
            {
                var serial = GetModulParameter(EnumModulParameter.AvailableInterfaces);
                if (!string.IsNullOrWhiteSpace(serial))
                    interfaces = TDavidTransportHelper.DeserializeFromString(serial, false) as IEnumerable<EnumInterfaceType>;
            }
            catch (Exception ex)
            {
                TTrace.Instance.Write(ex);
            }

            // Never returns null: a blank parameter, a failed deserialization or a wrong type all
            // give an empty array.
            return interfaces ?? Array.Empty<EnumInterfaceType>();
        }

        /// <summary>
        /// Marks the object with the Delete sync flag, which goes out with the next Pack.
        /// </summary>
        internal void SetDeleteAfterPack()
        {
            this.UpdateSync(enSyncFlagg.Delete);
        }

        ~TBaseObject()
        { }
    }
}
