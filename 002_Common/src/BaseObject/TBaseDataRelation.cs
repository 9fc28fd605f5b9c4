using System.Data;

using Common.Constants;
using DavidDiagnostics.DavidTrace;

namespace Common.BaseObject
{
    /// <summary>
    /// Base Class für Datenbeziehung
    /// </summary>
    public class TBaseDataRelation
    {
        #region Objekt variablen

        /// <summary>
        /// Wenn sich etwas an Beziehung geändert hat, wird die Sync auf ungleich "none" Gesetzt
        /// mit clear wird sie wieder zurück gesetzt
        /// </summary>
        public enSyncFlagg OutgoingSyncFlagg;
        public enSyncFlagg LastIncommingSyncFlagg;
        
        /// <summary>
        /// gibt an wo die Tabelle supportet wird
        /// </summary>
        public enLocation Location;

        /// <summary>
        /// Eltern Relationliste
        /// </summary>
        public TBaseDataRelationList ParentRelationList;

        #endregion
        #region Relationsvariablen

        /// <summary>
        /// Name der Beziehung
        /// </summary>
        public string RelationName;
        
        /// <summary>
        /// Beziehung
        /// </summary>
        public DataRelation Relation;

        /// <summary>
        /// Zugehörige ElternTabelle
        /// </summary>
        public TBaseDataTable ParentTable;

        /// <summary>
        /// Zugehörigr KindTabelle
        /// </summary>
        public TBaseDataTable ChildTable;

        /// <summary>
        /// Relevante Elternspalte
        /// </summary>
        public TBaseDataColumn ParentColumn;

        /// <summary>
        /// Relevante KindSpalte
        /// </summary>
        public TBaseDataColumn ChildColumn;

        /// <summary>
        /// Kind Spalte des Datasets  
        /// </summary>
        public DataColumn childCol;

        /// <summary>
        /// Eltern Spalte des Datensets
        /// </summary>
        public DataColumn parentCol;

        public enRelationAction RelationAction;

        /// <summary>
        /// Enable Filter of DataSet
        /// </summary>
        public bool EnableFilter;

        #endregion

        public void Reset()
        {
            // Only the incoming flag is cleared here. The outgoing flag is cleared by Pack.
            LastIncommingSyncFlagg = enSyncFlagg.None;
            TTrace.Instance.Write();
        }

        #region Konstruktoren

        /// <summary>
        /// Konstruktor
        /// </summary>
        public TBaseDataRelation() { }
        #endregion

        #region Funktionen

        #region Binding / UpdateSync
        

        /// <summary>
        /// Bindet ein Datarelobjekt auf die Basettabelle
        /// </summary>
        /// <param name="relation"></param>
        public void BindDataRelation(DataRelation relation)
        {
            TTrace.Instance.Write(EnumTraceLevel.Fine, relation.RelationName);
            RelationName = relation.RelationName;
            // ParentRelationList must be set, and both tables must already be in the parent set's
            // table list, before binding.
            ChildTable = ParentRelationList.ParentSet.BaseTableList.Get(relation.ChildTable.TableName);
            ParentTable = ParentRelationList.ParentSet.BaseTableList.Get(relation.ParentTable.TableName);
            // Only the first column pair is used. A relation over several columns is reduced to
            // its first child and parent column.
            ChildColumn = ChildTable.BaseColumnList.Get(relation.ChildColumns[0].ColumnName);
            ParentColumn = ParentTable.BaseColumnList.Get(relation.ParentColumns[0].ColumnName);
            Relation = relation;
            // Binding counts as a change, so the relation is packed again on the next pass.
            UpdateSync(enSyncFlagg.Change);
        }

        /// <summary>
        /// Updated die syncmatrix
        /// </summary>
        /// <param name="syncFlagg"></param>
        public void UpdateSync(enSyncFlagg syncFlagg)
        {
            // Only the first change since the last Pack reports SubChange to the parent set. Later
            // changes, made while the flag is already set, do not notify the set again.
            if(OutgoingSyncFlagg == enSyncFlagg.None)
                ParentRelationList.ParentSet.UpdateSync(enSyncFlagg.SubChange);
            SyncMatrix mat = new SyncMatrix();
            // The new outgoing flag comes from combining the current flag with the requested one
            // through SyncMatrix; it is not simply overwritten.
            OutgoingSyncFlagg = mat.Transfer(OutgoingSyncFlagg, syncFlagg);
        }

        #endregion

        #region Pack / Unpack
        /// <summary>
        /// Pack Command
        /// </summary>
        /// <returns></returns>
        public TTransportDataRelation Pack()
        {
            TTrace.Instance.Write();
            TTransportDataRelation ret = new TTransportDataRelation();
            ret.ChildColumn = Relation.ChildColumns[0].ColumnName;
            ret.ChildTable = Relation.ChildTable.TableName;
            ret.ParentColumn = Relation.ParentColumns[0].ColumnName;
            ret.ParentTable = Relation.ParentTable.TableName;
            ret.RelationName = Relation.RelationName;
            ret.SyncFlagg = OutgoingSyncFlagg;
            ret.Location = Location;

            // Packing consumes the pending change. The flag is cleared after it is copied, so a
            // second Pack with no new change sends None.
            OutgoingSyncFlagg = enSyncFlagg.None;

            return ret;
        }

        public void Unpack(TTransportDataRelation transRel)
        {
            TTrace.Instance.Write(EnumTraceLevel.Fine, transRel.RelationName);
            RelationName = transRel.RelationName;
            ChildTable = ParentRelationList.ParentSet.BaseTableList.Get(transRel.ChildTable);
            ParentTable = ParentRelationList.ParentSet.BaseTableList.Get(transRel.ParentTable);
            ChildColumn = ChildTable.BaseColumnList.Get(transRel.ChildColumn);
            ParentColumn = ParentTable.BaseColumnList.Get(transRel.ParentColumn);
            // The columns are looked up by name in the underlying DataTables. The DataRelation
            // built below needs these DataColumns to exist.
            childCol = ChildTable.table.Columns[transRel.ChildColumn];
            parentCol = ParentTable.table.Columns[transRel.ParentColumn];
            Relation = new DataRelation(transRel.RelationName, parentCol, childCol);
            // The incoming flag is kept apart from the outgoing one. Unpacking leaves
            // OutgoingSyncFlagg alone, so received data is not marked for sending back.
            LastIncommingSyncFlagg = transRel.SyncFlagg;
        }

        #endregion

        #endregion
    }
}
