/*
 * Exercises the row and command layer of TBaseObject with xUnit facts over the order DataSet from
 * ObjectExchangeTests. It covers master-detail selection, new and deleted rows, row backups, key
 * generation, sync flags and queued commands. Most facts build a bound object with Bound, act on
 * its TBaseDataTable wrappers, and then check either the wrapped DataSet directly or a server-side
 * TBaseObjectList that unpacked the object through ObjectExchangeTests.Transfer. Subclasses of the
 * table, table list, object and object list override Construct or the command handlers, so a
 * failing screen update or a command recorder is injected where the framework creates its
 * instances.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Common.BaseObject;
using Common.Constants;
using Xunit;

namespace Tests.Common
{
    public class RowsCommandsTests
    {
        /// <summary>
        /// Binds a fresh copy of the order set to a new TAuftrag object with Auftrag as the main
        /// table and grants read rights on both tables; the DataSet is handed back through set so
        /// callers can inspect the raw DataRows behind the wrappers.
        /// </summary>
        private static TBaseObject Bound(out DataSet set)
        {
            var obj = new TBaseObjectList().Add("TAuftrag", null, enLocation.Both);
            set = ObjectExchangeTests.OrderSet();
            obj.BindDataset(set, enSyncFlagg.Add, "Auftrag");
            foreach (var name in new[] { "Auftrag", "Position" })
                obj.GetTable(name).TablePrivileges.ReadRights = true;
            return obj;
        }

        /// <summary>
        /// Lists the ID of each row in the table's view, in view order, so for a detail table it
        /// shows only the positions matching the selected head.
        /// </summary>
        private static long[] Visible(TBaseDataTable tbl)
        {
            return tbl.view.Cast<DataRowView>().Select(o => (long)o.Row["ID"]).ToArray();
        }

        [Fact]
        public void DetailFollowsTheHeadAndNewAndDeletedRowsTravel()
        {
            var obj = Bound(out var set);
            var head = obj.GetTable("Auftrag");
            var pos = obj.GetTable("Position");
            var server = new TBaseObjectList();
            // The first transfer copies the whole object to the server list; the later Pack after
            // the edits is applied to this same arrived object.
            var arrived = server.UnpackObject(ObjectExchangeTests.Transfer(obj.Pack()));
            // The client's cycle ends with Reset, which puts its tables back into Idle.
            obj.ParentObjectlist.Reset();

            // Binding selects the first head; the detail view shows only its positions.
            Assert.Equal(1L, head.SelectedRow.PrimaryKey);
            Assert.Equal(new[] { 10L, 11L }, Visible(pos));
            // Selecting head 2 refilters the detail view to its single position and makes that
            // position the selected detail row.
            head.SelectRow(2L);
            Assert.Equal(new[] { 12L }, Visible(pos));
            Assert.Equal(12L, pos.SelectedRow.PrimaryKey);

            // A new detail row gets a fresh negative key, the selected head's key and no DBNull.
            var added = pos.NewRow();
            Assert.True(added.PrimaryKey < 0);
            Assert.Equal(2L, added.row["AuftragID"]);
            // Menge starts at 0 rather than DBNull.
            Assert.Equal(0d, added.row["Menge"]);
            Assert.Same(added, pos.FindRow(added.PrimaryKey));
            // The new row stays inside the filtered view and follows the existing position 12.
            Assert.Equal(new[] { 12L, added.PrimaryKey }, Visible(pos));

            // A changed row is deleted with its original values; the selection moves on.
            pos.SelectRow(12L);
            pos.SelectedRow.row["Menge"] = 8.0;
            pos.DeleteSelectedRow();
            // The deleted row is only reachable through a Deleted row-state filter; Single also
            // checks that exactly one row was deleted.
            var gone = set.Tables["Position"].Select("", "", DataViewRowState.Deleted).Single();
            Assert.Equal(7.0, gone["Menge", DataRowVersion.Original]);
            Assert.Same(added, pos.SelectedRow);

            // Applying the second transfer through the same server list updates the object
            // unpacked earlier, which is why serverPos is read from arrived.
            server.UnpackObject(ObjectExchangeTests.Transfer(obj.Pack()));
            var serverPos = arrived.Set.set.Tables["Position"];
            // The order is ascending, so the negative new key sorts before 10 and 11, and 12 is
            // gone with the deletion.
            Assert.Equal(new[] { added.PrimaryKey, 10L, 11L }, serverPos.Select().Select(o => (long)o["ID"]).OrderBy(o => o));
            // The server copy keeps the head key 2 that NewRow took from the selected order.
            Assert.Equal(2L, serverPos.Select("ID = " + added.PrimaryKey)[0]["AuftragID"]);
        }

        [Fact]
        public void RestoreTakesBackTheLatestBackupOfTheRow()
        {
            var obj = Bound(out var set);
            var pos = obj.GetTable("Position");
            var row = pos.FindRow(11L);

            // Trace: backup with the loaded Menge, set 5, backup again (replacing the first), set
            // 99, restore; the result is 5, not the loaded value.
            row.BackupRow();
            row.row["Menge"] = 5.0;
            // A second backup replaces the first one of the same key.
            row.BackupRow();
            row.row["Menge"] = 99.0;
            row.RestoreRow();

            Assert.Equal(5.0, row.row["Menge"]);
            // Restoring writes into the existing row: the wrapper, its DataRow and the table's row
            // count of 3 all stay the same.
            Assert.Same(row, pos.FindRow(11L));
            Assert.Same(row.row, set.Tables["Position"].Select("ID = 11").Single());
            Assert.Equal(3, set.Tables["Position"].Select().Length);
        }

        [Fact]
        public void KeysStayUniqueAndEachRowKeepsItsOwnWrapper()
        {
            var obj = Bound(out var set);
            var head = obj.GetTable("Auftrag");
            // Linear keys: after row 1 is deleted and removed, the next key follows the largest one.
            head.LinearPrimarys = true;
            head.SelectRow(1L);
            head.DeleteSelectedRow();
            set.AcceptChanges();
            // Row 2 is then the largest remaining key, so the next linear key is 2 + 1 = 3.
            Assert.Equal(3L, head.NewRow().PrimaryKey);

            // Two notes without an ID yet (0), keyed with a Mandant column that stays local.
            var notes = new DataSet("Notizen").Tables.Add("Notiz");
            notes.Columns.Add("ID", typeof(long));
            notes.Columns.Add("Mandant", typeof(int));
            notes.Columns.Add("Text", typeof(string));
            // The two-column key lets both rows share ID 0 while staying distinct rows in the
            // DataTable.
            notes.PrimaryKey = new[] { notes.Columns["ID"], notes.Columns["Mandant"] };
            var first = notes.Rows.Add(0L, 1, "a");
            notes.Rows.Add(0L, 2, "b");
            var notesObj = new TBaseObjectList().Add("TNotiz", null, enLocation.Both);
            notesObj.BindDataset(notes.DataSet, enSyncFlagg.Add, "Notiz");
            var notiz = notesObj.GetTable("Notiz");
            notiz.TablePrivileges.ReadRights = true;
            // Changing Location after binding is enough to keep the column out of the next Pack.
            notiz.GetColumn("Mandant").Location = enLocation.Local;

            // The local key column is left out of the transport form.
            var arrived = new TBaseObjectList().UnpackObject(ObjectExchangeTests.Transfer(notesObj.Pack()));
            Assert.Equal(new[] { "ID" }, arrived.GetTable("Notiz").table.PrimaryKey.Select(o => o.ColumnName));

            // A change marks the changed row, not the other one with the same ID.
            notesObj.ParentObjectlist.Reset();
            first["Text"] = "c";
            // Both rows have ID 0, so the change is tracked per row rather than per ID value, and
            // only the first row carries Change.
            Assert.Equal(new[] { "c:Change", "b:None" }, notiz.BaseRowList.Cast<TBaseDataRow>().Select(o => o.row["Text"] + ":" + o.OutgoingSyncFlagg));
            // No assertion follows: the fact only requires that updating the keys of two rows
            // sharing ID 0 completes without throwing.
            notiz.BaseRowList.UpdateAllPrimaryKeys();
        }

        [Fact]
        public void SelectionKeepsWorkingAfterAFailureAndWithoutRows()
        {
            // Positions whose orders are not loaded: the order table, subselecting, has no rows.
            var set = ObjectExchangeTests.OrderSet();
            // Constraints are off so the orders can be cleared while positions still reference
            // them.
            set.EnforceConstraints = false;
            set.Tables["Auftrag"].Clear();
            var obj = new TBaseObjectList().Add("TAuftrag", null, enLocation.Both);
            obj.BindDataset(set, enSyncFlagg.Add, "Position");
            obj.ParentObjectlist.Reset();
            obj.GetTable("Auftrag").SelectRow(1L);
            // Selecting a key that is not present leaves the selection null instead of throwing.
            Assert.Null(obj.GetTable("Auftrag").SelectedRow);

            // A selection change whose screen update fails does not block the later ones.
            obj = new TBaseObjectList().Add("TAuftrag", null, enLocation.Both);
            obj.AddBaseDataset();
            // The list is swapped after AddBaseDataset creates the set but before BindDataset
            // builds the tables, so every table comes from FailingTables.Construct; the cast to
            // FailingOnceTable below depends on this order.
            obj.BaseDataTableList = obj.Set.BaseTableList = new FailingTables { ParentSet = obj.Set };
            obj.BindDataset(ObjectExchangeTests.OrderSet(), enSyncFlagg.Add, "Auftrag");
            obj.ParentObjectlist.Reset();
            var head = (FailingOnceTable)obj.GetTable("Auftrag");
            head.Fail = true;
            // Fail clears itself before throwing, so the retry with the same key runs normally and
            // refilters the detail view.
            Assert.Throws<InvalidOperationException>(() => head.SelectRow(2L));
            head.SelectRow(2L);
            Assert.Equal(new[] { 12L }, Visible(obj.GetTable("Position")));
        }

        /// <summary>
        /// Table whose screen update can be made to throw once; when it does not throw, it returns
        /// 0 without calling the base implementation.
        /// </summary>
        private class FailingOnceTable : TBaseDataTable
        {
            /// <summary>
            /// Set by the test; UpdateSelectedRow resets it before throwing, so only the next
            /// selection fails.
            /// </summary>
            public bool Fail;

            public override int UpdateSelectedRow(TBaseDataRow row)
            {
                if (Fail)
                {
                    Fail = false;
                    throw new InvalidOperationException("Anzeige");
                }
                return 0;
            }
        }

        private class FailingTables : TBaseDataTableList
        {
            /// <summary>
            /// Hands the framework a FailingOnceTable wherever this list creates a table.
            /// </summary>
            public override TBaseDataTable Construct() => new FailingOnceTable();
        }

        [Fact]
        public void ATableBoundAnewTracksTheNewRowsOfItsNewDataTable()
        {
            var obj = Bound(out _);
            var other = ObjectExchangeTests.OrderSet();
            // Rebinding the same object to a second DataSet with the Change flag must move the
            // wrapper onto the new Auftrag table.
            obj.BindDataset(other, enSyncFlagg.Change, "Auftrag");

            var added = obj.GetTable("Auftrag").NewRow();
            Assert.Same(other.Tables["Auftrag"], added.row.Table);
            Assert.True(added.PrimaryKey < 0);
        }

        /// <summary>
        /// Replaces both command handlers of TBaseObject with recorders, so a test can compare the
        /// exact sequence of processed commands; SessionExchangeTests reuses it through
        /// RecordingList.
        /// </summary>
        internal class RecordingObject : TBaseObject
        {
            public readonly List<string> Seen = new List<string>();

            public override void OnProcessTableCmd(TBaseDataTableCommand cmd)
            {
                // The record format is Table:Command:Column:Value1:DataType, and absent parts stay
                // empty, e.g. the DoSave on column Name gives "Auftrag:DoSave:Name::".
                Seen.Add(cmd.Table.table.TableName + ":" + cmd.TableCommand + ":" + cmd.Column?.ColumnName + ":" + cmd.Value1 + ":" + cmd.DataType);
            }

            public override void OnProcessObjectCommand(TBaseObjectCommand cmd)
            {
                // Object commands are recorded as Command:Value:Value2:Location, e.g.
                // "Custom:Drucken:A4:Local".
                Seen.Add(cmd.ObjectCommand + ":" + cmd.Value + ":" + cmd.Value2 + ":" + cmd.Location);
            }
        }

        internal class RecordingList : TBaseObjectList
        {
            /// <summary>
            /// Every object this list constructs, whatever TypeName asks for, is a RecordingObject,
            /// so unpacked objects can be cast to it.
            /// </summary>
            public override TBaseObject Construct(string TypeName, bool disableAspects = false)
            {
                return new RecordingObject();
            }
        }

        [Fact]
        public void QueuedCommandsReachTheOtherSidesProcessObjectOnce()
        {
            var obj = Bound(out _);
            var head = obj.GetTable("Auftrag");
            // Commands are queued on both tables and on the object with Remote, Both and Local
            // locations before anything is packed.
            obj.GetTable("Position").CommandList.DoNewRow(enLocation.Remote, "Gutschrift");
            head.CommandList.DoExtendedSearch(enLocation.Both, "Zweiter");
            head.CreateCommand(enTableCommand.DoSave, true, head.GetColumn("Name"));
            head.CommandList.DoRefresh(enLocation.Local);
            obj.ObjectCommandList.DoCustomRequest("Drucken", "A4");
            obj.ObjectCommandList.DoLoadFromDatabase(enLocation.Both);
            obj.ObjectCommandList.DoCloseRequest(enLocation.Local);

            var server = new RecordingList();
            // Seen lists the Auftrag commands before the Position one, although Position's was
            // queued first, and table commands before object commands.
            var arrived = (RecordingObject)server.UnpackObject(ObjectExchangeTests.Transfer(obj.Pack()));
            // The second run adds nothing to Seen, so every queued command is consumed by the
            // first.
            arrived.ProcessObject();
            arrived.ProcessObject();

            // Local commands stay behind; a remote one arrives as local, a shared one stays shared.
            Assert.Equal(new[]
            {
                "Auftrag:ExtendedSearch::Zweiter:",
                "Auftrag:DoSave:Name::",
                "Position:NewRow:::Gutschrift",
                "Custom:Drucken:A4:Local",
                "LoadFromDatabase:::Both",
            }, arrived.Seen);
        }
    }
}
