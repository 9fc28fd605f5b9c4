/*
 * Fetches a JSON response from the configured camera URL, or uses a built-in sample when Url is
 * "debug", and returns the licence plate found in it. The parsed JSON is walked depth-first
 * through objects and arrays. Each string property whose lowercased name is in PlateKeys
 * overwrites the result, so the last non-blank match in document order wins. Parse errors are
 * traced and give an empty string, and ValidateSettings checks the URL shape on its own.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using CommonFramework.Kamera;

using DavidDiagnostics.DavidTrace;

namespace CommonFramework.Kennzeichenerkennung
{
    public class TKFZErkennungMobotix : TKFZErkennungBase
    {
        /// <summary>
        /// Entries must stay lowercase, because property names are lowercased before comparison.
        /// </summary>
        private static readonly string[] PlateKeys = { "plateutf8", "plate", "kennzeichen", "licenseplate", "license_plate" };

        public override EnumKameraArt Art => EnumKameraArt.MobotixLPR;

        public override string GetKennzeichen()
        {
            var kennzeichen = string.Empty;
            string content;

            if (Url == "debug")
            {
                content = GetDebugData();
            }
            else
            {
                // An empty or null response skips parsing and returns an empty string.
                content = THttpHandler.HttpGetRequestWithCredentials(Url, Username, Password);
            }

            if (!string.IsNullOrEmpty(content))
            {
                TTrace.Instance.Write(EnumTraceLevel.Debug, "Kennzeichenerkennung - Response");
                TTrace.Instance.Write(EnumTraceLevel.Debug, content);

                // Returns an empty string when the JSON is invalid or holds no matching key.
                kennzeichen = ExtractKennzeichen(content);

                if (!string.IsNullOrEmpty(kennzeichen))
                {
                    TTrace.Instance.Write(EnumTraceLevel.Debug, "Ermitteltes Kennzeichen: " + kennzeichen);
                }
            }

            return kennzeichen;
        }

        private static string ExtractKennzeichen(string json)
        {
            try
            {
                JToken root = JToken.Parse(json);
                var current = string.Empty;

                // current starts empty and is only replaced by non-blank matches, so it stays
                // empty when nothing matches.
                FindLastPlate(root, ref current);

                return current;
            }
            catch (Exception ex)
            {
                TTrace.Instance.Write(ex);
                return string.Empty;
            }
        }

        private static void FindLastPlate(JToken token, ref string current)
        {
            if (token is JObject obj)
            {
                foreach (var prop in obj.Properties())
                {
                    // In the sample data, "plate" and then "plateutf8" both match inside the same
                    // object, so "plateutf8" is the one returned.
                    if (prop.Value.Type == JTokenType.String && Array.Exists(PlateKeys, key => key == prop.Name.ToLowerInvariant()))
                    {
                        var value = prop.Value.ToString();
                        if (!string.IsNullOrWhiteSpace(value))
                        {
                            // Surrounding whitespace is dropped, and a whitespace-only value
                            // leaves the earlier match in place.
                            current = value.Trim();
                        }
                    }

                    // Recursion runs after the check, so a match nested inside this value is found
                    // later and overrides the current one.
                    FindLastPlate(prop.Value, ref current);
                }
            }
            else if (token is JArray array)
            {
                foreach (var item in array)
                {
                    FindLastPlate(item, ref current);
                }
            }
        }

        public override string ValidateSettings()
        {
            var error = string.Empty;

            // Fails if the URL is blank, not absolute, or lacks the path "api/json/messages"
            // (compared case-insensitively).
            if (string.IsNullOrWhiteSpace(Url) ||
                !Uri.IsWellFormedUriString(Url, UriKind.Absolute) ||
                !Url.ToLower().Contains("api/json/messages"))
            {
                error = "Bitte überprüfen Sie die eingegebene URL." + Environment.NewLine +
                        "Eine gültige URL hat üblicherweise folgendes Format: " + Environment.NewLine + Environment.NewLine +
                        "https://[IP-Adresse der Kamera]/api/json/messages";
            }

            return error;
        }

        /// <summary>
        /// Sample response used in debug mode; the plate is nested two objects deep and reached by
        /// the recursive search.
        /// </summary>
        protected override string GetDebugData()
        {
            return "{\r\n" +
                   "  \"VaxALPR\": {\r\n" +
                   "    \"0\": {\r\n" +
                   "      \"@type\": \"event\",\r\n" +
                   "      \"eventType\": \"VaxALPR\",\r\n" +
                   "      \"plate\": \"M-AB 1234\",\r\n" +
                   "      \"plateutf8\": \"M-AB 1234\",\r\n" +
                   "      \"country\": \"D\",\r\n" +
                   "      \"confidence\": 95,\r\n" +
                   "      \"direction\": 1,\r\n" +
                   "      \"date\": \"2026-07-17T09:15:30.000+02:00\"\r\n" +
                   "    }\r\n" +
                   "  }\r\n" +
                   "}";
        }
    }
}
