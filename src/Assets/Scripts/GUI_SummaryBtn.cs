/*
 * Summary list entry that adds a small add/remove box and a magnify box to the right of the base
 * tile, and routes left clicks on them to the remove or zoom callbacks. DrawGUI recomputes both
 * box rectangles on each draw, and Tick hit-tests against those stored rectangles, so clicks
 * register only after at least one draw. Initialize stores the object type and removal callback,
 * then hands the rest to the base initializer.
 */
using UnityEngine;

public class GUI_SummaryBtn : GUI_ComplexBtn 
{		
    string	sObjectType;
	OnObjectRemovedFromSummary	RemoveFunc;
	
	public void Initialize(	OnButtonClicked 			func, 
	                     	int 						id, 
	                     	Rect 						rect, 
	                     	Rect						hitArea, 
	                     	Main_UI 					ui, 
	                     	string 						imgSrc, 
	                     	string 						text, 
	                     	float 						price, 
	                     	bool 						selectedFlag,
	                     	OnZoomClicked 				zoomfunc,
	                     	string 						objectType,
	                     	OnObjectRemovedFromSummary	removeFunc)
	{
		RemoveFunc			=	removeFunc;
		sObjectType			=	objectType;
		
		base.Initialize(func, 	id, 	rect, 	hitArea, 	ui, 	imgSrc, text, price, selectedFlag, zoomfunc);
		
	}
	
	
	public override void Tick()
	{
		if(Input.GetMouseButtonDown(0))
		{
			if(idx != -1)
			{
				if(bDownloaded == true)
				{
					// Input.mousePosition counts y from the bottom of the screen and GUI
					// rectangles count from the top, so y is flipped with Screen.height before the
					// test.
					if(rAddRemoveBtnRect.Contains(new Vector2(Input.mousePosition.x, 
																Screen.height -  Input.mousePosition.y)))
					{
						RemoveFunc(idx, sObjectType);
					}
					
					
					else if(rMagnifyBtnRect.Contains(new Vector2(	Input.mousePosition.x, 
																	Screen.height -  Input.mousePosition.y)))
					{
						this.ZoomFunc(img);
					}
				}
				
			}
			
		}
	}


	public override void DrawGUI()
	{
		//draw add remove button
		
		if(bSelected)
			GUI.skin	=	this.RemoveBtnSkin;
		
		else
			GUI.skin	=	this.AddBtnSkin;
		
		// Both boxes are 15 pixels square and sit 2 pixels right of the tile; with x=100 and width
		// 80 they start at x=182, at y+10 and y+30, so they never overlap.
		rAddRemoveBtnRect		= 	new Rect(	this.rContaingRect.x	+ this.rContaingRect.width + 2,
												this.rContaingRect.y	+ 10, 
												15,
												15);
		
		GUI.Box(rAddRemoveBtnRect, string.Empty);
		
		//draw magnify button
		
		rMagnifyBtnRect			=	new Rect(	this.rContaingRect.x + this.rContaingRect.width + 2,
												this.rContaingRect.y + 30,
												15,
												15);
		
		GUI.skin	=	this.MagnifyBtnSkin;
		
		GUI.Box(rMagnifyBtnRect, string.Empty);
		
		
		
		GUI.skin		=	this.skin;
		
		
		GUI.DrawTexture(rContaingRect, img);

				
		GUI.Label(this.rContaingRect, sDisplayName);

		GUI.Label(new Rect(	rContaingRect.x, 
							rContaingRect.y + this.rContaingRect.height + 20,
							this.rContaingRect.width,
							20), "Rs " + fPrice);
	}
	
	public override void	ResetIndex(int index)
	{
		this.idx		=	index;
	}
	
	
	
}
