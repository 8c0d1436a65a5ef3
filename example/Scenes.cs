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
		Engine.Scenes["PathTest"] = () => Child("PathObject", null).AddComponent<PathTest_Scripts>();
		Resources.Registered["Prefabs/Building"] = GameObject.Prefab("Building", () => Building(null));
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

	static T Sprite<T>(string name, GameObject parent, string sprite) where T : MonoBehaviour, new() {
		GameObject o = Child(name, parent);
		o.AddComponent<UISprite>().spriteName = sprite;
		return o.AddComponent<T>();
	}

	// A tower: its roof is the box that the player lands on, 100 above its position.
	static GameObject Building(GameObject parent) {
		PlatformManager_Scripts building = Sprite<PlatformManager_Scripts>("Building", parent, "building");
		building.gameObject.box = new Rect(-50, 70, 100, 30);
		return building.gameObject;
	}

	static void GameScene() {
		GameObject root = Child("UI Root", null), game = Child("Game", root);
		UITexture background = Child("Background", game).AddComponent<UITexture>();
		UITexture city = Child("City", game).AddComponent<UITexture>();
		GameObject crack = Child("Crack", game);
		crack.AddComponent<UISprite>().spriteName = "crack";
		crack.SetActive(false);
		Building(Child("Buildings", game)).transform.localPosition = new Vector3(-150, 0, 0);
		Player_Scripts player = Sprite<Player_Scripts>("Player", game, "gam_stand");
		player.mainTexture = background;
		player.mainTextureCity = city;
		player.mCrack = crack;
		player.gameObject.box = new Rect(-30, -30, 60, 60);
		player.transform.localPosition = new Vector3(-150, 130, 0);
		GameObject bar = Child("Bar", game);
		bar.AddComponent<UIPanel>().alpha = 0;
		Sprite<ProgressBar_Scripts>("Foreground", bar, "bar").GetComponent<UISprite>().fillAmount = 0;
		GameObject scripts = Child("Scripts", game);
		scripts.AddComponent<GameManager_Scripts>();
		scripts.AddComponent<TouchManager_Scripts>();
	}
}
