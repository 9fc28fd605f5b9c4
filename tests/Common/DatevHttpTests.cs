/*
 * Runs the cloud upload and HTTP logging helpers against real replies from a local HttpListener,
 * so HttpClient and RestSharp responses go through the same parsing. StartServer answers on a
 * background task until each test's using block disposes the listener. LoggingHandler writes into
 * static LastRequestInfo fields, so each assertion reads them right after its own Log call.
 * DatevLoginData is checked without any network.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Common;
using Datev.Cloud.Authentication;
using RestSharp;
using Xunit;

namespace Tests
{
    /// <summary>DATEV/HTTP helpers on real replies from a small HTTP listener on 127.0.0.1.</summary>
    public class DatevHttpTests
    {
        /// <summary>
        /// The description holds a non-ASCII character, so a reply decoded without the UTF-8
        /// charset would fail the Message check.
        /// </summary>
        private const string ErrorBody = "{\"error\":\"invalid_request\",\"error_description\":\"Datei fehlt: Rechnung-ä.pdf\",\"request_id\":\"req-7\"}";

        /// <summary>"/created" answers 201 with a job Location, anything else 400 with a DATEV error body.</summary>
        private static string StartServer(out HttpListener listener)
        {
            // FreePort, borrowed from another test class, supplies an unused port, so each test
            // gets its own listener.
            string url = "http://127.0.0.1:" + UpdaterDialogTests.FreePort() + "/";
            HttpListener server = listener = new HttpListener();
            server.Prefixes.Add(url);
            server.Start();
            Task.Run(() =>
            {
                while (server.IsListening)
                {
                    HttpListenerContext ctx;
                    // GetContext throws once the listener is stopped or disposed, which ends the
                    // loop and the task.
                    try { ctx = server.GetContext(); } catch (Exception) { return; }
                    bool created = ctx.Request.Url.AbsolutePath == "/created";
                    ctx.Response.StatusCode = created ? 201 : 400;
                    if (created)
                        ctx.Response.AddHeader("Location", "/platform/v2/clients/1-2/dxso-jobs/jobs/4711");
                    // The 201 reply has an empty body; only the Location header carries the job.
                    byte[] body = Encoding.UTF8.GetBytes(created ? "" : ErrorBody);
                    ctx.Response.ContentType = "application/json; charset=utf-8";
                    ctx.Response.OutputStream.Write(body, 0, body.Length);
                    ctx.Response.Close();
                }
            });
            return url;
        }

        [Fact]
        public void UploadResponseAndResponseWrapper_FromHttpAndRestReplies()
        {
            string url = StartServer(out HttpListener listener);
            using (listener)
            using (HttpClient http = new HttpClient())
            {
                RestClient rest = new RestClient(url);
                // Each helper is built once from an HttpResponseMessage and once from a RestSharp
                // response, and both must parse alike. JobID is the last path segment of Location,
                // 4711.
                UploadResponse[] created = { new UploadResponse(http.GetAsync(url + "created").Result), new UploadResponse(rest.ExecuteAsync(new RestRequest("created", Method.Post)).Result) };
                UploadResponse[] failed = { new UploadResponse(http.GetAsync(url + "upload").Result), new UploadResponse(rest.ExecuteAsync(new RestRequest("upload", Method.Post)).Result) };
                foreach (UploadResponse response in created)
                {
                    Assert.True(response.Success);
                    Assert.Equal("4711", response.JobID);
                }
                foreach (UploadResponse response in failed)
                {
                    Assert.False(response.Success);
                    // MessageCode is the HTTP status as text. FaultReason comes from "error",
                    // Message from "error_description" and RequestID from "request_id".
                    Assert.Equal("400", response.MessageCode);
                    Assert.Equal("invalid_request", response.FaultReason);
                    Assert.Equal("Datei fehlt: Rechnung-ä.pdf", response.Message);
                    Assert.Equal("req-7", response.RequestID);
                }

                ResponseWrapper wrapper = new ResponseWrapper(http.GetAsync(url + "upload").Result);
                Assert.False(wrapper.Success);
                // Content is the whole body as text, unparsed.
                Assert.Equal(ErrorBody, wrapper.Content);
                Assert.True(new ResponseWrapper(http.GetAsync(url + "created").Result).Success);
            }
        }

        [Fact]
        public void LoggingHandler_LogsBothKindsWithoutAuthorization()
        {
            string url = StartServer(out HttpListener listener);
            using (listener)
            using (HttpClient http = new HttpClient())
            {
                RestRequest restRequest = new RestRequest("upload", Method.Post);
                restRequest.AddHeader("Authorization", "Bearer geheim");
                restRequest.AddQueryParameter("clientId", "1-2");
                LoggingHandler.LogRequest(restRequest);
                // The log is a JSON-like string of the method and parameters, and the bearer value
                // must not appear in it.
                Assert.StartsWith("{ \"Methode\": \"Post\", \"Parameter\": \"QueryParameter { Name = clientId, Value = 1-2,", LastRequestInfo.lastRequest);
                Assert.DoesNotContain("geheim", LastRequestInfo.lastRequest);
                // Logging leaves the request's own Authorization parameter in place, so the call
                // below still sends it.
                Assert.Contains(restRequest.Parameters, o => o.Name == "Authorization");

                LoggingHandler.LogResponse(new RestClient(url).ExecuteAsync(restRequest).Result);
                Assert.StartsWith("{ \"Header\": { ", LastRequestInfo.lastResponse);
                // The body is embedded as-is, unquoted, after the status code.
                Assert.EndsWith("\"Body\": { \"StatusCode\": \"400\", \"Content\": " + ErrorBody + " } }", LastRequestInfo.lastResponse);

                HttpRequestMessage httpRequest = new HttpRequestMessage(HttpMethod.Get, url + "created");
                httpRequest.Headers.Add("Authorization", "Bearer geheim");
                httpRequest.Headers.Add("X-Mandant", "1-2");
                LoggingHandler.LogRequest(httpRequest);
                // For HttpRequestMessage only headers other than Authorization are listed, and the
                // method is HttpMethod's upper-case text.
                Assert.Equal("{ \"Header\": { \"X-Mandant\": \"1-2\" }, \"Properties\": { \"Methode\": \"GET\" } }", LastRequestInfo.lastRequest);

                LoggingHandler.LogResponse(http.SendAsync(httpRequest).Result);
                Assert.Contains("\"Location\": \"/platform/v2/clients/1-2/dxso-jobs/jobs/4711\"", LastRequestInfo.lastResponse);
                Assert.Contains("\"StatusCode\": \"201\"", LastRequestInfo.lastResponse);
            }
        }

        [Fact]
        public void DatevLoginData_FromLoginResult_KeepsTokensOrCause()
        {
            DatevLoginData ok = new DatevLoginData(new LoginResult { Success = true, AccessToken = "a", RefreshToken = "r", IdentityToken = "i" }, 12);
            Assert.True(ok.Success);
            Assert.Equal(new[] { "a", "r", "i" }, new[] { ok.AccessToken, ok.RefreshToken, ok.IdentityToken });
            Assert.Null(ok.Ex);

            DatevLoginData denied = new DatevLoginData(new LoginResult { Success = false, Error = "invalid_grant" });
            Assert.False(denied.Success);
            // A failed result without an Exception turns its Error text into the message of Ex.
            Assert.Equal("invalid_grant", denied.Ex.Message);
            InvalidOperationException cause = new InvalidOperationException("Browser geschlossen");
            // When the result carries an Exception, that same object becomes Ex and Error is
            // ignored.
            Assert.Same(cause, new DatevLoginData(new LoginResult { Exception = cause, Error = "ignored" }).Ex);
        }
    }
}
