/*
 * Wraps a System.Data.DataSet as TBaseDataTable wrappers in BaseTableList and relation wrappers in
 * RelationList, and moves the set between locations. Pack builds a TTransportDataSet from tables
 * and relations with pending changes, and Unpack creates or updates the local DataSet from one;
 * BindDataSet attaches an existing DataSet instead. On the first bind or unpack the relations are
 * applied to the tables and the table hierarchy is walked from RootTable. UpdateSync marks the
 * parent object with SubChange on the first change, and Pack clears the outgoing flag again.
 */
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using DavidUtil;
using DavidDatabaseRequest;
using DavidDiagnostics.DavidTrace;
using DavidHelperUtil;
using Common.Constants;
using AltSerialize;

namespace Common.BaseObject
{
	[DebuggerDisplay("set:{set.DataSetName}, Location:{Location}, OutgoingSyncFlagg:{OutgoingSyncFlagg}")]
	public class TBaseDataSet
    {
        public TBaseDataTableList BaseTableList;
        public TBaseDataRelationList RelationList;
        public System.Data.DataSet set;
        public TBaseObject ParentObject;

        public enSyncFlagg OutgoingSyncFlagg = enSyncFlagg.None;
        public enSyncFlagg LastIncommingSyncFlagg = enSyncFlagg.None;

        public TBaseDataTable RootTable;

        public int RequestPrimaryKey = 0;
        public string RequestColumn;
        public string RequestValue;

        public enProcessFlagg ProcessFlagg = enProcessFlagg.ManualProcess;
        public bool AutoAddRows = false;

        public bool Registred = false;
        public bool Joined = false;

        public ArrayList CountCondition;

        public enLocation Location = enLocation.None;

        /// <summary>
        /// Finds the table wrapper by the DataRow's table name and delegates to it; returns null
        /// when either lookup fails.
        /// </summary>
        public TBaseDataRow FindRow(DataRow row)
        {
			TBaseDataTable tb;
			if(this.BaseTableList.TryGetValue(row.Table.TableName,out tb))
			{
				TBaseDataRow br = tb.FindRow(row);
				if(br != null)
				{
					return br;
				}
			}
			return null;
        }

        void Join(string JoinName, string RelationName)
        {
        }

        void RefreshJoin(string JoinName,string RelationName)
        {
        }

        public void CutToMaxLength()
        {
        }

        /// <summary>
        /// Only sets Registred; any later call returns early.
        /// </summary>
        public void RegisterDatasetEvents()
        {
			if(Registred)
				return;
            Registred = true;
		}

		/// <summary>
		/// Clears the incoming flag on the set, its tables and its relations.
		/// </summary>
		public void Reset()
		{
			this.LastIncommingSyncFlagg = enSyncFlagg.None;
			this.BaseTableList.Reset();
			this.RelationList.Reset();
		}

		public virtual void BeforeProcessSet()
		{
		}
		public virtual void AfterProcessSet()
		{
		}

		/// <summary>
		/// Prozessiert die gesamte Datenmenge.
		/// Prozessiert kann heißen, dass PrimaryKey neu errechnet bzw.
		/// ColumnZuordnung neu eingelesen werden muss.
		/// </summary>
		public void ProcessSet()
		{
			this.BeforeProcessSet();

			TTrace.Instance.Write();

			// Only after incoming data: each table gets RunLevel ProcessSet, and assigning the
			// root's SelectedRow to itself runs its setter again with the same row. ProcessTables
			// runs in every case, between the two hooks.
			if(this.LastIncommingSyncFlagg != enSyncFlagg.None)
			{
				foreach(KeyValuePair<string, TBaseDataTable> item in BaseTableList)
				{
					item.Value.RunLevel = enRunlevel.ProcessSet;
				}

				this.RootTable.SelectedRow = this.RootTable.SelectedRow;
			}
            BaseTableList.ProcessTables();
			this.AfterProcessSet();
		}

		/// <summary>
		/// Virtual factories are called from the base constructor, so an override runs before the
		/// subclass constructor body and cannot rely on fields that body sets.
		/// </summary>
		public virtual TBaseDataTableList CreateBaseDataTableList()
		{
			BaseTableList = new TBaseDataTableList();
            BaseTableList.ParentSet = this;
			return BaseTableList;
		}

		public virtual TBaseDataRelationList CreateBaseRelationList()
		{
			RelationList = new TBaseDataRelationList();
            RelationList.ParentSet = this;
			return RelationList;
		}

		public TBaseDataSet()
		{
			TTrace.Instance.Write();
			CreateBaseDataTableList();
			CreateBaseRelationList();
			CountCondition = new ArrayList();
		}

        /// <summary>
        /// ParentObject must be set before the first change on a clean set. Any call also sets
        /// ProcessFlagg to Process.
        /// </summary>
        public void UpdateSync(enSyncFlagg syncFlagg)
        {
            if (OutgoingSyncFlagg == enSyncFlagg.None)
            {
                ParentObject.UpdateSync(enSyncFlagg.SubChange);
            }
            SyncMatrix matrix = new SyncMatrix();
            OutgoingSyncFlagg = matrix.Transfer(OutgoingSyncFlagg, syncFlagg);
            ProcessFlagg = enProcessFlagg.Process;
        }

        public void IterateConstraints()
        {
            TTrace.Instance.Write();
            BaseTableList.IterateConstraints();
        }

