/*
 * Performs HTTP GET requests in two ways. A blocking static Get returns the body text or null and
 * flags timeouts, and an instance GetAsync delivers success and content to a callback. Requests
 * made through Get sit in a shared static list while in flight, so CancelAll can abort them from
 * another thread. The aborted Get then fails with an exception, logs it and returns null.
 */
namespace DRAVEVIO.Robotics.Process.App
{
    public class RAHttpGet
    {
        // Properties
        public System.Action<bool, string> CallBack { get; set; }

        // Methods
        public void GetAsync(string url, System.Action<bool, string> callBack)
        {
            // One callback per instance. A second GetAsync on the same instance replaces the
            // callback for any response still pending.
            CallBack = callBack;
            System.Net.HttpWebRequest request = System.Net.WebRequest.Create(url) as System.Net.HttpWebRequest;
            request.BeginGetResponse(ReadCallback, request);
        }

        /// <summary>
        /// Runs when the response arrives. Any failure, including an HTTP error status that
        /// EndGetResponse raises as a WebException, gives success false and null content.
        /// </summary>
        private void ReadCallback(System.IAsyncResult asynchronousResult)
        {
            bool success = false;
            string content = null;
            System.Net.HttpWebRequest request = (System.Net.HttpWebRequest)asynchronousResult.AsyncState;
            _requests.Remove(request);
            try
            {
                System.Net.HttpWebResponse response = (System.Net.HttpWebResponse)request.EndGetResponse(asynchronousResult);
                using (System.IO.StreamReader reader = new System.IO.StreamReader(response.GetResponseStream()))
                {
                    content = reader.ReadToEnd();
                    success = true;
                }
            }
            catch (System.Exception ex)
            {
                RALogger.Error(ex.Message, new object[0]);
            }
            if (CallBack != null)
            {
                CallBack(success, content);
            }
        }

        /// <summary>
        /// Returns the body, or null on any failure. isTimeout is true only for a 504 or 408
        /// status, whether it comes back as a normal response or inside a WebException. A
        /// client-side timeout raises a WebException with no response, so it returns null with
        /// isTimeout still false.
        /// </summary>
        public static string Get(string url, int? timeout, out bool isTimeout)
        {
            string content = null;
            isTimeout = false;
            System.Net.HttpWebRequest request = null;
            try
            {
                RALogger.Debug("HTTP GET: {0}", new object[]
                {
                    url
                });
                request = System.Net.WebRequest.Create(url) as System.Net.HttpWebRequest;
                // Sends through the system proxy with the current user's default credentials.
                request.Proxy = System.Net.WebRequest.GetSystemWebProxy();
                request.Proxy.Credentials = System.Net.CredentialCache.DefaultCredentials;
                request.Method = "GET";
                request.UserAgent = kUserAgent;
                // Requests are tracked so that CancelAll can abort them. This call removes
                // them from the list when it finishes.
                _requests.Add(request);
                // A null timeout keeps HttpWebRequest's default.
                if (timeout.HasValue)
                {
                    request.Timeout = timeout.Value;
                }
                System.Net.HttpWebResponse response = request.GetResponse() as System.Net.HttpWebResponse;
                if (response.StatusCode == System.Net.HttpStatusCode.GatewayTimeout || response.StatusCode == System.Net.HttpStatusCode.RequestTimeout)
                {
                    isTimeout = true;
                }
                using (System.IO.StreamReader reader = new System.IO.StreamReader(response.GetResponseStream()))
                {
                    content = reader.ReadToEnd();
                }
            }
            catch (System.Net.WebException ex)
            {
                System.Net.HttpWebResponse errorResponse = ex.Response as System.Net.HttpWebResponse;
                if (errorResponse != null && (errorResponse.StatusCode == System.Net.HttpStatusCode.GatewayTimeout || errorResponse.StatusCode == System.Net.HttpStatusCode.RequestTimeout))
                {
                    isTimeout = true;
                }
                RALogger.Debug(ex.ToString(), new object[0]);
            }
            catch (System.Exception ex)
            {
                RALogger.Debug(ex.ToString(), new object[0]);
            }
            finally
            {
                // Runs on success, failure and abort alike, so the list holds only requests still
                // in flight.
                if (request != null)
                {
                    _requests.Remove(request);
                }
            }
            return content;
        }

        /// <summary>
        /// Iterates a snapshot, because the finally blocks of aborted Get calls remove entries from
        /// the same list while this loop runs.
        /// </summary>
        public static void CancelAll()
        {
            foreach (System.Net.HttpWebRequest request in _requests.ToArray())
            {
                request.Abort();
            }
            _requests.Clear();
        }

        /// <summary>
        /// Shared by every caller of Get and CancelAll.
        /// </summary>
        private static System.Collections.Generic.List<System.Net.HttpWebRequest> _requests = new System.Collections.Generic.List<System.Net.HttpWebRequest>();
        private const string kUserAgent = "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2; SV1; .NET CLR 1.1.4322; .NET CLR 2.0.50727)";
    }
}
