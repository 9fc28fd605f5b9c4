/*
 * Checks two transport paths. The first is a data object's table rights, lookup lists and column
 * links surviving pack and unpack. The second is a layout tree whose difference from a master is
 * packed to bytes and merged back. Node and Layout build small trees in which only the title, one
 * column caption and its width vary.
 */
using System.Data;
using System.Linq;
using Common.BaseObject;
using Common.Constants;
using Xunit;

namespace Tests.Common
{
    public class PrivilegesLayoutTests
    {
        [Fact]
        public void PrivilegesAndLookupsArriveAndOnlyReadableRowsTravel()
        {
            var obj = new TBaseObjectList().Add("TAuftrag", null, enLocation.Both);
            var set = ObjectExchangeTests.OrderSet();
            // The Status column is added before binding, so it belongs to the bound table and can
            // carry the lookup.
            set.Tables["Auftrag"].Columns.Add("Status", typeof(int));
            obj.BindDataset(set, enSyncFlagg.Add, "Auftrag");
            var rights = obj.GetTable("Auftrag").TablePrivileges;
            rights.ReadRights = rights.EditRights = rights.DeleteRights = true;
            rights.ApproveRights = true;
            // The Edit state travels and shows up as IsEditOrNew after arrival.
            rights.State = enFrmState.Edit;
            obj.GetTable("Auftrag").GetColumn("Status").ColumnControl = new TColumnControl(null, set.Tables["Auftrag"].Columns["ID"])
            {
                lookupList = new TLookupList
                {
                    new TLookupItem { GroupEnum = 1, GroupIndex = 0, Text = "Offen" },
                    new TLookupItem { GroupEnum = 2, GroupIndex = 1, Text = "Erledigt", Beschreibung = "abgeschlossen" },
                }
            };

            var arrived = new TBaseObjectList().UnpackObject(ObjectExchangeTests.Transfer(obj.Pack()));

            var head = arrived.GetTable("Auftrag");
            Assert.True(head.TablePrivileges.EditRights && head.TablePrivileges.DeleteRights);
            // NewRights was never set, so it arrives false.
            Assert.False(head.TablePrivileges.NewRights);
            // ApproveRights is not part of the transport form.
            Assert.False(head.TablePrivileges.ApproveRights);
            Assert.True(head.IsEditOrNew);
            Assert.Equal(2, head.table.Rows.Count);
            // Without read, choose or new rights the table comes with its columns but no rows.
            var pos = arrived.GetTable("Position");
            Assert.Equal(0, pos.table.Rows.Count);
            Assert.True(pos.table.Columns.Contains("Menge"));

            var lookup = head.GetColumn("Status").ColumnControl.lookupList;
            Assert.Equal("Erledigt", lookup.Lookup(2));
            // An unknown key gives an empty string, not null.
            Assert.Equal("", lookup.Lookup(3));
            Assert.Equal(1, lookup.ReverseLookup("Offen"));
            // ReverseMatch finds "Erledigt" from the lower-case prefix "erl".
            Assert.Equal(2, lookup.ReverseMatch("erl"));
            // BeschreibungOrText returns the description where one is set.
            Assert.Equal("abgeschlossen", lookup.Single(o => o.GroupEnum == 2).BeschreibungOrText);
            // The ID link arrives with the column and is resolved against the arrived table.
            Assert.Same(head.GetColumn("ID"), head.GetColumn("Status").ColumnControl.IDColumnObject);
        }

        private static TBaseGuiObject Node(string name, object value, enGuiNodeType type, params TBaseGuiObject[] children)
        {
            var node = new TBaseGuiObject { Name = name, Value = value, NodeType = type };
            foreach (var child in children)
                node.ChildList.Add(enLocation.Both, child);
            return node;
        }

        private static TBaseGuiObject Layout(string title, string caption, int width)
        {
            // Builds a form node with a Text property and a grid holding one column, "Name", whose
            // DbName, Caption and Width are properties.
            return Node("FrmAuftrag", null, enGuiNodeType.Control,
                Node("Text", title, enGuiNodeType.Property),
                Node("Auftrag_grid", null, enGuiNodeType.Control,
                    Node("cols", "BaseListContainer", enGuiNodeType.PropertyList,
                        Node("Name", null, enGuiNodeType.Control,
                            Node("DbName", "Name", enGuiNodeType.Property),
                            Node("Caption", caption, enGuiNodeType.Property),
                            Node("Width", width, enGuiNodeType.Property)))));
        }

        [Fact]
        public void LayoutDiffTravelsAsBytesAndMergesIntoTheMasterLayout()
        {
            var master = Layout("Auftrag", "Name", 80);
            // Identical layouts give no diff at all (null) rather than an empty object.
            Assert.Null(master.GetDiffObject(Layout("Auftrag", "Name", 80)));

            var diff = master.GetDiffObject(Layout("Aufträge", "Bezeichnung", 80));
            // Pack(false) followed by Serialize gives the byte form; Deserialize plus
            // Unpack(false) rebuild a tree on the receiving side.
            var bytes = diff.Pack(false).Serialize();
            var arrived = new TBaseGuiObject();
            var transport = TTransportGuiObject.Deserialize(bytes);
            arrived.Unpack(transport, false);
            // A node that arrived without children has none to find.
            Assert.Null(transport["Text"]["Value"]);

            // Only the changed properties and the nodes leading to them travel.
            var col = arrived.ChildList.Get("Auftrag_grid").ChildList.Get("cols").ChildList.Get("Name");
            // DbName and Width were unchanged, so the column node carries only Caption.
            Assert.Equal(new[] { "Caption" }, col.ChildList.Select(o => o.Name));

            var receiver = Layout("Auftrag", "Name", 80);
            // Merge overwrites the changed values in the receiver's own tree and leaves the rest.
            receiver.Merge(arrived);
            Assert.Equal("Aufträge", receiver.ChildList.Get("Text").Value);
            // GetHeaderCaptions is keyed by "Name" here and now reports the merged caption.
            Assert.Equal("Bezeichnung", receiver.GetHeaderCaptions()["Name"]);
            // Width was absent from the diff, so it keeps 80.
            Assert.Equal(80, receiver.ChildList.Get("Auftrag_grid").ChildList.Get("cols").ChildList.Get("Name").ChildList.Get("Width").Value);
        }
    }
}