        public virtual void JoinTableHandler()
        {
        }

        public void BindDataSet(System.Data.DataSet bindDataset, enSyncFlagg SetSyncFlagg, string RootTableName)
        {          
			TTrace.Instance.Write();
			// A first bind is one where no DataSet was set before this call.
			bool FirstBind = false;
            if (this.set == null)
            {
                FirstBind = true;
            }
            this.set = bindDataset;
            // The parent object's JoinTableHandler runs once for the lifetime of this set.
            if (!this.Joined)
            {
                this.ParentObject.JoinTableHandler();
            }
            this.Joined = true;
            bindDataset.EnforceConstraints = false;
            this.BaseTableList.tables = bindDataset.Tables;
            this.RelationList.DataRelations = bindDataset.Relations;
            foreach (System.Data.DataTable item in bindDataset.Tables)
            {
                BaseTableList.BindDataTable(item.TableName, item, SetSyncFlagg);
            }
            // Relations are bound only when the set is bound as Add.
            if (SetSyncFlagg == enSyncFlagg.Add)
            {
                foreach (System.Data.DataRelation item in bindDataset.Relations)
                {
                    RelationList.BindDataRelation(item);
                }
            }
			// Only the first bind wires relations onto tables and picks the root. Later binds keep
			// the existing RootTable, and an unknown RootTableName leaves it null.
			if(FirstBind)
			{
				
                this.RelationList.UpdateOnTables();
				if(RootTableName != null)
				{
					TBaseDataTable tmpTable = this.BaseTableList.Get(RootTableName);
					if(tmpTable != null)
					{
                        RootTable = tmpTable;
                        RootTable.IsRoot = true;
						RootTable.TraverseTableHirarchie(0, null, 0);
                    }
                }
			}
            // Every bind selects the first row in the root table's view.
            if (RootTable != null)
            {
                RootTable.SelectFirstInView();
                TBaseDataRow hlp = RootTable.SelectedRow;
            }
        }

        /// <summary>
        /// Returns null when nothing is bound, nothing is pending, or Location is neither Both nor
        /// Remote; in those cases the flag is kept. RootTable must be set, because its table name
        /// is sent.
        /// </summary>
        public TTransportDataSet Pack()
        {
            TTrace.Instance.Write();
			TTransportDataSet transportDataSet = new TTransportDataSet();
            if (set != null)
            {
				if(this.OutgoingSyncFlagg != enSyncFlagg.None)
				{
					if (this.Location == enLocation.Both || this.Location == enLocation.Remote)
					{
                        transportDataSet.DataSetName = set.DataSetName;
                        transportDataSet.TransportTables = BaseTableList.PackObjects();
						transportDataSet.TransportRelations = RelationList.PackObjects();
                        transportDataSet.Location = Location;
                        transportDataSet.SyncFlagg = OutgoingSyncFlagg;

                        OutgoingSyncFlagg = enSyncFlagg.None;
						transportDataSet.RootTableName = this.RootTable.table.TableName;
						return transportDataSet;
                    }
                }
            }
            return null;
        }

        public TBaseDataSet Unpack(TTransportDataSet transSet)
        {
            TTrace.Instance.Write();
			if(transSet == null)
				return null;

			bool FirstBind = false;
			if(set == null)
			{
				set = new System.Data.DataSet();
				FirstBind = true;
			}
          
			set.EnforceConstraints = false;

            this.BaseTableList.tables = set.Tables;
            this.BaseTableList.ParentSet = this;
            this.RelationList.DataRelations = set.Relations;
            this.RelationList.ParentSet = this;
			if(transSet.TransportTables != null)
			{
				for(int i = 0; i < transSet.TransportTables.Length;i++)
				{
					TTRansportTable table = transSet.TransportTables[i];
					this.BaseTableList.UnpackObject(table);

				}
			}
			// Tables are unpacked before relations so relations can refer to their columns. An
			// unknown RootTableName means only tables are applied: relations, the incoming flag
			// and SetIDLinks are all skipped.
			this.RootTable = this.BaseTableList.Get(transSet.RootTableName);
            
			if(this.RootTable != null)
			{
                this.RootTable.IsRoot = true;
				
				if(transSet.TransportRelations != null)
				{
					for(int i = 0; i < transSet.TransportRelations.Length;i++)
					{
						TTransportDataRelation tRelation = transSet.TransportRelations[i];
						TBaseDataRelation r = this.RelationList.UnpackObject(tRelation);

                        // Rule.None and AcceptRejectRule.None stop updates, deletes and
                        // AcceptChanges on parent rows from cascading to child rows.
                        r.Relation.ChildKeyConstraint.UpdateRule = System.Data.Rule.None;
                        r.Relation.ChildKeyConstraint.DeleteRule = System.Data.Rule.None;
                        r.Relation.ChildKeyConstraint.AcceptRejectRule = System.Data.AcceptRejectRule.None;


					}
				}
				if(FirstBind)
				{
					RelationList.UpdateOnTables();
					if(RootTable != null)
					{
						RootTable.TraverseTableHirarchie(0, null, 0);
					}
				}
				// ProcessSet checks this flag to decide whether the incoming-data steps run.
				this.LastIncommingSyncFlagg = transSet.SyncFlagg;
                foreach (KeyValuePair<string,TBaseDataTable> item in BaseTableList)
                {
					item.Value.BaseColumnList.SetIDLinks();
				}
			}
            return this;
        }
	}
}
