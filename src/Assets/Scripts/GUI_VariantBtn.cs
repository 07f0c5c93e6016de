/*
 * Variant option button that draws its name label and a divider line on each side on every draw,
 * plus a 20-pixel marker box only while selected. Start loads two variant skins from Resources
 * before base setup.
 */
using UnityEngine;

public class GUI_VariantBtn : GUI_Btn 
{		
	GUISkin	VariantSelectedSkin;
	GUISkin	VariantNotSelectedSkin;	
	
	void Start () 
	{
		VariantSelectedSkin		=	Resources.Load("VariantSelectedSkin")	 as GUISkin;
	 	VariantNotSelectedSkin	=	Resources.Load("VariantNotSelectedSkin") as GUISkin;
		
		base.Start();
	}
	
	void OnGUI()
	{
	}
	
	public override void DrawGUI()
	{
		GUI.skin	=	skin;
		
		if(bSelected)
		{
			// The marker's left edge is at the tile's horizontal middle and its top is 20 pixels
			// above the vertical middle, where the label starts.
			Rect	BtnRect	=	new Rect(this.rContaingRect.x + rContaingRect.width/2, 
									 this.rContaingRect.y + rContaingRect.height/2 - 20,
									 20, 20);
			
			GUI.Box(BtnRect, string.Empty);
		}
		
		
		GUI.Label(new Rect(	rContaingRect.x, 
							rContaingRect.y + rContaingRect.height/2,
							rContaingRect.width,
							rContaingRect.height), sDisplayName);
		
		
		GUI.DrawTexture(new Rect(	rContaingRect.x,
		                            rContaingRect.y,
									(int)(divider.width*((float)Screen.width/1024)),
									(int)(divider.height*((float)Screen.height/768))), divider);
		
		GUI.DrawTexture(new Rect(	rContaingRect.x + rContaingRect.width,
		                            rContaingRect.y,
									(int)(divider.width*((float)Screen.width/1024)),
									(int)(divider.height*((float)Screen.height/768))), divider);

		
	}
	
}
