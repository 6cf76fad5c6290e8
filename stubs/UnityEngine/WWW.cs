// Stand-in for Unity's legacy WWW: a real HTTP GET, or POST with body and headers, run
// asynchronously. Every request goes to WWW_REDIRECT (default http://127.0.0.1:8090) in place of
// the URL's scheme and host, so the addresses written in the game are never called.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW
	{
		static readonly HttpClient client = new HttpClient(new HttpClientHandler { UseProxy = false }) { Timeout = TimeSpan.FromSeconds(30) };
		readonly Task<(string text, string error)> task;

		public string url { get; }
		public bool isDone { get; private set; }
		public string error { get; private set; }
		public string text { get; private set; } = string.Empty;

		public WWW(string url) : this(url, null, null) { }

		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			this.url = url;
			HttpRequestMessage request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, Redirect(url));
			if (postData != null)
			{
				request.Content = new ByteArrayContent(postData);
				foreach (KeyValuePair<string, string> h in headers ?? new Dictionary<string, string>())
					if (!request.Headers.TryAddWithoutValidation(h.Key, h.Value)) request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
			}
			task = Send(request);
			EngineHost.pendingWww.Add(this);
		}

		/// <summary>The request's address on the WWW_REDIRECT base: path and query kept.</summary>
		public static string Redirect(string url)
		{
			string target = Environment.GetEnvironmentVariable("WWW_REDIRECT");
			if (string.IsNullOrEmpty(target)) target = "http://127.0.0.1:8090";
			int host = url.IndexOf("://", StringComparison.Ordinal);
			int path = host < 0 ? 0 : url.IndexOf('/', host + 3);
			return target.TrimEnd('/') + (path < 0 ? "/" : url.Substring(path));
		}

		static async Task<(string, string)> Send(HttpRequestMessage request)
		{
			try
			{
				using (HttpResponseMessage response = await client.SendAsync(request).ConfigureAwait(false))
				{
					string body = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
					return response.IsSuccessStatusCode ? (body, null) : (body, (int)response.StatusCode + " " + response.ReasonPhrase);
				}
			}
			catch (Exception e)
			{
				return (string.Empty, e.GetBaseException().Message);
			}
		}

		internal void Poll()
		{
			if (isDone || !task.IsCompleted) return;
			(text, error) = task.Result;
			isDone = true;
		}

		internal static void WaitAll(IEnumerable<WWW> requests)
		{
			foreach (WWW w in requests) w.task.Wait(TimeSpan.FromSeconds(30));
		}

		public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }
	}
}
