/*
 * Holds the TBaseDataRow wrappers of one TBaseDataTable as an ArrayList, plus DictBaseRowList, an
 * index by primary key that saves a scan of the list. BindDataRow, UnpackObject, AddRowToDict and
 * UpdateAllPrimaryKeys feed the index and RemoveRowsFromDeltetList prunes it. Lookups fall back to
 * a linear scan when the index misses or points at a different DataRow. PackObjects collects
 * transport rows of changed rows that are visible remotely, and UnpackObject applies incoming
 * transport rows by updating a matching row or creating a new one.
 */
using System;
using System.Collections;
using DavidHelperUtil;
using Common.Constants;
using System.Collections.Generic;


namespace Common.BaseObject
{
	public class TBaseDataRowList : ArrayList
	{
		public System.Data.DataRowCollection Rows;
		public TBaseDataTable ParentTable;
		/// <summary>
		/// When true, the next Add skips UpdateSync(Add). Add always resets it, so it covers a
		/// single call; UnpackObject sets it so rows received from the other side aren't flagged to
		/// be sent back.
		/// </summary>
		public bool OverrideSync = false;
		/// <summary>
		/// Stays null until CreateRowsToRemove runs; entries are the TBaseDataRow objects that
		/// TBaseDataRow.Pack queues for Delete rows.
		/// </summary>
		public ArrayList RowsToRemove;//List of IDs from rows which should be removed from SyncLayer
		/// <summary>
		/// Maps one key to one row, and with duplicate keys the last one added wins. An entry can
		/// go stale when a row's ID changes, which is why GetBaseDataRow checks the DataRow
		/// reference before trusting a hit.
		/// </summary>
		public Dictionary<long,TBaseDataRow> DictBaseRowList = new Dictionary<long,TBaseDataRow>();

		public void CreateRowsToRemove()
		{
			RowsToRemove = new ArrayList();
		}

        /// <summary>
        /// Inserts or overwrites, so a second row with the same key replaces the first in the index
        /// while both stay in the list.
        /// </summary>
        public void AddRowToDict(TBaseDataRow row)
        {
            if (!DictBaseRowList.ContainsKey(row.PrimaryKey))
            {
                DictBaseRowList.Add(row.PrimaryKey, row);
            }
            else
            {
                DictBaseRowList[row.PrimaryKey] = row;
            }
        }

        public void RemoveRowFromDict(TBaseDataRow row)
        {
            if (DictBaseRowList.ContainsKey(row.PrimaryKey))
            {
                DictBaseRowList.Remove(row.PrimaryKey);
            }
        }
        
        public void ClearDict()
        {
            DictBaseRowList.Clear();
        }

		/// <summary>
		/// Removes each queued row from the list and, by its PrimaryKey (the cached key for deleted
		/// rows), from the index. Clearing the index when the list ends up empty also drops entries
		/// left under outdated keys. RowsToRemove itself is not cleared here.
		/// </summary>
		public void RemoveRowsFromDeltetList()
		{
			int ctr = RowsToRemove.Count;
			if ( ctr > 0 )
			{
				for(int i = 0; i < ctr;i++)
				{
                    TBaseDataRow row = (TBaseDataRow)RowsToRemove[i];
                    this.Remove(row);
                    RemoveRowFromDict(row);
				}
                if (this.Count == 0)
                {
                    DictBaseRowList.Clear();
                }
			}
		}

		/// <summary>
		/// Merges the source into this list's row with the same key. An unknown key does nothing,
		/// and a source that is the very same object is skipped.
		/// </summary>
		public void SyncRow(TBaseDataRow sRow)
		{
            if (sRow == null)
            {
                return;
            }
			TBaseDataRow targetRow = FindByPrimaryKey(sRow.PrimaryKey);
			if (targetRow != null && !object.ReferenceEquals(sRow,targetRow))
			{
				targetRow.SyncRow(sRow);
			}	
		}

        /// <summary>
        /// Tries the index first and then the list, so rows not yet indexed are still found; a miss
        /// costs a full scan.
        /// </summary>
        public TBaseDataRow FindByPrimaryKey(long primaryKey)
        {
            TBaseDataRow row;
            if (DictBaseRowList.TryGetValue(primaryKey, out row))
            {
                return row;
            }
            return ScanListByPrimaryKey(primaryKey);
        }

        private TBaseDataRow ScanListByPrimaryKey(long primaryKey)
        {
            int ctr = this.Count;
            for (int i = 0; i < ctr; i++)
            {
                TBaseDataRow tmp = (TBaseDataRow)this[i];
                if (tmp.PrimaryKey == primaryKey)
                {
                    return tmp;
                }
            }
            return null;
        }

		public void Reset()
		{
			int ctr = this.Count;
			for(int i = 0; i < ctr;i++)
			{
				TBaseDataRow row = (TBaseDataRow)this[i];
				row.Reset();
			}
		}

