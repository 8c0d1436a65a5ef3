/*
 * Tests of the game scene's Facebook part. Each test boots, points FB.DataFile at a JSON graph,
 * optionally makes one graph path fail, seeds Score 4 and HighScore 5, loads GameScene and runs
 * 0.2 s. It then checks the log lines, the leaderboard rows and the invite list.
 * FacebookManager.Instance and PlayerPrefs are static, so every test sets them up again.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class FacebookTests {
	static FacebookManager Facebook { get { return FacebookManager.Instance; } }

	static void Game(string graph = "graph.json", string refused = null) {
		StartTests.Boot();
		// isInit is static and survives the last test, so it is cleared to make this test
		// initialise again.
		FacebookManager.isInit = false;
		FB.DataFile = Path.Combine(AppContext.BaseDirectory, graph);
		// A path named here fails, for example "me/scores"; null lets every path succeed.
		FB.Refused = refused;
		PlayerPrefs.SetInt("Score", 4);
		// HighScore 5 is the score posted to "me/scores", while Score 4 is the one the ranking
		// server receives.
		PlayerPrefs.SetInt("HighScore", 5);
		Program.Command("load GameScene");
		Engine.Run(0.2f);
	}

	static LoadDataItemRanking_Scripts[] Rows() {
		Transform board = GameObject.Find("LeaderBoard").transform;
		// Rows are returned in child order, which is the shown ranking order.
		return Enumerable.Range(0, board.childCount).Select(i => board.GetChild(i).GetComponent<LoadDataItemRanking_Scripts>()).ToArray();
	}

	[Fact]
	public void ConnectsLogsInGetsMyNameAndPostsTheHighScore() {
		Game();
		Assert.Equal("Ann Lee", Facebook.myFacebook.name);
		Assert.True(StartTests.Logged("FB: POST me/scores score=5"));
	}

	[Fact]
	public void ARefusedLoginIsLoggedAndNothingIsPosted() {
		Game("nouser.json");
		Assert.True(StartTests.Logged("INIT LOGIN FALSE"));
		Assert.False(StartTests.Logged("me/scores"));
	}

	[Fact]
	public void LeaderboardRowsShowRankLowerCasedNameAndScoreHighestFirstAndRestyleRankThree() {
		Game();
		string[] shown = Rows().Select(r => r.mRanking.text + " " + r.mNameItem.text + " " + r.mScoreItem.text + " " + r.mRanking.fontSize).ToArray();
		// Names come out lower-cased, highest score first, and only the rank-three row changes its
		// font size from 40 to 30.
		Assert.Equal(new[] { "1 bob ray 7 40", "2 ann lee 5 40", "3 di park 3 30" }, shown);
		Assert.True(GameObject.Find("LeaderBoard").GetComponent<UIGrid>().enabled);
	}

	[Fact]
	public void AFailedScorePostStillLoadsTheLeaderboard() {
		Game(refused: "me/scores");
		// With the post refused, the player's own row is absent; once the post succeeds, she
		// appears in score order between the other two.
		Assert.Equal(new[] { "bob ray", "di park" }, Rows().Select(r => r.mNameItem.text));
		FB.Refused = null;
		Program.Command("call Facebook PostScore");
		Assert.Equal(new[] { "bob ray", "ann lee", "di park" }, Rows().Select(r => r.mNameItem.text));
	}

	[Fact]
	public void TheScoreReachesTheRankingServerAndItsReplyIsKept() {
		Game();
		// User 1001 is the logged-in player, "Ann Lee".
		FacebookPlayed mine = Facebook.listWorld.data.Single(e => e.user.id == "1001");
		Assert.Equal("Ann Lee", mine.user.name);
		Assert.Equal(4, mine.score);
	}

	[Fact]
	public void TheInviteListHoldsOneRowPerFriendWithoutAScore() {
		Game();
		Assert.Equal("Cy Moss", GameObject.Find("ListFriend/0/LblFriendName").GetComponent<UILabel>().text);
		Assert.Equal("Ed Vance", GameObject.Find("ListFriend/1/LblFriendName").GetComponent<UILabel>().text);
		// Only the two friends without a score get rows, named 0 and 1.
		Assert.Null(GameObject.Find("ListFriend/2"));
	}

	[Fact]
	public void ARowInvitesItsFriend() {
		Game();
		Program.Command("call ListFriend/1/BtnFBInvite InviteNow");
		Assert.True(StartTests.Logged("FB: apprequest to 10150000000000005: Invite"));
	}

	[Fact]
	public void SharePostPhotoAndMyScoresReachFacebook() {
		Game();
		Facebook.ShareFacebook("http://x.test/l", "Name", "Caption", "Desc", "http://x.test/p.png");
		Facebook.PostMess("hello");
		Facebook.PostPhoto(new WWWForm());
		Facebook.GetMeScore();
		Assert.True(StartTests.Logged("FB: feed http://x.test/l Name Caption Desc http://x.test/p.png -> {\"id\""));
		Assert.True(StartTests.Logged("FB: POST me/feed message=hello -> {\"id\""));
		Assert.True(StartTests.Logged("FB: POST me/photos -> {\"id\""));
		Assert.True(StartTests.Logged("FB: GET 1001/scores -> {\"data\":[{\"user\":{\"id\":\"1001\""));
	}
}
