/*
 * Holds a data set's wrapped tables keyed by name and fans operations such as row sync, reset,
 * constraint iteration and processing out to each of them. Tables enter through the Add overloads,
 * BindDataTable or UnpackObject. The named Add wires the table's parent object and relation lists
 * to ParentSet and marks it added unless OverrideSync was set for that call. PackObjects and
 * UnpackObject move tables that have a pending outgoing flag and a Remote or Both location to and
 * from transport objects. UnpackObject also adds newly received DataTables to the collection in
 * tables.
 */
using Common.Constants;
using DavidDiagnostics.DavidTrace;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Common.BaseObject
{
    public class TBaseDataTableList : Dictionary<string, TBaseDataTable>
    {
        /// <summary>
        /// UnpackObject adds unknown incoming DataTables to this collection, so it must be set
        /// before such a table is unpacked.
        /// </summary>
        public DataTableCollection tables;
        public TBaseDataSet ParentSet;
        /// <summary>
        /// A one-shot switch: when true, the next named Add that creates a table skips marking it
        /// with the Add flag.
        /// </summary>
        public bool OverrideSync;
        /// <summary>
        /// Static, so every list in the process shares this one lock object.
        /// </summary>
        public static object Sync = new Object();
        /// <summary>
        /// Returns the text before the first case-sensitive "VIEW". For example, "ORDERS_VIEW"
        /// gives "ORDERS_", and a name without "VIEW" comes back whole. A null argument throws.
        /// </summary>
        public string IsolateVIEW(string InS)
        {
            return InS.Split(new string[] { "VIEW" }, StringSplitOptions.None)[0];
        }
        /// <summary>
        /// A row goes to every table whose physical name matches the row's table once "VIEW" is
        /// stripped from both names, and in that case also to the first view table whose DataTable
        /// name matches. Any other table receives the row only when its SyncTable equals the row
        /// table's stripped name.
        /// </summary>
        public void SyncRow(TBaseDataRow row)
        {


            foreach (TBaseDataTable baseTable in this.Values)
            {
                if (IsolateVIEW(baseTable.PhysicalTableName) == IsolateVIEW(row.ParentBaseDataTable.PhysicalTableName))
                {
                    baseTable.SyncRow(row);
                    // Both names are upper-cased and stripped of their VIEW suffix before they are
                    // compared.
                    var synctbl = this.Values.Where(o => o.IsViewTable && IsolateVIEW(o.table.TableName.ToUpper()) == IsolateVIEW(row.ParentBaseDataTable.PhysicalTableName.ToUpper())).FirstOrDefault();
                    if (synctbl != null)
                    {
                        synctbl.SyncRow(row);
                    }
                }
                else
                {
                    // Unlike the view lookup above, this comparison is case-sensitive.
                    if (baseTable.SyncTable == IsolateVIEW(row.ParentBaseDataTable.PhysicalTableName))
                    {
                        baseTable.SyncRow(row);
                    }

                }

            }


        }
        public void SetReciveEvents(bool rValue)
        {
            foreach (TBaseDataTable bdt in this.Values)
            {
                bdt.ReciveEvents = rValue;
            }
        }
        public void IterateConstraints()
        {
            foreach (TBaseDataTable bdt in this.Values)
            {
                bdt.IterateConstraints();
            }
        }

        public void Reset()
        {
            foreach (TBaseDataTable bdt in this.Values)
            {
                bdt.Reset();
            }
        }

        /// <summary>
        /// Among the tables flagged IncommingRowChange, this returns the one with the smallest
        /// Deepth; for example, flagged tables with depths 2 and 1 give the depth-1 table. On a tie
        /// the first table in dictionary enumeration order is kept, and the result is null when no
        /// table is flagged.
        /// </summary>
        public TBaseDataTable FindRowSelectInitiator()
        {
            TTrace.Instance.Write();

            TBaseDataTable retVal = null;


            foreach (TBaseDataTable bdt in this.Values)
            {
                if (bdt.IncommingRowChange)
                {
                    if (retVal == null)
                    {
                        retVal = bdt;
                    }
                    else
                    {
                        if (bdt.Deepth < retVal.Deepth)
                        {
                            retVal = bdt;
                        }
                    }
                }
            }


            return retVal;
        }
        public void ProcessTables()
        {
            TTrace.Instance.Write(EnumTraceLevel.Success);
            foreach (TBaseDataTable basetable in this.Values)
            {
                basetable.ProcessTable();
            }
        }
        public virtual void CallPersistenceLayer(Constants.enPersistenceLayerCommand Command)
        {
            lock (Sync)
            {

            }
        }
        /// <summary>
        /// For Change, Delete, CleanUp and CleanUpAndInsert, an existing entry keyed by bindTable's
        /// own name is rebound and marked Change. Otherwise, or when no such entry exists, the
        /// table goes through the named Add with Location Both, keyed by the TableName argument.
        /// </summary>
        public TBaseDataTable BindDataTable(string TableName, DataTable bindTable, Constants.enSyncFlagg TblSyncFlagg)
        {
            TTrace.Instance.Write(EnumTraceLevel.Success);


            if (bindTable == null)
            {
                return null;
            }
            if (TblSyncFlagg == Constants.enSyncFlagg.Change
                || TblSyncFlagg == Constants.enSyncFlagg.Delete
                || TblSyncFlagg == Constants.enSyncFlagg.CleanUp
                || TblSyncFlagg == Constants.enSyncFlagg.CleanUpAndInsert
            )
            {
                TBaseDataTable baseTable;
                if (this.TryGetValue(bindTable.TableName, out baseTable))
                {
                    baseTable.BindDataTable(bindTable, TblSyncFlagg);
                    baseTable.UpdateSync(Constants.enSyncFlagg.Change);
                    return baseTable;
                }
            }
            // If TableName is already a key, Add returns the stored table, so that table is
            // rebound instead of a second entry being created.
            var retVal = Add(TableName, null, Constants.enLocation.Both);
            retVal.BindDataTable(bindTable, TblSyncFlagg);
            return retVal;
        }
        private TBaseDataTable GetBaseDataTable(DataTable tbl)
        {

            return null;
        }
        public virtual TDataTablePrivileges CreateTablePrivileges()
        {
            return new TDataTablePrivileges();
        }

        /// <summary>
        /// Derived lists override this and CreateTablePrivileges to supply their own table and
        /// privilege types, which New then uses.
        /// </summary>
        public virtual TBaseDataTable Construct()
        {
            return new TBaseDataTable();
        }
        /// <summary>
        /// The table it builds is not registered in the dictionary; it is only flagged NewCreated
        /// and given privileges that point back to it.
        /// </summary>
        public TBaseDataTable New()
        {
            TTrace.Instance.Write();
            TBaseDataTable result = Construct();
            result.NewCreated = true;
            result.TablePrivileges = CreateTablePrivileges();
            result.TablePrivileges.Table = result;
            return result;
        }

        public TBaseDataTable Get(TBaseDataTable BaseTable)
        {
            if (BaseTable == null)
                return null;

            if (BaseTable.table == null)
                return null;

            return Get(BaseTable.table.TableName);
        }
        public TBaseDataTable Get(DataTable DataTbl)
        {
            TBaseDataTable value;
            if (this.TryGetValue(DataTbl.TableName, out value))
            {
                return value;
            }
            return null;
        }
        /// <summary>
        /// Lookup order is an exact key match first, then "Root" in any case, which returns the
        /// table flagged IsRoot, and finally a case-insensitive key match under the current
        /// culture. For example, a table stored under "Orders" is found by "ORDERS" only in the
        /// last step. Null or blank names return null.
        /// </summary>
        public TBaseDataTable Get(string TableName)
        {
            if (string.IsNullOrWhiteSpace(TableName))
                return null;

            if (this.TryGetValue(TableName, out TBaseDataTable value))
            {
                return value;
            }
            if (string.Equals(TableName, "Root", StringComparison.CurrentCultureIgnoreCase))
            {
                var rootTable = this.Values.Where(o => o.IsRoot).FirstOrDefault();
                if (rootTable != null)
                    return rootTable;
            }
            var basedatatable = this
                .Where(o => string.Equals(o.Key, TableName, StringComparison.CurrentCultureIgnoreCase))
                .Select(o => o.Value).FirstOrDefault();
            if (basedatatable != null)
                return basedatatable;
            return null;
        }
        /// <summary>
        /// The key is the wrapped DataTable's name, so table.table must be non-null. On a duplicate
        /// name the stored entry is kept, but the argument is still returned. This overload does no
        /// parent wiring and sets no sync flag.
        /// </summary>
        public TBaseDataTable Add(TBaseDataTable baseDataTable)
        {
            TTrace.Instance.Write(EnumTraceLevel.Success, baseDataTable.table.TableName);

            if (!this.ContainsKey(baseDataTable.table.TableName))
            {
                this.Add(baseDataTable.table.TableName, baseDataTable);
            }
            return baseDataTable;
        }
        /// <summary>
        /// When TableName already exists, the stored table is returned unchanged; the passed table
        /// and Location are ignored, and OverrideSync is not reset, so it still applies to the next
        /// call. Otherwise the table, or a fresh one from New, is wired to ParentSet, which must be
        /// non-null.
        /// </summary>
        public TBaseDataTable Add(string TableName, TBaseDataTable baseDataTable, Constants.enLocation Location)
        {
            TTrace.Instance.Write();


            TBaseDataTable result;


            if (this.ContainsKey(TableName))
            {
                result = this[TableName];
                return result;
            }
            result = baseDataTable;
            if (result == null)
            {
                result = this.New();
            }
            result.ParentDataTableList = this;
            result.ParentObject = this.ParentSet.ParentObject;
            result.ParentRelations.ParentSet = this.ParentSet;
            result.ChildRelations.ParentSet = this.ParentSet;
            result.ChildTables.ParentSet = this.ParentSet;
            result.ParentTables.ParentSet = this.ParentSet;
            this.Add(TableName, result);

            if (OverrideSync == false)
            {

                result.UpdateSync(enSyncFlagg.Add);

            }
            OverrideSync = false;

            // Location is assigned only after the sync flag has been recorded.
            result.Location = Location;




            return result;
        }
        /// <summary>
        /// Uses the same count-then-fill passes as the command list, but returns null rather than
        /// an empty array when no table qualifies.
        /// </summary>
        public TTRansportTable[] PackObjects()
        {
            TTrace.Instance.Write();
            Int32 I = 0;
            foreach (TBaseDataTable BaseTable in this.Values)
            {
                if (BaseTable.OutgoingSyncFlagg1 != enSyncFlagg.None)
                {
                    if (BaseTable.Location == Constants.enLocation.Both
                      || BaseTable.Location == Constants.enLocation.Remote
                      )
                    {
                        I = I + 1;
                    }
                }
            }

            if (I == 0)
                return null;

            TTRansportTable[] packedObjects = new TTRansportTable[I];

            I = 0;
            foreach (TBaseDataTable BaseTable in this.Values)
            {
                if (BaseTable.OutgoingSyncFlagg1 != enSyncFlagg.None)
                {
                    if (BaseTable.Location == Constants.enLocation.Both
                      || BaseTable.Location == Constants.enLocation.Remote
                      )
                    {
                        packedObjects[I] = BaseTable.Pack();
                        I = I + 1;
                    }

                }
            }
            return packedObjects;
        }

        /// <summary>
        /// A transport object with SyncFlagg None is ignored and the method returns null. A known
        /// table is unpacked in place and its NewCreated flag is cleared. An unknown table is added
        /// with OverrideSync set, so it does not get the Add flag, and its location comes from
        /// TLocationProcessor.
        /// </summary>
        public TBaseDataTable UnpackObject(TTRansportTable transTbl)
        {
            TTrace.Instance.Write();

            if (transTbl == null)
                return null;
            if (transTbl.SyncFlagg == enSyncFlagg.None)
                return null;


            TBaseDataTable retVal;
            if (this.TryGetValue(transTbl.TableName, out retVal))
            {
                retVal.Unpack(transTbl);
                retVal.NewCreated = false;
                return retVal;
            }
            TLocationProcessor locProc = new TLocationProcessor();
            this.OverrideSync = true;
            var baseDataTable = this.Add(transTbl.TableName, null, locProc.UnpackLocation(transTbl.Location));
            baseDataTable.Unpack(transTbl);
            // This relies on Unpack having set baseDataTable.table. The DataTable is added only if
            // the collection has no table with its name.
            if (tables.Contains(baseDataTable.table.TableName) == false)
            {
                tables.Add(baseDataTable.table);
            }
            return baseDataTable;
        }
    }
}