		/// <summary>
		/// Deleted or detached DataRows aren't bound and give null. For Change or Delete, a wrapper
		/// with the same ID is reused and rebound; for example, ID 7 found in the index is rebound
		/// and the index is left untouched. Otherwise a new wrapper with location Both is appended
		/// and indexed under its freshly read key.
		/// </summary>
		public TBaseDataRow BindDataRow(System.Data.DataRow bindRow,enSyncFlagg tblSyncFlagg)
		{
			if(!TBaseObject.IsRowNotDeleted(bindRow))
			{
			   return null;
			}
            TBaseDataRow row = null;
            bool isInDict = false;

            if ((tblSyncFlagg == enSyncFlagg.Change) || (tblSyncFlagg == enSyncFlagg.Delete))
            {
                long key = TConvertHelper.ToInt64D(bindRow["ID"], 0);
                isInDict = DictBaseRowList.TryGetValue(key, out row);
                if (!isInDict)
                {
                    row = FindByPrimaryKey(key);
                }
            }
            // A new wrapper is flagged Add by Add (unless OverrideSync is set) and then Change by
            // BindDataRow, both combined through SyncMatrix.
            TBaseDataRow tRow = row ?? this.Add(null, enLocation.Both);
            tRow.BindDataRow(bindRow);
            if (!isInDict)
            {
                AddRowToDict(tRow);
            }
			return tRow;
		}

		/// <summary>
		/// Compares string forms, so the value 5 matches the text "5", and the first matching view
		/// row wins. Value must be non-null.
		/// </summary>
		public TBaseDataRow FindRowInView(System.Data.DataColumn col,object Value)
		{
			if(col == null)
				return null;

			System.Data.DataView view = this.ParentTable.view;
			if(view.Count == 0)
				return null;

			string toSearch = Value.ToString();
			
			foreach (System.Data.DataRowView item in view)
			{
				try
				{
					if(toSearch == item.Row[col].ToString())
					{
						return GetBaseDataRow(item.Row);

					}
				}
				catch
				{   }
			}
			return null;
		}

		/// <summary>
		/// Linear search of the view that compares DataRow references.
		/// </summary>
		public bool RowInView(TBaseDataRow row)
		{
			if(row == null)
			{
				return false;
			}
			System.Data.DataView view = this.ParentTable.view;
			if(view.Count == 0)
			{
				return false;
			}

			System.Data.DataRow toFind = row.row;
			int ctr = view.Count;
			for(int i = 0; i < ctr;i++)
			{
				System.Data.DataRowView rView = view[i];
				if (object.ReferenceEquals(toFind,rView.Row))
				{
					return true;
				}
			}
			return false;
		}

		public int CountRowsInView()
		{
			System.Data.DataView view = this.ParentTable.view;
			if(view == null)
			{
				return 0;
			}
			return view.Count;
		}

		/// <summary>
		/// Assumes the view order usually matches the list order: the wrapper at the same index is
		/// returned if it holds the view's DataRow, and otherwise the wrapper is looked up by
		/// DataRow. idx must be below both the view count and the list count, else the result is
		/// null.
		/// </summary>
		public TBaseDataRow GetFromView(int idx)
		{
			try
			{
				System.Data.DataView view = this.ParentTable.view;
				if(view.Count > idx && this.Count > idx)
				{
					System.Data.DataRow row = view[idx].Row;
				
					TBaseDataRow baseRow = (TBaseDataRow)this[idx];

					if(baseRow.row.Equals(row))
					{
						return baseRow;
					}

					return GetBaseDataRow(row);
				}
			}
			catch
			{   }
			return null;
		}

		public TBaseDataRow Get(int idx)
		{
			if(this.Count == 0)
			{
				return null;
			}
			if(idx >= this.Count)
			{
				return null;
			}

			return (TBaseDataRow)this[idx];
		}

		/// <summary>
		/// Aus der Klasse wird der 
		/// Baserow zu einer Datarow gesucht
		/// </summary>
		/// <param name="row">Die Datarow die gesucht wird</param>
		/// <returns>Die BaseRowklasse für das gefunden dataRow</returns>
		public TBaseDataRow GetBaseDataRow(System.Data.DataRow row)
		{
			if (row == null)
			{
				return null;
			}

			try
			{
				TBaseDataRow hashed;
				// The index is used only when its entry for the row's ID wraps this exact DataRow.
				// A stale or duplicate-key entry, a DBNull ID or an unreadable row falls back to
				// scanning the whole list by reference.
				if (row.RowState != System.Data.DataRowState.Deleted &&
					row.RowState != System.Data.DataRowState.Detached &&
					row["ID"] != DBNull.Value &&
					DictBaseRowList.TryGetValue(Convert.ToInt64(row["ID"]), out hashed) &&
					ReferenceEquals(hashed.row, row))
				{
					return hashed;
				}
			}
			catch
			{	}

			int ctr = this.Count;
			for(int i = 0; i < ctr;i++)
			{
				var tableRow = (TBaseDataRow)this[i];
				if(ReferenceEquals(tableRow.row,row))
				{
					return tableRow;
				} 
			}
			return null;
		}

