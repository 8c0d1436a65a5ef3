/*
 * Holds a fill value that bounces between its limits in steps of one twenty-fifth of the range
 * while the press is held. It maps that value to the flight speed the player reads, and shows or
 * fades its panel.
 */
using UnityEngine;
using System.Collections;

public class ProgressBar_Scripts : MonoBehaviour {

	float mValuePro;
	float mMin;
	float mMax = 1.0f;
	float mStep = 0.1f;

	UIPanel mParent;
	UISprite mProgress;
	// Use this for initialization
	void Start () {
		mParent = transform.parent.GetComponent<UIPanel>();
		mProgress = GetComponent<UISprite>();
		// With min 0 and max 1 each step is 0.04, so one sweep takes 25 calls.
		mStep = (mMax - mMin)/25;
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void SetProgress()
	{
		mValuePro += mStep;
		// Reaching max makes the step negative and reaching min makes it positive, so the fill
		// bounces.
		if (mValuePro >= mMax)
		{
			mStep = -(mMax - mMin)/25;
		}
		if (mValuePro <= mMin)
		{
			mStep = (mMax - mMin)/25;
		}
		mProgress.fillAmount = mValuePro;
	}

	public float GetProgress()
	{
		if (mProgress.fillAmount < 0.4f)
		{
			// Below 0.4 the result is 0.3 + fill × 0.6, so 0.2 gives 0.42; from 0.4 up it is 0.4 +
			// fill × 0.8, so 0.4 gives 0.72 and a full bar gives 1.2.
			return 0.3f + mProgress.fillAmount * 0.3f/0.5f;
		}
		else if (mProgress.fillAmount >= 0.4f)
		{
			return 0.4f + mProgress.fillAmount * 0.4f/0.5f;
		}
		return mProgress.fillAmount;
	}

	public void ResetProgress()
	{
		mProgress.fillAmount = mValuePro = 0;
	}

	public void SetAlpha(bool active, float posY)
	{
		if (active)
		{
			// Places the bar panel 120 units below the given y.
			mParent.transform.localPosition = new Vector3(0, posY - 120, 0);
			// iTween calls changeMotionBlur by name on each update to fade the panel alpha, almost
			// at once on show and over 0.2 s on hide.
			Hashtable ht = iTween.Hash("from", mParent.alpha, "to", 1, "time", 0.01f, "onupdate", "changeMotionBlur");
			iTween.ValueTo(gameObject, ht);
		}
		else
		{
			Hashtable ht = iTween.Hash("from", mParent.alpha, "to", 0, "time", 0.2f, "onupdate", "changeMotionBlur");
			iTween.ValueTo(gameObject, ht);
		}
	}

	void changeMotionBlur(float newValue)
	{
		mParent.alpha = newValue;
	}
}
