// The host's part of the game's scenes and prefabs: what the engine's scene files would hold, built as
// code, with blank placeholder sounds.
using UnityEngine;

public static class Scenes {
	public const string First = "Splash";

	/// <summary>
	/// Each call starts from Engine.Reset, so the tests can register again in every test without
	/// objects left over.
	/// </summary>
	public static void Register() {
		Engine.Reset();
		// Clips are keyed "Sound/<name>", the paths the game loads its music and jump sounds from.
		foreach (string s in new[] { "bg1", "bg2", "bg3", "jump_1", "jump_2", "jump_3", "jump_4", "jump_down" })
			Resources.Registered["Sound/" + s] = new AudioClip(s);
		// A scene is a builder delegate under its name; "load <name>" runs it to create the
		// scene's objects.
		Engine.Scenes[First] = Splash;
		Engine.Scenes["StartScene"] = StartScene;
		Engine.Scenes["GameScene"] = GameScene;
		Engine.Scenes["PathTest"] = () => Child("PathObject", null).AddComponent<PathTest_Scripts>();
		// Prefabs are factories, so each instantiation builds a fresh parentless tower, ranking
		// row or friend row.
		Resources.Registered["Prefabs/Building"] = GameObject.Prefab("Building", () => Building(null));
		Resources.Registered["Prefabs/Menu/ItemRanking"] = GameObject.Prefab("ItemRanking", ItemRanking);
		Resources.Registered["Prefabs/Menu/RowFriend"] = GameObject.Prefab("RowFriend", RowFriend);
	}

	static GameObject Child(string name, GameObject parent) {
		GameObject o = new GameObject(name);
		// A null parent leaves the object at the root.
		if (parent != null) o.transform.parent = parent.transform;
		return o;
	}

	static void Splash() {
		Child("Splash", null).AddComponent<SplashScreen_Scripts>();
		// SoundBG sits at the root next to the splash script; the tests find it still playing
		// after the start scene loads.
		GameObject sound = Child("SoundBG", null);
		sound.AddComponent<AudioSource>();
		sound.AddComponent<SoundBG_Scripts>();
	}

	static void StartScene() {
		// All three start-screen scripts share one object, so "call StartSceneManager
		// GotoGameScene" reaches the manager.
		GameObject manager = Child("StartSceneManager", null);
		manager.AddComponent<StartSceneManager_Scripts>();
		manager.AddComponent<DirectTap>();
		manager.AddComponent<GoogleAd_Scripts>();
		Child("GoogleAnalytics", null).AddComponent<GoogleAnalytics>();
	}

	static UILabel Label(string name, GameObject parent) {
		return Child(name, parent).AddComponent<UILabel>();
	}

	static GameObject ItemRanking() {
		GameObject item = Child("ItemRanking", null);
		LoadDataItemRanking_Scripts row = item.AddComponent<LoadDataItemRanking_Scripts>();
		row.mRanking = Label("Rank", item);
		// Forty is the size the leaderboard tests expect on ranks one and two; the third row is
		// restyled to 30.
		row.mRanking.fontSize = 40;
		row.mNameItem = Label("Name", item);
		row.mScoreItem = Label("Score", item);
		row.mAva = Child("Avatar", item).AddComponent<UITexture>();
		return item;
	}

	static GameObject RowFriend() {
		// Rows are looked up by paths such as "ListFriend/0/LblFriendName", so these child names
		// must stay.
		GameObject row = Child("RowFriend", null), avatar = Child("Avatar", row);
		avatar.AddComponent<UITexture>();
		avatar.AddComponent<LoadDataItems_Scripts>();
		Child("BtnFBInvite", row).AddComponent<LoadDataItems_Scripts>();
		Label("LblFriendName", row).gameObject.AddComponent<LoadDataItems_Scripts>();
		return row;
	}

	/// <summary>
	/// The object gets a UISprite with the given sprite name before T is added; callers reach the
	/// object through the returned script's gameObject.
	/// </summary>
	static T Sprite<T>(string name, GameObject parent, string sprite) where T : MonoBehaviour, new() {
		GameObject o = Child(name, parent);
		o.AddComponent<UISprite>().spriteName = sprite;
		return o.AddComponent<T>();
	}

	// A tower: its roof is the box that the player lands on, 100 above its position.
	static GameObject Building(GameObject parent) {
		PlatformManager_Scripts building = Sprite<PlatformManager_Scripts>("Building", parent, "building");
		// The box spans x from -100 to 100 and y from 70 to 100, so the roof's top edge is at 100.
		building.gameObject.box = new Rect(-100, 70, 200, 30);
		return building.gameObject;
	}

	static void GameScene() {
		GameObject root = Child("UI Root", null), game = Child("Game", root);
		UITexture background = Child("Background", game).AddComponent<UITexture>();
		UITexture city = Child("City", game).AddComponent<UITexture>();
		GameObject crack = Child("Crack", game);
		crack.AddComponent<UISprite>().spriteName = "crack";
		// The crack stays hidden until a crash; the miss test expects it active afterwards.
		crack.SetActive(false);
		// The first tower stands at x -150, y 0, so its roof top is at y 100.
		Building(Child("Buildings", game)).transform.localPosition = new Vector3(-150, 0, 0);
		Player_Scripts player = Sprite<Player_Scripts>("Player", game, "gam_stand");
		player.mainTexture = background;
		player.mainTextureCity = city;
		player.mCrack = crack;
		// With a box from -30 to 30 and the player at y 130, the player's bottom edge is at 100,
		// on the first roof.
		player.gameObject.box = new Rect(-30, -30, 60, 60);
		player.transform.localPosition = new Vector3(-150, 130, 0);
		GameObject bar = Child("Bar", game);
		// The bar's panel starts transparent and empty; the tests see alpha 1 while charging.
		bar.AddComponent<UIPanel>().alpha = 0;
		Sprite<ProgressBar_Scripts>("Foreground", bar, "bar").GetComponent<UISprite>().fillAmount = 0;
		GameObject scripts = Child("Scripts", game);
		scripts.AddComponent<GameManager_Scripts>();
		scripts.AddComponent<TouchManager_Scripts>();
		GameObject ranking = Child("Scroll", Child("RankingPanel", game));
		ranking.AddComponent<UIPanel>();
		GameObject board = Child("LeaderBoard", ranking);
		// The grid starts disabled; the leaderboard test expects it enabled once the rows are
		// loaded.
		board.AddComponent<UIGrid>().enabled = false;
		LeaderBoard_Scripts leaderBoard = board.AddComponent<LeaderBoard_Scripts>();
		Child("MenuManager", game).AddComponent<MenuManager_Scripts>();
		GameObject friends = Child("FriendPanel", game);
		friends.AddComponent<SpringPanel>();
		Child("ListFriend", Child("Scroll", friends)).AddComponent<ListFriendCreate_Scripts>();
		FacebookManager facebook = Child("Facebook", game).AddComponent<FacebookManager>();
		// The URL comes from RankingServer.Start, and the tests read the server's reply back from
		// listWorld.
		facebook.URL = RankingServer.Start();
		facebook.mLeaderBoard = leaderBoard;
	}
}
