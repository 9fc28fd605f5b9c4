/*
 * Checks how a TBaseSession travels from client to server as a TTransportSession and how the
 * server's TBaseSessionList handles what arrives. Transfer round-trips the transport form through
 * AltSerializer and a MemoryStream. ClientSession builds a session whose auth info carries a user
 * setting, a licence with one module, a module permission and a mandant setting, so the first fact
 * can compare each of them after unpacking. Other facts cover refused sessions, per-session
 * command processing through recording subclasses borrowed from RowsCommandsTests, and SyncRow
 * copying an edited row to another object of the same session.
 */
using System;
using System.Collections.Generic;
using System.IO;
using AltSerialize;
using Common.BaseObject;
using Common.BaseSession;
using Common.BaseSupervisor;
using Common.Constants;
using Xunit;

namespace Tests.Common
{
    public class SessionExchangeTests
    {
        private static TTransportSession Transfer(TTransportSession trans)
        {
            var stream = new MemoryStream();
            trans.Serialize(new AltSerializer(stream));
            // The writer leaves the stream at its end, so it is rewound before Deserialize reads
            // it back.
            stream.Position = 0;
            return TTransportSession.Deserialize(new AltSerializer(stream));
        }

        private static TBaseSession ClientSession()
        {
            var session = new TBaseSession { DesktopSessionID = "S-1" };
            session.AuthInfo = new TAuthInfo { Username = "anna", UserID = 7 };
            session.AuthInfo.AddOrUpdateUserSetting(EnumUserSettingCode.ShowUpdateNotes, "Hinweise", "true");
            // The first fact reads these numbers back as MaximumNumberOfUsers 25, MaximaleVersion
            // 3 and Mandant 4; the module entry is a tuple of name, TBaseModule and an optional
            // date.
            var licence = new TBaseLicenceInfo(25, 3, new DateTime(2030, 1, 31), 4, 1, 2, 3, 4, 5, "key", 6, null);
            licence.Add("TFibu", Tuple.Create("TFibu", new TBaseModule("TFibu"), (DateTime?)new DateTime(2029, 6, 30)));
            session.AuthInfo.LicenceInfo = licence;
            session.AuthInfo.PermissionInfo = new TBasePermissionInfo
            {
                ["TFibu"] = new TBaseModulePermission("TFibu", true, false, true, false, true, false, false, false, false, false, false)
            };
            session.AuthInfo.MandantSettings["FSystem"] = 2;
            return session;
        }

        [Fact]
        public void SessionArrivesWithItsObjectsAndAuthInfo()
        {
            var client = ClientSession();
            var obj = client.BaseObjectList.Add("TAuftrag", null, enLocation.Both);
            var set = ObjectExchangeTests.OrderSet();
            obj.BindDataset(set, enSyncFlagg.Add, "Auftrag");
            obj.GetTable("Position").TablePrivileges.ReadRights = true;

            var server = new TBaseSessionList();
            var arrived = server.UnpackObject(Transfer(client.Pack()));

            Assert.Equal("S-1", arrived.DesktopSessionID);
            // The server list files the unpacked session under its DesktopSessionID and returns
            // that same instance by index.
            Assert.Same(arrived, server["S-1"]);
            // FindObject uses the client object's ObjectID, so both sides share the ID.
            var serverObj = arrived.BaseObjectList.FindObject(obj.ObjectID);
            Assert.Equal(3, serverObj.Set.set.Tables["Position"].Rows.Count);

            var auth = arrived.AuthInfo;
            Assert.Equal("anna", auth.Username);
            Assert.Equal("true", auth.GetUserSetting(EnumUserSettingCode.ShowUpdateNotes, "Hinweise"));
            Assert.Null(auth.AvailableTelematikSystems);
            Assert.Equal(4, auth.LicenceInfo.Mandant);
            Assert.Equal(3, auth.LicenceInfo.MaximaleVersion);
            Assert.Equal(25, auth.LicenceInfo.MaximumNumberOfUsers);
            Assert.Equal(new DateTime(2030, 1, 31), auth.LicenceInfo.Ablaufdatum);
            Assert.Null(auth.LicenceInfo.PTVAblaufdatum);
            Assert.Equal(new[] { "TFibu" }, auth.LicenceInfo.Keys);
            Assert.Equal("TFibu", auth.LicenceInfo["TFibu"].Item2.InternalName);
            Assert.Equal(new DateTime(2029, 6, 30), auth.LicenceInfo["TFibu"].Item3);
            Assert.True(auth.PermissionInfo["TFibu"].Edit);
            Assert.False(auth.PermissionInfo["TFibu"].New);
            Assert.True(auth.IsFibuSystem(EnFibuInterfaces.Diamant));

            // Binding again sends the relation a second time; the server keeps its own.
            set.Tables["Position"].Rows.Add(13L, 2L, 1.0);
            obj.BindDataset(set, enSyncFlagg.Change, "Auftrag");
            arrived = server.UnpackObject(Transfer(client.Pack()));
            // serverObj is the instance found before, so the count of 4 shows the second transfer
            // updated it in place.
            Assert.Equal(4, serverObj.Set.set.Tables["Position"].Rows.Count);
            Assert.Single(serverObj.Set.set.Relations);
        }

