using System;
using System.IO;
using System.Net;
using System.Text;

namespace CommonFramework.Kennzeichenerkennung
{
    /// <summary>
    /// HTTP requests of the plate readers. Each returns the response body as text; a failed
    /// request throws the WebException to the caller.
    /// </summary>
    public static class THttpHandler
    {
        /// <summary>
        /// GET. Basic authentication is sent right away when both user and password are non-blank,
        /// like the snapshot cameras do.
        /// </summary>
        public static string HttpGetRequest(string url, string username, string password)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "GET";
            if (!string.IsNullOrWhiteSpace(username) && !string.IsNullOrWhiteSpace(password))
            {
                string auth = Convert.ToBase64String(Encoding.GetEncoding("ISO-8859-1").GetBytes(username + ":" + password));
                request.Headers.Add("Authorization", "Basic " + auth);
            }
            return ReadResponse(request);
        }

        /// <summary>
        /// GET with the credentials handed to the request, so they answer the device's challenge
        /// (Basic or Digest).
        /// </summary>
        public static string HttpGetRequestWithCredentials(string url, string username, string password)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "GET";
            request.Credentials = new NetworkCredential(username, password);
            return ReadResponse(request);
        }

        /// <summary>
        /// POST of an XML body, with the credentials answering the device's challenge.
        /// </summary>
        public static string HttpPostRequest(string url, string username, string password, string body)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "POST";
            request.ContentType = "application/xml; charset=utf-8";
            request.Credentials = new NetworkCredential(username, password);

            byte[] data = Encoding.UTF8.GetBytes(body ?? string.Empty);
            request.ContentLength = data.Length;
            using (Stream stream = request.GetRequestStream())
                stream.Write(data, 0, data.Length);

            return ReadResponse(request);
        }

        private static string ReadResponse(HttpWebRequest request)
        {
            using (WebResponse response = request.GetResponse())
            using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                return reader.ReadToEnd();
        }
    }
}
