/*
 * Takes snapshots from cameras served by a DeviceStandIn over HTTP and checks both places
 * KameraManager writes them: JPEG files named from a pattern, and rows of a Parameter table bound
 * to a TBaseObject. The same TakePhotos routine runs twice, first with cameras and outputs given
 * as TTransportKameraSettings and then with a kameras.config file. Because that file is looked up
 * beside the entry assembly, the second run happens in a separate AppDomain whose entry assembly
 * is an empty program emitted into the temp folder. The Collection attribute groups this class
 * with the plate-reader tests, so xUnit does not run them in parallel against KameraManager's
 * static instance.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.InteropServices;
using Common.BaseObject;
using Common.BaseSupervisor;
using Common.Constants;
using CommonFramework.Kamera;
using Devices;
using Xunit;

namespace Tests
{
    /// <summary>Snapshots from the device stand-in, written to a file and the archive table.</summary>
    [Collection("KameraManager")]
    public class KameraTests
    {
        [Fact]
        public void Snapshot_FromSettingsAndFromKamerasConfig_WritesFileAndArchiveRow()
        {
            string dir = Path.Combine(Path.GetTempPath(), "KameraTests_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            // DrawSize fixes the drawn picture at 800x600, which the Mobotix row is later checked
            // against.
            using (DeviceStandIn devices = new DeviceStandIn(0) { User = "waage", Password = "geheim", DrawSize = new Size(800, 600) })
            {
                devices.Start();
                devices.AddPlate("M-AB 1234", null);
                string url = devices.BaseUrl + "snapshot.jpg";

                // Input 1: TTransportKameraSettings with Basic authentication; the stand-in draws the photo.
                TTransportKameraSettings settings = new TTransportKameraSettings();
                settings.kameras.Add(new Kamera(EnumKameraArt.http, "Http", url, "waage", "geheim", 1));
                settings.kameras.Add(new Kamera(EnumKameraArt.mobotix, "Mobotix", url, "waage", "geheim", 1));
                // With Wiegung set to "Http", this pattern gives A_yyyyMMdd_Http.jpg, which the
                // file check at the end expects.
                settings.outputs.Add(new Output("File", Path.Combine(dir, "A_#Datum#_#Wiegung#.jpg"), true));
                settings.outputs.Add(new Output("Archive", "#Wiegung#_#Uhrzeit#.jpg", false));
                // Reset drops any manager left by an earlier test, so GetInstance starts from
                // these settings.
                KameraManager.Reset();
                string[] fromSettings = TakePhotos(KameraManager.GetInstance(settings), true);

                // Archive names use #Wiegung#_#Uhrzeit#, so cutting after the first underscore
                // leaves "Http_"; the key is the camera name prefixed with Camerapicture.
                Assert.Equal(new[] { "CamerapictureHttp|Http_", "CamerapictureMobotix|Mobotix_" }, fromSettings.Select(o => o.Substring(0, o.IndexOf('_') + 1)));
                // The Mobotix picture keeps the 800x600 drawn size.
                Assert.EndsWith("|800x600", fromSettings[1]);

                // Input 2: kameras.config beside the entry assembly, no authentication, the table's
                // events off; the stand-in is handed a photo too large for 256 KB, which only the
                // HTTP camera scales down.
                devices.User = null;
                devices.Image = NoisePhoto(1600, 1200);
                File.WriteAllText(Path.Combine(dir, "kameras.config"),
                    "<configuration><kameras>" +
                    "<kamera type='CommonFramework.Kamera.KameraHttpCam, Common'><Name>Http</Name><WaageNr>2</WaageNr><webCamURL>" + url + "</webCamURL></kamera>" +
                    "<kamera type='CommonFramework.Kamera.KameraMobotix, Common'><Name>Mobotix</Name><webCamURL>" + url + "</webCamURL></kamera>" +
                    "</kameras><output>" +
                    "<output type='CommonFramework.Kamera.Output.KameraOutputFile, Common'><filename>" + Path.Combine(dir, "B_#Datum#_#Wiegung#.jpg") + "</filename><overwrite>true</overwrite></output>" +
                    "<output type='CommonFramework.Kamera.Output.KameraOutputArchive, Common'><filename>#Wiegung#.jpg</filename></output>" +
                    "</output></configuration>");
                string[] fromConfig = RunWithEntryAssemblyIn(dir);

                // The archive pattern #Wiegung#.jpg gives Mobotix.jpg, and the Mobotix picture
                // keeps 1600x1200; the Http row only has to differ from that size.
                Assert.Equal("CamerapictureMobotix|Mobotix.jpg|1600x1200", fromConfig[1]);
                Assert.StartsWith("CamerapictureHttp|Http.jpg|", fromConfig[0]);
                Assert.NotEqual("CamerapictureHttp|Http.jpg|1600x1200", fromConfig[0]);

                // The date part of the file names is the current day as yyyyMMdd; all four files,
                // two per run, must load as JPEG.
                string day = DateTime.Now.ToString("yyyyMMdd");
                foreach (string file in new[] { "A_" + day + "_Http.jpg", "A_" + day + "_Mobotix.jpg", "B_" + day + "_Http.jpg", "B_" + day + "_Mobotix.jpg" })
                    using (Image image = Image.FromFile(Path.Combine(dir, file)))
                    {
                        Assert.True(image.Width > 0);
                        Assert.Equal(ImageFormat.Jpeg, image.RawFormat);
                    }
            }
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// Takes one photo per known camera, named "Wiegung" after the camera, runs every output and
        /// returns "ParamKey|ParamValue|WxH" of each archive row.
        /// </summary>
        private static string[] TakePhotos(KameraManager manager, bool tableEvents)
        {
            // A minimal Waegung set with the Parameter columns the archive output fills: key,
            // value and the binary picture.
            DataSet set = new DataSet("Waegung");
            DataTable parameter = set.Tables.Add("Parameter");
            parameter.Columns.Add("ParamKey", typeof(string));
            parameter.Columns.Add("ParamValue", typeof(string));
            parameter.Columns.Add("ParamBin", typeof(byte[]));
            TBaseObject waegung = new TBaseObject();
            waegung.BindDataset(set, enSyncFlagg.Add, "Parameter");
            // Passed through to the table list, so the two runs cover the archive output with and
            // without receive events.
            waegung.Set.BaseTableList.SetReciveEvents(tableEvents);

            foreach (BaseKamera kamera in manager.KnownKameras)
            {
                KameraOutputData data = kamera.TakeAPhoto();
                // Wiegung in the metadata fills the #Wiegung# placeholder of both output patterns.
                data.Metadaten["Wiegung"] = kamera.Name;
                // EnumOutput.All runs every configured output, here one file and one archive row
                // per photo.
                manager.ExecuteOutput(data, waegung, EnumOutput.All);
            }

            return parameter.Rows.Cast<DataRow>().Select(row =>
            {
                // Each archived picture is decoded again to report its real pixel size.
                using (Image image = Image.FromStream(new MemoryStream((byte[])row["ParamBin"])))
                    return row["ParamKey"] + "|" + row["ParamValue"] + "|" + image.Width + "x" + image.Height;
            }).ToArray();
        }

        /// <summary>
        /// kameras.config is looked up beside the entry assembly: a new AppDomain runs an empty
        /// program emitted into dir, then takes the photos there.
        /// </summary>
        private static string[] RunWithEntryAssemblyIn(string dir)
        {
            // AssemblyBuilderAccess.Save with dir as target writes KameraHost.exe into the temp
            // folder next to kameras.config.
            AssemblyBuilder builder = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName("KameraHost"), AssemblyBuilderAccess.Save, dir);
            TypeBuilder program = builder.DefineDynamicModule("KameraHost", "KameraHost.exe").DefineType("Program", TypeAttributes.Public);
            MethodBuilder main = program.DefineMethod("Main", MethodAttributes.Public | MethodAttributes.Static, typeof(void), Type.EmptyTypes);
            // Main only returns; the program exists so that the new domain's entry assembly lives
            // in dir.
            main.GetILGenerator().Emit(OpCodes.Ret);
            program.CreateType();
            builder.SetEntryPoint(main, PEFileKinds.ConsoleApplication);
            builder.Save("KameraHost.exe");

            string testDir = Path.GetDirectoryName(new Uri(typeof(KameraTests).Assembly.CodeBase).LocalPath);
            // ApplicationBase points at the test folder, so the new domain can still load the test
            // and framework assemblies.
            AppDomain domain = AppDomain.CreateDomain("KameraHost", null, new AppDomainSetup { ApplicationBase = testDir });
            try
            {
                // Executing the emitted program makes it the entry assembly of the new domain,
                // beside which kameras.config is then searched.
                domain.ExecuteAssembly(Path.Combine(dir, "KameraHost.exe"));
                // The callback runs in the new domain with its own static state, so
                // KameraManager.GetInstance(null) there builds from the config file; the rows come
                // back through the domain's data slot as a string array.
                domain.DoCallBack(TakePhotosFromConfig);
                return (string[])domain.GetData("rows");
            }
            finally
            {
                // Unloading in finally releases the domain even when the callback throws.
                AppDomain.Unload(domain);
            }
        }

        private static void TakePhotosFromConfig()
        {
            // Runs inside the KameraHost domain; the result goes into the "rows" slot because a
            // cross-domain callback returns nothing.
            AppDomain.CurrentDomain.SetData("rows", TakePhotos(KameraManager.GetInstance(null), false));
        }

        private static byte[] NoisePhoto(int width, int height)
        {
            using (Bitmap bitmap = new Bitmap(width, height, PixelFormat.Format24bppRgb))
            using (MemoryStream stream = new MemoryStream())
            {
                BitmapData bits = bitmap.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, bitmap.PixelFormat);
                // Stride covers each padded row: at 24 bits per pixel a 1600-pixel row is 4800
                // bytes, so 1200 rows need 5,760,000 random bytes.
                byte[] noise = new byte[bits.Stride * height];
                // The fixed seed gives the same noise on each run, and random pixels compress
                // poorly, which keeps the JPEG too large for 256 KB.
                new Random(7).NextBytes(noise);
                Marshal.Copy(noise, 0, bits.Scan0, noise.Length);
                bitmap.UnlockBits(bits);
                bitmap.Save(stream, ImageFormat.Jpeg);
                return stream.ToArray();
            }
        }
    }
}
