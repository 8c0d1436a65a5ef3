// The host's part of the game's scenes and prefabs: what the engine's scene files would hold, built as
// code, with blank placeholder sounds.
using UnityEngine;

public static class Scenes {
	public const string First = "Splash";

	public static void Register() {
		Engine.Reset();
		foreach (string s in new[] { "bg1", "bg2", "bg3", "jump_1", "jump_2", "jump_3", "jump_4", "jump_down" })
			Resources.Registered["Sound/" + s] = new AudioClip(s);
		Engine.Scenes[First] = Splash;
		Engine.Scenes["StartScene"] = StartScene;
		Engine.Scenes["GameScene"] = GameScene;
	}

	static GameObject Child(string name, GameObject parent) {
		GameObject o = new GameObject(name);
		if (parent != null) o.transform.parent = parent.transform;
		return o;
	}

	static void Splash() {
		Child("Splash", null).AddComponent<SplashScreen_Scripts>();
		GameObject sound = Child("SoundBG", null);
		sound.AddComponent<AudioSource>();
		sound.AddComponent<SoundBG_Scripts>();
	}

	static void StartScene() {
		GameObject manager = Child("StartSceneManager", null);
		manager.AddComponent<StartSceneManager_Scripts>();
		manager.AddComponent<DirectTap>();
		manager.AddComponent<GoogleAd_Scripts>();
		Child("GoogleAnalytics", null).AddComponent<GoogleAnalytics>();
	}

	static void GameScene() {
	}
}
