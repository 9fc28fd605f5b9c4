/*
 * Reads an HTTP response body into a UTF-8 string synchronously and records whether the status
 * code was 2xx. A null response, or any exception while reading, gives Success false and an empty
 * Content.
 */
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace Common
{
    public struct ResponseWrapper
    {
        public bool Success;
        public string Content;

        public ResponseWrapper(HttpResponseMessage HttpResp)
        {
            if (HttpResp != null)
            {
                bool tempSuccess = HttpResp.IsSuccessStatusCode;
                string tempContent = string.Empty;

                // The read runs as a thread-pool task and the constructor blocks on Wait. The
                // results go through locals because a lambda inside a struct constructor cannot
                // capture this.
                Task.Run(async () =>
                {
                    try
                    {
                        var httpRespStream = await HttpResp.Content.ReadAsStreamAsync();

                        var reader = new System.IO.StreamReader(httpRespStream, Encoding.UTF8);
                        
                        tempContent = reader.ReadToEnd();
                    }
                    catch
                    {
                        tempSuccess = false;
                        tempContent = string.Empty;
                    }
                }).Wait();

                Success = tempSuccess;
                Content = tempContent;
            }
            else
            {
                Success = false;
                Content = string.Empty;
            }
        }
    }
}
