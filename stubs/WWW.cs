// Stand-in for the Unity engine (UnityEngine): WWW and WWWForm doing real HTTP with
// System.Net.Http in the background; WWW.Redirect (env UNITY_WWW_REDIRECT) sends every
// request to another scheme://host:port, keeping path and query.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(60) };

		/// <summary>When set (e.g. "http://127.0.0.1:8090"), replaces scheme, host and port of every URL.</summary>
		public static string Redirect = Environment.GetEnvironmentVariable("UNITY_WWW_REDIRECT");

		readonly string originalUrl;
		volatile bool done;
		byte[] body = new byte[0];
		string errorText;

		/// <summary>GET request.</summary>
		public WWW(string url) : this(url, (WWWForm)null) { }

		/// <summary>POST of the form as application/x-www-form-urlencoded (GET when form is null).</summary>
		public WWW(string url, WWWForm form)
		{
			originalUrl = url;
			Task.Run(() => Fetch(url, form));
		}

		public bool isDone { get { return done; } }

		/// <summary>Null on success; otherwise what went wrong (e.g. "404 Not Found").</summary>
		public string error { get { return done ? errorText : null; } }

		public byte[] bytes { get { return done ? body : new byte[0]; } }

		public string text { get { return done ? Encoding.UTF8.GetString(body) : ""; } }

		/// <summary>Puts the downloaded image into tex (which takes the image's size).</summary>
		public void LoadImageIntoTexture(Texture2D tex)
		{
			if (tex == null) return;
			if (!done)
			{
				Debug.LogError("WWW: LoadImageIntoTexture before the download finished: " + originalUrl);
				return;
			}
			tex.LoadImage(body);
		}

		/// <summary>The address a request really goes to, after WWW.Redirect.</summary>
		internal static string Redirected(string url)
		{
			string redirect = Redirect;
			if (string.IsNullOrEmpty(redirect)) return url;
			var target = new Uri(redirect);
			var builder = new UriBuilder(new Uri(url));
			builder.Scheme = target.Scheme;
			builder.Host = target.Host;
			builder.Port = target.Port;
			return builder.Uri.AbsoluteUri;
		}

		async Task Fetch(string url, WWWForm form)
		{
			try
			{
				string target = Redirected(url);
				HttpResponseMessage response;
				if (form == null)
					response = await client.GetAsync(target).ConfigureAwait(false);
				else
					response = await client.PostAsync(target, new FormUrlEncodedContent(form.fields)).ConfigureAwait(false);
				using (response)
				{
					body = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
					if (!response.IsSuccessStatusCode)
						errorText = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			}
			catch (Exception e)
			{
				Exception inner = e;
				while (inner.InnerException != null) inner = inner.InnerException;
				errorText = inner.Message;
				body = new byte[0];
			}
			finally
			{
				done = true;
			}
		}
	}

	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value)
		{
			fields.Add(new KeyValuePair<string, string>(fieldName, value ?? ""));
		}

		public void AddField(string fieldName, int i)
		{
			AddField(fieldName, i.ToString(System.Globalization.CultureInfo.InvariantCulture));
		}
	}
}
