// Stands in for the Unity engine: WWW and WWWForm as real HTTP (and file://) requests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public sealed class WWWForm
	{
		readonly List<KeyValuePair<string, string>> m_Fields = new List<KeyValuePair<string, string>>();

		// a repeated name is sent again, as ASP.NET binds arrays
		public void AddField(string fieldName, string value) { m_Fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }

		public byte[] data
		{
			get { return Encoding.UTF8.GetBytes(string.Join("&", m_Fields.Select(f => WebUtility.UrlEncode(f.Key) + "=" + WebUtility.UrlEncode(f.Value)))); }
		}

		public Hashtable headers { get { return new Hashtable { { "Content-Type", "application/x-www-form-urlencoded" } }; } }
	}

	public sealed class WWW
	{
		static readonly HttpClient s_Http = new HttpClient(new SocketsHttpHandler { UseCookies = false });

		readonly Task m_Task;
		byte[] m_Bytes = new byte[0];
		string m_Error;
		Dictionary<string, string> m_Headers = new Dictionary<string, string>();

		public WWW(string url) : this(url, null, null) {}
		/// <summary>
		/// The request starts on a pool thread as soon as the object is made. Unlike Unity's WWW,
		/// there is no isDone or progress; code in this assembly waits for the result through Wait.
		/// </summary>
		public WWW(string url, byte[] postData, Hashtable headers) { m_Task = Task.Run(() => Fetch(url, postData, headers)); }

		public string error { get { return m_Error; } }
		public string text { get { return Encoding.UTF8.GetString(m_Bytes); } }
		public Dictionary<string, string> responseHeaders { get { return m_Headers; } }		// upper-case names, as Unity 4
		/// <summary>
		/// This always gives a new blank 8x8 texture, whatever the response held, while Unity's WWW
		/// decodes the downloaded image into the texture.
		/// </summary>
		public Texture2D texture { get { return new Texture2D(8, 8); } }

		internal void Wait() { m_Task.Wait(); }

		async Task Fetch(string url, byte[] postData, Hashtable headers)
		{
			try
			{
				if (url.StartsWith("file://"))
				{
					m_Bytes = File.ReadAllBytes(new Uri(url).LocalPath);
					return;
				}
				HttpRequestMessage req = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
				if (postData != null) req.Content = new ByteArrayContent(postData);
				if (headers != null)
					foreach (DictionaryEntry h in headers)
						if (h.Value != null && !req.Headers.TryAddWithoutValidation(h.Key.ToString(), h.Value.ToString()))
							req.Content?.Headers.TryAddWithoutValidation(h.Key.ToString(), h.Value.ToString());
				using (HttpResponseMessage res = await s_Http.SendAsync(req))
				{
					m_Bytes = await res.Content.ReadAsByteArrayAsync();
					Dictionary<string, string> head = new Dictionary<string, string>();
					head["STATUS"] = "HTTP/" + res.Version + " " + (int)res.StatusCode + " " + res.ReasonPhrase;
					foreach (KeyValuePair<string, IEnumerable<string>> h in res.Headers.Concat(res.Content.Headers))
						head[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
					m_Headers = head;
					if (!res.IsSuccessStatusCode) m_Error = (int)res.StatusCode + " " + res.ReasonPhrase;
				}
			}
			catch (Exception ex) { m_Error = ex.InnerException?.Message ?? ex.Message; }
		}
	}
}
