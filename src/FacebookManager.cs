/*
 * Runs a Facebook login and score flow: on enable it initializes the SDK once, logs in if needed,
 * reads the user's name, posts the saved high score, then loads the app's score list into the
 * leaderboard and the invitable-friends list. Every Graph request sets apiQuery and then routes
 * its reply through the single Callback. Callback works out what the reply is by comparing
 * apiQuery, so a reply is read against whichever query was set last. A successful score post also
 * sends the user's id, name and score as JSON to URL and stores the returned list in listWorld.
 */
using UnityEngine;
using System.Collections;
using Facebook;
using System;
using System.Collections.Generic;
using LitJson;

public class FacebookManager : MonoBehaviour {
	public static FacebookManager Instance;
	public string appID = "YOUR_FACEBOOK_APP_ID";
	private string apiQuery;
	public string URL;
	private bool logined;
	/// <summary>
	/// Static, so it outlives this component and later enables skip FB.Init.
	/// </summary>
	public static bool isInit;
	private void Awake(){
		Instance = this;
	}
	// Use this for initialization
	void Start () {
	}
	public FacebookListFriend listFriend;
	public FacebookListPlayed listPlayed;
	public FacebookListPlayed listWorld;
	public FacebookFriend myFacebook;
	public LeaderBoard_Scripts mLeaderBoard;
	private void CallFBInit()
	{
		FB.Init(OnInitComplete, OnHideUnity, null);
	}
	private void OnEnable()
	{
		// Once initialized, re-enabling goes straight to posting the score, or to login if the
		// session is gone.
		if(!isInit){
			CallFBInit();
		}else{
			if(FB.IsLoggedIn){
				PostScore();
			}else{
				CallFBLogin();
			}
		}
	}
	private void OnInitComplete()
	{
		Debug.Log("FB.Init completed: Is user logged in? " + FB.IsLoggedIn);
		isInit = true;
		// Login's result reaches LoginCallback, which fetches the name and then posts the score.
		if(!FB.IsLoggedIn){
			CallFBLogin();
		}
		if(FB.IsLoggedIn){
			PostScore();
		}
	}
	private void OnHideUnity(bool isGameShown)
	{
		Debug.Log("Is game showing? " + isGameShown);
	}
	
