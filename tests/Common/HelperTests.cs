/*
 * Checks several small helpers in one test: address display text, a memoising function cache, and
 * mapping quantity names to day types. It also round-trips a dispatch appointment through its text
 * form and checks the sync flag transition table and location unpacking.
 */
using System;
using System.Linq;
using Common.BaseObject;
using Common.Constants;
using Common.Supervisor.BaseObject;
using DavidUtil.Enums;
using Xunit;

namespace Tests
{
    /// <summary>Small helpers.</summary>
    public class HelperTests
    {
        [Fact]
        public void SmallHelpers_DisplayNamesCacheDayTypeTerminSyncAndLocation()
        {
            TGeoObject geo = new TGeoObject { Strasse = "Hauptstr.", HausNr = "1", PLZ = "53111", Ort = "Bonn", Kreis = "Kreis \"Rhein\"", Staat = "DE" };
            Assert.Equal("Hauptstr. 1, 53111 Bonn", geo.BildeDisplayName());
            // With false the house number is left out and the country is added; with true the
            // district is added too, its quotes escaped with backslashes.
            Assert.Equal("Hauptstr., Bonn, 53111, DE", geo.BildeDisplayName(false));
            Assert.Equal("Hauptstr., Kreis \\\"Rhein\\\", Bonn, 53111, DE", geo.BildeDisplayName(true));

            int calls = 0;
            TempFunctionResultCache<int, string> cache = new TempFunctionResultCache<int, string>(o => { calls++; return "#" + o; });
            Assert.Equal("#2", cache.LookupOrCall(2));
            Assert.Equal("#2", cache.LookupOrCall(2));
            // The second lookup comes from the cache, so the function ran once.
            Assert.Equal(1, calls);
            Assert.Equal(new[] { 2 }, cache.CachedArgs);

            Assert.Equal(EnumDayType.Werktag, EnMengenbezeichnung.Werktag.ToDayType());
            Assert.Equal(EnumDayType.Arbeitstag, EnMengenbezeichnung.Arbeitstag.ToDayType());
            Assert.Equal(EnumDayType.Unknown, EnMengenbezeichnung.Tag.ToDayType());

            TAnnahmeDispoTermin termin = new TAnnahmeDispoTermin(3, 3, 5) { StartTime = new DateTime(2024, 5, 6, 7, 30, 0), MinuteOffsetEnd = 15 };
            // Spaces are trimmed, the duplicate Waage1 and the null are dropped, and 4 becomes
            // "4". Tor2, also set as a remove ID, is absent from ResourceIDs after the round trip.
            termin.SetResourceIDs(new object[] { " Waage1 ", "Waage1", "Tor2", null, 4 });
            termin.SetResourceRemoveIDs(new object[] { "Tor2" });
            Assert.True(TAnnahmeDispoTermin.Deserialize(termin.Serialize(), out TAnnahmeDispoTermin back));
            Assert.Equal(new long[] { 3, 5 }, back.IDs);
            Assert.Equal(termin.StartTime, back.StartTime);
            Assert.Equal(15, back.MinuteOffsetEnd);
            Assert.Equal(new[] { "Waage1", "4" }, back.ResourceIDs);
            Assert.Equal(new[] { "Tor2" }, back.ResourceRemoveIDs);
            Assert.False(TAnnahmeDispoTermin.Deserialize("kein Termin", out back));

            SyncMatrix matrix = new SyncMatrix();
            // Add followed by Delete cancels out to None; an existing Add or Delete is kept when a
            // change follows.
            Assert.Equal(enSyncFlagg.None, matrix.Transfer(enSyncFlagg.Add, enSyncFlagg.Delete));
            Assert.Equal(enSyncFlagg.Add, matrix.Transfer(enSyncFlagg.Add, enSyncFlagg.Change));
            Assert.Equal(enSyncFlagg.Delete, matrix.Transfer(enSyncFlagg.Delete, enSyncFlagg.SubChange));
            Assert.Equal(enSyncFlagg.Change, matrix.Transfer(enSyncFlagg.None, enSyncFlagg.Change));

            TLocationProcessor location = new TLocationProcessor();
            // Remote unpacks to Local and Local to None, while Both and None stay as they are.
            Assert.Equal(new[] { enLocation.Local, enLocation.None, enLocation.Both, enLocation.None },
                new[] { enLocation.Remote, enLocation.Local, enLocation.Both, enLocation.None }.Select(location.UnpackLocation).ToArray());
        }
    }
}
