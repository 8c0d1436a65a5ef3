/*
 * Each part of a friend row picks its job from its own GameObject name. It finds its friend by
 * parsing the parent's name as an index into MenuManager's ListFriendFB.
 */
using UnityEngine;
using System.Collections;

public class LoadDataItems_Scripts : MonoBehaviour {
	private MenuManager_Scripts mMenuManager;
	// Use this for initialization
	private string mIDUser = "";
	void Start () {
		mMenuManager = GameObject.Find("MenuManager").GetComponent<MenuManager_Scripts>();
		// The parent must be named with a numeric index such as "0", otherwise int.Parse throws.
		if(gameObject.name == "Avatar"){
			StartCoroutine(LoadImage());
		}else if(gameObject.name == "BtnFBInvite"){
			Debug.Log(mMenuManager.ListFriendFB[int.Parse(transform.parent.name)].ID);
			mIDUser = mMenuManager.ListFriendFB[int.Parse(transform.parent.name)].ID;
		}else if(gameObject.name == "LblFriendName"){
			GetComponent<UILabel>().text = mMenuManager.ListFriendFB[int.Parse(transform.parent.name)].Name;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	private IEnumerator LoadImage(){
		Debug.Log(transform.parent.name);
		string url = mMenuManager.ListFriendFB[int.Parse(transform.parent.name)].Avatar;
		WWW t_load = new WWW(url);
		yield return t_load;
		GetComponent<UITexture>().mainTexture = t_load.texture;
	}
	/// <summary>
	/// mIDUser is only set on the BtnFBInvite object. On the other objects it stays empty.
	/// </summary>
	public void InviteNow(){
		mMenuManager.InviteFriend(mIDUser);
	}
}
