using UnityEngine;

/// <summary>
/// Builds one ranking row per leaderboard entry under an NGUI grid.
/// </summary>
public class LeaderBoard_Scripts : MonoBehaviour {
	private GameObject mItemRank;
	private int mNumberItem = 0;
	
	// Use this for initialization
	private void Awake () {
		mItemRank = Resources.Load("Prefabs/Menu/ItemRanking") as GameObject;
	}
	#region IMyUsage
	public void CreateItem(FacebookListPlayed listPlayed){
		// A list with the same count as the last one is skipped, so a changed list of equal length
		// is never redrawn.
		if(mNumberItem == listPlayed.data.Count)
			return;
		mNumberItem = listPlayed.data.Count;
		// The rows of the last list go, so a new list is not drawn on top of them.
		for(int i = 0;i<transform.childCount;i++){
			Destroy(transform.GetChild(i).gameObject);
		}
		for(int i =0;i<listPlayed.data.Count;i++){
			LoadDataItemRanking_Scripts newItem = (Instantiate(mItemRank) as GameObject).GetComponent<LoadDataItemRanking_Scripts>();
			newItem.transform.parent = transform;
			newItem.transform.localScale = new Vector3(1,1,1);
			// The index is zero-based; setRanking turns it into 1, 2, 3...
			newItem.setRanking(i);
			// Avatars load only while the grandparent panel is active, since a coroutine cannot
			// start on an inactive object.
			if(transform.parent.parent.gameObject.activeSelf){
				newItem.loadAva(listPlayed.data[i].user.id);
			}else{
				
			}
			newItem.setNameItem(listPlayed.data[i].user.name.ToLower());
			newItem.setScoreItem(listPlayed.data[i].score.ToString());
		}
		// The grid is enabled after all rows exist, so it lays them out in one pass.
		GetComponent<UIGrid>().enabled = true;
	}
	#endregion
}
