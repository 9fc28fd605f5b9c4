/*
 * Parses the reply to a document upload, from either an HttpResponseMessage or a RestSharp
 * RestResponse, into properties with private setters. On a non-2xx status it reads request_id,
 * error, error_description, id, document_type, note and a files array from the JSON body, and
 * stores the numeric status in MessageCode. It then throws, so the catch writes the exception to
 * the trace instance and leaves Success false. On a 2xx status it scans the headers for Location
 * and takes the path segment after "jobs" as JobID, and Success depends on that. Strings start
 * empty and files starts as an empty array.
 */
using DavidHelperUtil;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;

namespace Common
{
    public class UploadResponse
    {
        public bool Success
        { private set; get; }

        public string id { private set; get; } = string.Empty;

        public string document_type { private set; get; } = string.Empty;

        public string note { private set; get; } = string.Empty;

        public string MessageCode { private set; get; } = string.Empty;

        public string Message { private set; get; } = string.Empty;

        public string RequestID { private set; get; } = string.Empty;

        public string FaultID { private set; get; } = string.Empty;

        public string FaultReason { private set; get; } = string.Empty;

        public string JobID { private set; get; } = string.Empty;

        /// <summary>
        /// Replaced only on a non-2xx status; a 2xx reply leaves it empty.
        /// </summary>
        public UploadResponse_File[] files { private set; get; } = new UploadResponse_File[0];

        public UploadResponse(HttpResponseMessage Response)
        {
            // Starting at false means an exception anywhere leaves the object marked unsuccessful.
            Success = false;

            try
            {
                if (IsSuccessStatusCode(Response.StatusCode) == false)
                {
                    // .Result blocks until the body is read. Only a JSON object survives the
                    // as-cast; an array or scalar body yields null.
                    JObject json = JsonConvert.DeserializeObject(Response.Content.ReadAsStringAsync().Result) as JObject;

                    if (json != null)
                    {
                        RequestID = json["request_id"]?.Value<string>() ?? string.Empty;
                        FaultReason = json["error"]?.Value<string>() ?? string.Empty;
                        Message = json["error_description"]?.Value<string>() ?? string.Empty;
                    }

                    // Holds the status number as text, so 400 gives "400".
                    MessageCode = ((int)Response.StatusCode).ToString();
                    id = json["id"]?.Value<string>() ?? string.Empty;
                    document_type = json["document_type"]?.Value<string>() ?? string.Empty;
                    note = json["note"]?.Value<string>() ?? string.Empty;
                    // A missing files key gives an empty JArray, so the count is 0 and files stays
                    // an empty array.
                    JArray jsonFiles = json["files"]?.Value<JArray>() ?? new JArray();

                    files = new UploadResponse_File[jsonFiles.Count];

                    if (files.Length > 0)
                    {
                        JToken[] fileTokens = jsonFiles.Children().ToArray();

                        for (int i = 0; i < jsonFiles.Count; i++)
                        {

                            // Newtonsoft maps each array element onto UploadResponse_File by
                            // matching property names to its public fields.
                            files[i] = fileTokens[i].ToObject<UploadResponse_File>();
                        }
                    }

                    Success = string.IsNullOrWhiteSpace(id) == false && files.Length > 0;

                    // Every non-2xx path ends here: the status name, for example "BadRequest",
                    // goes to the catch, which sets Success to false and traces the exception.
                    throw new Exception(Response.StatusCode.ToString());
                }
                else
                {
                    foreach (var kvp in Response.Headers)
                    {
                        string key = kvp.Key;

                        bool IsLoc = true;

                        // The header name is lowercased first, so "Location" in any casing
                        // matches.
                        if (key.ToLower() != "location")
                        {
                            IsLoc = false;
                        }
                        else
                        {
                            // All values of the header are split on / and \ with empty pieces
                            // dropped. For "a/jobs/7" this gives ["a","jobs","7"], so JobID
                            // becomes "7"; if "jobs" is the last segment, JobID stays empty.
                            List<string> arrsplit = kvp.Value.SelectMany(o => TConvertHelper.ToString(o, string.Empty).Split(new char[] { '/', '\\' }, StringSplitOptions.RemoveEmptyEntries)).ToList();

                            int iIndexJobs = arrsplit.IndexOf("jobs");

                            if (iIndexJobs >= 0 && (iIndexJobs + 1) < arrsplit.Count)
                            {
                                JobID = arrsplit[iIndexJobs + 1];
                            }
                        }

                        // Here Success becomes true only when a Location header yields a non-blank
                        // JobID, so any other 2xx reply leaves it false.
                        if (IsLoc == true && new string[] { JobID }.All(o => !string.IsNullOrWhiteSpace(o)) == true)
                        {
                            Success = true;
                            break;
                        }
                    }

                    return;
                }
            }
            catch (Exception Ex)
            {
                Success = false;
                DavidDiagnostics.DavidTrace.TTrace.Instance.Write(Ex);
            }
        }

