// The start command: does the engine's part. It registers the scenes, loads the first one and reads
// commands from standard input, one a line (see README.md).
using System;
using System.Linq;
using UnityEngine;

public static class Program {
	public static void Main(string[] args) {
		// Rooted is true when "--rooted" appears anywhere among the arguments, and it must be set
		// before any scene loads.
		com.garvovan.checkrooted.Root.Rooted = args.Contains("--rooted");
		int graph = Array.IndexOf(args, "--graph");
		// The argument after "--graph" names the data file FB reads; if "--graph" is the last
		// argument, args[graph + 1] throws.
		if (graph >= 0) FB.DataFile = args[graph + 1];
		// Register resets the engine and fills its scene table, so it must run before the first
		// "load".
		Scenes.Register();
		Command("load " + Scenes.First);
		// Commands run until "quit" sets Engine.quit or standard input ends, when ReadLine gives
		// null.
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null) Command(line);
	}

	public static void Command(string line) {
		// Runs of spaces collapse, so "wait   0.5" gives two words, and a blank line gives none
		// and is skipped.
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return;
		switch (w[0]) {
			case "press": Engine.Press(); break;
			case "release": Engine.Release(); break;
			case "escape": Engine.Escape(); break;
			// The invariant culture keeps "0.5" a half on any machine locale; "wait" with no
			// number throws.
			case "wait": Engine.Run(float.Parse(w[1], System.Globalization.CultureInfo.InvariantCulture)); break;
			case "call":
				// Find takes a path such as "ListFriend/1/BtnFBInvite"; the remaining words go to
				// the method as string arguments.
				GameObject target = GameObject.Find(w[1]);
				if (target == null) Console.WriteLine("no active object " + w[1]);
				else target.SendMessage(w[2], w.Skip(3).ToArray<object>());
				// The frame runs whether or not the object was found.
				Engine.Step();
				break;
			case "load": Engine.Load(w[1]); Engine.Step(); break;
			case "show": Show(); break;
			case "quit": Engine.quit = true; break;
			default: Console.WriteLine("unknown command: " + line); break;
		}
	}

	static void Show() {
		Console.WriteLine("scene " + Engine.Scene + ", Score " + PlayerPrefs.GetInt("Score") + ", HighScore " + PlayerPrefs.GetInt("HighScore"));
		foreach (GameObject o in Engine.Objects) {
			string path = o.name;
			// Ancestor names are prefixed one by one, giving paths like "UI Root/Game/Player".
			for (Transform t = o.transform.parent; t != null; t = t.parent) path = t.name + "/" + path;
			AudioSource audio = o.GetComponent<AudioSource>();
			UISprite sprite = o.GetComponent<UISprite>();
			UILabel label = o.GetComponent<UILabel>();
			UIPanel panel = o.GetComponent<UIPanel>();
			UITexture texture = o.GetComponent<UITexture>();
			FacebookManager facebook = o.GetComponent<FacebookManager>();
			// A part is printed only when its component exists, and the fill only below 1, for
			// example "sprite bar fill 0.24".
			Console.WriteLine("  " + path + " " + o.transform.localPosition
				+ (audio != null && audio.isPlaying ? " playing " + audio.clip.name : "")
				+ (sprite != null ? " sprite " + sprite.spriteName + (sprite.fillAmount < 1 ? " fill " + sprite.fillAmount.ToString("0.00") : "") : "")
				+ (label != null ? " label \"" + label.text + "\"" : "")
				+ (panel != null ? " alpha " + panel.alpha.ToString("0.00") : "")
				+ (texture != null ? " uv.x " + texture.uvRect.x.ToString("0.00") : "")
				+ (facebook != null && facebook.listWorld != null ? " listWorld " + string.Join(", ", facebook.listWorld.data.Select(e => e.user.name + " " + e.score)) : ""));
		}
	}
}
