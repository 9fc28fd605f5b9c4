using System;
using System.Collections;
using System.Data;

using Common.Constants;
using DavidDiagnostics.DavidTrace;

namespace Common.BaseObject
{
    /// <summary>
    /// Datenbasisklasse für Datenbeziehungsliste
    /// </summary>
    public class TBaseDataRelationList : ArrayList
    {
        #region Objektvariablen

        /// <summary>
        /// Eltern Datenset
        /// </summary>
        public TBaseDataSet ParentSet;

        /// <summary>
        /// Datarelation des Datasets
        /// </summary>
        public DataRelationCollection DataRelations;

        /// <summary>
        /// Field f¨r syncumgehung
        /// </summary>
        public bool OverrideSync;

        #endregion 

        #region Get
        public TBaseDataRelation Get(int index)
        {
            return (TBaseDataRelation)this[index];
        }

        /// <summary>
        /// Bezieht auf Übergeordnete Tabelle
        /// </summary>
        /// <param name="ParentTable"></param>
        /// <returns></returns>
        public TBaseDataRelation Get(TBaseDataTable ParentTable, TBaseDataTable ChildTable)
        {
            foreach (TBaseDataRelation dataRelation in this)
            {
                // Tables are compared by reference, and the first matching relation is returned.
                if ((dataRelation.ParentTable == ParentTable) && (dataRelation.ChildTable == ChildTable))
                    return dataRelation;
            }
            return null;
        }

        /// <summary>
        /// Bezieht auf Kindspalte
        /// </summary>
        /// <param name="ChildColumn"></param>
        /// <returns></returns>
        public TBaseDataRelation GetFromChildColumn(TBaseDataColumn ChildColumn)
        {
            foreach (TBaseDataRelation dataRelation in this)
            {
                // The first relation whose child column is this exact object is returned.
                if (dataRelation.ChildColumn == ChildColumn)
                    return dataRelation;
            }
            return null;
        }

        /// <summary>
        /// Bezieht auf Elternspalte
        /// </summary>
        /// <param name="ParentColumn"></param>
        /// <returns></returns>
        public TBaseDataRelation GetFromParentColumn(TBaseDataColumn ParentColumn)
        {
            foreach (TBaseDataRelation dataRelation in this)
            {
                if (dataRelation.ParentColumn == ParentColumn)
                    return dataRelation;
            }
            return null;
        }

        /// <summary>
        /// Bezieht auf System Datenbeziehung
        /// </summary>
        /// <param name="Relation"></param>
        /// <returns></returns>
        public TBaseDataRelation Get(DataRelation Relation)
        {
            foreach (TBaseDataRelation dataRelation in this)
            {
                if (dataRelation.Relation == Relation)
                    return dataRelation;
            }
            return null;
        }

        /// <summary>
        /// Bezieht auf Name der Beziehung
        /// </summary>
        /// <param name="RelationName"></param>
        /// <returns></returns>
        public TBaseDataRelation Get(string RelationName)
        {
            foreach (TBaseDataRelation dataRelation in this)
            {
                // The match uses the name of the bound DataRelation, not the RelationName field.
                if (dataRelation.Relation.RelationName == RelationName)
                    return dataRelation;
            }
            return null;
        }
        #endregion

        #region Funktionen

        #region Bind / Update

        /// <summary>
        /// Updated die LastRelation auf den Tabel
        /// </summary>
        public void UpdateOnTables()
        {
            TTrace.Instance.Write();
            foreach (TBaseDataRelation rel in this)
            {
                // Entries are appended without checking for existing ones. Each call adds every
                // relation to the table lists again.
                rel.ChildTable.ParentRelations.Add(rel);
                rel.ParentTable.ChildRelations.Add(rel);

                rel.ChildTable.ParentTables.Add(rel.ParentTable);
                rel.ParentTable.ChildTables.Add(rel.ChildTable);
            }
        }

        /// <summary>
        /// Reset all Objects
        /// </summary>
        public void Reset()
        {
            foreach(TBaseDataRelation rel in this)
                rel.Reset();
        }

        /// <summary>
        /// Overrideable New
        /// </summary>
        /// <returns></returns>
        public virtual TBaseDataRelation Construct()
        {
            return new TBaseDataRelation();
        }

        /// <summary>
        /// Construct Aufruf
        /// </summary>
        /// <returns></returns>
        public TBaseDataRelation New()
        {
            // New goes through the virtual Construct, so a derived list can supply its own
            // relation type.
            return Construct();
        }

        /// <summary>
        /// Fügt eine Datenbeziehung ein
        /// </summary>
        /// <param name="rel"></param>
        /// <returns></returns>
        public TBaseDataRelation Add(TBaseDataRelation rel)
        {
            TTrace.Instance.Write(EnumTraceLevel.Fine, rel.RelationName);
            // Duplicates are skipped through Contains. This overload sets neither
            // ParentRelationList nor any sync flag.
            if (!Contains(rel))
            {
                base.Add(rel);
            }
            return rel;
        }

