/*
 * Draws a navigation tile with a selection box when selected, its image inset 10 pixels on every
 * side, and name and price labels over the image.
 */
using UnityEngine;

public class GUI_NavBtn : GUI_Btn 
{		
	
	void OnGUI()
	{
	}
	
	public override void DrawGUI()
	{
		GUI.skin =  this.skin;
		
		
		if(bSelected)
			GUI.Box(rContaingRect,string.Empty);
		
		
		Rect	imgRect = new Rect(	rContaingRect.x + 10, 
									rContaingRect.y + 10,
									 rContaingRect.width - 20,
									rContaingRect.height - 20);

		GUI.DrawTexture(imgRect, img);
		
		GUI.Label(new Rect(imgRect.x, imgRect.y + 20, imgRect.width, imgRect.height), sDisplayName);
		
		GUI.Label(new Rect(imgRect.x, imgRect.y + 40, imgRect.width, imgRect.height), "Rs " + fPrice);
	}
	
}
