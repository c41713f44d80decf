/*
 * Stand-in for WinHttp's WinHttpRequest, a Windows COM library that no package registry serves. It
 * does real HTTP with System.Net and decompresses gzip and deflate answers. The setting
 * WinHttpBaseAddress in the program's App.config, when present, replaces the scheme and host of
 * every URL that is opened, so that requests go to the stand-in server on this machine.
 */
using System;
using System.Configuration;
using System.IO;
using System.Net;
using System.Text;

namespace WinHttp
{
    public class WinHttpRequest
    {
        HttpWebRequest request;

        public string ResponseText { get; private set; }

        public void Open(string Method, string Url, object Async = null)
        {
            Uri uri = new Uri(Url);
            string baseAddress = ConfigurationManager.AppSettings["WinHttpBaseAddress"];
            if (!string.IsNullOrEmpty(baseAddress))
                uri = new Uri(new Uri(baseAddress), uri.PathAndQuery);

            request = (HttpWebRequest)WebRequest.Create(uri);
            request.Method = Method;
            request.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;
        }

        public void SetRequestHeader(string Header, string Value)
        {
            if (Header == "User-Agent") request.UserAgent = Value;
            else if (Header == "Accept") request.Accept = Value;
            else if (Header == "Content-Type") request.ContentType = Value;
            else request.Headers[Header] = Value;
        }

        public void Send(object Body = null)
        {
            if (Body is string text)
            {
                byte[] bytes = Encoding.UTF8.GetBytes(text);
                using (Stream stream = request.GetRequestStream())
                    stream.Write(bytes, 0, bytes.Length);
            }
            using (WebResponse response = request.GetResponse())
            using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                ResponseText = reader.ReadToEnd();
        }
    }
}
