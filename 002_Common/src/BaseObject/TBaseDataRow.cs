/*
 * Wraps one System.Data.DataRow together with the sync state it needs when its table is exchanged
 * between locations. Pack turns the row into a TTransportRow holding the values of the table's
 * ColumnsToTransport, and Unpack writes such a transport row back, recording per-column change
 * details on the TBaseDataColumn objects. OutgoingSyncFlagg is combined through SyncMatrix by
 * UpdateSync and reset to None by Pack, so each pending change is sent once. The primary key is
 * read from the "ID" column, with FPrimaryKey as a cache for rows that can no longer be read.
 * Backup and restore go through the parent table's BackupTable, and the Merge and Assign methods
 * copy column values between rows.
 */
using System;
using System.Linq;
using DavidHelperUtil;
using Common.Constants;
using System.Collections.Generic;
using DavidDiagnostics.DavidTrace;
using System.Configuration;


 
namespace Common.BaseObject
{
	public class TBaseDataRow
	{
        /// <summary>
        /// Read once when the type is first used. The flag is the negation of the
        /// "OptimierungRowPack" setting, with false passed to TConvertHelper.ToBoolean as the
        /// fallback, so PackFast and UnpackFast run only when that setting converts to true.
        /// </summary>
        private static readonly bool OptimierungAusschaltenRowPack = !TConvertHelper.ToBoolean(
            ConfigurationManager.AppSettings["OptimierungRowPack"], false);

		public bool Locked;
		public System.Data.DataRow row;
		public TBaseDataRowList ParentDataRowList;
		public TBaseDataTable ParentBaseDataTable;
		public TBaseObject ParentBaseObject;
		public TBaseObject LinkedObject;
		public enSyncFlagg OutgoingSyncFlagg = enSyncFlagg.None;
		public enSyncFlagg LastIncommingSyncFlagg =  enSyncFlagg.None;		
		public bool NewCreated = false;
		public bool Arrive = false;
		public enLocation Location =  enLocation.None;
		/// <summary>
		/// Cached ID: the PrimaryKey getter falls back to it once the row is deleted or detached
		/// and its ID column can no longer be read.
		/// </summary>
		public long FPrimaryKey = 0;

        /// <summary>
        /// AcceptChanges copies the current values into the Original version and sets the state to
        /// Unchanged, and SetModified then puts it back to Modified. The row still counts as
        /// changed, but its original values now equal the current ones; rows in any other state are
        /// left as they are.
        /// </summary>
        public void OverwriteOriginalRowState()
        {
            if (row.RowState == System.Data.DataRowState.Modified)
            {
                row.AcceptChanges();
                row.SetModified();
            }
        }

		/// <summary>
		/// Keeps at most one backup per key: an undeleted backup row whose primary key values all
		/// equal this row's is removed before the current row is imported. If the backup table has
		/// no primary key, All over the empty key array is true, so the first undeleted backup row
		/// is the one replaced.
		/// </summary>
		public void BackupRow()
		{
			System.Data.DataTable backUpTable = this.ParentBaseDataTable.BackupTable;
			var keyCols = backUpTable.PrimaryKey;
			var oldBackupRow = backUpTable
				.Rows.Cast<System.Data.DataRow>()
				.FirstOrDefault(o =>
					TBaseObject.IsRowNotDeleted(o) &&
					keyCols.All(c =>
						this.row.Table.Columns.Contains(c.ColumnName) &&
						Equals(o[c.ColumnName], this.row[c.ColumnName])));
			if (oldBackupRow != null)
				backUpTable.Rows.Remove(oldBackupRow);
			TDataRowHelper.SafeImportRow(backUpTable, this.row);
		}

		/// <summary>
		/// Only an exact single match on ID is restored. The live DataRow is removed and the backup
		/// is imported, which appends it, so the table's last row becomes the new row; the existing
		/// wrapper is rebound to it and keeps its OutgoingSyncFlagg.
		/// </summary>
		public void RestoreRow()
		{
			try{
				System.Data.DataTable backUpTable = this.ParentBaseDataTable.BackupTable;
				if (backUpTable.Rows.Count > 0)
				{
					System.Data.DataRow[] rows;
					// Builds a filter such as "ID = 42" from the current ID value.
					rows = backUpTable.Select("ID = " + this.row["ID"].ToString());
					if (rows.Length == 1)
					{
						// This has to run before the Remove below, because the lookup matches the
						// wrapper by the DataRow reference.
						TBaseDataRow original = this.ParentBaseDataTable.BaseRowList.GetBaseDataRow(this.row);
						enSyncFlagg OutSync = original.OutgoingSyncFlagg;
						this.ParentBaseDataTable.table.Rows.Remove(this.row);
						this.ParentBaseDataTable.table.ImportRow(rows[0]);
						original.OutgoingSyncFlagg =  OutSync;
						original.row = this.ParentBaseDataTable.table.Rows[this.ParentBaseDataTable.table.Rows.Count - 1];
						this.row = original.row;
					}
				}
			}
			catch(Exception e)
			{
				TTrace.Instance.Write(EnumTraceLevel.MessageBox, "Fehler beim Restore der Datenzeile");
				TTrace.Instance.Write(e);
			}
		}

