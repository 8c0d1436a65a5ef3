// Plain stand-in for the Facebook SDK, a sign-in and social service that is not rebuilt. It keeps a
// small Graph in memory, loaded at FB.Init from a data file (FB.DataFile; the start command's
// --graph), and answers FacebookManager's calls from it at once. Each call is written to the log.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LitJson;
using UnityEngine;

namespace Facebook {
	public enum HttpMethod { GET, POST }
}

public class FBResult {
	public string Error, Text;
}

public static class FB {
	public static string DataFile = Path.Combine(AppContext.BaseDirectory, "graph.json");
	/// <summary>A query that the Graph refuses with an error, as for a missing permission; set by a test.</summary>
	public static string Refused;
	static JsonData user, friends;
	static List<JsonData> scores;
	static List<string> kept = new List<string>();
	public static bool IsLoggedIn { get; private set; }

	/// <summary>
	/// onHideUnity and authResponse are ignored, and onInitComplete runs before Init returns,
	/// whereas the SDK initializes asynchronously and calls back later.
	/// </summary>
	public static void Init(Action onInitComplete, Action<bool> onHideUnity, string authResponse) {
		JsonData graph = JsonMapper.ToObject(File.ReadAllText(DataFile));
		user = graph.ContainsKey("user") ? graph["user"] : null;
		friends = graph["friends"];
		scores = Enumerable.Range(0, graph["scores"].Count).Select(i => graph["scores"][i]).ToList();
		IsLoggedIn = false;
		onInitComplete();
	}

	/// <summary>
	/// The scope is only written to the log: no dialog asks for permissions, and login succeeds
	/// exactly when the data file has a user.
	/// </summary>
	public static void Login(string scope, Action<FBResult> callback) {
		IsLoggedIn = user != null;
		Answer("login " + scope, "{\"is_logged_in\":" + (IsLoggedIn ? "true" : "false") + "}", callback);
	}

	public static void API(string query, Facebook.HttpMethod method, Action<FBResult> callback, object formData = null) {
		Dictionary<string, string> form = formData as Dictionary<string, string>;
		string call = method + " " + query + (form == null ? "" : " " + string.Join(",", form.Select(f => f.Key + "=" + f.Value)));
		if (query == Refused) { Debug.Log("FB: " + call + " refused"); callback(new FBResult { Error = "refused", Text = "" }); return; }
		string answer = "{\"error\":\"unknown query\"}";
		if (query == "me?fields=name") answer = user.ToJson();
		else if (query == "me/invitable_friends") answer = "{\"data\":" + friends.ToJson() + "}";
		else if (query == "me/scores" && method == Facebook.HttpMethod.POST) {
			scores.RemoveAll(s => (string)s["user"]["id"] == (string)user["id"]);
			scores.Add(Entry((string)user["id"], (string)user["name"], int.Parse(form["score"])));
			answer = "true";
		}
		else if (query.EndsWith("/scores")) {
			string me = (string)user["id"];
			bool mine = query == me + "/scores";
			answer = Ranking(scores.Where(s => !mine || (string)s["user"]["id"] == me));
		}
		else if (method == Facebook.HttpMethod.POST) answer = Keep(call);
		Answer(call, answer, callback);
	}

	public static void Feed(string link, string linkName, string linkCaption, string linkDescription, string picture, Action<FBResult> callback) {
		string call = "feed " + link + " " + linkName + " " + linkCaption + " " + linkDescription + " " + picture;
		Answer(call, Keep(call), callback);
	}

	public static void AppRequest(string message, string[] to, Action<FBResult> callback, string title) {
		string call = "apprequest to " + string.Join(",", to) + ": " + title + ", " + message;
		Answer(call, Keep(call), callback);
	}

	static string Keep(string call) {
		kept.Add(call);
		return "{\"id\":\"" + kept.Count + "\"}";
	}

	static void Answer(string call, string answer, Action<FBResult> callback) {
		Debug.Log("FB: " + call + " -> " + answer);
		callback(new FBResult { Text = answer });
	}

	internal static JsonData Entry(string id, string name, int score) {
		JsonData entry = new JsonData(), who = new JsonData();
		who["id"] = id;
		who["name"] = name;
		entry["user"] = who;
		entry["score"] = score;
		return entry;
	}

	/// <summary>Score entries, highest first, as {"data":[{"user":{"id","name"},"score"}]}.</summary>
	internal static string Ranking(IEnumerable<JsonData> entries) {
		return "{\"data\":[" + string.Join(",", entries.OrderByDescending(e => (int)e["score"]).Select(e => e.ToJson())) + "]}";
	}
}
