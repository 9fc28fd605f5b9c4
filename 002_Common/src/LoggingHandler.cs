/*
 * Turns RestSharp and HttpClient requests and responses into JSON-like text and stores the latest
 * of each in static LastRequestInfo fields. Each call overwrites the previous text, so only the
 * most recent request and response are kept. Request logging leaves out Authorization values:
 * RestSharp requests are copied without that parameter before formatting, and HttpRequestMessage
 * headers with that name are skipped. The text is assembled by concatenating quoted names and
 * values from tuple lists. Licences exposes a constant key string.
 */
using DavidHelperUtil;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Mime;

namespace Common
{
    public static class LoggingHandler
    {
        public static void LogRequest(RestRequest request)
        {
            // Formatting a copy keeps the caller's request intact, Authorization parameter
            // included, while the stored text has none.
            LastRequestInfo.lastRequest = RestRequestAsString(CloneRequestWithoutAuth(request));
        }

        public static void LogResponse(RestResponse response)
        {
            LastRequestInfo.lastResponse = RestResponseAsString(response);
        }

        public static void LogRequest(HttpRequestMessage request)
        {
            LastRequestInfo.lastRequest = HttpRequestAsString(request);
        }

        public static void LogResponse(HttpResponseMessage response)
        {
            LastRequestInfo.lastResponse = HttpResponseAsString(response);
        }

        private static string RestRequestAsString(RestRequest restRequest)
        {
            List<Tuple<string, string>> tuplelist = new List<Tuple<string, string>>(){
                new Tuple<string, string>("Methode", restRequest.Method.ToString())
            };

            foreach (Parameter param in restRequest.Parameters)
            {
                tuplelist.Add(new Tuple<string, string>("Parameter", param.ToString()));
            }

            // Every parameter is written under the same key, so a GET with two parameters gives {
            // "Methode": "GET", "Parameter": "...", "Parameter": "..." }.
            return "{ " + string.Join(", ", tuplelist.Select(o => "\"" + o.Item1 + "\": \"" + o.Item2 + "\"")) + " }";
        }

        private static string HttpRequestAsString(HttpRequestMessage httpRequest)
        {
            List<Tuple<string, string>> headerlist = new List<Tuple<string, string>>();

            foreach (var header in httpRequest.Headers)
            {
                // Case-insensitive match, so "authorization" in any casing is dropped; several
                // values of one header are joined with ", ".
                if (string.Equals(header.Key, "Authorization", StringComparison.OrdinalIgnoreCase) == false)
                {
                    headerlist.Add(new Tuple<string, string>(header.Key, string.Join(", ", header.Value ?? Array.Empty<string>())));
                }
            }

            List<Tuple<string, string>> proplist = new List<Tuple<string, string>>(){
                new Tuple<string, string>("Methode", httpRequest.Method.ToString())
            };

            // Each property value is stored under the literal key "Property", without its own key,
            // after conversion through TConvertHelper.ToString with string.Empty as the fallback
            // argument.
            string[] propkeys = httpRequest.Properties.Keys.ToArray();

            foreach (string propkey in propkeys)
            {
                proplist.Add(new Tuple<string, string>("Property", TConvertHelper.ToString(httpRequest.Properties[propkey], string.Empty)));
            }

            return "{ \"Header\": { " + string.Join(", ", headerlist.Select(o => "\"" + o.Item1 + "\": \"" + o.Item2 + "\"")) + " }, \"Properties\": { " + string.Join(", ", proplist.Select(o => "\"" + o.Item1 + "\": \"" + o.Item2 + "\"")) + " } }";
        }

        private static string RestResponseAsString(RestResponse restResponse)
        {
            List<Tuple<string, object>> headerlist = new List<Tuple<string, object>>();

            foreach (HeaderParameter header in restResponse.Headers)
            {
                headerlist.Add(new Tuple<string, object>(header.Name, $"\"{header.Value}\""));
            }
                
            List<Tuple<string, object>> bodylist = new List<Tuple<string, object>>() {
                new Tuple<string, object>("StatusCode", $"\"{(int)restResponse.StatusCode}\"")
            };

            // Content is inserted unquoted, so a JSON body nests as an object. A blank body
            // becomes "", and a 404 with no body gives "Body": { "StatusCode": "404", "Content":
            // "" }.
            string bodystr = string.IsNullOrWhiteSpace(restResponse.Content) ? "\"\"" : restResponse.Content;

            bodylist.Add(new Tuple<string, object>("Content", bodystr));

            return "{ \"Header\": { " + string.Join(", ", headerlist.Select(o => $"\"{o.Item1}\": {o.Item2}")) + " }, \"Body\": { " + string.Join(", ", bodylist.Select(o => $"\"{o.Item1}\": {o.Item2}")) + " } }";
        }

        private static string HttpResponseAsString(HttpResponseMessage httpResponse)
        {
            List<Tuple<string, string>> headerlist = new List<Tuple<string, string>>();

            foreach (KeyValuePair<string, IEnumerable<string>> header in httpResponse.Headers)
            {
                headerlist.Add(new Tuple<string, string>(header.Key, "\"" + string.Join(", ", header.Value ?? Array.Empty<string>()) + "\""));
            }

            List<Tuple<string, object>> bodylist = new List<Tuple<string, object>>() 
            {
                new Tuple<string, object>("StatusCode", $"\"{(int)httpResponse.StatusCode}\"")
            };

            // Null content yields an empty string, which then becomes "".
            string bodytxt = httpResponse.Content?.ToString() ?? string.Empty;

            string bodystr = string.IsNullOrWhiteSpace(bodytxt) ? "\"\"" : bodytxt;

            bodylist.Add(new Tuple<string, object>("Content", bodystr));

            return "{ \"Header\": { " + string.Join(", ", headerlist.Select(o => "\"" + o.Item1 + "\": " + o.Item2)) + " }, \"Body\": { " + string.Join(", ", bodylist.Select(o => $"\"{o.Item1}\": {o.Item2}")) + " } }";
        }

        private static RestRequest CloneRequestWithoutAuth(RestRequest req)
        {
            // The copy carries only Resource, Method and the kept parameters. Its name check is
            // exact and case-sensitive, unlike the header check in HttpRequestAsString.
            RestRequest newRestRequest = new RestRequest(req.Resource);

            newRestRequest.Method = req.Method;

            foreach (Parameter param in req.Parameters)
            {
                if (param.Name != "Authorization")
                {
                    newRestRequest.AddParameter(param);
                }
            }

            return newRestRequest;
        }
    }

    /// <summary>
    /// Holds the text of the last logged request and response; the static constructor calls Reset,
    /// so both start as empty strings rather than null.
    /// </summary>
    public static class LastRequestInfo
    {
        public static string lastRequest;

        public static string lastResponse;

        static LastRequestInfo()
        {
            Reset();
        }

        public static void Reset()
        {
            lastRequest = string.Empty;
            lastResponse = string.Empty;
        }
    }

    public static class Licences
    {
        private const string ListLabel27 = "LISTLABEL27_LICENSE_KEY";
        private const string ListLabel30 = "LISTLABEL30_LICENSE_KEY";


        /// <summary>
        /// Returns the ListLabel30 constant.
        /// </summary>
        public static string ListLabel
        {
            get { return ListLabel30; }
        }
    }
}
