/*
 * Builds the on-screen configurator with Unity's immediate-mode GUI. It has a bottom toolbar of
 * category tabs and a panel of option buttons for the open tab. OnGUI writes the chosen tab into
 * iNavBtnIdx. Update sees that it differs from iCurrentTab, destroys the old button components on
 * the shared "BaseBtns" object and creates new ones, each wired to a click handler in this class.
 * The handlers update button highlights and forward real changes to MainScript, the open/close
 * script or the exterior camera. At most six buttons show at once: iCurrentScrollIndex picks the
 * window and ReorganizeButtons lays it out again. Start must run before Update, because it creates
 * the button holder and the layout rects.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using utils.OpenClose;

using components;
using model;


public class Main_UI : MonoBehaviour
{
	/// <summary>
	/// Pixels added to the left and right of the panel skin's button drawing area in
	/// InitializeSkins, so adjacent toolbar tabs overlap slightly.
	/// </summary>
	private const int OVERFLOW_FOR_NAV_BUTTONS = 2;
	/// <summary>
	/// Size of the visible window into currentBtns. With 11 buttons the scroll index can reach 11 -
	/// 6 = 5.
	/// </summary>
	private const int MAX_ITEMS_PER_SCROLL = 6;
	/// <summary>
	/// Public, but Start overwrites it with the MainScript found on the "BaseObject" object.
	/// </summary>
	public MainScript		_MainScript;

	/// <summary>
	/// Set by ZoomImage, which accessory buttons call. The zoomed texture is drawn only while this
	/// flag is true and texZoomImg is non-null; the "x" button clears both.
	/// </summary>
	private bool 		bDisplayZoomedImg = false;
	private GUISkin		NavBtnSkin = null;
	private GUISkin		BGSkin = null;
	private GUISkin		PanelSkin= null;
	private GUISkin		HeaderSkin = null;
	private GUISkin		ScrollNextSkin = null;
	private GUISkin		ScrollPrevSkin = null;
	
	
	private Texture 	texZoomImg = null;
	
	
	/// <summary>
	/// Index into currentBtns of the first visible button. It is reset to 0 on every tab change and
	/// kept within [0, count - 6] by OnNextClicked and OnPrevClicked.
	/// </summary>
	private int 		iCurrentScrollIndex = 0;
	/// <summary>
	/// Requested view, cast to ECurrentView. The exterior-side tabs set it to 0 and the INTERIOR
	/// tab sets it to 1. Update pushes it into AppModel.eView whenever the two differ.
	/// </summary>
	private int 		iViewId = 0;
	
	private float		fHeightOfPanel=0.0f;
	private float		fWidthOfPanel=0.0f;
	private string[]	sViewString = {"Exterior", "Interior"};
	
	/// <summary>
	/// Selected toolbar tab, or -1 while the panel is closed. It is written by GUI.Toolbar in OnGUI
	/// and reset to -1 by the close-button click in Update.
	/// </summary>
	private int 		iNavBtnIdx = -1;
	/// <summary>
	/// Array copy of aNavBtns, because GUI.Toolbar takes a string array.
	/// </summary>
	private string[]	sNavBtns = null;
	private List<string> aNavBtns = null;
	
	private float		fMaxWidthBtn=0.0f;
	private float		fNavBtnHeight=0.0f;
	
	/// <summary>
	/// Toolbar position while a tab is open, directly above the panel.
	/// </summary>
	private Rect 		rNavBtnRectOpen = new Rect();
	/// <summary>
	/// Toolbar position while no tab is open, flush with the bottom screen edge.
	/// </summary>
	private Rect 		rNavBtnRectClose = new Rect();
	
	
	
	private float fWidthOfCloseBtn=0.0f;
	private float fHeightOfCloseBtn=0.0f;
	
	private float fWidthOfScrollBtn=0.0f;
	private float fHeightOfScrollBtn=0.0f;

	private string 	_data = string.Empty;
	
	/// <summary>
	/// Index into aInteriorList (not the filtered on-screen position) of the selected interior
	/// camera. It is cast straight to EInteriorState, so list order and enum order must match.
	/// </summary>
	private int 	iInteriorBtnsIdx=0;
	/// <summary>
	/// Component added while the interior view is active and destroyed when it leaves, so it exists
	/// only in interior view.
	/// </summary>
	GUI_InteriorCameraBtn	interiorUI = null;
	private Texture FB_Icon = null;
	private Rect 	rFbIcon=new Rect();
	
	public Texture texCloseBtn=null;
	
	private Texture nextBtn= null;
	private Texture prevBtn= null;

	/// <summary>
	/// Button count cached when a tab is built. It decides whether the scroll arrows are drawn and
	/// whether their clicks are handled.
	/// </summary>
	int	iNumCurrentButtons = 0;

	Rect	rPrevButton = new Rect();
	Rect	rNextButton = new Rect();

	/// <summary>
	/// Full-height strips, 3.41% of the screen width, at the panel's right and left edges. Clicks
	/// anywhere in a strip scroll. The first button's x starts after the left strip.
	/// </summary>
	Rect	rNextBtnHitArea = new Rect();
	Rect	rPrevBtnHitArea = new Rect();

	CarRotation_New _ExtCamScript = null;
	
	/// <summary>
	/// Fixed description of one exterior feature: label, key of its open/close object, image path,
	/// variant gate, and the car rotation, camera rotation and field of view passed to
	/// SetCameraPosition when the feature is selected.
	/// </summary>
	private struct ExteriorFeatureButton
	{
		private readonly	string	sDisplayName;
		private readonly    string  sRefObjName;
		private readonly 	string 	sImage ;
		private readonly	Vector3	vCarRot;
		private readonly	Vector3	vCamRot;
		private readonly	float	fCamFOV;
		
		/// <summary>
		/// "AMBITION" hides the entry for the ACTIVE model, "ELEGANCE" hides it for ACTIVE and
		/// AMBITION, and any other value shows it (see the filters in Update).
		/// </summary>
		private readonly	string	sAvailabilityVariant;
		
		public ExteriorFeatureButton (string displayStr, string objRef, string imagesrc, string variantName, Vector3 CarRotation, Vector3 CameraRotation, float CameraFOV)
		{
			sDisplayName =	displayStr;
			sImage = imagesrc;
			sRefObjName = objRef;
			sAvailabilityVariant = variantName;
			vCamRot = CameraRotation;
			vCarRot = CarRotation;
			fCamFOV = CameraFOV;
		}
		
		/// <summary>
		/// Gets the display name.
		/// </summary>
		/// <value> The display name.</value>
		public string DisplayName { get { return sDisplayName;} }
		
		/// <summary>
		/// Gets the image.
		/// </summary>
		/// <value>The image.</value>
		public string Image { get { return sImage; } }
		
		/// <summary>
		/// Gets the name of the reference object.
		/// </summary>
		/// <value>The name of the reference object.</value>
		public string RefObjectName { get { return sRefObjName; } }
		
		public Vector3 CarRotation { get { return vCarRot; } }
		public Vector3 CameraRotation { get { return vCamRot;} }
		public float CameraFov { get { return fCamFOV; } }
		
		public string AvailabilityVariant { get { return sAvailabilityVariant;} }
		
	}
	
	/// <summary>
	/// Fixed description of one interior feature: label, object key, image path, name of its camera
	/// holder and the same variant gate as the exterior entries.
	/// </summary>
	private struct FeatureButton
	{
		private readonly	string	sDisplayName;
		private readonly    string  sRefObjName;
		private readonly 	string 	sImage;
		
		private readonly	string	sAvailabilityVariant;
		
		private readonly 	string 	sCamHolderName ;
		
		public FeatureButton (string displayStr, string objRef, string imagesrc, string camHolderName, string variantName)
		{
			sDisplayName =	displayStr;
			sImage = imagesrc;
			sRefObjName = objRef;
			sAvailabilityVariant = variantName;
			sCamHolderName = camHolderName;
			
		}
		/// <summary>
		/// Gets the display name.
		/// </summary>
		/// <value> The display name.</value>
		public string DisplayName { get { return sDisplayName;} }
		
		/// <summary>
		/// Gets the image.
		/// </summary>
		/// <value>The image.</value>
		public string Image { get { return sImage; } }
		
		/// <summary>
		/// Gets the name of the reference object.
		/// </summary>
		/// <value>The name of the reference object.</value>
		public string RefObjectName { get { return sRefObjName; } }
		
		public string CamHolderName { get { return sCamHolderName;} }
		
		public string AvailabilityVariant { get { return sAvailabilityVariant;} }
	}
	
	/// <summary>
	/// Button ids are indexes into this list, and OnExteriorClicked reads camera settings with
	/// aExteriorList[id]. Reordering entries changes which settings a button uses. RefObjectName is
	/// the key looked up in the open/close object dictionary.
	/// </summary>
	private readonly IList<ExteriorFeatureButton> aExteriorList = new ReadOnlyCollection<ExteriorFeatureButton> (
													new [] {
		
		                                                    new ExteriorFeatureButton("FRONT HEADLAMPS", "HeadLight_L", string.Empty, string.Empty, new Vector3(0f, 20f, 0f), new Vector3(350f, 0f, 0f), 40f),
		                                                    new ExteriorFeatureButton("FOG LAMPS", "FOG_Light_L", string.Empty, string.Empty, new Vector3(0f, 20f, 0f), new Vector3(345f, 0f, 0f), 40f),
		
		                                                    new ExteriorFeatureButton("LEFT FRONT DOOR", "FrontLeftDoorCntrl", string.Empty, string.Empty, new Vector3(0f, 25f, 0f), new Vector3(358f, 0f, 0f), 49f),
		                                                    new ExteriorFeatureButton("LEFT REAR DOOR", "BackDoorL", string.Empty, string.Empty, new Vector3(0f, 25f, 0f), new Vector3(358f, 0f, 0f), 49f),
		                                                    new ExteriorFeatureButton("RIGHT FRONT DOOR", "FrontRightDoorCntrl", string.Empty, string.Empty,new Vector3(0f, 335f, 0f), new Vector3(358f, 0f, 0f), 49f),
		                                                    new ExteriorFeatureButton("RIGHT REAR DOOR", "BackDoorR", string.Empty, string.Empty, new Vector3(0f, 335f, 0f), new Vector3(358f, 0f, 0f), 49f),
		                                                    new ExteriorFeatureButton("BOOT", "BootCntrl", string.Empty, string.Empty, new Vector3(0f, 167f, 0f), new Vector3(0f, 0f, 0f), 43f),
		                                                    new ExteriorFeatureButton("PARKING / WARNING LIGHTS", "Indicatr", string.Empty, string.Empty, new Vector3(0f, 167f, 0f), new Vector3(0f, 0f, 0f), 43f),
		                                                    
														} );
	
	
	
	/// <summary>
	/// A button's id is its index here. Through iInteriorBtnsIdx it also becomes the EInteriorState
	/// value, so reordering changes which interior state each button selects.
	/// </summary>
	private readonly IList<FeatureButton> aInteriorList = new ReadOnlyCollection<FeatureButton> (
													new [] {
		                                                    new FeatureButton("FREE CAM", string.Empty, string.Empty, "Interior_FreeCamHolder", string.Empty),
		                                                    new FeatureButton("ELECTRIC WINDOW", string.Empty, string.Empty, "Interior_WindowCamHolder", string.Empty),
		                                                    new FeatureButton("SEAT", string.Empty, string.Empty, "Interior_SeatCamHolder", string.Empty),
		                                                    new FeatureButton("ORVM", string.Empty, string.Empty, "Interior_ORVMCamHolder", "AMBITION"),
		                                                    new FeatureButton("STEERING WHEEL", string.Empty, string.Empty, "Interior_SteeringCamHolder", string.Empty),
		                                                    new FeatureButton("GLOVE BOX", string.Empty, string.Empty, "Interior_GloveBoxCamHolder", string.Empty),
		                                                    new FeatureButton("REAR ARM REST", string.Empty, string.Empty, "Interior_RearAcCamHolder", string.Empty),
		                                                    new FeatureButton("JUMBO BOX", string.Empty, string.Empty, "Interior_JumboBoxCamHolder", string.Empty),
		                                                    new FeatureButton("READING LAMP", string.Empty, string.Empty, "Interior_ReadingLampCamHolder", string.Empty),
		                                                    new FeatureButton("SUNROOF", string.Empty, string.Empty, "Interior_SunroofCamHolder", "ELEGANCE"),
		                                                    new FeatureButton("RETRACTABLE SUNSCREEN", string.Empty, string.Empty, "Interior_RearWindscreenCamHolder", "ELEGANCE"),
		                                                   	} );
	
	
	/// <summary>
	/// Tab whose buttons are currently built. It starts at -1 like iNavBtnIdx, so nothing is built
	/// until a tab is chosen.
	/// </summary>
	private int iCurrentTab = -1;
	 /// <summary>
	 /// Buttons of the current tab in creation order. For filtered lists a button's Index is its
	 /// position in the source list, not its position here.
	 /// </summary>
	 List<GUI_Btn>	currentBtns = new List<GUI_Btn>();
	
	/// <summary>
	/// Holds every button component. Handlers find buttons by type with GetComponentsInChildren,
	/// which includes components on this object itself.
	/// </summary>
	GameObject		pBaseBtnObj = null;
	

	/// <summary>
	/// State of the parking/warning lights toggled by the "Indicatr" exterior button. Every tab
	/// change switches it off.
	/// </summary>
	private bool bParkingLightOn = false;
	/// <summary>
	/// GameObject.Find returns null for a missing object, so each lookup here throws if its named
	/// object does not exist in the scene.
	/// </summary>
	void Start () 
	{
		_MainScript = GameObject.Find("BaseObject").GetComponent<MainScript>();
		_ExtCamScript = GameObject.Find("ExteriorCamera").GetComponent<CarRotation_New>();

		InitializeSkins ();
		// Screen-space rects used by OnGUI. On 1920x1080 the zoom rect is x 576, y 324, 384x216.
		rHeaderRect = new Rect (0, 0, Screen.width, 0.04f*Screen.height);
		rViewBtnRect = new Rect (0.01f*Screen.width, 0.1f*Screen.height, 0.2f*Screen.width, 0.05f*Screen.height);		
		rZoomRect = new Rect(Screen.width/2 - Screen.width * 0.2f,Screen.height/2 - 0.2f * Screen.height, Screen.width * 0.2f, 0.2f * Screen.height);
		rPriceRect = new Rect(Screen.width - 0.12f * Screen.width, 0.08f * Screen.height, 0.11f * Screen.width, 0.04f * Screen.height);

		// Computes rPanelRect and the other panel rects that OnGUI and Update use from the first
		// frame on.
		UpdateNavButtons ();
		pBaseBtnObj = new GameObject("BaseBtns");
		// The holder sits under this object's parent, as a sibling of this object.
		pBaseBtnObj.transform.parent = transform.parent;
	}
	
	/// <summary>
	/// Each "as" cast yields null when a resource is missing. A missing "PanelSkin" therefore
	/// throws on the next line.
	/// </summary>
	private void InitializeSkins()
	{
		NavBtnSkin = Resources.Load("VW_Skin") as GUISkin;
		BGSkin = Resources.Load("GUI_BgSkin") as GUISkin;
		PanelSkin = Resources.Load("PanelSkin") as GUISkin;
		// Font size scales with screen width, e.g. 1920 * 0.01 = 19.
		PanelSkin.button.fontSize = (int)(Screen.width * 0.01f);
		PanelSkin.button.overflow.right = OVERFLOW_FOR_NAV_BUTTONS;
		PanelSkin.button.overflow.left = OVERFLOW_FOR_NAV_BUTTONS;
		
		HeaderSkin = Resources.Load("HeaderSkin") as GUISkin;
		FB_Icon = Resources.Load("facebook_icon") as Texture;

		nextBtn = Resources.Load("RightScroll") as Texture;
		prevBtn = Resources.Load("LeftScroll") as Texture;
		ScrollNextSkin = Resources.Load("NextBtnScollBar") as GUISkin;
		ScrollPrevSkin = Resources.Load("PrevBtnScollBar") as GUISkin;

		texCloseBtn = Resources.Load("Cross") as Texture;
	}
	
	/// <summary>
	/// A tab is added only when it offers more than one choice. The order of the Add calls fixes
	/// the tab indexes that iNavBtnIdx refers to.
	/// </summary>
	private void UpdateNavButtons()
	{
		aNavBtns = new List<string>();
		
		if(AppModel.aVariants.Count > 1)
		{
			aNavBtns.Add("VARIANTS");
		}
		
		if(AppModel.pCurrentVariant.GetSupportedColors().Count > 1)
		{
			aNavBtns.Add("COLOURS");
		}
		
		if(AppModel.pCurrentVariant.GetSupportedAlloys().Count > 1)
		{
			aNavBtns.Add("ALLOYS");
		}

		if(AppModel.pCurrentVariant.GetSupportedAccessories().Count > 1)
		{
			aNavBtns.Add("ACCESSORIES");
		}
		
		// Both feature lists are fixed at 8 and 11 entries, so the EXTERIOR and INTERIOR tabs are
		// always present.
		if(aExteriorList.Count > 1 )
		{
			aNavBtns.Add("EXTERIOR");
		}
		
		if(aInteriorList.Count > 1)
		{
			aNavBtns.Add("INTERIOR");
		}



		sNavBtns = new string[aNavBtns.Count];
		for(int i=0; i< aNavBtns.Count; i++)
		{
			sNavBtns[i] = aNavBtns[i];
		}

		// Sizes are fractions of the screen. On 1920x1080 each tab is 384 px wide and 75.6 px
		// tall, and the panel is 180.36 px tall.
		fMaxWidthBtn = 0.2f * Screen.width;
		fNavBtnHeight = Screen.height * 0.07f;
		fHeightOfPanel = Screen.height * 0.167f;
		
		fWidthOfPanel = Screen.width;
		
		
		fWidthOfCloseBtn = 0.017f *Screen.width;
		fHeightOfCloseBtn = fWidthOfCloseBtn;
		
		fWidthOfScrollBtn = 0.0097f * Screen.width;
		fHeightOfScrollBtn = 0.015f * Screen.height;
		
		 // The toolbar is one fixed tab width per tab plus 2 px, e.g. 4 tabs on 1920 wide gives
		 // 1538 px. Open y = 1080 - 180.36 - 75.6 = 824.04.
		 rNavBtnRectOpen = new Rect(0, Screen.height-fHeightOfPanel-fNavBtnHeight, fMaxWidthBtn*aNavBtns.Count+2, fNavBtnHeight);
		 rNavBtnRectClose = new Rect(0, Screen.height-fNavBtnHeight, fMaxWidthBtn*aNavBtns.Count+2, fNavBtnHeight);
		 rPanelRect = new Rect(0 ,Screen.height-fHeightOfPanel, fWidthOfPanel, fHeightOfPanel);
		
		// Square close button in the panel's top-right corner, 1.7% of the screen width on each
		// side.
		rCloseBtnRect = new Rect(rPanelRect.x + rPanelRect.width - fWidthOfCloseBtn, rPanelRect.y, fWidthOfCloseBtn, fHeightOfCloseBtn);
		
		// Arrow rects sit 2 px in from the panel edges, with their bottom edge at the panel's
		// vertical middle.
		rPrevButton = new Rect (rPanelRect.x + 2, rPanelRect.y + rPanelRect.height/2 - fHeightOfScrollBtn,  fWidthOfScrollBtn, fHeightOfScrollBtn);
		rNextButton = new Rect (rPanelRect.x + rPanelRect.width - fWidthOfScrollBtn - 2, rPanelRect.y + rPanelRect.height/2 - fHeightOfScrollBtn,  fWidthOfScrollBtn, fHeightOfScrollBtn);

		// The strips are 0.0341 * 1920 = 65.47 px wide on a 1920 wide screen.
		rNextBtnHitArea = new Rect(rPanelRect.x + rPanelRect.width - 0.0341f *Screen.width, rPanelRect.y,0.0341f *Screen.width, rPanelRect.height);
		rPrevBtnHitArea = new Rect(rPanelRect.x, rPanelRect.y,0.0341f *Screen.width, rPanelRect.height);
		
	}
	
	private float GetChangedValue(float val)
	{
		return 0f;
	}
	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update()
	{
		// Keyboard N and P scroll the panel the same way as the arrow clicks.
		if(Input.GetKeyDown(KeyCode.N))
		{
			OnNextClicked();
		}
		
		if(Input.GetKeyDown(KeyCode.P))
		{
			OnPrevClicked();
		}
		
		// Pushes the requested view into the model along with the current interior camera index.
		// It adds or removes the interior camera UI before telling MainScript to switch views. The
		// tab rebuild below runs after this check, so a view change it requests takes effect next
		// frame.
		if((int)AppModel.eView != iViewId)
		{
			AppModel.eView = (ECurrentView)iViewId;
			AppModel.eInteriorState = (EInteriorState)iInteriorBtnsIdx;
			
			if(AppModel.eView == ECurrentView.eCurrentView_Interior)
			{
				if(interiorUI == null)
				{
					interiorUI = gameObject.AddComponent<GUI_InteriorCameraBtn>();
					interiorUI.Initialize((int)AppModel.eInteriorState);
				}
			}
			else
			{
				if(interiorUI != null)
				{
					Destroy(interiorUI);
					interiorUI = null;
				}
			}
			
			_MainScript.ToggleView();
		}
		
		// Tab changed: this turns parking lights off, resets scrolling, drops the old callbacks
		// and destroys the old button components. Destroy is deferred by Unity until the end of
		// the frame.
		if(iCurrentTab != iNavBtnIdx)
		{
			bParkingLightOn = false;
			_MainScript.GetVariantChangeScript().SetParkingIndicators(bParkingLightOn);
			iCurrentTab = iNavBtnIdx;
			iCurrentScrollIndex = 0;
			currentBtns.Clear();
			_MainScript.GetOpenCloseScriptRef().DeRegisterCallbacks();
			
			GUI_Btn[] unncessary = pBaseBtnObj.GetComponentsInChildren<GUI_Btn>();
			foreach(GUI_Btn pBtn in unncessary)
			{
				Destroy(pBtn);
			}
			
			// -1 means the panel was closed. Returning also skips ticking and click handling for
			// this frame.
			if(iCurrentTab == -1)
				return;
			
			switch (aNavBtns[iCurrentTab]) 
			{
				case "VARIANTS":
				{
					// Shared x of the first slot, just right of the left scroll strip.
					float startPos = rPanelRect.x + 0.0341f *Screen.width;
					if(AppModel.eView != ECurrentView.eCurrentView_Exterior)
					{
						iViewId=0;

					}
					List<Variant> pVariantList = AppModel.aVariants;
					int iCount = pVariantList.Count;
					for(int i=0; i< iCount; i++)
					{
						bool bSelected = false;
						Rect rBtnRect = new Rect();
						// Variant buttons are 15.5% of the width, start 15 px higher and are 10 px
						// taller than the other tabs' buttons. ReorganizeButtons repeats this
						// adjustment.
						rBtnRect.x = startPos + i*0.155f * Screen.width;
						rBtnRect.y = (rPanelRect.y+ 0.039f*Screen.height) - 15;
						rBtnRect.width = 0.155f *Screen.width;
						rBtnRect.height = 0.065f*Screen.height + 10;

						Rect rHitRect = new Rect();
						rHitRect.x = rBtnRect.x;
						// The hit rect shares the button's x and width but covers the full panel
						// height.
						rHitRect.y = rPanelRect.y;
						rHitRect.width = rBtnRect.width;
						rHitRect.height = rPanelRect.height;
						
						GUI_VariantBtn pTempBtn =  pBaseBtnObj.AddComponent<GUI_VariantBtn>();
						// A variant is identified by its Model, Engine and Transmission strings
						// joined with nothing between them.
						if(AppModel.pCurrentVariant.Model+string.Empty+
						   AppModel.pCurrentVariant.Engine+string.Empty+
						   AppModel.pCurrentVariant.Transmission ==  pVariantList[i].Model +string.Empty+
						   pVariantList[i].Engine+string.Empty+pVariantList[i].Transmission )
						{
							bSelected = true;
						}
						
						// The image URL is the model's base URL plus the relative path. The label
						// is Model, a line break, then Engine, Fuel and the transmission in
						// brackets.
						pTempBtn.Initialize(OnVariantClicked, i,rBtnRect, this,AppModel.sBaseURL+pVariantList[i].Image,pVariantList[i].Model+"\n"+pVariantList[i].Engine+" "+pVariantList[i].Fuel+" ("+pVariantList[i].Transmission+")",pVariantList[i].Price,bSelected, rHitRect);
						
						currentBtns.Add(pTempBtn);
					}
				}
					break;
				
				case "COLOURS":
				{
					if(AppModel.eView != ECurrentView.eCurrentView_Exterior)
					{
						iViewId=0;
					}
					float startPos = rPanelRect.x + 0.0341f *Screen.width;
					List<VariantColor> pColorList = AppModel.pCurrentVariant.GetSupportedColors();
					int iCount = pColorList.Count;
					for(int i=0; i< iCount; i++)
					{
						bool bSelected = false;
						Rect rBtnRect = new Rect();
						// Colour slots step 16% of the width, but each button is only 10.7% wide,
						// leaving gaps between them.
						rBtnRect.x = startPos + i*0.16f * Screen.width;
						rBtnRect.y = (rPanelRect.y+ 0.039f*Screen.height);
						rBtnRect.width = 0.107f *Screen.width;
						rBtnRect.height = 0.065f *Screen.height;

						Rect rHitRect = new Rect();
						rHitRect.x = rBtnRect.x;
						rHitRect.y = rPanelRect.y;
						rHitRect.width = rBtnRect.width;
						rHitRect.height = rPanelRect.height;
						
						GUI_ColorBtn pTempBtn =  pBaseBtnObj.AddComponent<GUI_ColorBtn>();
						if(AppModel.pCurrentVariant.CurrentColor.Name ==  pColorList[i].Name)
						{
							bSelected = true;
						}
						pTempBtn.Initialize(OnColorClicked, i,rBtnRect, this,AppModel.sBaseURL+pColorList[i].Image,pColorList[i].Name,pColorList[i].Price, bSelected, rHitRect);
						
						currentBtns.Add(pTempBtn);
					}
				}
					break;
				
				case "ACCESSORIES":
				{
					if(AppModel.eView != ECurrentView.eCurrentView_Exterior)
					{
						iViewId=0;
					}
					float startPos = rPanelRect.x + 0.0341f *Screen.width;
					List<VariantAccessory> pAccessoryList = AppModel.pCurrentVariant.GetSupportedAccessories();
					int iCount = pAccessoryList.Count;
					for(int i=0; i< iCount; i++)
					{
						Rect rBtnRect = new Rect();
						// Accessory buttons use fixed pixel sizes, 92x59 every 130 px, that do not
						// scale with the screen.
						rBtnRect.x = startPos + i*130;
						rBtnRect.y = (rPanelRect.y+50);
						rBtnRect.width = 92;
						rBtnRect.height = 59;

						Rect rHitRect = new Rect();
						rHitRect.x = rBtnRect.x;
						rHitRect.y = rPanelRect.y;
						rHitRect.width = rBtnRect.width;
						rHitRect.height = rPanelRect.height;

						GUI_AccessoryBtn pTempBtn =  pBaseBtnObj.AddComponent<GUI_AccessoryBtn>();
						// ZoomImage is handed over so an accessory button can open the zoomed
						// image view.
						pTempBtn.Initialize(OnAccessoryClicked, i, rBtnRect, rHitRect, this, AppModel.sBaseURL+pAccessoryList[i].Image, pAccessoryList[i].Name, pAccessoryList[i].Price, pAccessoryList[i].Equipped, ZoomImage);

						currentBtns.Add(pTempBtn);
					}
				}
					break;


				case "EXTERIOR":
					{
						float startPos = rPanelRect.x + 0.0341f *Screen.width;
						if(AppModel.eView != ECurrentView.eCurrentView_Exterior)
						{
							iViewId=0;
						}
						
						int iCount = aExteriorList.Count;
						OpenCloseScript pOpenCloseRef = _MainScript.GetOpenCloseScriptRef();
						// Lets the open/close script call back into OnExteriorClicked. The id -1
						// branch there handles calls that carry only an object.
						pOpenCloseRef.RegisterUICallbackForExterior(OnExteriorClicked);
						Dictionary<string, OpenCloseObject> pRegisteredDict = pOpenCloseRef.GetOpenCloseObjects();
						int iPos = 0;
						for(int i=0; i< iCount; i++)
						{
							// No exterior entry sets a variant gate, so this filter currently
							// keeps every entry.
							if(aExteriorList[i].AvailabilityVariant == "AMBITION")
							{
								if(AppModel.pCurrentVariant.Model == "ACTIVE")
								{
									continue;
								}
							}
							else if(aExteriorList[i].AvailabilityVariant == "ELEGANCE")
							{
								if(AppModel.pCurrentVariant.Model == "ACTIVE" || AppModel.pCurrentVariant.Model == "AMBITION")
								{
									continue;
								}
							}
							
							bool bSelected = false;
							Rect rBtnRect = new Rect();
							// iPos counts only shown buttons, so skipped entries leave no gap. i
							// stays the button id into aExteriorList.
							rBtnRect.x = startPos + iPos * 0.155f * Screen.width;
							rBtnRect.y = (rPanelRect.y+ 0.039f*Screen.height);
							rBtnRect.width = 0.155f *Screen.width;
							rBtnRect.height = 0.065f*Screen.height;
							
							Rect rHitRect = new Rect();
							rHitRect.x = rBtnRect.x;
							rHitRect.y = rPanelRect.y;
							rHitRect.width = rBtnRect.width;
							rHitRect.height = rPanelRect.height;

							OpenCloseObject tempObj = null;
							// When the key is absent, tempObj stays null and the button starts
							// unselected with no reference object.
							pRegisteredDict.TryGetValue(aExteriorList[i].RefObjectName, out tempObj);

							if(tempObj != null && tempObj.State == EOpenCloseState.eOpenCloseState_Open)
							{
								bSelected = true;
							}
							
							GUI_ExteriorBtn pTempBtn =  pBaseBtnObj.AddComponent<GUI_ExteriorBtn>();
							
							pTempBtn.Initialize(null, i, rBtnRect, this, aExteriorList[i].Image, aExteriorList[i].DisplayName, 0.0f, bSelected, rHitRect, tempObj, OnExteriorClicked);
							currentBtns.Add(pTempBtn);

							iPos++;
						}
						
					}
					break;

				case "INTERIOR":
				{
					float startPos = rPanelRect.x+ 0.0341f *Screen.width;
					// Entering the interior tab switches to interior view and starts on list index
					// 0.
					if(AppModel.eView != ECurrentView.eCurrentView_Interior)
					{
						iViewId=1;
						iInteriorBtnsIdx = 0;
					} 
					
					int iCount = aInteriorList.Count;
					int iPos = 0;
					for(int i=0; i< iCount; i++)
					{
						if(aInteriorList[i].AvailabilityVariant == "AMBITION")
						{
							if(AppModel.pCurrentVariant.Model == "ACTIVE")
							{
								continue;
							}
						}
						else if(aInteriorList[i].AvailabilityVariant == "ELEGANCE")
						{
							if(AppModel.pCurrentVariant.Model == "ACTIVE" || AppModel.pCurrentVariant.Model == "AMBITION")
							{
								continue;
							}
						}

						bool bSelected = false;
						Rect rBtnRect = new Rect();
						// Interior buttons use the same skip-filtered layout as the exterior tab.
						rBtnRect.x = startPos + iPos*0.155f * Screen.width;
						rBtnRect.y = (rPanelRect.y+ 0.039f*Screen.height);
						rBtnRect.width = 0.155f *Screen.width;
						rBtnRect.height = 0.065f *Screen.height;
						
						Rect rHitRect = new Rect();
						rHitRect.x = rBtnRect.x;
						rHitRect.y = rPanelRect.y;
						rHitRect.width = rBtnRect.width;
						rHitRect.height = rPanelRect.height;
						// Compares with i rather than iPos, because iInteriorBtnsIdx holds the
						// unfiltered list index.
						if(i==iInteriorBtnsIdx)
						{
							bSelected = true;
						}
						GUI_InteriorBtn pTempBtn =  pBaseBtnObj.AddComponent<GUI_InteriorBtn>();
						pTempBtn.Initialize(OnInteriorClicked, i,rBtnRect, this,aInteriorList[i].Image,aInteriorList[i].DisplayName,0.0f,bSelected, rHitRect);
						
						currentBtns.Add(pTempBtn);
						iPos++;
					}
				}
					break;
				
				case "ALLOYS":
					
					break;
				
				case "SUMMARY":
					break;
				
				default:
					break;
			}
			
			iNumCurrentButtons = currentBtns.Count;
		}
		
		// Ticks only the visible window. For example, 8 buttons with scroll index 2 tick buttons 2
		// to 7.
		for(int i= iCurrentScrollIndex; i < Mathf.Min((iCurrentScrollIndex+MAX_ITEMS_PER_SCROLL), currentBtns.Count);i++)
		{
			currentBtns[i].Tick();
		}
		
		if(Input.GetMouseButtonDown(0))
		{
			// Input.mousePosition has its origin at the bottom-left and GUI rects at the top-left,
			// so y is flipped.
			Vector3 vScreenPos = new Vector3(Input.mousePosition.x, (Screen.height - Input.mousePosition.y),0);
			if(iNavBtnIdx != -1)
			{
				if(rCloseBtnRect.Contains(vScreenPos))
				{
					// Closing the panel here makes Update tear the buttons down on the next frame.
					iNavBtnIdx=-1;
				}
			}
			// Scroll clicks count only when there are more buttons than fit, and either the arrow
			// rect or its whole strip accepts the click.
			if(iNumCurrentButtons > MAX_ITEMS_PER_SCROLL)
			{
				if(rNextButton.Contains(vScreenPos) || rNextBtnHitArea.Contains(vScreenPos))
				{
					OnNextClicked();
				}
				else if(rPrevButton.Contains(vScreenPos) || rPrevBtnHitArea.Contains(vScreenPos))
				{
					OnPrevClicked();
				}
			}
			
			
		}
	}
	Rect rPanelRect = new Rect();
	Rect rHeaderRect = new Rect ();
	Rect rViewBtnRect = new Rect ();
	Rect rZoomRect = new Rect();
	Rect rCloseBtnRect = new Rect();
	Rect rPriceRect = new Rect ();
	
	/// <summary>
	/// OnGUI runs once per GUI event, so drawing and the hit test below can run several times per
	/// frame.
	/// </summary>
	void OnGUI()
	{
		GUI.skin = BGSkin;
		// A left mouse-down on any visible UI area sets the model's bGUI_Clicked flag. The panel
		// and close button count only while a tab is open, and the zoom rect only while an image
		// is shown. This class only sets the flag.
		if(Event.current.button == 0 && Event.current.type ==EventType.MouseDown)
		{
			Vector2 mousePos = Event.current.mousePosition;
			 if((rPanelRect.Contains(mousePos) && iNavBtnIdx!=-1) ||
		  		(rNavBtnRectOpen.Contains(mousePos) || rNavBtnRectClose.Contains(mousePos) ||
		   		rHeaderRect.Contains(mousePos) || rViewBtnRect.Contains(mousePos)||
		   		(rZoomRect.Contains(mousePos) && bDisplayZoomedImg) || (rCloseBtnRect.Contains(mousePos) && iNavBtnIdx!=-1)))
			{
				Debug.Log("");
				model.AppModel.bGUI_Clicked = true;
			}
		}
			
		
		GUI.skin = PanelSkin;
		
		
		int iPrevIdx = iNavBtnIdx;
		// GUI.Toolbar returns the index of a clicked tab and the passed value otherwise, so -1
		// stays -1 until a tab is clicked.
		if(iNavBtnIdx == -1)
		{
			iNavBtnIdx = GUI.Toolbar(rNavBtnRectClose, iNavBtnIdx, sNavBtns) ;
		}
		else
		{
			iNavBtnIdx = GUI.Toolbar(rNavBtnRectOpen, iNavBtnIdx, sNavBtns) ;
		}

		GUI.Label(rPriceRect, "Rs " + AppModel.fNetPrice);
		
		if(bDisplayZoomedImg && texZoomImg != null)
		{
			// Resets to Unity's default skin so the box and close button use the built-in style.
			GUI.skin = null;
			GUI.Box(rZoomRect, "Image");
			GUI.DrawTexture(rZoomRect, texZoomImg);
			
			if(GUI.Button(new Rect(rZoomRect.x + rZoomRect.width-20, rZoomRect.y, 20,20), "x"))
			{
				bDisplayZoomedImg = false;
				texZoomImg = null;
			}
			GUI.skin = NavBtnSkin;
		}
		
		
		// Draws the panel background for the open tab before the close button, arrows and option
		// buttons are drawn over it.
		if(iNavBtnIdx != -1)
		{
			GUI.skin = PanelSkin;
			switch (aNavBtns[iNavBtnIdx]) 
			{
				case "VARIANTS":
					GUI.Box(rPanelRect, string.Empty);
					break;
				
				case "COLOURS":
					
					GUI.Box(rPanelRect, string.Empty);
					break;
				
				case "ACCESSORIES":
					
					GUI.Box(rPanelRect, string.Empty);
					break;
				
				case "EXTERIOR":
					GUI.Box(rPanelRect, string.Empty);
					break;

				case "INTERIOR":
					GUI.Box(rPanelRect, string.Empty);
					break;
				
				case "SUMMARY":
					GUI.Box(rPanelRect, string.Empty);
					break;
				
				default:
					break;
			}
			
			GUISkin previousSkin = GUI.skin;
			GUI.skin = null;
			if(iNavBtnIdx != -1)
			{
				GUI.DrawTexture(rCloseBtnRect, texCloseBtn);
			}
			
			GUI.skin = previousSkin;
			
			// Each arrow is drawn at half size, centred in its strip. Both strips have the same
			// width, so reusing the right strip's width for the left one gives the same offset.
			if(iNumCurrentButtons > MAX_ITEMS_PER_SCROLL)
			{
				previousSkin = GUI.skin; 
				GUI.skin = ScrollNextSkin;
				GUI.DrawTexture(new Rect(rNextBtnHitArea.x + rNextBtnHitArea.width/4, rNextBtnHitArea.y+rNextBtnHitArea.height/4,
				                         rNextBtnHitArea.width/2, rNextBtnHitArea.height/2), nextBtn);
				
				GUI.skin = ScrollPrevSkin;
				GUI.DrawTexture(new Rect(rPrevBtnHitArea.x + rNextBtnHitArea.width/4, rPrevBtnHitArea.y+rPrevBtnHitArea.height/4,
				                         rPrevBtnHitArea.width/2, rPrevBtnHitArea.height/2), prevBtn);
				
				GUI.skin = previousSkin;
			}
			
			// Draws the same window of buttons that Update ticks.
			for(int i= iCurrentScrollIndex; i < Mathf.Min((iCurrentScrollIndex+MAX_ITEMS_PER_SCROLL), currentBtns.Count);i++)
			{
				currentBtns[i].DrawGUI();
			}
		}
	}


	/// <summary>
	/// Highlights only the clicked variant. MainScript is called only when the choice differs from
	/// the current variant, so clicking the current one changes nothing else.
	/// </summary>
	void OnVariantClicked (int id)
	{
		GUI_VariantBtn[] variantBtns = pBaseBtnObj.GetComponentsInChildren<GUI_VariantBtn>();
		foreach(GUI_VariantBtn pBtn in variantBtns)
		{
			if(pBtn.Index == id)
			{
				pBtn.Selected = true;
			}
			else
			{
				pBtn.Selected = false;
			}
		}
		

		if(AppModel.pCurrentVariant.Model+string.Empty+
		   AppModel.pCurrentVariant.Engine+string.Empty+
		   AppModel.pCurrentVariant.Transmission !=  AppModel.aVariants[id].Model +string.Empty+
		   AppModel.aVariants[id].Engine+string.Empty+AppModel.aVariants[id].Transmission )
		{
			_MainScript.OnVariantSelected(AppModel.aVariants[id]);
		}
		
	}
	
	/// <summary>
	/// Same pattern as variants: colours are compared by name, and only a real change reaches
	/// MainScript.
	/// </summary>
	void OnColorClicked (int id)
	{
		GUI_ColorBtn[] pColorBtns = pBaseBtnObj.GetComponentsInChildren<GUI_ColorBtn>();
		foreach(GUI_ColorBtn pBtn in pColorBtns)
		{
			if(pBtn.Index == id)
			{
				pBtn.Selected = true;
			}
			else
			{
				pBtn.Selected = false;
			}
		}
		
		if(AppModel.pCurrentVariant.CurrentColor.Name !=  AppModel.pCurrentVariant.GetSupportedColors()[id].Name)
		{
			
			Debug.Log("Color Changed....");
			_MainScript.OnColorSelected(AppModel.pCurrentVariant.GetSupportedColors()[id]);
		}
	}
	
	/// <summary>
	/// id is used both as a position in the component array and as an index into the accessory
	/// list. The clicked button's highlight is flipped and the change is forwarded only if it
	/// differs from Equipped.
	/// </summary>
	void OnAccessoryClicked(int id)
	{
		GUI_AccessoryBtn[] pAccesoryBtns = pBaseBtnObj.GetComponentsInChildren<GUI_AccessoryBtn>();
		bool bSelected;
		
		if(pAccesoryBtns[id].Selected)
		{
			bSelected = false;
		}
		else
		{
			bSelected = true;
		}
		
		pAccesoryBtns[id].Selected = bSelected;
		
		if(AppModel.pCurrentVariant.GetSupportedAccessories()[id].Equipped != bSelected)
		{
			_MainScript.OnAccessorySelected(AppModel.pCurrentVariant.GetSupportedAccessories()[id], bSelected);
		}
		
		// Resyncs every highlight from the model's Equipped flags, so the buttons show whatever
		// state MainScript actually applied.
		for(int i=0; i<pAccesoryBtns.Length; i++)
		{
			if(AppModel.pCurrentVariant.GetSupportedAccessories()[i].Equipped)
			{
				pAccesoryBtns[i].Selected = true;
			}
			else
			{
				pAccesoryBtns[i].Selected = false;
			}
		}
	}
	
	void OnTechspecsClicked(int id)
	{
		
	}
	
	/// <summary>
	/// Callback passed to accessory buttons. OnGUI draws the texture while bDisplayZoomedImg is
	/// true.
	/// </summary>
	void ZoomImage(Texture tex)
	{
		texZoomImg = tex;
		bDisplayZoomedImg = true;
	}
	
	/// <summary>
	/// Two modes: id -1 comes with only an object, and any other id is a button click. In both, the
	/// camera moves only when the affected button ends up selected. Without a match the default
	/// settings (zero rotations, FOV 60) stay unused.
	/// </summary>
	void OnExteriorClicked(int id,OpenCloseObject refObj)
	{
		bool bSelected = false;
		
		Vector3 vCarTemp = Vector3.zero;
		Vector3 vCameraRotTemp = Vector3.zero;
		float fCameraFov = 60.0f;
		
		if(id == -1)
		{
			GUI_ExteriorBtn[] pExteriorBtns = pBaseBtnObj.GetComponentsInChildren<GUI_ExteriorBtn>();
			int iCount = pExteriorBtns.Length;
			for(int i=0; i<iCount; i++)
			{
				 OpenCloseObject pRefObject = pExteriorBtns[i].GetRefObject();
				string sCurRefObjName = string.Empty;
				if(pRefObject != null)
				{
					sCurRefObjName = pRefObject.GetName();
				}
				
				// Right-side objects are folded to their left-side names, because only the left
				// names have buttons.
				string sRefObjName = refObj.GetName();
				
				if(sRefObjName == "HeadLight_L" || sRefObjName == "HeadLight_R")
				{
					sRefObjName = "HeadLight_L";
				}
				else if(sRefObjName == "FOG_Light_L" || sRefObjName == "FOG_Light_R")
				{
					sRefObjName = "FOG_Light_L";
				}
				else if(sRefObjName == "HeadLampWasher_L" || sRefObjName == "HeadLampWasher_R")
				{
					sRefObjName = "HeadLampWasher_L";
				}

				if(pRefObject != null && sCurRefObjName == sRefObjName)
				{
					// The button becomes selected when the object is not open.
					if(refObj.State == EOpenCloseState.eOpenCloseState_Open)
					{
						bSelected =false;
					}
					else
					{
						bSelected = true;
					}
					pExteriorBtns[i].Selected = bSelected;
					
					// Camera settings come from the matched button's source entry, found through
					// its Index.
					vCarTemp = aExteriorList[pExteriorBtns[i].Index].CarRotation;
					vCameraRotTemp = aExteriorList[pExteriorBtns[i].Index].CameraRotation;
					fCameraFov = aExteriorList[pExteriorBtns[i].Index].CameraFov;
					break;
				}
			}
		}
		else
		{
			OpenCloseScript pOpenCloseRef = _MainScript.GetOpenCloseScriptRef();
			pOpenCloseRef.RegisterUICallbackForExterior(OnExteriorClicked);
			Dictionary<string, OpenCloseObject> pRegisteredDict = pOpenCloseRef.GetOpenCloseObjects();
			OpenCloseObject tempObj = null; 
			// Paired lamps are toggled together, right side first, then left.
			if(refObj.GetName() == "FOG_Light_L" || refObj.GetName() == "FOG_Light_R")
			{
				if(pRegisteredDict.TryGetValue("FOG_Light_R", out tempObj))
				{
					_MainScript.GetOpenCloseScriptRef().ToggleState(tempObj);	
				}

				if(pRegisteredDict.TryGetValue("FOG_Light_L", out tempObj))
				{
					_MainScript.GetOpenCloseScriptRef().ToggleState(tempObj);	
				}
			}
			else if(refObj.GetName() == "HeadLight_L" || refObj.GetName() == "HeadLight_R")
			{
				if(pRegisteredDict.TryGetValue("HeadLight_R", out tempObj))
				{
					 _MainScript.GetOpenCloseScriptRef().ToggleState(tempObj);	
				}
				
				if(pRegisteredDict.TryGetValue("HeadLight_L", out tempObj))
				{
					 _MainScript.GetOpenCloseScriptRef().ToggleState(tempObj);	
				}

				// After a failed TryGetValue, tempObj is null, so a missing left headlight turns
				// the tail lamp texture off. Otherwise the tail lamps follow the left headlight's
				// state.
				if(tempObj != null && tempObj.State == EOpenCloseState.eOpenCloseState_Open)
				{
					_MainScript.GetVariantChangeScript().ChangeTailLampTex(true);
				}
				else
				{
					_MainScript.GetVariantChangeScript().ChangeTailLampTex(false);
				}
			}
			else if(refObj.GetName() == "HeadLampWasher_L" || refObj.GetName() == "HeadLampWasher_R")
			{
				if(pRegisteredDict.TryGetValue("HeadLampWasher_L", out tempObj))
				{
					_MainScript.GetOpenCloseScriptRef().ToggleState(tempObj);	
				}
				
				if(pRegisteredDict.TryGetValue("HeadLampWasher_R", out tempObj))
				{
					_MainScript.GetOpenCloseScriptRef().ToggleState(tempObj);	
				}
			}
			else if(refObj.GetName() == "Indicatr")
			{
				if(bParkingLightOn)
				{
					bParkingLightOn = false;
				}
				else
				{
					bParkingLightOn = true;
				}
				_MainScript.GetVariantChangeScript().SetParkingIndicators(bParkingLightOn);
			}
			else
			{
				_MainScript.GetOpenCloseScriptRef().ToggleState(refObj);
			}
		
			// Finds the on-screen position of the button with this id. iPos stays 0 if none
			// matches.
			GUI_ExteriorBtn[] pExteriorBtns = pBaseBtnObj.GetComponentsInChildren<GUI_ExteriorBtn>();
			int iPos =0;
			for(int i=0; i<pExteriorBtns.Length; i++)
			{
				if(pExteriorBtns[i].Index == id)
				{
					iPos = i;
					break;
				}
			}
			
			if(pExteriorBtns[iPos].Selected)
			{
				bSelected =false;
			}
			else
			{
				bSelected = true;
			}
			
			pExteriorBtns[iPos].Selected = bSelected;
			
			// id indexes aExteriorList directly, independent of the button's on-screen position.
			vCarTemp = aExteriorList[id].CarRotation;
			vCameraRotTemp = aExteriorList[id].CameraRotation;
			fCameraFov = aExteriorList[id].CameraFov;
		}
		
		if(bSelected)
		{
			_ExtCamScript.SetCameraPosition(vCarTemp, vCameraRotTemp, fCameraFov);
		}

	}

	/// <summary>
	/// Highlights the clicked camera and stores its index. The interior UI and model state update
	/// at once only in interior view. Otherwise Update copies the index into the model when the
	/// view next changes.
	/// </summary>
	void OnInteriorClicked (int id)
	{
		GUI_InteriorBtn[] pInteriorBtns = pBaseBtnObj.GetComponentsInChildren<GUI_InteriorBtn>();
		foreach(GUI_InteriorBtn pBtn in pInteriorBtns)
		{
			if(pBtn.Index == id)
			{
				pBtn.Selected = true;
			}
			else
			{
				pBtn.Selected = false;
			}
		}
		
		if(id != iInteriorBtnsIdx)
		{
			iInteriorBtnsIdx = id;
			if(AppModel.eInteriorState != (EInteriorState)iInteriorBtnsIdx)
			{
				if(AppModel.eView == ECurrentView.eCurrentView_Interior)
				{
					if(interiorUI != null)
					{
						interiorUI.Initialize(iInteriorBtnsIdx);	
					}
					AppModel.eInteriorState = (EInteriorState)iInteriorBtnsIdx;
				}
			}
		}
	}
	
	/// <summary>
	/// A removed colour falls back to the first zero-price colour, and a removed accessory is
	/// unequipped by matching the button's label. The button is then dropped and later buttons'
	/// Index values shift down. For example, removing id 2 of 5 leaves former positions 3 and 4 at
	/// 2 and 3, with Index 2 and 3.
	/// </summary>
	void OnSummaryRemoved(int id, string type)
	{
		Debug.Log("Removed::"+id+"::type::"+type);
		
		switch (type) {
			case "Color":
				List<VariantColor> curColor=AppModel.pCurrentVariant.GetSupportedColors();	
				for(int i=0;i<curColor.Count;i++)
				{
					if(curColor[i].Price==0)
					{
						_MainScript.OnColorSelected(curColor[i]);
						break;
					}
				}
				break;
			
			case "Accessory":
				List<VariantAccessory> curAccessories=AppModel.pCurrentVariant.GetSupportedAccessories();			
				for(int i=0;i<curAccessories.Count;i++)
				{
					if(curAccessories[i].Name==currentBtns[id].DisplayName)
					{
						_MainScript.OnAccessorySelected(curAccessories[i],false);
						break;
					}
				}
				
				break;
			
			default:
				break;
		}
		
		currentBtns.RemoveAt(id);

		
		for(int i=id; i<currentBtns.Count ; i++)
		{
			currentBtns[i].ResetIndex(currentBtns[i].Index-1);
		}
		
		ReorganizeButtons();
	}
	
	
	/// <summary>
	/// Recomputes rects only for the visible window, filling slots from 0. At scroll index 1,
	/// currentBtns[1] goes to the first slot. Buttons outside the window keep their old rects but
	/// are neither ticked nor drawn.
	/// </summary>
	void ReorganizeButtons()
	{
		if(iCurrentTab == -1)
			return;

		int startId = 0;
		switch (aNavBtns[iCurrentTab]) 
		{
			case "COLOURS":
				for(int i= iCurrentScrollIndex; i < Mathf.Min((iCurrentScrollIndex+MAX_ITEMS_PER_SCROLL), currentBtns.Count);i++)
				{
					Rect rBtnRect = new Rect();
					Rect rHitRect = new Rect();
					
					float startPos = rPanelRect.x + 0.0341f *Screen.width;
					rBtnRect.x = startPos + startId*0.16f * Screen.width;
					rBtnRect.y = (rPanelRect.y+ 0.039f*Screen.height);
					rBtnRect.width = 0.107f *Screen.width;
					rBtnRect.height = 0.065f *Screen.height;
					
					
					
					rHitRect.x = rBtnRect.x;
					rHitRect.y = rPanelRect.y;
					rHitRect.width = rBtnRect.width;
					rHitRect.height = rPanelRect.height;
					
					currentBtns[i].ResetHitRect(rHitRect);
					currentBtns[i].ResetContainigRect(rBtnRect);
					startId++;
					
				}
				break;

			case "EXTERIOR":
			case "INTERIOR":
			case "VARIANTS":
				{

					float startPos = rPanelRect.x + 0.0341f *Screen.width;
					for(int i= iCurrentScrollIndex; i < Mathf.Min((iCurrentScrollIndex+MAX_ITEMS_PER_SCROLL), currentBtns.Count);i++)
					{
						Rect rBtnRect = new Rect();
						Rect rHitRect = new Rect();
						
						rBtnRect.x = startPos + startId * 0.155f * Screen.width;
						rBtnRect.y = (rPanelRect.y+ 0.039f*Screen.height);
						rBtnRect.width = 0.155f *Screen.width;
						rBtnRect.height = 0.065f *Screen.height;
						// Repeats the variant-only offset used when the VARIANTS tab is built.
						if(aNavBtns[iCurrentTab] == "VARIANTS")
						{
							rBtnRect.y -= 15;
							rBtnRect.height += 10;
						}

						rHitRect.x = rBtnRect.x;
						rHitRect.y = rPanelRect.y;
						rHitRect.width = rBtnRect.width;
						rHitRect.height = rPanelRect.height;
						
						currentBtns[i].ResetHitRect(rHitRect);
						currentBtns[i].ResetContainigRect(rBtnRect);
						startId++;
					}
				}
				break;
			
			
			// Accessory layout uses the same fixed pixel sizes as in Update.
			case "ACCESSORIES":
			case "SUMMARY":
				for(int i= iCurrentScrollIndex; i < Mathf.Min((iCurrentScrollIndex+MAX_ITEMS_PER_SCROLL), currentBtns.Count);i++)
				{
					Rect rBtnRect = new Rect();
					Rect rHitRect = new Rect();
					
					float startPos = rPanelRect.x + 0.0341f *Screen.width;
					rBtnRect.x = startPos + startId*130;
					rBtnRect.y = (rPanelRect.y+50);
					rBtnRect.width = 92;
					rBtnRect.height = 59;
					rHitRect.x = rBtnRect.x;
					rHitRect.y = rPanelRect.y;
					rHitRect.width = rBtnRect.width;
					rHitRect.height = rPanelRect.height;
					
					currentBtns[i].ResetHitRect(rHitRect);
					currentBtns[i].ResetContainigRect(rBtnRect);
					startId++;
					
				}
				break;
			
			default:
				break;
		}
	}
	
	void OnNextClicked()
	{
		int iNumOfItems = currentBtns.Count;
		
		// With 11 buttons the maximum is 5. With 6 or fewer it is zero or negative, so the index
		// never moves.
		int iMaxStep = iNumOfItems - MAX_ITEMS_PER_SCROLL;
		if(iCurrentScrollIndex < iMaxStep)
		{
			iCurrentScrollIndex++;
		}
		
		ReorganizeButtons();
	}
	
	void OnPrevClicked()
	{
		// The index stops at 0. Relayout runs even when the index does not change.
		if(iCurrentScrollIndex > 0)
		{
			iCurrentScrollIndex--;
		}
		
		ReorganizeButtons();
	}
}
