/*
 * An exterior button that loads its image from Resources and reports left clicks on its rect or
 * hit area through a callback, passing its linked open-close object. It draws a label and two
 * scaled dividers.
 */
using UnityEngine;
using System.Collections;

public class GUI_ExteriorBtn : GUI_Btn 
{
	private OnObjectClicked 				returnFunc;
	private utils.OpenClose.OpenCloseObject refObj;

	// Use this for initialization
	private void Start () 
	{
		base.Start();
	}
	
	/// <summary>
	/// Stores the callback and object before handing the shared settings to the base Initialize.
	/// </summary>
	public virtual void Initialize(OnButtonClicked func, 
									int id, 
									Rect rect,
									Main_UI ui, 
									string imgSrc, 
									string text, 
									float price,
									bool selectedFlag, 
									Rect hitRect,
									utils.OpenClose.OpenCloseObject refO,
									OnObjectClicked retFunc) 
	{
		refObj		= refO;
		returnFunc 	= retFunc;
		base.Initialize(func, id, rect, ui, imgSrc, text, price, selectedFlag, hitRect);
	}
	
	/**
	 * IEnumeratable coroutine to handle the downloading of an image from the remote end
	 * */
	protected override IEnumerator StartDownloading(string src) 
	{
		Debug.Log("StartDownloading::GUI_ExteriorBtn");
		// Loading is synchronous, and setting bDownloaded lets Tick start reporting clicks.
		img		= Resources.Load(src) as Texture;
		bDownloaded = true;
		
		yield return img;
	}
	
	/**
	 * Call from outside Derived clases to Do Things
	 * */
	public override void Tick()
	{
		// Acts only on the frame the left button goes down, and only when idx is not -1 and the
		// image is loaded.
		if(Input.GetMouseButtonDown(0) && idx != -1 && bDownloaded) 
		{
			// Input.mousePosition counts y from the bottom while GUI rects count from the top, so
			// y is flipped: at screen height 768, mouse y 700 tests as 68.
			if(rContaingRect.Contains(new Vector2(Input.mousePosition.x,
												  Screen.height - Input.mousePosition.y))  
												  ||	rHitArea.Contains(new Vector2(Input.mousePosition.x,
												  								Screen.height - Input.mousePosition.y))) 
			{
				returnFunc(idx, refObj);
			}
		}
	}
		
	/**
	 * Draws button in GUI
	 * */
	public override void DrawGUI () 
	{
		GUI.skin = skin;
		if(bSelected)
		{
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
		
		// Divider size is scaled from a 1024x768 layout: at 2048x1536 a 2x100 texture draws as
		// 4x200.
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
	
	/**
	 * Gets the Reference to B-Model gameObject
	 * */
	public utils.OpenClose.OpenCloseObject GetRefObject()
	{
		return refObj;
	}
}
