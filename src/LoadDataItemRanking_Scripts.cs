/*
 * Fills one leaderboard row: setters write the name, score and rank labels, and loadAva fetches
 * the user's Graph profile picture into the avatar.
 */
using UnityEngine;
using System.Collections;

public class LoadDataItemRanking_Scripts : MonoBehaviour {

	public UILabel mNameItem;
	public UILabel mScoreItem;
	public UITexture mAva;
	public UILabel mRanking;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	#region IMyUsage
	public void setRanking(int rank){
		// The index is 0-based and the label is 1-based. Index 2 shows "3", the first rank that
		// also gets size 30 and the new color. Indices 0 and 1 keep the prefab's style.
		rank++;
		if(rank < 3){
			mRanking.text = rank.ToString();
		}else{
			mRanking.text = rank.ToString();
			mRanking.fontSize = 30;
			mRanking.color = new Color(255,255,255);
		}
	}
	public void setNameItem(string name){
	
		mNameItem.text = name;
	}
	public void setScoreItem(string score){
	
		mScoreItem.text = score;
	}
	
	public void loadAva(string id){
		StartCoroutine(LoadImage(id));
	}
	private IEnumerator LoadImage(string id){
		string url = "https://graph.facebook.com/"+id+"/picture?type=large";
		WWW t_load = new WWW(url);

		yield return t_load;
		// If the texture can't be applied, the error is swallowed and the avatar stays as it was.
		try{
			mAva.mainTexture = t_load.texture;
			mAva.SetDimensions(75,75);
		}catch{}
	}
	#endregion
}
