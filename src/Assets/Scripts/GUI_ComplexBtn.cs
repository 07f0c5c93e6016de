/*
 * Splits the button into two click zones with separate callbacks. A click in rAddRemoveBtnRect
 * reports the index. A click in rMagnifyBtnRect passes the loaded image to the zoom callback.
 * Start loads three extra skins before running the base Start.
 */
using UnityEngine;

public class GUI_ComplexBtn : GUI_Btn
{
	protected GUISkin 		AddBtnSkin;
	protected GUISkin 		RemoveBtnSkin;
	protected GUISkin 		MagnifyBtnSkin;
	
	protected 	Rect 	rAddRemoveBtnRect;
	protected 	Rect 	rMagnifyBtnRect;
	protected	OnZoomClicked ZoomFunc;


	private void Start () 
	{
		AddBtnSkin		= Resources.Load("AddBtnSkin") as GUISkin;
		RemoveBtnSkin	= Resources.Load("RemoveBtnSkin") as GUISkin;
		MagnifyBtnSkin	= Resources.Load("MagnifyBtnSkin") as GUISkin;
		
		base.Start();
	}

	public void Initialize(OnButtonClicked func, int id, Rect rect, Rect hitArea, Main_UI ui, string imgSrc, string text, float price, bool selectedFlag, OnZoomClicked zoomfunc) 
	{
		ZoomFunc		= zoomfunc;
		base.Initialize(func, id, rect, ui, imgSrc, text, price, selectedFlag, hitArea);
	}
	
	public override void Tick()
	{
		if(Input.GetMouseButtonDown(0) && idx != -1 && bDownloaded) 
		{
			// Unlike the base Tick, rContaingRect and rHitArea are not tested. Where the two zones
			// overlap, add/remove is chosen and zoom is skipped.
			if(rAddRemoveBtnRect.Contains(new Vector2(Input.mousePosition.x,
												  	  Screen.height - Input.mousePosition.y)))  
			{
				callbackFunc(idx);
			}
			else if(rMagnifyBtnRect.Contains(new Vector2(Input.mousePosition.x,
											   			 Screen.height - Input.mousePosition.y)))  
			{
				ZoomFunc(img);
			}
		}
	}
}
