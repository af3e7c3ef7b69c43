// Stand-in for the engine (UnityEngine): WWW and WWWForm — real HTTP through HttpClient, started on construction.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWWForm
	{
		readonly List<string> fields = new List<string>();

		public void AddField(string fieldName, string value) { fields.Add(WWW.EscapeURL(fieldName) + "=" + WWW.EscapeURL(value)); }
		public void AddField(string fieldName, int i) => AddField(fieldName, i.ToString());

		internal byte[] data => Encoding.UTF8.GetBytes(string.Join("&", fields));
		internal Dictionary<string, string> headers => new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } };
	}

	public class WWW : CustomYieldInstruction
	{
		/// <summary>
		/// Requests give up after 30 s with the error "Request timeout" in this stub; Unity's WWW
		/// has no timeout of its own.
		/// </summary>
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
		static readonly List<Task> inFlight = new List<Task>();

		volatile bool done;
		byte[] body = new byte[0];
		string err;

		public WWW(string url) : this(url, (byte[])null, null) { }
		public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }

		WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			var request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
			if (postData != null)
			{
				request.Content = new ByteArrayContent(postData);
				if (headers != null)
					foreach (var h in headers)
						if (!request.Headers.TryAddWithoutValidation(h.Key, h.Value)) request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
			}
			lock (inFlight) inFlight.Add(Task.Run(() => Send(request)));
		}

		// The network runs on the wall clock: a frame with requests in flight lasts up to its real time.
		internal static void WaitInFlight(float seconds)
		{
			Task[] tasks;
			lock (inFlight) { inFlight.RemoveAll(t => t.IsCompleted); tasks = inFlight.ToArray(); }
			if (tasks.Length > 0) Task.WaitAll(tasks, TimeSpan.FromSeconds(seconds));
		}

		async Task Send(HttpRequestMessage request)
		{
			try
			{
				using HttpResponseMessage response = await client.SendAsync(request);
				body = await response.Content.ReadAsByteArrayAsync();
				if (!response.IsSuccessStatusCode) err = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (TaskCanceledException) { err = "Request timeout"; }
			catch (Exception e) { err = e.Message; }
			finally { done = true; }
		}

		public bool isDone => done;
		public string error => done ? err : null;
		public string text => done ? Encoding.UTF8.GetString(body) : "";
		public override bool keepWaiting => !done;

		public static string EscapeURL(string s) => WebUtility.UrlEncode(s);
	}
}
