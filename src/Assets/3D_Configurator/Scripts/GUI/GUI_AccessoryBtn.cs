/*
 * Draws one accessory entry: an add or remove icon chosen by selection and a magnify icon to its
 * right, then the image, name and price.
 */
using UnityEngine;

public class GUI_AccessoryBtn : GUI_ComplexBtn
{
	private void OnGUI () 
	{
	}

	public override void DrawGUI () 
	{
		if(bSelected)
		{
			GUI.skin =  RemoveBtnSkin;
		}
		else
		{
			GUI.skin =  AddBtnSkin;
		}

		// For a rect at x 100, width 80, y 50, both 15-pixel icons sit at x 182, one at y 60 and
		// one at y 80.
		rAddRemoveBtnRect = new Rect(rContaingRect.x + rContaingRect.width + 2.0f, rContaingRect.y + 10.0f, 15.0f, 15.0f);
		GUI.Box(rAddRemoveBtnRect, string.Empty);
		
		rMagnifyBtnRect = new Rect(rContaingRect.x + rContaingRect.width + 2.0f, rContaingRect.y + 30.0f, 15.0f, 15.0f);
		GUI.skin =  MagnifyBtnSkin;
		GUI.Box(rMagnifyBtnRect, string.Empty);


		GUI.skin =	skin;
		GUI.DrawTexture(rContaingRect, img);
		GUI.Label(rContaingRect, sDisplayName);
		GUI.Label(new Rect(rContaingRect.x, rContaingRect.y + rContaingRect.height + 20, rContaingRect.width, 20), "Rs " + fPrice);
	}
}
