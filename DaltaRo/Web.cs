/*
 * Checks a licence with a remote service: CheckKey puts the licence fields into the query string
 * of a GET request, reads the whole response body, and returns true when that body contains TRUE
 * in any letter case.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Net;
using System.Web;

namespace DaltaRo
{
    public class Web
    {
        public Boolean CheckKey(OBRARO_License objLicense)
        {
            // The processor parameter comes from this fresh environment read, not from
            // objLicense.processor.
            string hardwareID = System.Environment.GetEnvironmentVariable("PROCESSOR_IDENTIFIER", System.EnvironmentVariableTarget.Machine);
            CookieContainer cookies = new CookieContainer();
            string response = "";

            // Each value is URL-encoded so characters such as & or spaces cannot break the query
            // string.
            String url = "http://licensing.example/license_check.cshtml?key=" + HttpUtility.UrlEncode(objLicense.key) + "&computer=" + HttpUtility.UrlEncode(objLicense.computer) + "&email=" + HttpUtility.UrlEncode(objLicense.email) + "&first=" + HttpUtility.UrlEncode(objLicense.first) + "&last=" + HttpUtility.UrlEncode(objLicense.last) + "&processor=" + HttpUtility.UrlEncode(hardwareID) + "&username=" + HttpUtility.UrlEncode(objLicense.username) + "&product=" + HttpUtility.UrlEncode(objLicense.product);

            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.CookieContainer = cookies;
            request.Accept = "*/*";
            request.Headers.Add("Accept-Encoding: gzip, deflate");
            request.UserAgent = "Mozilla/5.0 (compatible; MSIE 10.0; Windows NT 6.1; WOW64; Trident/6.0)";
            request.AllowAutoRedirect = true;
            request.Method = "GET";

            var httpResponse = (HttpWebResponse)request.GetResponse();
            using (var streamReader = new StreamReader(httpResponse.GetResponseStream()))
            {
                response = streamReader.ReadToEnd();
            }
            // ToUpper makes the match case-insensitive, so a body of "True" or "true" both yield
            // true.
            if (response.ToUpper().Contains("TRUE"))
            {
                return true;
            }
            else
            {
                return false;
            }


        }
    }
}
