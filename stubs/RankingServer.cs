// Plain stand-in for the game's ranking server (FacebookManager.URL): HTTP on 127.0.0.1. It takes the
// JSON that FacebookManager.POSTData sends, keeps each user's best score and answers every user,
// highest first, in FacebookListPlayed's form.
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using LitJson;

public static class RankingServer {
	static Dictionary<string, JsonData> best = new Dictionary<string, JsonData>();
	static string url;

	/// <summary>Starts the server once, on a free port, and gives its address.</summary>
	public static string Start() {
		if (url != null) return url;
		TcpListener free = new TcpListener(IPAddress.Loopback, 0);
		free.Start();
		url = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port + "/";
		free.Stop();
		HttpListener listener = new HttpListener();
		listener.Prefixes.Add(url);
		listener.Start();
		new Thread(() => { while (true) Answer(listener.GetContext()); }) { IsBackground = true }.Start();
		return url;
	}

	static void Answer(HttpListenerContext context) {
		string reply;
		try {
			JsonData posted = JsonMapper.ToObject(new StreamReader(context.Request.InputStream).ReadToEnd());
			string id = (string)posted["userid"];
			int score = (int)posted["score"];
			if (!best.ContainsKey(id) || (int)best[id]["score"] < score) best[id] = FB.Entry(id, (string)posted["username"], score);
			reply = FB.Ranking(best.Values);
		} catch (System.Exception e) {
			context.Response.StatusCode = 400;
			reply = e.Message;
		}
		byte[] body = Encoding.UTF8.GetBytes(reply);
		context.Response.OutputStream.Write(body, 0, body.Length);
		context.Response.Close();
	}
}
