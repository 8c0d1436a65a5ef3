using UnityEngine;
using System.Collections;

public class ListFriendCreate_Scripts : MonoBehaviour {
	private MenuManager_Scripts mMenuManager;
	// Use this for initialization
	private int countFriend = 0;
	private SpringPanel mSpringPanel;
	void Start () {
		mMenuManager = GameObject.Find("MenuManager").GetComponent<MenuManager_Scripts>();
		mSpringPanel = transform.parent.parent.GetComponent<SpringPanel>();
	}
	
	// Update is called once per frame
	void Update () {
		// A rebuild starts whenever the friend count differs from the count at the last build.
		if(countFriend != mMenuManager.ListFriendFB.Count){
			StartCoroutine(LoadFriend());
		}
	
	}
	private IEnumerator LoadFriend(){
		// Old rows are destroyed, so each rebuild leaves only the new rows in the hierarchy.
		for(int i = 0;i<transform.childCount;i++){
			Destroy(transform.GetChild(i).gameObject);
		}
		countFriend = mMenuManager.ListFriendFB.Count;
		GameObject friend = Resources.Load("Prefabs/Menu/RowFriend") as GameObject;
		for(int i = 0;i<mMenuManager.ListFriendFB.Count;i++){
			GameObject friendInstall = Instantiate(friend) as GameObject;
			// The row name is its index; child scripts parse it to find their friend entry.
			friendInstall.name = i + "";
			friendInstall.transform.parent = transform;
			friendInstall.transform.localScale = new Vector3(1,1,1);
			// Rows stack 120 units apart from -10: row 0 at -10, row 1 at -130, row 2 at -250.
			friendInstall.transform.localPosition = new Vector3(0,-10 + i*-120,0);
		
		}
		
		// The SpringPanel is activated one frame later, after the new rows are in place.
		yield return new WaitForEndOfFrame();
		Debug.Log("Spring now");
		mSpringPanel.gameObject.SetActive(true);
	}
}