	public void CallFBLogin()
	{
		logined = true;
		// If the SDK is not initialized, init runs first and its completion calls login again.
		if(isInit && !FB.IsLoggedIn){
			FB.Login("email,publish_actions,user_friends", LoginCallback);
		}else{
			CallFBInit();
		}
	}
	private void GetListFriend(){
		apiQuery = "me/invitable_friends";
		FB.API(apiQuery, Facebook.HttpMethod.GET, Callback);
	}
	public void PostPhoto(WWWForm wwwForm)
	{
		apiQuery = "me/photos";
		FB.API(apiQuery, Facebook.HttpMethod.POST, Callback,wwwForm);
	}
	public void PostMess(string mess)
	{
		apiQuery = "me/feed";
		var query = new Dictionary<string, string>();
		query.Add("message",mess);
		FB.API(apiQuery, Facebook.HttpMethod.POST, Callback,query);
	}
	public void PostScore(){
		var query = new Dictionary<string, string>();
		// PlayerPrefs.GetInt returns 0 when no high score is stored.
		query.Add("score",PlayerPrefs.GetInt("HighScore").ToString());
		apiQuery = "me/scores";
		FB.API(apiQuery, Facebook.HttpMethod.POST, Callback,query);
	}
	public void ShareFacebook(string sharelink, string linkname, string linkcaption, string description, string linkImage)
	{
		
		apiQuery = "me/feed";
		FB.Feed(link: sharelink, linkName: linkname, linkCaption: linkcaption, linkDescription: description, picture: linkImage, callback: Callback);
	}
	public void GetLeaderBoard(string appid){
		// Callback only recognizes this reply when appid equals appID, because it compares against
		// appID+"/scores".
		apiQuery = appid+"/scores";
		FB.API(apiQuery,Facebook.HttpMethod.GET,Callback);
	}
	public void GetMeScore(){
		// Needs myFacebook, which is filled by GetMyInfo's reply.
		apiQuery = myFacebook.id+"/scores";
		FB.API(apiQuery,Facebook.HttpMethod.GET,Callback);
	}
	public void InviteFriend(string friendID, string message,string title){
		apiQuery = "/apprequests";
		FB.AppRequest(
			message: message,
			to: friendID.Split(','),
			callback: Callback,
			title:title
		);
	}
	/// <summary>
	/// Removes from listFriend every friend whose id appears in listPlayed. For example, played A,B
	/// and friends A,C leave C. When Find matches nothing, Remove gets null and the list is
	/// unchanged.
	/// </summary>
	public void FilterFriend(){
		for(int i = 0;i<listPlayed.data.Count;i++){
			listFriend.data.Remove(listFriend.data.Find(x=>x.id == listPlayed.data[i].user.id));
		}
	}
	public void GetMyInfo()
	{
		apiQuery = "me?fields=name";
		FB.API(apiQuery, Facebook.HttpMethod.GET,Callback);
	}
	#region "EVENT FB"
	private void Callback(FBResult result){
		// A failed score post still goes on to load the leaderboard. Other errors end the chain
		// here.
		if(!string.IsNullOrEmpty(result.Error)){
			if(apiQuery == "me/scores"){
				GetLeaderBoard(appID);
			}
			return;
		}else{
			// The Contains checks come before the exact matches, so any picture or feed query is
			// caught first.
			if(apiQuery.Contains("/picture")){
				return;
			}else if(apiQuery == "me/invitable_friends"){
				listFriend = JsonMapper.ToObject<FacebookListFriend>(result.Text);
				FilterFriend();
			}else if(apiQuery.Contains("/feed")){
			}else if(apiQuery == appID+"/scores"){
				// The leaderboard reply draws the rows, then asks for invitable friends, which
				// FilterFriend narrows to those not on the board.
				listPlayed = JsonMapper.ToObject<FacebookListPlayed>(result.Text);
				mLeaderBoard.CreateItem(listPlayed);
				GetListFriend();
			}else if(apiQuery == "me?fields=name"){
				myFacebook = JsonMapper.ToObject<FacebookFriend>(result.Text);
				// A successful post leads to POSTMyInfo(1) and the leaderboard request.
				PostScore();
			}else if(apiQuery == "me/scores"){
				POSTMyInfo(1);
				GetLeaderBoard(appID);
			}else if(apiQuery == myFacebook.id+"/scores"){
				
			}
		}
	}
	private void LoginCallback(FBResult result){
		// Login counts as failed when an error is set or the reply text contains "false".
		if(result.Error != null || result.Text.Contains("false")){
			Debug.Log("INIT LOGIN FALSE");
			return;
		}else{
			GetMyInfo();
		}
	}
	#endregion 
	//EVENT POST SCORE
	public void POSTMyInfo(int type){
		StartCoroutine(POSTData(type));
	}
	private IEnumerator POSTData(int type){
		// The score sent here is read from the "Score" key, not "HighScore". The login field
		// carries type.
		string jsonString = "{ \"userid\":\""+myFacebook.id+"\",\"username\":\""+myFacebook.name+"\",\"uri\":\"\",\"score\":"+PlayerPrefs.GetInt("Score").ToString()+",\"login\":"+type+",\"game\":1}";
		System.Text.UTF8Encoding encoding = new System.Text.UTF8Encoding();
		Hashtable postHeader = new Hashtable();
		postHeader.Add("Content-Type", "text/json");
		
		// Passing post data makes WWW send a POST with these headers.
		WWW request = new WWW(URL, encoding.GetBytes(jsonString), postHeader);
		
		yield return request;
		
		if (request.error != null)
		{
		}
		else
		{
			// On success the server's reply becomes listWorld. On error nothing changes.
			listWorld = JsonMapper.ToObject<FacebookListPlayed>(request.text);
		}
	}
}