        [Fact]
        public void KickedOrUnknownSessionsAreRefused()
        {
            var server = new TBaseSessionList();
            var kicked = server.Add("anna", "pw", enAuthState.Login, global::Common.Supervisor.Constants.EnSessionType.Normal, 1);
            // Once Kicked is set, the next transport for this session's ID fails with a plain
            // Exception carrying the message checked below.
            kicked.Kicked = true;
            var trans = new TTransportSession { SessionID = kicked.DesktopSessionID };
            Assert.Equal("Sie wurden ausgeloggt", Assert.Throws<Exception>(() => server.UnpackObject(Transfer(trans))).Message);

            // A client that was logged in but whose session the server no longer knows.
            trans = new TTransportSession { SessionID = "unknown", AuthInfo = new TAuthInfo { LoginResult = enLoginResult.Success } };
            // An unknown ID with a successful LoginResult is refused with a different message than
            // a kicked one.
            Assert.Equal("Server wurde neu gestartet", Assert.Throws<Exception>(() => server.UnpackObject(Transfer(trans))).Message);
        }
    
        /// <summary>
        /// Session whose object list builds RecordingObjects, so commands arriving on the server
        /// are recorded instead of run.
        /// </summary>
        private class RecordingSession : TBaseSession
        {
            public override TBaseObjectList CreateObjectList()
            {
                return new RowsCommandsTests.RecordingList();
            }
        }

        /// <summary>
        /// Constructs a RecordingSession for each incoming session, which chains down to
        /// RecordingObject.
        /// </summary>
        private class RecordingSessionList : TBaseSessionList
        {
            public override TBaseSession Construct(string Scope = "")
            {
                return new RecordingSession();
            }
        }

        [Fact]
        public void ProcessSessionsDoesEachSessionsQueuedWorkOnce()
        {
            var server = new RecordingSessionList();
            foreach (var id in new[] { "S-A", "S-B" })
            {
                var client = new TBaseSession { DesktopSessionID = id };
                // Each client queues one custom request carrying its own session ID as value, so
                // the records can be told apart.
                client.BaseObjectList.Add("TAuftrag", null, enLocation.Both).ObjectCommandList.DoCustomRequest("Drucken", id);
                server.UnpackObject(Transfer(client.Pack()));
            }

            // Two passes over all sessions; each object must still show exactly one command, which
            // arrives as Local on the server.
            server.ProcessSessions();
            server.ProcessSessions();

            foreach (var id in new[] { "S-A", "S-B" })
            {
                // The cast works only because RecordingSessionList, RecordingSession and
                // RecordingList build every level on the server side.
                var arrived = (RowsCommandsTests.RecordingObject)server[id].BaseObjectList[0];
                Assert.Equal(new[] { "Custom:Drucken:" + id + ":Local" }, arrived.Seen);
            }
        }

        [Fact]
        public void ChangedRowReachesTheOtherObjectsOnTheSameTable()
        {
            var session = new TBaseSession { DesktopSessionID = "S-2" };
            var editor = session.BaseObjectList.Add("TAuftrag", null, enLocation.Both);
            editor.BindDataset(ObjectExchangeTests.OrderSet(), enSyncFlagg.Add, "Auftrag");
            var list = session.BaseObjectList.Add("TAuftragListe", null, enLocation.Both);
            // Each object binds its own copy of the order set, so the sync has to copy the value
            // across DataSets.
            var listSet = ObjectExchangeTests.OrderSet();
            list.BindDataset(listSet, enSyncFlagg.Add, "Auftrag");

            var edited = editor.GetTable("Auftrag").BaseRowList.FindByPrimaryKey(2);
            edited.row["Name"] = "Geaendert";
            // SyncRow takes the edited wrapper and carries its values to the other object bound to
            // an Auftrag table.
            session.SyncRow(edited);

            var synced = listSet.Tables["Auftrag"].Select("ID = 2")[0];
            Assert.Equal("Geaendert", synced["Name"]);
            // The copied change is accepted in the target, leaving its row Unchanged, and row 1
            // keeps its value.
            Assert.Equal(System.Data.DataRowState.Unchanged, synced.RowState);
            Assert.Equal("Erster", listSet.Tables["Auftrag"].Select("ID = 1")[0]["Name"]);
        }
    }
}
