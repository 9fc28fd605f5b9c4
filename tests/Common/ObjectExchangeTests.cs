/*
 * Checks that a data object packed in one TBaseObjectList arrives through serialization in another
 * with its rows. It also checks that packing again after an edit updates the arrived copy.
 * OrderSet and Transfer are shared with PrivilegesLayoutTests.
 */
using System.Data;
using System.IO;
using System.Linq;
using AltSerialize;
using Common.BaseObject;
using Common.Constants;
using Xunit;

namespace Tests.Common
{
    public class ObjectExchangeTests
    {
        /// <summary>
        /// Builds two tables linked by ID, with two orders and three positions. AcceptChanges
        /// leaves every row Unchanged before binding.
        /// </summary>
        internal static DataSet OrderSet()
        {
            var set = new DataSet("Orders");
            var head = set.Tables.Add("Auftrag");
            head.Columns.Add("ID", typeof(long));
            head.Columns.Add("Name", typeof(string));
            head.PrimaryKey = new[] { head.Columns["ID"] };
            var pos = set.Tables.Add("Position");
            pos.Columns.Add("ID", typeof(long));
            pos.Columns.Add("AuftragID", typeof(long));
            pos.Columns.Add("Menge", typeof(double));
            pos.PrimaryKey = new[] { pos.Columns["ID"] };
            set.Relations.Add("Auftrag_Position", head.Columns["ID"], pos.Columns["AuftragID"]);
            head.Rows.Add(1L, "Erster");
            head.Rows.Add(2L, "Zweiter");
            pos.Rows.Add(10L, 1L, 1.5);
            pos.Rows.Add(11L, 1L, 2.5);
            pos.Rows.Add(12L, 2L, 7.0);
            set.AcceptChanges();
            return set;
        }

        internal static TTransportObject Transfer(TTransportObject trans)
        {
            var stream = new MemoryStream();
            trans.Serialize(new AltSerializer(stream));
            // The stream must be rewound to 0, or Deserialize would start reading at its end.
            stream.Position = 0;
            return TTransportObject.Deserialize(new AltSerializer(stream));
        }

        [Fact]
        public void PackedObjectArrivesWithItsRowsAndLaterOnlyItsChanges()
        {
            var client = new TBaseObjectList();
            var obj = client.Add("TAuftrag", null, enLocation.Both);
            var set = OrderSet();
            obj.BindDataset(set, enSyncFlagg.Add, "Auftrag");
            // Rows travel only for tables the user may read.
            foreach (var name in new[] { "Auftrag", "Position" })
                obj.GetTable(name).TablePrivileges.ReadRights = true;

            var server = new TBaseObjectList();
            // UnpackObject returns the arrived object, which keeps the client's ObjectID.
            var arrived = server.UnpackObject(Transfer(obj.Pack()));

            Assert.Equal(obj.ObjectID, arrived.ObjectID);
            var pos = arrived.Set.set.Tables["Position"];
            Assert.Equal(3, pos.Rows.Count);
            Assert.Equal(7.0, pos.Select("ID = 12")[0]["Menge"]);
            Assert.Equal("Zweiter", arrived.Set.set.Tables["Auftrag"].Select("ID = 2")[0]["Name"]);

            // Editing the client's DataSet after the first pack marks only row 11 as modified.
            set.Tables["Position"].Select("ID = 11")[0]["Menge"] = 9.0;
            arrived = server.UnpackObject(Transfer(obj.Pack()));

            Assert.Equal(9.0, arrived.Set.set.Tables["Position"].Select("ID = 11")[0]["Menge"]);
            // The second unpack into the same server list updates the existing rows. The count
            // stays 3, so no rows are added twice.
            Assert.Equal(3, arrived.Set.set.Tables["Position"].Rows.Count);
        }
    }
}
