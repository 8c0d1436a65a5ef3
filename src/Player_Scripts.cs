/*
 * Drives the player sprite through a charge, jump and landing cycle by following the shared game
 * state that the touch handler sets. When the game enters the power state, Update switches to the
 * charge pose, shows the power bar and moves to the effect state. Release sets the up state, which
 * starts the flight coroutines. During flight, two background textures scroll by the bar's
 * progress while the sprite arcs up and down. A platform collision returns the player to waiting;
 * otherwise the flight ends in the finish state with a fall and a crack.
 */
using UnityEngine;
using System.Collections;

public enum ePLAYER_STATE {
	ePLAYER_STATE_WAIT,
	ePLAYER_STATE_EFFECT,
	ePLAYER_STATE_FLY,
	ePLAYER_STATE_ROTATE,
	ePLAYER_STATE_FINISH,
	ePLAYER_STATE_LOSE
}

public class Player_Scripts : MonoBehaviour {

	/// <summary>
	/// Public field behind MPlayerState, so other scripts and the inspector can change the state
	/// directly.
	/// </summary>
	public ePLAYER_STATE mPlayerState;
	public ePLAYER_STATE MPlayerState
	{
		get{return mPlayerState;}
		set{mPlayerState = value;}
	}

	private GameManager_Scripts mGameM;
	private ProgressBar_Scripts mPowValue;
	private UISprite mPlayer;
	/// <summary>
	/// Set by a platform collision; startRotateFly reads it to end the flight early and to skip the
	/// finish state.
	/// </summary>
	private bool mCheckGoal;
	/// <summary>
	/// True once the idle bob tween has started; ChangeGamGoal clears it so the next wait starts a
	/// new bob.
	/// </summary>
	private bool mLive;

	/// <summary>
	/// The last platform touched; touching the same one again is ignored, so only a new platform
	/// counts as a landing.
	/// </summary>
	private GameObject mColl;

	/// <summary>
	/// Starting local position; ChangeGamGoal puts the sprite back at this x on each landing.
	/// </summary>
	private Vector3 mCurrentPos;

	public UITexture mainTexture;
	public UITexture mainTextureCity;
	public GameObject mCrack;

	private AudioClip[] mAudioClip;
	private AudioClip mAudioClipJumpDown;
	/// <summary>
	/// Lets the effect state launch the flight once per charge; it is set on charging and cleared
	/// when the flight starts.
	/// </summary>
	private bool mStartFly = true;

	// Use this for initialization
	void Start () {
		mAudioClip = new AudioClip[4];
		// Loads Sound/jump_1 through jump_4 into slots 0 to 3.
		for (int i = 1; i<5; i++)
		{
			 mAudioClip[i-1] = Resources.Load("Sound/jump_" + i, typeof(AudioClip)) as AudioClip;
		}
		mAudioClipJumpDown = Resources.Load("Sound/jump_down", typeof(AudioClip)) as AudioClip;
		mPlayerState = ePLAYER_STATE.ePLAYER_STATE_WAIT;
		// Start requires scene objects named Scripts and Foreground that carry these components.
		mGameM = GameObject.Find("Scripts").GetComponent<GameManager_Scripts>();
		mPowValue = GameObject.Find("Foreground").GetComponent<ProgressBar_Scripts>();
		mPlayer = GetComponent<UISprite>();
		mCurrentPos = mPlayer.transform.localPosition;
	}
	
