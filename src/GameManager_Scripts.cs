using UnityEngine;

public enum eGAME_STATE {
	eGAME_STATE_WAIT,
	eGAME_STATE_POW,
	eGAME_STATE_UP,
	eGAME_STATE_DOWN,
	eGAME_STATE_FINISH
}

/// <summary>
/// Holds the game state that the touch manager and the player share, and the score.
/// </summary>
public class GameManager_Scripts : MonoBehaviour {
	private eGAME_STATE mGameState = eGAME_STATE.eGAME_STATE_WAIT;
	public eGAME_STATE MGameState {
		get {
			return mGameState;
		}
		set {
			mGameState = value;
		}
	}
	// The player lands on a new tower: its index is the score, and a press is taken again.
	public void SetNumberTower(int index){
		PlayerPrefs.SetInt("Score", index);
		if(index > PlayerPrefs.GetInt("HighScore")){
			PlayerPrefs.SetInt("HighScore", index);
		}
		mGameState = eGAME_STATE.eGAME_STATE_WAIT;
	}
}