        /// <summary>
        /// Same parsing as the HttpResponseMessage constructor, except the body comes from
        /// Response.Content and the 2xx branch treats a missing Location header as success.
        /// </summary>
        public UploadResponse(RestSharp.RestResponse Response)
        {
            Success = false;

            try
            {
                if (IsSuccessStatusCode(Response.StatusCode) == false)
                {
                    JObject json = JsonConvert.DeserializeObject(Response.Content) as JObject;

                    if (json != null)
                    {
                        RequestID = json["request_id"]?.Value<string>() ?? string.Empty;
                        FaultReason = json["error"]?.Value<string>() ?? string.Empty;
                        Message = json["error_description"]?.Value<string>() ?? string.Empty;
                    }

                    MessageCode = ((int)Response.StatusCode).ToString();
                    id = json["id"]?.Value<string>() ?? string.Empty;
                    document_type = json["document_type"]?.Value<string>() ?? string.Empty;
                    note = json["note"]?.Value<string>() ?? string.Empty;
                    JArray jsonFiles = json["files"]?.Value<JArray>() ?? new JArray();

                    files = new UploadResponse_File[jsonFiles.Count];

                    if (files.Length > 0)
                    {
                        JToken[] fileTokens = jsonFiles.Children().ToArray();

                        for (int i = 0; i < jsonFiles.Count; i++)
                        {

                            files[i] = fileTokens[i].ToObject<UploadResponse_File>();
                        }
                    }

                    Success = string.IsNullOrWhiteSpace(id) == false && files.Length > 0;

                    throw new Exception(Response.StatusCode.ToString());
                }
                else
                {
                    // Starts at true, so a 2xx reply without any Location header counts as
                    // success. A Location header without a usable job segment sets it to false.
                    Success = true;

                    foreach (var kvp in Response.Headers)
                    {
                        bool IsLoc = true;

                        if (kvp.Name.ToLower() != "location")
                        {
                            IsLoc = false;
                        }
                        else
                        {
                            // Here the header value is a single object, converted to text before
                            // it is split.
                            List<string> arrsplit = TConvertHelper.ToString(kvp.Value, string.Empty).Split(new char[] { '/', '\\' }, StringSplitOptions.RemoveEmptyEntries).ToList();

                            int iIndexJobs = arrsplit.IndexOf("jobs");

                            if (iIndexJobs >= 0 && (iIndexJobs + 1) < arrsplit.Count)
                            {
                                JobID = arrsplit[iIndexJobs + 1];
                            }
                        }

                        if (IsLoc == true)
                        {
                            if (new string[] { JobID }.All(o => !string.IsNullOrWhiteSpace(o)) == true)
                            {
                                Success = true;
                                break;
                            }
                            else
                            {
                                Success = false;
                            }
                        }
                    }

                    return;
                }
            }
            catch (Exception Ex)
            {
                Success = false;
                DavidDiagnostics.DavidTrace.TTrace.Instance.Write(Ex);
            }
        }

        public bool IsSuccessStatusCode(HttpStatusCode statusCode)
        {
            // Inclusive range: 200 and 299 give true, while 199 or 300 give false.
            return ((int)statusCode >= 200) && ((int)statusCode <= 299);
        }
    }

    /// <summary>
    /// Field-only target for the elements of the files array. upload_date stays raw text.
    /// </summary>
    public class UploadResponse_File
    {
        public string id;
        public string name;
        public long size;
        public string upload_date;
        public string media_type;
    }
}
