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
		public WWW(string url, WWWForm form) : this(url, form.data, form.headers) {}
		public WWW(string url, byte[] postData, Hashtable headers) { m_Task = Task.Run(() => Fetch(url, postData, headers)); }

		public bool isDone { get { return m_Task.IsCompleted; } }
		public string error { get { return m_Error; } }
		public byte[] bytes { get { return m_Bytes; } }
		public string text { get { return Encoding.UTF8.GetString(m_Bytes); } }
		public Dictionary<string, string> responseHeaders { get { return m_Headers; } }		// upper-case names, as Unity 4
		public Texture2D texture { get { return ImageSize(m_Bytes); } }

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

		// a texture the size the PNG or JPEG header says (Unity gives an 8x8 one for other data)
		static Texture2D ImageSize(byte[] b)
		{
			if (b.Length >= 24 && b[0] == 0x89 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G')
				return new Texture2D(b[16] << 24 | b[17] << 16 | b[18] << 8 | b[19], b[20] << 24 | b[21] << 16 | b[22] << 8 | b[23]);
			if (b.Length >= 4 && b[0] == 0xFF && b[1] == 0xD8)
				for (int i = 2; i + 8 < b.Length;)
				{
					if (b[i] != 0xFF) return new Texture2D(8, 8);
					int m = b[i + 1];
					if (m == 0xFF) { i++; continue; }
					if (m >= 0xC0 && m <= 0xCF && m != 0xC4 && m != 0xC8 && m != 0xCC)
						return new Texture2D(b[i + 7] << 8 | b[i + 8], b[i + 5] << 8 | b[i + 6]);
					i += 2 + (b[i + 2] << 8 | b[i + 3]);
				}
			return new Texture2D(8, 8);
		}
	}
}
