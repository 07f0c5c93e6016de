/*
 * An interior button that loads its image from Resources and draws the same layout as the exterior
 * button: a check box when selected, a label from the rect's vertical middle and dividers at both
 * edges.
 */
using UnityEngine;
using System.Collections;

public class GUI_InteriorBtn : GUI_Btn 
{
	private OnObjectClicked 				returnFunc;

	private void Start () 
	{
		base.Start();
	}
	
	/**
	 * IEnumeratable coroutine to handle the downloading of an image from the remote end
	 * */
	protected override IEnumerator StartDownloading(string src) 
	{
		Debug.Log("StartDownloading::GUI_ExteriorBtn");
		// Loading happens at once, so bDownloaded is set in the same call.
		img		= Resources.Load(src) as Texture;
		bDownloaded = true;
		
		yield return img;
	}
	
	/**
	 * Draws button in GUI
	 * */
	public override void DrawGUI () 
	{
		GUI.skin = skin;
		if(bSelected)
		{
			// The box starts at the horizontal middle and ends at the vertical middle: a rect at y
			// 100 with height 80 gives y 120 to 140.
			Rect checkRect = new Rect(rContaingRect.x + rContaingRect.width / 2, 
								  	  	  rContaingRect.y + (rContaingRect.height / 2) - 20,
								  	 	   20,
								  	  	  20);
		
			GUI.Box(checkRect, string.Empty);
		}
	
		Rect lableRect = new Rect(rContaingRect.x, 
								  rContaingRect.y + rContaingRect.height / 2, 
								  rContaingRect.width, 
								  rContaingRect.height);
		GUI.Label(lableRect, sDisplayName);
		
		Rect dividerRect = new Rect(rContaingRect.x,
									rContaingRect.y,
									divider.width * Screen.width / 1024,
									divider.height * Screen.height/768);
									
		GUI.DrawTexture(dividerRect, divider);
		
		Rect dividerRect2 = new Rect(rContaingRect.x + rContaingRect.width,
									rContaingRect.y,
									divider.width * Screen.width / 1024,
									divider.height * Screen.height/768);
									
		GUI.DrawTexture(dividerRect2, divider);
	}
}