        /// <summary>
        /// Fügt eine Datenbestziehung ein
        /// </summary>
        /// <param name="Location"></param>
        /// <returns></returns>
        public TBaseDataRelation Add(enLocation Location)
        {
            TTrace.Instance.Write();
            TBaseDataRelation ret = this.New();
            // The list must be assigned before UpdateSync, which reaches the parent set through
            // it.
            ret.ParentRelationList = this;
            if (!OverrideSync)
                ret.UpdateSync(enSyncFlagg.Add);
            // The switch is reset on every call, so an override covers exactly one Add.
            OverrideSync = false;
            ret.Location = Location;
            base.Add(ret);
            return ret;
        }

        /// <summary>
        /// Binde Datenbestziehung
        /// </summary>
        /// <param name="bindRelation"></param>
        /// <returns></returns>
        public TBaseDataRelation BindDataRelation(DataRelation bindRelation)
        {
            TTrace.Instance.Write(EnumTraceLevel.Fine, bindRelation?.RelationName);
            if (bindRelation == null)
                return null;
            foreach(TBaseDataRelation rel in this)
            {
                // An entry with the same name is rebound instead of being duplicated. An unknown
                // relation is created below with location Both and flagged as added.
                if (rel.RelationName == bindRelation.RelationName)
                {
                    rel.BindDataRelation(bindRelation);
                    return rel;
                }
            }
            TBaseDataRelation ins = Add(enLocation.Both);
            ins.BindDataRelation(bindRelation);
            return ins;
        }

        #endregion

        #region Pack / Unpack / Check

        /// <summary>
        /// Check der Datenbeziehung
        /// </summary>
        /// <param name="rel"></param>
        /// <returns>Datenbeziehung auf Synchronität überprüfen</returns>
        public bool RelTransportCheck(TBaseDataRelation rel)
        {
            // A relation is sent only when it has a pending outgoing change, its location is Both
            // or Remote, and neither of its columns is local-only.
            bool isPendingRemote = (rel.OutgoingSyncFlagg != enSyncFlagg.None) &&
                ((rel.Location == enLocation.Both) || (rel.Location == enLocation.Remote));
            bool hasNoLocalColumn = (rel.ChildColumn.Location != enLocation.Local) && 
                (rel.ParentColumn.Location != enLocation.Local);
            return isPendingRemote && hasNoLocalColumn;
        }
        
        /// <summary>
        /// Packt Bezierhungsliste als Array
        /// </summary>
        /// <returns></returns>
        public TTransportDataRelation[] PackObjects()
        {
            TTrace.Instance.Write();
            // There are two passes. The first counts matches so the array is sized exactly, and
            // the second fills it. Both passes must use the same check, or the indices no longer
            // line up.
            Int32 count = 0;
            foreach (TBaseDataRelation curRel in this)
            {
                if (RelTransportCheck(curRel))
                    count++;
            }
            // The result is null, not an empty array, when nothing is to be sent.
            if (count == 0)
                return null;
            TTransportDataRelation[] ret = new TTransportDataRelation[count];
            count = 0;
            foreach (TBaseDataRelation curRel in this)
            {
                if (RelTransportCheck(curRel))
                {
                    // Pack clears each relation's outgoing flag, so relations sent here are not
                    // picked up again on the next call.
                    ret[count] = curRel.Pack();
                    count++;
                }
            }
            return ret;
        }

        /// <summary>
        /// Unpack Objektliste
        /// </summary>
        /// <param name="transRel"></param>
        /// <returns></returns>
        public TBaseDataRelation UnpackObject(TTransportDataRelation transRel)
        {
            TTrace.Instance.Write();
            if (transRel == null)
                return null;
            // A transport object with no change is ignored, and null is returned, just as for a
            // null input.
            if (transRel.SyncFlagg == enSyncFlagg.None)
                return null;
            foreach (TBaseDataRelation rel in this)
            {
                if (transRel.RelationName == rel.RelationName)
                {
                    rel.Unpack(transRel);
                    // Unpack builds a new DataRelation; the one the DataSet already holds stays in use.
                    if (DataRelations.Contains(rel.RelationName))
                        rel.Relation = DataRelations[rel.RelationName];
                    else
                        DataRelations.Add(rel.Relation);
                    return rel;
                }
            }
            TLocationProcessor locationTester = new TLocationProcessor();
            // OverrideSync suppresses the Add flag for the next Add only. A relation created from
            // incoming data is not marked to be sent back, and Add resets the switch afterwards.
            this.OverrideSync = true;
            TBaseDataRelation insert = this.Add(locationTester.UnpackLocation(transRel.Location));
            insert.Unpack(transRel);
            // A newly created relation is registered in the DataSet's relation collection here; an
            // existing entry keeps the DataSet's relation in the loop above.
            if (insert.Relation != null)
                DataRelations.Add(insert.Relation);
            return insert;
        }
        #endregion

        #endregion
    }
}