		/// <summary>
		/// Factory used by New and Add, so subclasses override it to supply their own row type.
		/// </summary>
		public virtual TBaseDataRow Construct()
		{
			return new TBaseDataRow();
		}

		public TBaseDataRow New()
		{
			return Construct();
		}

		private TBaseDataRow Import(TBaseDataRow RowToImport)
		{
			return null;
		}

		/// <summary>
		/// The new wrapper has no DataRow yet; callers bind one through BindDataRow or Unpack. The
		/// parents are set before UpdateSync runs, because UpdateSync reaches the table through
		/// ParentDataRowList. The wrapper is not put into the index here.
		/// </summary>
		public TBaseDataRow Add(System.Data.DataRow dataRow,enLocation Location)
		{
			TBaseDataRow baseRow = this.New();
			baseRow.ParentDataRowList  = this;
			base.Add(baseRow);
			baseRow.ParentBaseDataTable = this.ParentTable;
			baseRow.ParentBaseObject = this.ParentTable.ParentObject;
			baseRow.Location = Location;

			if(!OverrideSync)
				baseRow.UpdateSync(enSyncFlagg.Add);

			OverrideSync = false;

			return baseRow;
		}

		/// <summary>
		/// Only rows with a pending flag and location Both or Remote are packed, and Pack clears
		/// each of those flags. Rows at other locations keep their flag.
		/// </summary>
		public TTransportRow[] PackObjects()
		{
			int cnt = this.Count;
			if ( cnt > 0)
			{
				var result = new List<TTransportRow>();
				for(int i = 0; i < cnt;i++)
				{
					var row = (TBaseDataRow)this[i];
					if ( row.OutgoingSyncFlagg != enSyncFlagg.None)
					{
						enLocation loc = row.Location;
						if (loc == enLocation.Both	|| loc == enLocation.Remote) {
							result.Add(row.Pack());
						}
					}
				}
				return result.ToArray();
			}
			return new TTransportRow[0];
		}
	
		public TBaseDataRow UnpackObject(TTransportRow transRow)
		{
			if (transRow == null)
				return null;
            if (transRow.SyncFlagg == enSyncFlagg.None)
            {
                return null;
            }
            if (transRow.SyncFlagg == enSyncFlagg.Add
                || transRow.SyncFlagg == enSyncFlagg.Change
                || transRow.SyncFlagg == enSyncFlagg.Delete)
            {
                long key = transRow.PrimaryKey;
                // Hash-Lookup für Änderungen an aktiven Zeilen
                TBaseDataRow row;
                if (DictBaseRowList.TryGetValue(key, out row)
                    && row.row.RowState != System.Data.DataRowState.Deleted
                    && row.row.RowState != System.Data.DataRowState.Detached)
                {
                    row.Unpack(transRow);
                    row.NewCreated = false;
                    return row;
                }

                // Bei neuen Einträgen ohne Dict-Duplikat reicht der (leere) Dict-Befund.
                bool needsScan = transRow.SyncFlagg != enSyncFlagg.Add || this.Count != DictBaseRowList.Count;
                if (needsScan)
                {
                    TBaseDataRow found = this.ScanListByPrimaryKey(key);
                    if (found != null)
                    {
                        found.Unpack(transRow);
                        found.NewCreated = false;
                        return found;
                    }
                }
            }

            // Neue Zeile
			TLocationProcessor locProc = new TLocationProcessor();
			// Keeps Add from flagging the received row for sending back.
			OverrideSync = true;
			TBaseDataRow newRow = this.Add(null,locProc.UnpackLocation(transRow.Location));
			try
			{
				// Only a successful unpack adds the DataRow to Rows and to the index. A Delete for
				// an unknown key makes Unpack return false or throw, and in either case the
				// wrapper is removed from the list again.
				if(newRow.Unpack(transRow) == true)
				{
					this.Rows.Add(newRow.row);
                    if (!DictBaseRowList.ContainsKey(newRow.PrimaryKey))
                    {
                        DictBaseRowList.Add(newRow.PrimaryKey, newRow);
                    }
                    else 
                    {
                        DictBaseRowList[newRow.PrimaryKey] = newRow;
                    }
				}
				else
				{
					this.Remove(newRow);
				}
			}
			catch (Exception e)
			{
				DavidDiagnostics.DavidTrace.TTrace.Instance.Write(e);
				this.Remove(newRow);
				newRow = null;
			}
			return newRow;
		}

		/// <summary>
		/// Rebuilds the dictionary from scratch. Of rows sharing a key, for example two rows with
		/// ID 0, the last one stays in the dictionary.
		/// </summary>
		public void UpdateAllPrimaryKeys()
		{
			DictBaseRowList.Clear();
			int ctr = this.Count;
			for(int i = 0; i < ctr;i++)
			{
				TBaseDataRow curRow = (TBaseDataRow)this[i];
				// Each row's cached key is refreshed before indexing, so rows whose ID changed are
				// found under the new key.
				curRow.UpdatePrimaryKey();
				AddRowToDict(curRow);
			}
		}

		public TBaseDataRowList()
		{
		}
	}
}
