/*
 * On each left click, tweens this object in local space along a path that starts at a random
 * on-screen point and continues to a second point within a fifth of the screen of it. The move
 * takes one second at constant speed.
 */
using UnityEngine;
using System.Collections;

public class PathTest_Scripts : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown (0)) {
			Hashtable hs = new Hashtable();
			Vector3[] mArrPath = new Vector3[3];
			
			// x spans minus to plus half the screen width, for example -480 to 480 on a screen 960
			// pixels wide.
			mArrPath[0] = new Vector3(Random.Range(-Screen.width/2f, Screen.width/2f), Random.Range(-Screen.height/2f, Screen.height/2f), 0);
			mArrPath[1] = new Vector3(mArrPath[0].x + Random.Range(-Screen.width/5f, Screen.width/5f), mArrPath[0].y + Random.Range(-Screen.height/5f, Screen.height/5f), 0);
			hs.Add("path", mArrPath);
			hs.Add("time", 1);
			hs.Add("islocal", true);
			hs.Add("easetype", iTween.EaseType.linear);
			iTween.MoveTo(this.gameObject, hs);
		}
	}
}
