// Stand-in for the game's HTTP server: answers GETs on 127.0.0.1 from a replies JSON, DES-encrypted as the client expects.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class GameServer : IDisposable
{
	public record Request(string Path, Dictionary<string, string> Query);

	private readonly HttpListener listener = new HttpListener();
	private readonly JObject replies;
	private readonly List<Request> requests = new List<Request>();
	private readonly byte[] key;

	public string Address { get; }

	public IReadOnlyList<Request> Requests
	{
		get { lock (requests) return requests.ToArray(); }
	}

	public GameServer(string repliesFile) : this(JObject.Parse(File.ReadAllText(repliesFile))) { }

	public GameServer(JObject replies)
	{
		this.replies = replies;
		foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources/plug/config/des.txt")))
			if (line.Trim().StartsWith("secKey="))
				key = Encoding.ASCII.GetBytes(line.Trim().Substring(7));
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		Address = "http://127.0.0.1:" + port;
		listener.Prefixes.Add(Address + "/");
		listener.Start();
		new Thread(Loop) { IsBackground = true }.Start();
	}

	public void SetReply(string path, JToken reply)
	{
		lock (replies)
		{
			if (reply == null)
				replies.Remove(path);
			else
				replies[path] = reply;
		}
	}

	private void Loop()
	{
		while (true)
		{
			HttpListenerContext ctx;
			try { ctx = listener.GetContext(); }
			catch (Exception) { return; }
			try { Answer(ctx); }
			catch (Exception e) { Console.WriteLine("server: error " + e.Message); }
		}
	}

	private void Answer(HttpListenerContext ctx)
	{
		string raw = ctx.Request.RawUrl;
		int q = raw.IndexOf('?');
		string path = q < 0 ? raw : raw.Substring(0, q);
		Dictionary<string, string> query = new Dictionary<string, string>();
		List<string> shown = new List<string>();
		if (q >= 0)
		{
			foreach (string pair in raw.Substring(q + 1).Split('&', StringSplitOptions.RemoveEmptyEntries))
			{
				int eq = pair.IndexOf('=');
				string name = Uri.UnescapeDataString(eq < 0 ? pair : pair.Substring(0, eq));
				string value = eq < 0 ? "" : Uri.UnescapeDataString(pair.Substring(eq + 1));
				query[name] = value;
				shown.Add(name + "=" + value);
			}
		}
		Console.WriteLine("server: GET " + path + (shown.Count > 0 ? "?" + string.Join("&", shown) : ""));
		lock (requests)
			requests.Add(new Request(path, query));
		JToken reply;
		lock (replies)
			reply = replies[path]?.DeepClone();
		string type = "text/plain; charset=utf-8", text;
		if (reply == null)
		{
			ctx.Response.StatusCode = 404;
			text = "not found";
		}
		else if (reply.Type == JTokenType.String && path.EndsWith(".html"))
		{
			type = "text/html; charset=utf-8";
			text = (string)reply;
		}
		else
		{
			using (DES des = DES.Create())
			{
				des.Key = key;
				text = Convert.ToBase64String(des.EncryptCbc(Encoding.UTF8.GetBytes(reply.ToString(Formatting.None)), key));
			}
		}
		byte[] body = Encoding.UTF8.GetBytes(text);
		ctx.Response.ContentType = type;
		ctx.Response.ContentLength64 = body.Length;
		ctx.Response.OutputStream.Write(body, 0, body.Length);
		ctx.Response.Close();
	}

	public void Dispose()
	{
		try { listener.Stop(); listener.Close(); }
		catch (Exception) { }
	}
}