		/// <summary>
		/// Clears the backup of the whole parent table, not only this row's backup; exceptions are
		/// ignored.
		/// </summary>
		public void DestroyBackup()
		{
			try
			{
				this.ParentBaseDataTable.ClearBackupTable();
			}
			catch
			{   }
		}

		/// <summary>
		/// Deleted or detached target rows are skipped. After merging, AcceptChanges turns the
		/// merged values into the row's original state, but only when neither parent object has
		/// DissableSyncRow set; otherwise the row keeps its pending changes.
		/// </summary>
		public void SyncRow(TBaseDataRow sRow)
		{
            if (!(row.RowState == System.Data.DataRowState.Deleted ||
                row.RowState == System.Data.DataRowState.Detached))
            {
            
            this.MergeAssign(sRow);
           			if (this.ParentBaseObject.DissableSyncRow == false && sRow.ParentBaseObject.DissableSyncRow == false)
			{
				row.AcceptChanges();
			}
            }

		}

		/// <summary>
		/// Unlike MergeAssign, this copies the parent foreign key as well. A deleted or detached
		/// source copies nothing, and a column whose assignment throws is skipped while the loop
		/// goes on.
		/// </summary>
		public void MergeComplete(TBaseDataRow srcRow)
		{
			System.Data.DataRow srcRowDt = srcRow.row;
			object Value = null;
			foreach (System.Data.DataColumn trgCol in row.Table.Columns)
			{
				try
				{
					if(srcRowDt.Table .Columns[trgCol.ColumnName] != null && !(srcRowDt.RowState == System.Data.DataRowState.Deleted || srcRowDt.RowState == System.Data.DataRowState.Detached))
					{
						Value = srcRowDt[trgCol.ColumnName];
						row[trgCol] = Value;
					}
				}
				catch
				{   }
			}
		}

		/// <summary>
		/// MergeAssign wird in Abhänigkeit vom BaseColumns
		/// SyncToLocal bzw. SyncToRemote angewendet, das heist,dass die Columns
		/// in ihrem SetDefaultValue Status hier ignoriert werden. 
		/// </summary>
		/// <param name="srcRow">Quellzeile</param>
		public void MergeAssign(TBaseDataRow srcRow)
		{
			System.Data.DataRow srcRowDt = srcRow.row;
			object Value = null;
			// The child column of the table's first parent relation is excluded, so a merge never
			// moves the row to another parent. If reading the relation throws, no column is
			// excluded.
			System.Data.DataColumn parentForeignKey = null;
			try
			{
				if (this.ParentBaseDataTable.ParentRelations.Count > 0)
				{
					parentForeignKey = this.ParentBaseDataTable.ParentRelations.Get(0).ChildColumn.column;
				}
			}
			catch
			{   }

			foreach (System.Data.DataColumn trgCol in row.Table.Columns)
			{
				try
				{
					if(!(srcRowDt.RowState == System.Data.DataRowState.Deleted ||
						srcRowDt.RowState == System.Data.DataRowState.Detached) &&
						!(object.ReferenceEquals(trgCol,parentForeignKey)) && srcRowDt.Table.Columns[trgCol.ColumnName] != null)
					{
						Value = srcRowDt[trgCol.ColumnName];
						row[trgCol] = Value;
					}
				}
				catch
				{   }
			}
		}

		/// <summary>
		/// Copies by column position, not by name, so both tables need the same column order, and
		/// the target needs at least as many columns as the source. For a deleted source the
		/// Original version is read, because the current version of a deleted row cannot be
		/// accessed.
		/// </summary>
		public void Assign(TBaseDataRow srcRow)
		{
			System.Data.DataRow srcRowDt = srcRow.row;
			object Value = null;
			for(int i = 0;i < srcRowDt.Table.Columns.Count;i++)
			{
				if (srcRowDt.RowState == System.Data.DataRowState.Deleted)
				{
					Value = srcRowDt[i,System.Data.DataRowVersion.Original];
				}
				else
				{
					Value = srcRowDt[i];
				}
				row[i] = Value;
			}
		}

		/// <summary>
		/// Returns 0 for a null column and for any value Convert.ToInt64 rejects, DBNull included.
		/// </summary>
		public long GetKeyObject(TBaseDataColumn col)
		{
			if ( col == null)
				return 0;
			try
			{
				return System.Convert.ToInt64(row[col.column]);
			}
			catch
			{   }
			return 0;
		}

