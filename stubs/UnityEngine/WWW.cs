// Stand-in for the Unity engine's WWW and WWWForm: a real HTTP GET or POST, finished when the
// object is made. Every request goes through the proxy that http_proxy names, or through the
// server stand-in at 127.0.0.1:8180, so no request or name look-up leaves the machine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;

namespace UnityEngine
{
	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> m_lstFields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value) { m_lstFields.Add(new KeyValuePair<string, string>(fieldName, value)); }
	}

	public class WWW
	{
		public string text { get; private set; } = string.Empty;
		public string error { get; private set; }
		public bool isDone { get { return true; } }

		public WWW(string url) : this(url, null) { }

		public WWW(string url, WWWForm form)
		{
			string strProxy = Environment.GetEnvironmentVariable("http_proxy");
			if (string.IsNullOrEmpty(strProxy)) strProxy = "127.0.0.1:8180";
			if (!strProxy.Contains("://")) strProxy = "http://" + strProxy;
			try
			{
				HttpClientHandler handler = new HttpClientHandler { Proxy = new WebProxy(strProxy), UseProxy = true };
				using (HttpClient client = new HttpClient(handler) { Timeout = TimeSpan.FromSeconds(10) })
				{
					HttpRequestMessage request = new HttpRequestMessage(form == null ? HttpMethod.Get : HttpMethod.Post, url);
					if (form != null) request.Content = new FormUrlEncodedContent(form.m_lstFields);
					using (HttpResponseMessage response = client.Send(request))
					{
						text = new StreamReader(response.Content.ReadAsStream()).ReadToEnd();
						if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
					}
				}
			}
			catch (Exception e)
			{
				error = e.Message;
			}
		}
	}
}
