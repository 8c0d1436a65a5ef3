/*
 * Keeps its object alive across scene loads and plays one of three background clips at random.
 * SoundBGNext never picks the same index twice in a row.
 */
using UnityEngine;

public class SoundBG_Scripts : MonoBehaviour {

	AudioClip[] mAudioClip;
	int mCurrentIndex;
	AudioSource mAudioS;

	// Use this for initialization
	void Start () {
		DontDestroyOnLoad(gameObject);
		mAudioS = GetComponent<AudioSource>();
		mAudioClip = new AudioClip[3];
		for (int i = 1; i<4; i++)
		{
			 mAudioClip[i-1] = Resources.Load("Sound/bg"+i, typeof(AudioClip)) as AudioClip;
		}
		SoundBGNext();
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void SoundBGNext()
	{
		int lIndex = Random.Range(0,3);
		// mCurrentIndex starts at 0, so the first clip played is bg2 or bg3.
		while (mCurrentIndex == lIndex)
		{
			lIndex = Random.Range(0,3);
		}
		mCurrentIndex = lIndex;
		mAudioS.clip = mAudioClip[mCurrentIndex];
		mAudioS.Play();
	}
}