	// Update is called once per frame
	void Update () {
		switch(mPlayerState)
		{
			case ePLAYER_STATE.ePLAYER_STATE_WAIT:
				// Entering charge moves the sprite 25 right and 10 down and starts a faster 0.3 s
				// bob; ChangeGamGoal undoes the same offset.
				if (mGameM.MGameState == eGAME_STATE.eGAME_STATE_POW)
				{
					mPlayer.spriteName = "gam_charge";
					mPlayer.MakePixelPerfect();
					mPowValue.SetAlpha(true, mPlayer.transform.localPosition.y);
					transform.localPosition = new Vector3(mPlayer.transform.localPosition.x + 25, mPlayer.transform.localPosition.y - 10 , mPlayer.transform.localPosition.z);
					// Stops the slower idle bob so it doesn't run alongside the charge bob started
					// below.
					iTween.Stop(gameObject);
					Hashtable ht = new Hashtable();
					ht.Add("y", 1.03f);
					ht.Add("time", 0.3f);
					ht.Add("islocal", true);
					ht.Add("looptype", iTween.LoopType.pingPong);
					ht.Add("easetype", iTween.EaseType.linear);
					iTween.ScaleTo(gameObject, ht);
					ht.Clear();
					// Ping-pongs between the current y and 3 units higher, in step with the scale
					// pulse to 1.03.
					ht.Add("y", transform.localPosition.y + 3);
					ht.Add("time", 0.3f);
					ht.Add("islocal", true);
					ht.Add("looptype", iTween.LoopType.pingPong);
					ht.Add("easetype", iTween.EaseType.linear);
					iTween.MoveTo(gameObject, ht);
					mPlayerState = ePLAYER_STATE.ePLAYER_STATE_EFFECT;
					mStartFly = true;
				}
				else if (!mLive)
				{
					// The bob loops until it is stopped, so the flag starts it only once per wait
					// instead of every frame.
					mLive = true;
					Hashtable ht = new Hashtable();
					ht.Add("y", 1.03f);
					ht.Add("time", 0.5f);
					ht.Add("islocal", true);
					ht.Add("looptype", iTween.LoopType.pingPong);
					ht.Add("easetype", iTween.EaseType.linear);
					iTween.ScaleTo(gameObject, ht);
					ht.Clear();
					ht.Add("y", transform.localPosition.y + 3);
					ht.Add("time", 0.5f);
					ht.Add("islocal", true);
					ht.Add("looptype", iTween.LoopType.pingPong);
					ht.Add("easetype", iTween.EaseType.linear);
					iTween.MoveTo(gameObject, ht);
				}
				break;
			case ePLAYER_STATE.ePLAYER_STATE_EFFECT:
				// Setting the game to down and clearing mStartFly here means the flight coroutine
				// starts only once per release.
				if (mGameM.MGameState == eGAME_STATE.eGAME_STATE_UP && mStartFly)
				{
					mGameM.MGameState = eGAME_STATE.eGAME_STATE_DOWN;
					mPowValue.SetAlpha(false, 0);
					mStartFly = false;
					StartCoroutine(startEffect());
				}
				break;
			case ePLAYER_STATE.ePLAYER_STATE_FLY:
				// The near texture scrolls five times faster than the city layer; for example,
				// progress 0.7 at 60 fps moves its uv x by about 0.7 × 0.0167 × 5 ≈ 0.058 per
				// frame.
				if (mainTexture != null)
				{
					Rect r = mainTexture.uvRect;
					r.x += mPowValue.GetProgress() * Time.deltaTime * 5f;
					// Resets the offset to 0 once it reaches a full texture width in either
					// direction.
					if (r.x <= -1f || r.x >= 1f)
						r.x = 0f;
					mainTexture.uvRect = r;
					
					r = mainTextureCity.uvRect;
					r.x += mPowValue.GetProgress() * Time.deltaTime;
					if (r.x <= -1f || r.x >= 1f)
						r.x = 0f;
					mainTextureCity.uvRect = r;
				} 
				break;
			case ePLAYER_STATE.ePLAYER_STATE_ROTATE:
				break;
			case ePLAYER_STATE.ePLAYER_STATE_FINISH:
				// The first pass sets the game to finish, so this block runs only once.
				if (mGameM.MGameState != eGAME_STATE.eGAME_STATE_FINISH)
				{
					mGameM.MGameState = eGAME_STATE.eGAME_STATE_FINISH;
					Hashtable ht = new Hashtable();
					// Drops the sprite to x 0, y -485 in 0.2 s; ChangeGamFinish waits the same 0.2
					// s before the landing effects.
					ht.Add("y", -485f);
					ht.Add("x", 0);
					ht.Add("time", 0.2f);
					ht.Add("islocal", true);
					ht.Add("easetype", iTween.EaseType.easeOutQuad);
					iTween.MoveTo(gameObject, ht);
					StartCoroutine(ChangeGamFinish());
				}
				break;
			case ePLAYER_STATE.ePLAYER_STATE_LOSE:
				break;
		}
	}

