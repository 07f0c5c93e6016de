/*
 * Loads the "mobile_3" scene asynchronously at start and shows the load progress as a label near
 * the bottom of the screen until that scene takes over.
 */
using UnityEngine;
using System.Collections;

public class SplashScript : MonoBehaviour {
	float progress = 0;
	GUIStyle style;

	//loads a secondary scene called mobile_3.
	void Start ()
	{
		StartCoroutine(LevelLoad());
		style = new GUIStyle();
		style.normal.textColor = Color.black;
		style.fontSize = 14;
		style.fontStyle = FontStyle.Bold;
	}

	IEnumerator LevelLoad()
	{		
		AsyncOperation async = Application.LoadLevelAsync("mobile_3");
		
		while(!async.isDone)
		{
			// async.progress runs from 0 to 1, so 0.45 is shown as 45.
			progress = async.progress * 100;
			yield return null;
		}
	}

	// Update is called once per frame
	void Update ()
	{
	
	}

	void OnGUI()
	{
		GUI.Label(new Rect(Screen.width*0.45f, Screen.height*0.8f, 300, 20),"Loading.." + progress.ToString(), style);
	}
}
