// Stand-in for Unity's WWW and WWWForm: real HTTP (to the local game server stand-in), sent at construction, done when the answer is in.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient(new SocketsHttpHandler { UseCookies = false, AllowAutoRedirect = true }) { Timeout = TimeSpan.FromSeconds(30) };

		public string url { get; }
		public bool isDone { get; private set; }
		public string error { get; private set; }
		public byte[] bytes { get; private set; } = new byte[0];
		public string text => Encoding.UTF8.GetString(bytes);
		public Dictionary<string, string> responseHeaders { get; } = new Dictionary<string, string>();
		public float progress => isDone ? 1f : 0f;

		public WWW(string url) : this(url, null, null) { }
		public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }
		public WWW(string url, byte[] postData) : this(url, postData, null) { }
		/// <summary>
		/// Unlike Unity's WWW, which runs in the background, the request is sent and read in full
		/// here before the constructor returns, so isDone is already true and progress already 1.
		/// </summary>
		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			this.url = url;
			try
			{
				var req = new HttpRequestMessage(postData != null ? HttpMethod.Post : HttpMethod.Get, url);
				if (postData != null)
				{
					req.Content = new ByteArrayContent(postData);
					req.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
				}
				if (headers != null)
					foreach (var h in headers)
					{
						if (h.Key.StartsWith("Content-", StringComparison.OrdinalIgnoreCase) && req.Content != null)
						{
							req.Content.Headers.Remove(h.Key);
							req.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
						}
						else req.Headers.TryAddWithoutValidation(h.Key, h.Value);
					}
				using var res = client.Send(req);
				using (var ms = new MemoryStream()) { res.Content.ReadAsStream().CopyTo(ms); bytes = ms.ToArray(); }
				responseHeaders["STATUS"] = "HTTP/" + res.Version + " " + (int)res.StatusCode + " " + res.ReasonPhrase;
				foreach (var h in res.Headers.Concat(res.Content.Headers))
					responseHeaders[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
				if ((int)res.StatusCode >= 400) error = (int)res.StatusCode + " " + res.ReasonPhrase;
			}
			catch (Exception e) { error = e.InnerException?.Message ?? e.Message; }
			isDone = true;
		}

		public void Dispose() { }
	}

	public class WWWForm
	{
		readonly List<(string name, byte[] data, string file, string mime)> fields = new List<(string, byte[], string, string)>();
		readonly string boundary = "----blank" + Guid.NewGuid().ToString("N");

		public void AddField(string fieldName, string value) => fields.Add((fieldName, Encoding.UTF8.GetBytes(value ?? ""), null, null));
		public void AddField(string fieldName, int i) => AddField(fieldName, i.ToString());
		public void AddBinaryData(string fieldName, byte[] contents, string fileName = null, string mimeType = null) =>
			fields.Add((fieldName, contents, fileName ?? "file.dat", mimeType ?? "application/octet-stream"));

		bool Multipart => fields.Any(f => f.file != null);

		public Dictionary<string, string> headers => new Dictionary<string, string>
		{
			["Content-Type"] = Multipart ? "multipart/form-data; boundary=\"" + boundary + "\"" : "application/x-www-form-urlencoded"
		};

		public byte[] data
		{
			get
			{
				if (!Multipart)
					return Encoding.UTF8.GetBytes(string.Join("&", fields.Select(f => Uri.EscapeDataString(f.name) + "=" + Uri.EscapeDataString(Encoding.UTF8.GetString(f.data)))));
				var ms = new MemoryStream();
				void W(string s) { var b = Encoding.UTF8.GetBytes(s); ms.Write(b, 0, b.Length); }
				foreach (var f in fields)
				{
					W("--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + f.name + "\"");
					W(f.file != null ? "; filename=\"" + f.file + "\"\r\nContent-Type: " + f.mime + "\r\n\r\n" : "\r\n\r\n");
					ms.Write(f.data, 0, f.data.Length);
					W("\r\n");
				}
				W("--" + boundary + "--\r\n");
				return ms.ToArray();
			}
		}
	}
}