		public object GetObject(TBaseDataColumn col)
		{
			if ( col == null)
				return null;
			try
			{
				return row[col.column];
			}
			catch
			{   }
			return null;
		}

		public void Select()
		{
			this.ParentBaseDataTable.SelectedRow = this;
		}

		/// <summary>
		/// Compares through PrimaryKey, so deleted rows are compared by their cached key; a null
		/// matchRow gives false.
		/// </summary>
		public bool MatchPrimaryKey(TBaseDataRow matchRow)
		{
			try
			{
				return matchRow.PrimaryKey == this.PrimaryKey;
			}
			catch
			{   }
			return false;
		}

		/// <summary>
		/// Refreshes the cache while the row is still readable, with 0 as the default for ID. The
		/// cache is only correct if this runs after ID changes and before the row is deleted.
		/// </summary>
		public void UpdatePrimaryKey()
		{
            if (!(this.row.RowState == System.Data.DataRowState.Deleted ||
                this.row.RowState == System.Data.DataRowState.Detached))
			{
            this.FPrimaryKey   = TConvertHelper.ToInt64D(row["ID"],0);
            }
		}

		/// <summary>
		/// The getter reads ID live for readable rows and falls back to FPrimaryKey otherwise or
		/// when reading throws. The setter updates the cache first, so the new value holds even
		/// when writing ID fails.
		/// </summary>
		public long PrimaryKey
		{
			get
			{
                try
                {
                    if (!(this.row.RowState == System.Data.DataRowState.Deleted ||
                        this.row.RowState == System.Data.DataRowState.Detached))
                    {
                       return TConvertHelper.ToInt64D(row["ID"],0);
                    }
                }
                catch
                {}
                return FPrimaryKey;
			}
			set
			{
				FPrimaryKey = value;
                try
                {
				row["ID"] = value;
                }
                catch
                {}
			}
		}

		public void Reset()
		{
			this.LastIncommingSyncFlagg = enSyncFlagg.None;
		}

		/// <summary>
		/// The first change to a clean row also marks the parent table with SubChange, so the
		/// upward propagation happens once until Pack clears the flag. Always returns 0.
		/// </summary>
		public int UpdateSync(enSyncFlagg syncFlagg)
		{
			if(this.OutgoingSyncFlagg == enSyncFlagg.None)
			{
				this.ParentDataRowList.ParentTable.UpdateSync(enSyncFlagg.SubChange);
			}
			SyncMatrix matrix = new SyncMatrix();
			this.OutgoingSyncFlagg = matrix.Transfer(this.OutgoingSyncFlagg,syncFlagg);
			return 0;
		}

		public TBaseDataRow()
		{
		}

		public TTransportRow Pack()
		{
			return OptimierungAusschaltenRowPack ? PackLegacy() : PackFast();
		}

		private TTransportRow PackLegacy()
		{
			TTransportRow SendRow = new TTransportRow();
			int cnt = this.ParentBaseDataTable.ColumnsToTransport.Count;
			SendRow.Data = new object[cnt];
			SendRow.SyncFlagg = OutgoingSyncFlagg;
			//test if row was deleted
			if (!(row.RowState == System.Data.DataRowState.Deleted ||
				row.RowState == System.Data.DataRowState.Detached))
			{
			int i = 0;
			object colVal;
			foreach(TBaseDataColumn col in ParentBaseDataTable.ColumnsToTransport)
			{
				// Reads by the position col.idx, whereas PackFast reads by the DataColumn object.
				colVal = row[col.idx];
                
				// An empty or null string in a lookup-help column is sent as "0" unless that
				// helper is extended.
				if(col.lookupHelpColumn != null && col.column.DataType == typeof(string))
				{
					if (colVal == System.DBNull.Value || colVal == null || string.IsNullOrEmpty(colVal.ToString()))
					{
						if (col.lookupHelpColumn.IsLookupHelperExtended == false)
							colVal = "0";
					}
    			}

				SendRow.Data[i] = colVal;
				i++;
			}
			}
			// A row sent as Delete is queued in the list's RowsToRemove, which must already exist,
			// so the list can drop it afterwards.
			if(OutgoingSyncFlagg == enSyncFlagg.Delete)
			{
				this.ParentDataRowList.RowsToRemove.Add(this);
			}
			SendRow.PrimaryKey = PrimaryKey;
			SendRow.Location = Location;
			// Clearing the flag means a second Pack without a new UpdateSync sends SyncFlagg None.
			OutgoingSyncFlagg = enSyncFlagg.None;
			return SendRow;
		}

