/*
 * Drives an image button whose thumbnail comes from a URL. Initialize stores the click callback,
 * index, draw rect, hit rect, label, price and selection flag, then starts a download coroutine.
 * Until that coroutine finishes, a "loading" texture stands in, and clicks are ignored. Update
 * does nothing, so Tick must be called from outside each frame to detect clicks. DrawGUI and
 * ResetIndex are empty hooks for derived buttons.
 */
using UnityEngine;
using System.Collections;


/**
 * Base class towards all button implementations
 * */
public class GUI_Btn : MonoBehaviour
{
	protected Rect 				rContaingRect;
	protected Rect				rHitArea;

	protected int 	 			idx;
	protected OnButtonClicked	callbackFunc;
	protected Texture			img;
	
	/// <summary>
	/// Gates Tick: clicks are only handled once the coroutine has set this to true. Initialize sets
	/// it back to false for each new image.
	/// </summary>
	protected bool				bDownloaded = false;
	
	private Main_UI				_UI;
	protected bool				bSelected;
	protected GUISkin 			skin;

	protected string			sDisplayName;
	protected float				fPrice;

	protected Texture			divider;

	/// <summary>
	/// Protected so a derived Start can load its own resources and then call this one.
	/// </summary>
	protected void Start () 
	{
		skin = Resources.Load("TickSkin") as GUISkin;
		skin.label.fontSize = 3;
		divider = Resources.Load("Divider") as Texture;
	}
	
	public virtual void Initialize(OnButtonClicked func, int id, Rect rect, Main_UI ui, string imgSrc, string text, float price, bool selectedFlag, Rect hitArea) 
	{
		bDownloaded 	= false;
		_UI				= ui;
		idx 			= id;
		rHitArea 		= hitArea;
		rContaingRect	= rect;
		callbackFunc 	= func;
		Selected		= selectedFlag;
		sDisplayName	= text;
		fPrice			= price;
		
		StartCoroutine(StartDownloading(imgSrc));
	}
	
	/**
	 * IEnumeratable coroutine to handle the downloading of an image from the remote end
	 * */
	protected virtual IEnumerator StartDownloading(string src) {
		Debug.Log("StartDownloading::GUI_Btn");
		WWW www = new WWW(src);
		// Shown while the request is pending, so the button has an image before the download ends.
		img		= Resources.Load("loading") as Texture;
		
		while(!www.isDone) 
		{
			yield return null;
		}
		
		// On error the "default" texture is used, and bDownloaded still becomes true, so the
		// button stays clickable.
		if(www.error == null) 
		{
			img = www.texture;
		}
		else 
		{
			img = Resources.Load("default") as Texture;
		}
		www.Dispose();
		
		bDownloaded = true;
	}
	
	private void Update () 
	{
	}
	
	/**
	 * Call from outside Derived clases to Do Things
	 * */
	public virtual void Tick()
	{
		// An index of -1 turns the button off even after its image has loaded.
		if(Input.GetMouseButtonDown(0) && idx != -1 && bDownloaded) 
		{
			// GUI rects measure y from the top but Input.mousePosition measures it from the
			// bottom. With Screen.height 600, a mouse y of 100 becomes 500. A click inside either
			// rect fires the callback once.
			if(rContaingRect.Contains(new Vector2(Input.mousePosition.x,
												  Screen.height - Input.mousePosition.y))  
												  ||	rHitArea.Contains(new Vector2(Input.mousePosition.x,
												  								Screen.height - Input.mousePosition.y))) 
			{
				callbackFunc(idx);
			}
		}
	}
	
	/**
	 * Draws button in GUI
	 * */
	public virtual void DrawGUI()
	{
		
	}
	
	/**
	 * Properties
	 * Handlers for properties
	 * */
	public int Index
	{
		get
		{
			return idx;
		}
	}
	
	public bool Selected
	{
		get
		{
			return bSelected;
		}
		set
		{
			bSelected = value;
		}
	}
	
	public string DisplayName
	{
		get
		{
			return sDisplayName;
		}
	}
	
	/**
	 * changes rect occupied by button
	 * */
	public virtual void ResetContainigRect(Rect newrect)
	{
		rContaingRect = newrect;
	}
	
	/**
	 * Changes the input area for the button
	 * */
	public virtual void ResetHitRect(Rect newrect)
	{
		rHitArea = newrect;
	}
	
	public virtual void ResetIndex(int index)
	{
	
	}
}
