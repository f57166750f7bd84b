// Stand-in for UnityEngine's WWW and WWWForm: real HTTP (HttpClient) to hosts mapped in Simulation.HostMap; any other host fails at once.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	/// <summary>
	/// The constructor starts the request as a task, and error and bytes show its result only once
	/// that task has completed.
	/// </summary>
	public class WWW
	{
		static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
		readonly Task task;
		byte[] data = new byte[0];
		string err;
		Texture2D tex;


		public WWW(string url) : this(url, (byte[])null) { }
		public WWW(string url, WWWForm form) : this(url, form.data) { }
		public WWW(string url, byte[] postData)
		{
			Uri uri;
			string address;
			if (!Uri.TryCreate(url, UriKind.Absolute, out uri) || !Simulation.HostMap.TryGetValue(uri.Host, out address))
			{
				err = "Cannot resolve destination host";
				task = Task.CompletedTask;
				return;
			}
			task = Fetch("http://" + address + uri.PathAndQuery, postData);
			Simulation.requests.Add(this);
		}

		async Task Fetch(string target, byte[] postData)
		{
			try
			{
				HttpResponseMessage r;
				if (postData == null) r = await http.GetAsync(target);
				else
				{
					var content = new ByteArrayContent(postData);
					content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/x-www-form-urlencoded");
					r = await http.PostAsync(target, content);
				}
				data = await r.Content.ReadAsByteArrayAsync();
				if (!r.IsSuccessStatusCode) err = (int)r.StatusCode + " " + r.ReasonPhrase;
			}
			catch (Exception e) { err = e.Message; }
		}

		internal void Wait() { task.Wait(TimeSpan.FromSeconds(30)); }

		public bool isDone { get { return task.IsCompleted; } }
		public string error { get { return isDone ? err : null; } }
		public byte[] bytes { get { return isDone ? data : new byte[0]; } }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }
		public Texture2D texture
		{
			get
			{
				// Loaded once and cached, so later reads return the same Texture2D, where Unity
				// allocates a new one on each read.
				if (tex == null) { tex = new Texture2D(8, 8); tex.LoadImage(bytes); }
				return tex;
			}
		}
	}

	public class WWWForm
	{
		readonly StringBuilder sb = new StringBuilder();
		public void AddField(string fieldName, string value)
		{
			if (sb.Length > 0) sb.Append('&');
			sb.Append(WebUtility.UrlEncode(fieldName)).Append('=').Append(WebUtility.UrlEncode(value));
		}
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
		public byte[] data { get { return Encoding.UTF8.GetBytes(sb.ToString()); } }
	}
}
