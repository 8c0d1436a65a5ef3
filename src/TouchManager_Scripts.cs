/*
 * Turns mouse or touch input into game state changes. A press in the wait state starts powering,
 * each held frame advances the power bar, and release moves to the up state that the player acts
 * on.
 */
using UnityEngine;

public class TouchManager_Scripts : MonoBehaviour {

	ProgressBar_Scripts mProBar;
	GameManager_Scripts mGameM;

	// Use this for initialization
	void Start () {
		mGameM = GameObject.Find("Scripts").GetComponent<GameManager_Scripts>();
		mProBar = GameObject.Find("Foreground").GetComponent<ProgressBar_Scripts>();
	}
	
	// Update is called once per frame
	void Update () {
		switch (mGameM.MGameState)
		{
			case eGAME_STATE.eGAME_STATE_WAIT:
				if (Input.GetMouseButtonDown(0))
				{
					mGameM.MGameState = eGAME_STATE.eGAME_STATE_POW;
				}
				break;
			case eGAME_STATE.eGAME_STATE_POW:
				if (Input.GetMouseButtonUp(0))
				{
					mGameM.MGameState = eGAME_STATE.eGAME_STATE_UP;
				}
				else if (Input.GetMouseButton(0))
				{
					// One step per frame, so at the 60 fps target a full sweep of 25 steps takes
					// about 0.42 s.
					mProBar.SetProgress();
				}
				break;
			case eGAME_STATE.eGAME_STATE_UP:
				break;
			case eGAME_STATE.eGAME_STATE_DOWN:
				break;
			case eGAME_STATE.eGAME_STATE_FINISH:
				break;
		}
	}
}
