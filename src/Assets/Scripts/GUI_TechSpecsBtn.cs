/*
 * Tech-spec tab button that loads its image from Resources instead of downloading it, and draws a
 * marker box, a name label and two scaled divider lines. On a left click inside its tile or hit
 * area, it reports its index and linked OpenCloseObject through the callback given to Initialize.
 * Tick reacts only once the image is marked loaded and the index is not -1.
 */
using UnityEngine;
using System.Collections;
using utils.OpenClose;

public class GUI_TechSpecsBtn : GUI_Btn 
{
	OnObjectClicked returnFunc;
	OpenCloseObject	refObj;
	
	void Start ()
	{
		base.Start();
	}
	

	
	public virtual void Initialize(OnButtonClicked func, int id, Rect rect, Main_UI ui, string imgSrc, string text, float price, bool selectedFlag, Rect hitRect, OpenCloseObject	refO, OnObjectClicked retFunc) 
	{
		refObj		=	refO;
		returnFunc	=	retFunc;
		
		base.Initialize(func, id, rect, ui, imgSrc, text, price, selectedFlag,hitRect);
	}
	
	protected override IEnumerator StartDownloading(string src)
	{
		Debug.Log("StartDownloading::GUI_ExteriorBtn");
		
		// Resources.Load completes synchronously, so bDownloaded is set at once and the coroutine
		// ends after a single yield.
		img	=	Resources.Load(src) as Texture;
			
		bDownloaded	= true;
		
		yield return img;	
	}	
	

	public override void Tick()
	{
		if(Input.GetMouseButtonDown(0))
		{
			
			if(idx != -1)
			{
				if(bDownloaded == true)
				{
					if(this.rContaingRect.Contains(new Vector2(Input.mousePosition.x, Screen.height -  Input.mousePosition.y))
						||
						this.rHitArea.Contains(new Vector2(Input.mousePosition.x, Screen.height -  Input.mousePosition.y))
						)
					{
						returnFunc(idx, refObj);
					}
					
				}
				
			}

		}
	}
	
	
	public override void DrawGUI()
	{
		GUI.skin	=	skin;

		Rect	BtnRect	=	new Rect(this.rContaingRect.x + rContaingRect.width/2, 
									 this.rContaingRect.y + rContaingRect.height/2 - 20,
									 20, 20);

						
		GUI.Box(BtnRect, string.Empty);
		
		GUI.Label(new Rect(	rContaingRect.x, 
							rContaingRect.y + rContaingRect.height/2,
							rContaingRect.width,
							rContaingRect.height), sDisplayName);

		
		// Divider size scales from a 1024x768 reference: a 4x64 texture on a 2048x768 screen draws
		// as 8x64, and the int casts truncate any fractions.
		GUI.DrawTexture(new Rect(	rContaingRect.x,
		                            rContaingRect.y,
									(int)(divider.width*((float)Screen.width/1024)),
									(int)(divider.height*((float)Screen.height/768))), divider);
		
		GUI.DrawTexture(new Rect(	rContaingRect.x + rContaingRect.width,
		                            rContaingRect.y,
									(int)(divider.width*((float)Screen.width/1024)),
									(int)(divider.height*((float)Screen.height/768))), divider);

		
	}
	
	
	public OpenCloseObject	GetRefObject()
	{
		return	refObj;
	}
	
	
}
