using UnityEngine;
using System.Collections;

public class SplashScreen_Scripts : MonoBehaviour {

	// Use this for initialization
	void Start()
	{
			StartCoroutine(NextScene());
	}
	IEnumerator NextScene()
	{
			// The splash shows for 3 seconds before the start scene loads.
			yield return new WaitForSeconds(3);
			Application.LoadLevel("StartScene");
	}
	
	// Update is called once per frame
	void Update () {

	}
}
