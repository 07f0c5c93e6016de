/*
 * Draws a color swatch with its name 5 pixels below, plus a check box beside it when selected.
 */
using UnityEngine;

public class GUI_ColorBtn : GUI_Btn
{
	// Use this for initialization
	private void Start () 
	{
		base.Start();
	}
	
	public override void DrawGUI () 
	{
		GUI.skin = skin;
		if(bSelected)
		{
			// The 20-pixel box is vertically centered: a rect at y 100 with height 40 gives y 110.
			Rect checkRect = new Rect(rContaingRect.x + rContaingRect.width + 5, 
								  	  rContaingRect.y + (rContaingRect.height / 2) - 10,
								  	  20,
								  	  20);
		
			GUI.Box(checkRect, string.Empty);
		}
											  
		//GUI imgs
		GUI.DrawTexture(rContaingRect, img);
		
		Rect labelRect = new Rect(rContaingRect.x,
								  rContaingRect.y + rContaingRect.height + 5, 
							  	  rContaingRect.width,
							  	  rContaingRect.height);
		
		GUI.Label(labelRect, DisplayName);	
	}
}
