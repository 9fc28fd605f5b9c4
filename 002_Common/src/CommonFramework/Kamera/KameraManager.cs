/*
 * Builds and holds one shared set of cameras and photo outputs for the process. On first use it
 * reads them from transferred settings or, when those name no cameras, from a kameras.config file
 * beside the entry assembly; plate-recognition kinds in the settings go to TKFZErkennungManager
 * instead of KnownKameras. Callers take a photo with a camera from KnownKameras and pass the
 * result to ExecuteOutput, which runs the matching outputs in list order. Reset drops the
 * instance, so the next GetInstance builds everything anew.
 */
using Common.BaseSupervisor;
using Common.BaseObject;
using CommonFramework.Kamera.Output;
using DavidUtil;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;
using Common.Constants;

namespace CommonFramework.Kamera
{
    public sealed class KameraManager
    {

        public List<BaseKamera> KnownKameras { get; private set; }

        /// <summary>
        /// Double-checked lock: only the first call builds the instance, so settings passed on
        /// later calls are ignored until Reset.
        /// </summary>
        public static KameraManager GetInstance(TTransportKameraSettings kameraSettings)
        {
            if (_Instance == null)
            {
                lock (_InstanceLock)
                {
                    if (_Instance == null)
                        _Instance = new KameraManager(kameraSettings);
                }
            }

            return _Instance;
        }

        public static void Reset()
        {
            lock (_InstanceLock)
            {
                _Instance = null;

                // The recognition manager is reset under the same lock because the settings path
                // fills it together with this instance.
                Kennzeichenerkennung.TKFZErkennungManager.Reset();
            }
        }

        public List<BaseKameraOutput> Outputs { get; private set; }

        #region Private methods
        private const string KameraConfigFilename = "kameras.config";

        private static KameraManager _Instance;
        private static object _InstanceLock = new object();

        private KameraManager(TTransportKameraSettings kameraSettings)
        {
            KnownKameras = new List<BaseKamera>();
            Outputs = new List<BaseKameraOutput>();
            LoadKameraConfiguration(kameraSettings);
        }

        public void ExecuteOutput(KameraOutputData data, TBaseObject baseObj, EnumOutput outputType)
        {
            if (data == null) throw new ArgumentNullException("data");

            foreach (BaseKameraOutput output in Outputs)
            {
                // All runs every output, while Archive and File run only outputs of that class;
                // with one archive and one file output, File writes just the file.
                if (outputType == EnumOutput.All ||
                   (outputType == EnumOutput.Archive && output is KameraOutputArchive) ||
                   (outputType == EnumOutput.File && output is KameraOutputFile))
                    output.Execute(data, baseObj);
            }
        }