	/// <summary>
	/// Runs as the drop ends: plays the landing sound, moves the grandparent object from local y 20
	/// back to its place with a bounce, stops the player's tweens, and shows the crack and the
	/// fallen sprite.
	/// </summary>
	IEnumerator ChangeGamFinish() 
	{
		yield return new WaitForSeconds(0.2f);
		AudioSource.PlayClipAtPoint(mAudioClipJumpDown, transform.position);
		Hashtable ht1 = new Hashtable();
		ht1.Add("y", 20f);
		ht1.Add("time", 0.3f);
		ht1.Add("islocal", true);
		ht1.Add("easetype", iTween.EaseType.easeOutBounce);
		iTween.MoveFrom(transform.parent.parent.gameObject, ht1);
		iTween.Stop(gameObject);
		mPlayer.transform.localEulerAngles = new Vector3(0, 0, 0);
		mCrack.SetActive(true);
		mPlayer.spriteName = "gam_down";
		mPlayer.MakePixelPerfect();
	}
	/// <summary>
	/// Starts 0.2 s after release: plays the third jump clip, clears the tilt and charge tweens,
	/// switches to the flying sprite and state, then launches the arc.
	/// </summary>
	IEnumerator startEffect() 
	{
		yield return new WaitForSeconds(0.2f);
		AudioSource.PlayClipAtPoint(mAudioClip[2], transform.position);
		mPlayer.transform.localEulerAngles = new Vector3(0, 0, 0);
		iTween.Stop(mPlayer.gameObject);
		mPlayer.spriteName = "gam_fly";
		mPlayer.MakePixelPerfect();
		mPlayerState = ePLAYER_STATE.ePLAYER_STATE_FLY;
		StartCoroutine(startRotateFly(mPowValue.GetProgress()));
	}

	/// <summary>
	/// The passed value is replaced by 0.5, so the rise and the fall take 0.25 s each, while the
	/// rotation to -120 degrees runs 0.8 s.
	/// </summary>
	IEnumerator startRotateFly(float timeFly)
	{
		timeFly = 0.5f;
		// The peak is 300 units above where the jump began.
		float startY = mPlayer.transform.localPosition.y + 300;
		mCheckGoal = false;
		Hashtable ht = new Hashtable();
		ht.Add("y", startY);
		ht.Add("time", timeFly/2);
		ht.Add("islocal", true);
		iTween.MoveTo(mPlayer.gameObject, ht);
		
		ht.Clear();
		ht.Add("z", -120);
		ht.Add("time", timeFly * 1.6f);
		ht.Add("islocal", true);
		ht.Add("easetype", iTween.EaseType.linear);
		iTween.RotateTo(mPlayer.gameObject, ht);
		yield return new WaitForSeconds(timeFly/2);
		// A landing on the way up ends the flight there.
		if (mCheckGoal)
			yield break;
		
		ht.Clear();
		// Falls toward local y -2 with an accelerating ease.
		ht.Add("y", -2f);
		ht.Add("time", timeFly/2);
		ht.Add("islocal", true);
		ht.Add("easetype", iTween.EaseType.easeInQuad);
		iTween.MoveTo(mPlayer.gameObject, ht);
		yield return new WaitForSeconds(timeFly/2);
		
		// A landing during the fall leaves the state at wait, as the collision set it.
		if (!mCheckGoal)
			mPlayerState = ePLAYER_STATE.ePLAYER_STATE_FINISH;
	}

	void OnCollisionEnter2D(Collision2D coll)
	{
		// mColl is null only before the first landing; later contacts count only when they are
		// with a different platform.
		if (mColl == null || mColl != coll.gameObject)
		{
			mColl = coll.gameObject;
			iTween.Stop(gameObject);
			mCheckGoal = true;
			// The platform must carry PlatformManager_Scripts; its tower index is passed to the
			// game manager.
			mGameM.SetNumberTower(coll.gameObject.GetComponent<PlatformManager_Scripts>().MIndexTower);
			mPlayerState = ePLAYER_STATE.ePLAYER_STATE_WAIT;
			// Empties the bar so the next charge starts from zero.
			mPowValue.ResetProgress();
			StartCoroutine(ChangeGamGoal());
		}
	}

	/// <summary>
	/// Snaps the sprite onto the platform, 130 above its y, in the charge pose offset 25 right and
	/// 10 down. After 0.05 s it moves the sprite to the stand pose at the original x.
	/// </summary>
	IEnumerator ChangeGamGoal() 
	{
		mPlayer.transform.localEulerAngles = new Vector3(0, 0, 0);
		mPlayer.transform.localPosition = new Vector3(mCurrentPos.x + 25, mColl.transform.localPosition.y + 130 - 10, mPlayer.transform.localPosition.z);
		mPlayer.spriteName = "gam_charge";
		mPlayer.MakePixelPerfect();
		iTween.Stop(gameObject);
		yield return new WaitForSeconds(0.05f);
		mPlayer.transform.localPosition = new Vector3(mCurrentPos.x, mColl.transform.localPosition.y + 130, mPlayer.transform.localPosition.z);
		// Clearing mLive lets the wait state start the idle bob again.
		mLive = false;
		mPlayer.spriteName = "gam_stand";
		mPlayer.MakePixelPerfect();
	}
}
