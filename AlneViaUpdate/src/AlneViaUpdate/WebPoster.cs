/*
 * Sends a form-encoded POST and returns the trimmed response body. A WebException while writing
 * the request or reading the reply returns an empty string, so callers treat "" as failure.
 */
using System;
using System.IO;
using System.Net;

namespace AlneViaUpdate
{
    class WebPoster
    {
        public string PostData(string url, string postData)
        {
            // These settings apply to the whole process, so every later request is affected, not
            // only this one.
            EnableTls12();
            WebRequest request = WebRequest.Create(url);
            
            request.ContentType = "application/x-www-form-urlencoded";
            request.Method = "POST";
            // ASCII encoding replaces each non-ASCII character with '?'.
            byte[] postBytes = System.Text.Encoding.ASCII.GetBytes(postData);
            Stream requestStream = null;
            try
            {
                request.ContentLength = postBytes.Length;
                requestStream = request.GetRequestStream();
                requestStream.Write(postBytes, 0, postBytes.Length);
            }
            catch (WebException)
            {
                return "";
            }
            finally
            {
                if (requestStream != null) requestStream.Close();
            }
            try
            {
                using (WebResponse response = request.GetResponse())
                {
                    if (response == null) return "";
                    StreamReader reader = new StreamReader(response.GetResponseStream());
                    return reader.ReadToEnd().Trim();
                }
            }
            catch (WebException)
            {
                
            }
            return "";
        }
        public static void EnableTls12()
        {
            // Accepts a server certificate only when validation reports no policy errors, and
            // limits new connections to TLS 1.2.
            ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, sslPolicyErrors) => sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
        }
    }
}
