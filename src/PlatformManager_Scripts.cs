/*
 * Slides a platform left whenever the player flies, by a distance scaled by the power bar. As it
 * moves, a Building spawns one successor to its right once it passes x 240, and any platform hides
 * itself past x -480.
 */
using UnityEngine;

public class PlatformManager_Scripts : MonoBehaviour {
	private Player_Scripts mPlayer;
	private GameManager_Scripts mGameM;
	/// <summary>
	/// Each spawned building gets its parent's index plus one, so the value counts buildings along
	/// the chain.
	/// </summary>
	public int MIndexTower {
		get {
			return mIndexTower;
		}
		set {
			mIndexTower = value;
		}
	}

	private bool mFly = false;
	/// <summary>
	/// Makes the finish stop run only once.
	/// </summary>
	private bool mFinish = true;
	private bool mCreateChild = true;
	private GameObject mChild;
	private GameObject mTree;
	private ProgressBar_Scripts mPowValue;
	private int mIndexTower = 0;
	// Use this for initialization
	void Start () {
		mPlayer = GameObject.Find("Player").GetComponent<Player_Scripts>();
		mPowValue = GameObject.Find("Foreground").GetComponent<ProgressBar_Scripts>();
		// Only Building objects and their clones spawn successors. Any other platform keeps
		// mCreateChild true, so CheckPos never spawns from it.
		if(gameObject.name == "Building" || gameObject.name == "Building(Clone)"){
			mChild = Resources.Load("Prefabs/Building") as GameObject;
			mCreateChild = false;
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Wait (the player has landed) stops the tween and clears mFly, so the next FLY starts anew.
		if(mPlayer.MPlayerState == ePLAYER_STATE.ePLAYER_STATE_WAIT){
			mFly = false;
			iTween.Stop(gameObject);
		}else if(mPlayer.MPlayerState == ePLAYER_STATE.ePLAYER_STATE_FLY && !mFly){
			mFly = true;
			// With progress 0.5 the target is 750 units left of the current x, reached in 1 s
			// linearly. CheckPos runs on every tween update.
			iTween.MoveTo(gameObject,iTween.Hash("x",transform.localPosition.x - 1500 * mPowValue.GetProgress(),"time",1.0f,"islocal",true,"easetype",iTween.EaseType.linear,"onupdate","CheckPos"));
		}else if(mPlayer.MPlayerState == ePLAYER_STATE.ePLAYER_STATE_FINISH && mFinish){
			iTween.Stop(gameObject);
			mFinish = false;
		}
	}
	private void CheckPos(){
		if(!mCreateChild){
			if(transform.localPosition.x < 240f){
				// Set before spawning, so each building spawns at most one successor.
				mCreateChild = true;
				GameObject newPlatform = Instantiate(mChild) as GameObject;
				PlatformManager_Scripts mPlatform = newPlatform.GetComponent<PlatformManager_Scripts>();
				mPlatform.MIndexTower = mIndexTower+1;
				newPlatform.transform.parent = transform.parent;
				newPlatform.transform.localScale = new Vector3(1,1,1);
				// The integer Range excludes 4, so y is 0, 50, 100 or 150. The gap to the right of
				// this building is 288 to 384.
				float mY = Random.Range(0,4)*50f;
				newPlatform.transform.localPosition = new Vector3(transform.localPosition.x + Random.Range(288f,384f),mY,transform.localPosition.z);
			}
		}
		if(transform.localPosition.x < -480f){
			// The platform is deactivated, not destroyed.
			gameObject.SetActive(false);
		}
	}
}
