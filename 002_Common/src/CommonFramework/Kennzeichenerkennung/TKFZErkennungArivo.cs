/*
 * Reads a licence plate from a recognition service that returns a JSON list of vehicle events,
 * each tagged with the gate it passed. GetKennzeichen fetches the list, deserializes it into the
 * VehicleList classes below and returns the plate id of the first event whose gate matches this
 * recognizer's Name. KameraManager fills Name, WaageNr, Url, Username and Password from its
 * settings. An empty string means no plate was found, and both the raw response and the result go
 * to the trace at verbose level.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CommonFramework.Kennzeichenerkennung
{
    public class TKFZErkennungArivo : TKFZErkennungBase
    {
        public override Kamera.EnumKameraArt Art
        {
            get
            {
                return Kamera.EnumKameraArt.Arivo;
            }
        }

        public override string GetKennzeichen()
        {
            string sResult = string.Empty;
            string response = string.Empty;

            // The literal debug in place of a URL switches to the canned response so parsing can
            // run without a device; otherwise a GET is sent with the configured username and
            // password.
            if (Url == "debug")
                response = GetDebugData();
            else
                response = THttpHandler.HttpGetRequest(Url, Username, Password);

            // An empty or null response skips parsing and leaves the result empty.
            if (!string.IsNullOrEmpty(response))
            {
                // The raw response is traced before parsing, so the text is in the log even if
                // parsing then fails.
                DavidDiagnostics.DavidTrace.TTrace.Instance.Write(DavidDiagnostics.DavidTrace.EnumTraceLevel.Verbose, "Kennzeichenerkennung - Response");
                DavidDiagnostics.DavidTrace.TTrace.Instance.Write(DavidDiagnostics.DavidTrace.EnumTraceLevel.Verbose, response);

                // The JSON maps onto the classes below by property name; only gateway.gate and
                // vehicle.lpr.id are used, and the confidence values and alternatives are read but
                // ignored.
                List<VehicleList> data = DavidUtil.TJson.Deserialize<List<VehicleList>>(response);
                // A null or empty list leaves the result empty.
                if (data != null && data.Any())
                {
                    // The gate must equal Name ignoring case, and the first match wins; with the
                    // debug data a recognizer named Ausfahrt matches the second event and one
                    // named Einfahrt the first, while a name matching neither returns an empty
                    // string.
                    VehicleList vehicle = data.Where(o => o.gateway.gate.ToLower() == this.Name.ToLower()).FirstOrDefault();
                    // An event without an lpr object, or with an empty plate id, leaves the result
                    // empty.
                    if (vehicle != null && vehicle.vehicle.lpr != null && vehicle.vehicle.lpr.id != string.Empty)
                    {
                        sResult = vehicle.vehicle.lpr.id;
                        DavidDiagnostics.DavidTrace.TTrace.Instance.Write(DavidDiagnostics.DavidTrace.EnumTraceLevel.Verbose, "Ermitteltes Kennzeichen: " + sResult);
                    }
                }
            }
            // sResult stays empty on every branch that finds nothing, so callers can test for an
            // empty string.
            return sResult;
        }

        protected override string GetDebugData()
        {
            // Two events that differ only in gateway.gate, so a test shows which entry the Name
            // picks; both carry the same plate and ten alternative readings.
            return "[\r\n" +
                    "  {\r\n" +
                    "    \"vehicle\": {\r\n" +
                    "      \"id\": 1645110840413040144,\r\n" +
                    "      \"lpr\": {\r\n" +
                    "        \"id\": \"D QA 1889\",\r\n" +
                    "        \"type\": \"lpr\",\r\n" +
                    "        \"country\": {\r\n" +
                    "          \"code\": \"D\",\r\n" +
                    "          \"state\": \"\",\r\n" +
                    "          \"confidence\": 1.0\r\n" +
                    "        },\r\n" +
                    "        \"confidence\": 1.8295996148841408e-24,\r\n" +
                    "        \"alternatives\": [\r\n" +
                    "          {\r\n" +
                    "            \"confidence\": 1.8295996148841408e-24,\r\n" +
                    "            \"plate\": \"D QA 1889\"\r\n" +
                    "          },\r\n" +
                    "          {\r\n" +
                    "            \"confidence\": 1.1778567229012694e-24,\r\n" +
                    "            \"plate\": \"D OA 1889\"\r\n" +
                    "          },\r\n" +
                    "          {\r\n" +
                    "            \"confidence\": 1.1575352613893316e-24,\r\n" +
                    "            \"plate\": \"D QA-1889\"\r\n" +
                    "          },\r\n" +
                    "          {\r\n" +
                    "            \"confidence\": 1.1575352613893316e-24,\r\n" +
                    "            \"plate\": \"D-QA 1889\"\r\n" +
                    "          },\r\n" +
                    "          {\r\n" +
                    "            \"confidence\": 1.1409681319249464e-24,\r\n" +
                    "            \"plate\": \"Q QA 1889\"\r\n" +
                    "          },\r\n" +
                    "          {\r\n" +
                    "            \"confidence\": 1.1370518320203544e-24,\r\n" +
                    "            \"plate\": \"DE QA 1889\"\r\n" +
                    "          },\r\n" +
                    "          {\r\n" +
                    "            \"confidence\": 1.1370518320203544e-24,\r\n" +
                    "            \"plate\": \"ED QA 1889\"\r\n" +
                    "          },\r\n" +
                    "          {\r\n" +
                    "            \"confidence\": 1.1370518320203544e-24,\r\n" +
                    "            \"plate\": \"D QAE 1889\"\r\n" +
                    "          },\r\n" +
                    "          {\r\n" +
                    "            \"confidence\": 1.1370518320203544e-24,\r\n" +
                    "            \"plate\": \"D QA E1889\"\r\n" +
                    "          },\r\n" +
                    "          {\r\n" +
                    "            \"confidence\": 1.1370518320203544e-24,\r\n" +
                    "            \"plate\": \"D QEA 1889\"\r\n" +
                    "          }\r\n" +
                    "        ]\r\n" +
                    "      },\r\n" +
                    "      \"qr\": null,\r\n" +
                    "      \"nfc\": null,\r\n" +
                    "      \"pin\": null\r\n" +
                    "    },\r\n" +
                    "    \"gateway\": {\r\n" +
                    "      \"gate\": \"einfahrt\",\r\n" +
                    "      \"direction\": \"in\"\r\n" +
                    "    },\r\n" +
                    "    \"timestamp\": \"2022-02-17T15:14:00.440254\",\r\n" +
                    "    \"type\": \"enter\"\r\n" +
                    "  },\r\n" +
                    "    {\r\n" +
                    "    \"vehicle\": {\r\n" +
                    "      \"id\": 1645110840413040144,\r\n" +
                    "      \"lpr\": {\r\n" +
                    "        \"id\": \"D QA 1889\",\r\n" +
                    "        \"type\": \"lpr\",\r\n" +
                    "        \"country\": {\r\n" +
                    "          \"code\": \"D\",\r\n" +
                    "          \"state\": \"\",\r\n" +
                    "          \"confidence\": 1.0\r\n" +
                    "        },\r\n" +
                    "        \"confidence\": 1.8295996148841408e-24,\r\n" +
                    "        \"alternatives\": [\r\n" +
                    "          {\r\n" +
                    "            \"confidence\": 1.8295996148841408e-24,\r\n" +
                    "            \"plate\": \"D QA 1889\"\r\n" +
                    "          },\r\n" +
                    "          {\r\n" +
                    "            \"confidence\": 1.1778567229012694e-24,\r\n" +
                    "            \"plate\": \"D OA 1889\"\r\n" +
                    "          },\r\n" +
                    "          {\r\n" +
                    "            \"confidence\": 1.1575352613893316e-24,\r\n" +
                    "            \"plate\": \"D QA-1889\"\r\n" +
                    "          },\r\n" +
                    "          {\r\n" +
                    "            \"confidence\": 1.1575352613893316e-24,\r\n" +
                    "            \"plate\": \"D-QA 1889\"\r\n" +
                    "          },\r\n" +
                    "          {\r\n" +
                    "            \"confidence\": 1.1409681319249464e-24,\r\n" +
                    "            \"plate\": \"Q QA 1889\"\r\n" +
                    "          },\r\n" +
                    "          {\r\n" +
                    "            \"confidence\": 1.1370518320203544e-24,\r\n" +
                    "            \"plate\": \"DE QA 1889\"\r\n" +
                    "          },\r\n" +
                    "          {\r\n" +
                    "            \"confidence\": 1.1370518320203544e-24,\r\n" +
                    "            \"plate\": \"ED QA 1889\"\r\n" +
                    "          },\r\n" +
                    "          {\r\n" +
                    "            \"confidence\": 1.1370518320203544e-24,\r\n" +
                    "            \"plate\": \"D QAE 1889\"\r\n" +
                    "          },\r\n" +
                    "          {\r\n" +
                    "            \"confidence\": 1.1370518320203544e-24,\r\n" +
                    "            \"plate\": \"D QA E1889\"\r\n" +
                    "          },\r\n" +
                    "          {\r\n" +
                    "            \"confidence\": 1.1370518320203544e-24,\r\n" +
                    "            \"plate\": \"D QEA 1889\"\r\n" +
                    "          }\r\n" +
                    "        ]\r\n" +
                    "      },\r\n" +
                    "      \"qr\": null,\r\n" +
                    "      \"nfc\": null,\r\n" +
                    "      \"pin\": null\r\n" +
                    "    },\r\n" +
                    "    \"gateway\": {\r\n" +
                    "      \"gate\": \"ausfahrt\",\r\n" +
                    "      \"direction\": \"in\"\r\n" +
                    "    },\r\n" +
                    "    \"timestamp\": \"2022-02-17T15:14:00.440254\",\r\n" +
                    "    \"type\": \"enter\"\r\n" +
                    "  }\r\n" +
                    "]";
        }
    }

    #region Ermittelte KFZ-Kennzeichen Arivo

    /// <summary>
    /// One event in the response list: the vehicle seen, the gate it passed, when, and the event
    /// kind.
    /// </summary>
    public class VehicleList
    {
        public Vehicle vehicle { get; set; }
        public Gateway gateway { get; set; }
        public DateTime timestamp { get; set; }
        public string type { get; set; }
    }

    /// <summary>
    /// Country of the plate as a code and a state; GetKennzeichen uses neither.
    /// </summary>
    public class Country
    {
        public string code { get; set; }
        public string state { get; set; }
        /// <summary>
        /// Confidence of the country reading; the sample gives 1.0.
        /// </summary>
        public double confidence { get; set; }
    }

    /// <summary>
    /// One alternative reading of the plate; in the sample they are ordered by falling confidence,
    /// and the first equals the chosen id.
    /// </summary>
    public class Alternative
    {
        public double confidence { get; set; }
        public string plate { get; set; }
    }

    /// <summary>
    /// Recognition result: id holds the plate text that GetKennzeichen returns, and alternatives
    /// holds the other readings with their confidences.
    /// </summary>
    public class Lpr
    {
        public string id { get; set; }
        public string type { get; set; }
        public Country country { get; set; }
        public double confidence { get; set; }
        public List<Alternative> alternatives { get; set; }
    }
    
    /// <summary>
    /// The vehicle seen at the gate; only lpr matters to this class.
    /// </summary>
    public class Vehicle
    {
        /// <summary>
        /// long rather than int: the sample id has 19 digits, about 1.6e18, far above the Int32
        /// limit but below the Int64 limit of about 9.2e18.
        /// </summary>
        public long id { get; set; }
        public Lpr lpr { get; set; }
        /// <summary>
        /// qr, nfc and pin are typed object because the sample only shows null for them.
        /// </summary>
        public object qr { get; set; }
        public object nfc { get; set; }
        public object pin { get; set; }
    }

    /// <summary>
    /// gate names the passage the event came from and is compared against the recognizer's Name;
    /// direction is not used.
    /// </summary>
    public class Gateway
    {
        public string gate { get; set; }
        public string direction { get; set; }
    }

    #endregion
}