		private TTransportRow PackFast()
		{
			TTransportRow SendRow = new TTransportRow();
			int cnt = this.ParentBaseDataTable.ColumnsToTransport.Count;
			SendRow.Data = new object[cnt];
			SendRow.SyncFlagg = OutgoingSyncFlagg;

			if (TDataRowHelper.IsRowNotDeleted(row))
			{
				int i = 0;
				object colVal;
				foreach (TBaseDataColumn col in ParentBaseDataTable.ColumnsToTransport)
				{
					colVal = row[col.column];

					if (col.lookupHelpColumn != null && col.column.DataType == typeof(string))
					{
						if (colVal == System.DBNull.Value || colVal == null || string.IsNullOrEmpty(colVal.ToString()))
						{
							if (!col.lookupHelpColumn.IsLookupHelperExtended)
								colVal = "0";
						}
					}

					SendRow.Data[i] = colVal;
					i++;
				}
			}
			if(OutgoingSyncFlagg == enSyncFlagg.Delete)
			{
				this.ParentDataRowList.RowsToRemove.Add(this);
			}
			SendRow.PrimaryKey = PrimaryKey;
			SendRow.Location = Location;
			OutgoingSyncFlagg = enSyncFlagg.None;
			return SendRow;
		}

		/// <summary>
		/// Override point for subclasses to skip columns during Unpack; the base accepts every
		/// column.
		/// </summary>
		public virtual bool ColUnpackChecker(TBaseDataColumn col)
		{
			return true;
		}

		public bool Unpack(TTransportRow packRow)
		{
			return OptimierungAusschaltenRowPack ? UnpackLegacy(packRow) : UnpackFast(packRow);
		}
		/// <summary>
		/// Creates a detached DataRow when none is bound, and the caller adds it to the table. A
		/// Delete transport row deletes the local row and returns false, which
		/// TBaseDataRowList.UnpackObject uses to drop a freshly created wrapper.
		/// </summary>
		private bool UnpackLegacy(TTransportRow packRow)
		{
			if(row == null)
			{
				row = ParentDataRowList.ParentTable.table.NewRow();
			}
			if(packRow.SyncFlagg == enSyncFlagg.Delete)
			{
				row.Delete();
				return false;
			}
			object colVal;
			TBaseDataColumn col;		
			int i;
			for(i = 0; i < ParentBaseDataTable.ColumnsToTransport.Count;i++)
			{
				col = (TBaseDataColumn)ParentBaseDataTable.ColumnsToTransport[i];
                if (!ColUnpackChecker(col))
                {
                    continue;
                }
				colVal         = row[col.idx];
				// Only differing values are written, so unchanged columns don't mark the row
				// Modified. Data[i] must line up with ColumnsToTransport[i] on both sides.
				// ValueChanged, LastOValue and LastValue are stored on the shared column object,
				// so they reflect the last row that changed that column.
				if (!colVal.Equals(packRow.Data[i]))
				{
					col.ValueChanged = true;
					col.LastOValue = colVal;
					if(col.WatchLastValue)
					{
						try
						{
							col.LastValue = colVal.ToString();
						}
						catch(Exception e)
						{
							TTrace.Instance.Write(e);
						}
					}
					row[col.idx] = packRow.Data[i];
				}	
			}
			// Marks that this row was filled from incoming data.
			Arrive = true;
			LastIncommingSyncFlagg = packRow.SyncFlagg;
			return true;
		}

		/// <summary>
		/// Same steps as UnpackLegacy, but columns are addressed by the DataColumn object rather
		/// than by col.idx.
		/// </summary>
		private bool UnpackFast(TTransportRow packRow)
		{
			if (row == null)
			{
				row = ParentDataRowList.ParentTable.table.NewRow();
			}
			if (packRow.SyncFlagg == enSyncFlagg.Delete)
			{
				row.Delete();
				return false;
			}
			object colVal;
			TBaseDataColumn col;
			int i;
			for (i = 0; i < ParentBaseDataTable.ColumnsToTransport.Count; i++)
			{
				col = (TBaseDataColumn)ParentBaseDataTable.ColumnsToTransport[i];
				if (!ColUnpackChecker(col))
				{
					continue;
				}
				colVal = row[col.column];
				if (!colVal.Equals(packRow.Data[i]))
				{
					col.ValueChanged = true;
					col.LastOValue = colVal;
					if (col.WatchLastValue)
					{
						try
						{
							col.LastValue = colVal.ToString();
						}
						catch (Exception e)
						{
							TTrace.Instance.Write(e);
						}
					}
					row[col.column] = packRow.Data[i];
				}
			}
			Arrive = true;
			LastIncommingSyncFlagg = packRow.SyncFlagg;
			return true;
		}

		/// <summary>
		/// Binding counts as a Change: the key cache is refreshed and the row is flagged for
		/// sending.
		/// </summary>
		public void BindDataRow(System.Data.DataRow bindRow)
		{
			row = bindRow;
			this.UpdatePrimaryKey();
			this.UpdateSync(enSyncFlagg.Change);
		}



	}
}