        private void LoadKameraConfiguration(TTransportKameraSettings kameraSettings)
        {
            // Settings with no cameras fall back to the config file even if they list outputs, and
            // those outputs are then not used.
            if (kameraSettings != null && kameraSettings.kameras.Count > 0)
            {
                KnownKameras.Clear();
                Outputs.Clear();

                foreach (var kamera in kameraSettings.kameras)
                {
                    // http and mobotix become BaseKamera instances that take the same five values;
                    // the three recognition kinds are only registered as recognizers and never
                    // appear in KnownKameras.
                    switch (kamera.art)
                    {
                        case EnumKameraArt.http:
                            KameraHttpCam httpcam = new KameraHttpCam();
                            httpcam.Name = kamera.name;
                            httpcam.WebCamURL = kamera.url;
                            httpcam.WaageNr = kamera.waageNr;
                            httpcam.Benutzer = kamera.benutzer;
                            httpcam.Passwort = kamera.passwort;
                            KnownKameras.Add(httpcam);
                            break;
                        case EnumKameraArt.mobotix:
                            KameraMobotix mobotix = new KameraMobotix();
                            mobotix.Name = kamera.name;
                            mobotix.WebCamURL = kamera.url;
                            mobotix.WaageNr = kamera.waageNr;
                            mobotix.Benutzer = kamera.benutzer;
                            mobotix.Passwort = kamera.passwort;
                            KnownKameras.Add(mobotix);
                            break;
                        case EnumKameraArt.HikVision:
                            Kennzeichenerkennung.TKFZErkennungManager.Add(new Kennzeichenerkennung.TKFZErkennungHikVision()
                            {
                                Name = kamera.name,
								WaageNr = kamera.waageNr,
								Url = kamera.url,
								Username = kamera.benutzer,
								Password = kamera.passwort
                            });
                            break;
                        case EnumKameraArt.Arivo:
                            Kennzeichenerkennung.TKFZErkennungManager.Add(new Kennzeichenerkennung.TKFZErkennungArivo()
                            {
                                Name = kamera.name,
                                WaageNr = kamera.waageNr,
                                Url = kamera.url,
                                Username = kamera.benutzer,
                                Password = kamera.passwort
                            });
                            break;
                        case EnumKameraArt.MobotixLPR:
                            Kennzeichenerkennung.TKFZErkennungManager.Add(new Kennzeichenerkennung.TKFZErkennungMobotix()
                            {
                                Name = kamera.name,
                                WaageNr = kamera.waageNr,
                                Url = kamera.url,
                                Username = kamera.benutzer,
                                Password = kamera.passwort
                            });
                            break;
                        default:
                            // An unknown kind throws out of the constructor, so GetInstance throws
                            // and no instance is stored.
                            throw new NotSupportedException(string.Format("Kameras vom Typ {0} werden zur Zeit noch nicht unterstützt.", kamera.art));
                    }
                }

                foreach (var output in kameraSettings.outputs)
                {
                    // The art string must equal the enum name exactly, Archive or File; any other
                    // value is skipped without error.
                    if (output.art == EnumOutput.Archive.ToString())
                    {
                        KameraOutputArchive archive = new KameraOutputArchive();
                        archive.fileName = output.dateiname;
                        Outputs.Add(archive);
                    }
                    else if (output.art == EnumOutput.File.ToString())
                    {
                        KameraOutputFile file = new KameraOutputFile();
                        file.Filename = output.dateiname;
                        file.Overwrite = output.overwrite;
                        Outputs.Add(file);
                    }
                }
            }
            else
            {
                // GetEntryAssembly can return null, for example when called from unmanaged code;
                // then, as when the file is absent, both lists stay empty.
                var assembly = Assembly.GetEntryAssembly();
                if (assembly != null)
                {
                    string filePath = Path.GetDirectoryName(assembly.Location);
                    filePath = Path.Combine(filePath, KameraConfigFilename);

                    if (File.Exists(filePath))
                    {
                        XmlDocument xml = new XmlDocument();
                        xml.Load(filePath);
                        LoadKnownKameras(xml);
                        LoadOutputs(xml);
                    }
                }
            }
        }

        private void LoadKnownKameras(XmlDocument xml)
        {
            KnownKameras.Clear();

            foreach (XmlNode node in xml.SelectNodes("/configuration/kameras/kamera"))
            {
                // The type attribute is resolved with Type.GetType, so it needs a name that method
                // can find, such as an assembly-qualified one, and the type needs a public
                // parameterless constructor; each new instance then configures itself from its own
                // node.
                BaseKamera kamera = Type.GetType(node.Attributes["type"].Value).GetConstructor(Type.EmptyTypes).Invoke(null) as BaseKamera;
                kamera.LoadFromXML(node);
                KnownKameras.Add(kamera);
            }
        }

        private void LoadOutputs(XmlDocument xml)
        {
            Outputs.Clear();
            // Outputs come from output elements nested in an output element under configuration
            // and are built the same way as cameras.
            foreach (XmlNode node in xml.SelectNodes("/configuration/output/output"))
            {
                BaseKameraOutput output = Type.GetType(node.Attributes["type"].Value).GetConstructor(Type.EmptyTypes).Invoke(null) as BaseKameraOutput;
                output.LoadFromXML(node);
                Outputs.Add(output);
            }
        }

        #endregion
    }
}
