/*
 * Sends an HTTP POST with a given content type, optional extra headers and a UTF-8 body, and
 * returns the response body as text. The shorter overload passes null headers. Error statuses do
 * not throw from GetResponse, so their body is still read. Any status other than 200 or 201 then
 * throws with the code, description and body.
 */
using System;
using System.IO;
using System.Net;
using System.Collections.Generic;

namespace SymeRio
{
    public class JsonWebRequest
    {
        public static string DoPost(string sURL, int nTimeoutMS, string sContentType, string sPostParams)
        {
            return DoPost(sURL, nTimeoutMS, sContentType, null, sPostParams);
        }

        public static string DoPost(string sURL, int nTimeoutMS, string sContentType, Dictionary<string, string> dictHeaders, 
            string sPostParams)
        {
            string sResponse = null;

            // This is a process-wide setting that allows TLS 1.0 to 1.2 for every later request.
            // It also turns off the Expect: 100-continue handshake, so the body is sent without
            // waiting for the server.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
            ServicePointManager.Expect100Continue = false;

            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(sURL);
            req.Timeout = nTimeoutMS;
            req.ContentType = sContentType;

            if (dictHeaders != null)
            {
                foreach (string sHdr in dictHeaders.Keys)
                {
                    req.Headers.Add(sHdr, dictHeaders[sHdr]);
                }
            }

            req.Method = "POST";

            // A null or empty body still sends a POST, with Content-Length 0.
            if (sPostParams != null && sPostParams.Length > 0)
            {
                // UTF-8, without a byte order mark.
                System.Text.UTF8Encoding encoding = new System.Text.UTF8Encoding();
                Byte[] bytesPost = encoding.GetBytes(sPostParams);

                req.ContentLength = bytesPost.Length;

                using (Stream os = req.GetRequestStream())
                {
                    os.Write(bytesPost, 0, bytesPost.Length);
                    os.Close();
                }
            }
            else
            {
                req.ContentLength = 0;
            }

            // Error responses come back here as normal responses, so their body can go into the
            // exception message.
            using (HttpWebResponse httpResponse = GetResponseNoException(req))
            {
                using (Stream responseStream = httpResponse.GetResponseStream())
                {
                    // Decoded as UTF-8.
                    using (StreamReader streamReader = new StreamReader(responseStream, System.Text.Encoding.UTF8))
                    {
                        sResponse = streamReader.ReadToEnd();
                        streamReader.Close();
                    }

                    responseStream.Close();
                }


                if (httpResponse.StatusCode != HttpStatusCode.OK && httpResponse.StatusCode != HttpStatusCode.Created)
                {
                    int nCode = (int)httpResponse.StatusCode;
                    string msg = "Code: " + nCode + " - " + httpResponse.StatusCode + "\r\nStatus: " + httpResponse.StatusDescription + "\r\nResponse: " + sResponse;
                    // Caps the message at 1000 characters, because a long error body would
                    // otherwise fill it.
                    if (msg.Length > 1000) msg = msg.Substring(0, 1000);
                    throw new Exception(msg);
                }
                httpResponse.Close();
            }

            if (sResponse == null)
            {
                throw new Exception("Could not read response.  Requested: " + sURL);
            }

            return sResponse;
        }

        /// <summary>
        /// A WebException that carries an HTTP response, such as a 4xx or 5xx, is returned as that
        /// response. One without a response, such as a timeout, is rethrown with its message.
        /// </summary>
        private static HttpWebResponse GetResponseNoException(HttpWebRequest req)
        {
            try
            {
                return (HttpWebResponse)req.GetResponse();
            }
            catch (WebException ex)
            {
                var httpResponse = ex.Response as HttpWebResponse;
                if (httpResponse == null) throw new Exception("Invalid Response: " + ex.Message);
                return httpResponse;
            }
        }
    }
}
