/*
 * Checks the licence-plate readers built from camera settings against a DeviceStandIn, and their
 * settings check without a device. In the first fact KameraManager.GetInstance creates one reader
 * per configured camera. The test pulls the readers from TKFZErkennungManager's private static
 * list by reflection, and each must return the plate most recently added to the device, read in
 * its own response format. The second fact calls ValidateSettings on HikVision and Mobotix readers
 * given each other's URLs, and reads the fixed plates each reader type returns for the URL
 * "debug".
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Common.BaseSupervisor;
using CommonFramework.Kamera;
using CommonFramework.Kennzeichenerkennung;
using Devices;
using Xunit;

namespace Tests
{
    /// <summary>Plate readers against the device stand-in, their URL check and "debug".</summary>
    [Collection("KameraManager")]
    public class KennzeichenerkennungTests
    {
        [Fact]
        public void PlateReaders_FromKameraSettings_ReadTheLatestPlateInEachDevicesFormat()
        {
            using (DeviceStandIn devices = new DeviceStandIn(0) { User = "waage", Password = "geheim" })
            {
                devices.Start();
                TTransportKameraSettings settings = new TTransportKameraSettings();
                settings.kameras.Add(new Kamera(EnumKameraArt.Arivo, "Einfahrt", devices.BaseUrl + "arivo/events", "waage", "geheim", 1));
                settings.kameras.Add(new Kamera(EnumKameraArt.HikVision, "Hik", devices.BaseUrl + "ISAPI/Traffic/channels/1/vehicleDetect/plates", "waage", "geheim", 1));
                settings.kameras.Add(new Kamera(EnumKameraArt.MobotixLPR, "Mobotix", devices.BaseUrl + "api/json/messages", "waage", "geheim", 1));
                KameraManager.Reset();
                KameraManager.GetInstance(settings);
                // KFZErkennungen is private and static, so reflection is how the test reaches the
                // readers GetInstance registered.
                List<TKFZErkennungBase> readers = (List<TKFZErkennungBase>)typeof(TKFZErkennungManager)
                    .GetField("KFZErkennungen", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
                // Readers appear in the order the cameras were added to the settings.
                Assert.Equal(new[] { EnumKameraArt.Arivo, EnumKameraArt.HikVision, EnumKameraArt.MobotixLPR }, readers.Select(o => o.Art).ToArray());

                // The second plate contains a non-ASCII letter, which each device format has to
                // carry through decoding.
                foreach (string plate in new[] { "M-AB 1234", "HH-ÖZ 99" })
                {
                    devices.AddPlate(plate, "einfahrt");
                    Assert.All(readers, reader => Assert.Equal(plate, reader.GetKennzeichen()));
                }
                // Resetting leaves no manager built from these settings for the next test in the
                // collection.
                KameraManager.Reset();
            }
        }

        [Fact]
        public void ValidateSettings_RejectsTheOtherDevicesUrl_AndDebugReadsTheSample()
        {
            const string hikUrl = "http://127.0.0.1/ISAPI/Traffic/channels/1/vehicleDetect/plates";
            const string mobotixUrl = "http://127.0.0.1/api/json/messages";
            // Each reader rejects the other device's path, and its message ends with the path it
            // expects.
            Assert.EndsWith("/ISAPI/Traffic/channels/1/vehicleDetect/plates", new TKFZErkennungHikVision { Url = mobotixUrl }.ValidateSettings());
            Assert.EndsWith("/api/json/messages", new TKFZErkennungMobotix { Url = hikUrl }.ValidateSettings());
            // A URL without scheme and host gets a different, general message.
            Assert.StartsWith("Bitte überprüfen", new TKFZErkennungMobotix { Url = "api/json/messages" }.ValidateSettings());
            Assert.Equal("", new TKFZErkennungHikVision { Url = hikUrl }.ValidateSettings());
            Assert.Equal("", new TKFZErkennungMobotix { Url = mobotixUrl }.ValidateSettings());

            // With Url "debug", the Arivo reader's answer depends on Name: "Ausfahrt" yields a
            // plate, "Waage 2" an empty string.
            Assert.Equal("D QA 1889", new TKFZErkennungArivo { Url = "debug", Name = "Ausfahrt" }.GetKennzeichen());
            Assert.Equal("", new TKFZErkennungArivo { Url = "debug", Name = "Waage 2" }.GetKennzeichen());
            Assert.Equal("HX-MU1244", new TKFZErkennungHikVision { Url = "debug" }.GetKennzeichen());
            Assert.Equal("M-AB 1234", new TKFZErkennungMobotix { Url = "debug" }.GetKennzeichen());
        }
    }
}
