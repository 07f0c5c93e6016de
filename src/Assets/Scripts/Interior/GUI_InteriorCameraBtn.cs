/*
 * Shows an on-screen control panel for the car interior state chosen through Initialize, and turns
 * left-clicks on it into toggles of named open/close objects. Start caches the GUI skins, the
 * VariantChanges and OpenCloseScript references and the open/close object dictionary. Initialize
 * then scales and lays out the panel's rectangles for the current state against a 1024x768 layout.
 * Update hit-tests each left mouse press against those rectangles and calls ToggleState on the
 * matching object. OnGUI draws the same rectangles and sets model.AppModel.bGUI_Clicked when a
 * press lands on the panel.
 */
using UnityEngine;
using System.Collections.Generic;
using utils.OpenClose;

public class GUI_InteriorCameraBtn : MonoBehaviour
{

	/// <summary>
	/// Stores one seat memory slot as four open/close states. Because preset1 to preset3 are
	/// fields, calling the Update methods on them changes the stored slot in place rather than a
	/// copy.
	/// </summary>
	struct SeatPresetValues
	{
		EOpenCloseState roll_state;
		EOpenCloseState updown_state;
		EOpenCloseState frontback_state;
		EOpenCloseState updown_state_2;

		/// <summary>
		/// Argument order is roll, up/down, front/back, second up/down, which differs from the
		/// order in which the fields are declared.
		/// </summary>
		public SeatPresetValues(EOpenCloseState roll, EOpenCloseState up_down, EOpenCloseState front_back, EOpenCloseState up_down2)
		{
			roll_state = roll;
			updown_state = up_down;
			updown_state_2 = up_down2;
			frontback_state = front_back;
		}

		public void UpdatePresetUpDown2(EOpenCloseState up_down)
		{
			updown_state_2 = up_down;
		}
		public void UpdatePresetRoll(EOpenCloseState roll)
		{
			roll_state = roll;
		}
		public void UpdatePresetUpDown(EOpenCloseState up_down)
		{
			updown_state = up_down;
		}
		public void UpdatePresetFrontBack(EOpenCloseState front_back)
		{
			frontback_state = front_back;
		}
		public EOpenCloseState GetUpDown2()
		{
			return updown_state_2;
		}
		public EOpenCloseState GetRoll()
		{
			return roll_state;
		}
		public EOpenCloseState GetFrontBack()
		{
			return frontback_state;
		}
		public EOpenCloseState GetUpDown()
		{
			return updown_state;
		}
	}

	/// <summary>
	/// Holds the integer passed to Initialize; Update and OnGUI cast it to model.EInteriorState to
	/// pick which controls to hit-test and draw.
	/// </summary>
	int activeBtn;
	Texture seat_preset1;
	Texture seat_preset2;
	Texture seat_preset3;
	Texture seat_preset_base;
	Texture seat_base;
	Texture window_switch;
	Texture window_mainboard;
	Texture glove;
	Texture common_horizontal_movement;
	Texture common_vertical_movement;
	Texture common_rotation;
	Texture on_off_base;
	Texture on_off_button;
	Texture reading_lamp;
	Texture sunroof;
	Texture jumboBox;
	Texture orvm_tex;

	/// <summary>
	/// All rectangles are in GUI screen pixels with the origin at the top left. They are scaled by
	/// the width and height ratios in Initialize, and only the rectangles for the current state are
	/// refreshed.
	/// </summary>
	Rect rect_seat_updown;
	Rect rect_seat_frontback;
	Rect rect_seat_roll;
	Rect rect_seat_updown2;

	Rect rect_seat_base;

	Rect rect_seat_lumber_hor;
	Rect rect_seat_lumber_vert;

	Rect rect_seat_preset1;
	Rect rect_seat_preset2;
	Rect rect_seat_preset3;

	Rect rect_seat_preset_save;
	Rect rect_preset_base;

	Rect rect_steering_updown;
	Rect rect_steering_roll;
	
	Rect rect_orvm_on;
	Rect rect_orvm_off;
	Rect rect_orvm_base;
	
	Rect rect_window_frontleft;
	Rect rect_window_frontright;
	Rect rect_window_rearleft;
	Rect rect_window_rearright;
	Rect rect_window_mainboard;
	
	Rect rect_glove;
	Rect rect_armrest;
	Rect rect_jumbobox;
	Rect rect_readinglamp;
	Rect rect_sunroof;
	
	Rect rect_rearwindscreen_on;
	Rect rect_rearwindscreen_off;
	Rect rect_rearwindscreen_base;

	/// <summary>
	/// For the rear windscreen panel, true when VisorNetCntrl is open, and it decides whether the
	/// button is drawn in the on or off slot; the Orvm branches also write it.
	/// </summary>
	bool bEnabled = false;
	/// <summary>
	/// Set by the "Set" button; the next click on a preset button saves the current seat states
	/// into that preset instead of applying the preset.
	/// </summary>
	bool bShouldSave = false;

	/// <summary>
	/// Lumbar support flag and its axis ("hor" or "ver"), passed to VariantChanges.SetLumber;
	/// clicking the active axis again turns the flag off.
	/// </summary>
	bool bLumber = false;
	string sLumberType = string.Empty;

	GUIStyle seatPresetStyle;

	VariantChanges _VariantChangesScript;
	/// <summary>
	/// Three seat memory slots, each starting with every state closed, used only by the ELEGANCE
	/// seat layout.
	/// </summary>
	SeatPresetValues preset1;
	SeatPresetValues preset2;
	SeatPresetValues preset3;

	Rect boxRect;
	/// <summary>
	/// Press position in GUI coordinates, written by Update; OnGUI uses its own local of the same
	/// name.
	/// </summary>
	Vector2 mousePos;
	GUISkin interiorSkin;
	GUISkin windowSkin;
	GUISkin sideMirrorSkin;

	OpenCloseScript _OpenCloseScript;//!< Reference of the OpenCloseScript class object
	Dictionary<string,OpenCloseObject> openCloseObjects;//!< Reference of the OpenCloseObject class object

	/// <summary>
	/// Must run before Initialize selects the Orvm or RearWindscreen state, because those branches
	/// read openCloseObjects, which is assigned here.
	/// </summary>
	void Start()
	{
		interiorSkin = Resources.Load("InteriorUISkin") as GUISkin;	
		windowSkin = Resources.Load("Interior_WindowBtnSkin") as GUISkin;
		sideMirrorSkin = Resources.Load("Interior_SideMirrorBtnSkin") as GUISkin;

		seatPresetStyle = new GUIStyle();
		seatPresetStyle.fontSize = 10;
		seatPresetStyle.normal.textColor = Color.white;
		seatPresetStyle.alignment = TextAnchor.MiddleCenter;
		seatPresetStyle.fontStyle = FontStyle.Bold;
		
		// Initialize performs the same lookup, so whichever of the two runs first fills the
		// reference.
		if(_VariantChangesScript ==null)
		{
			_VariantChangesScript =  GameObject.Find("BaseObject").GetComponent<MainScript>().GetVariantChangeScript();
		}

		preset1 = new SeatPresetValues (
			EOpenCloseState.eOpenCloseState_Close, 
			EOpenCloseState.eOpenCloseState_Close, 
			EOpenCloseState.eOpenCloseState_Close, 
			EOpenCloseState.eOpenCloseState_Close);
	
		preset2 = new SeatPresetValues (
			EOpenCloseState.eOpenCloseState_Close, 
			EOpenCloseState.eOpenCloseState_Close, 
			EOpenCloseState.eOpenCloseState_Close, 
			EOpenCloseState.eOpenCloseState_Close);
	
		preset3 = new SeatPresetValues (
			EOpenCloseState.eOpenCloseState_Close, 
			EOpenCloseState.eOpenCloseState_Close, 
			EOpenCloseState.eOpenCloseState_Close, 
			EOpenCloseState.eOpenCloseState_Close);

		// Caches the dictionary once; Initialize and Update look objects up by their string keys,
		// and a missing key just makes that control do nothing.
		_OpenCloseScript = GameObject.Find("BaseObject").GetComponent<MainScript>().GetOpenCloseScriptRef();
		openCloseObjects = _OpenCloseScript.GetOpenCloseObjects();
	}

	/// <summary>
	/// Called when the user picks an interior control. It records the state, clears lumbar support,
	/// and loads and positions only the textures and rectangles that state needs; the Free state
	/// lays out nothing.
	/// </summary>
	public void Initialize(int interiorState) 
	{	
		activeBtn = interiorState;
		model.EInteriorState currentState = (model.EInteriorState)activeBtn;
		OpenCloseObject tmpObj = null;
		// Each state change turns lumbar support off, both locally and in VariantChanges.
		bLumber = false;

		// Layout figures refer to a 1024x768 screen; at 2048x1536 both ratios are 2, so an x
		// offset of 30 becomes 60 pixels.
		float widthRatio = Screen.width / 1024f;
		float heightRatio = Screen.height / 768f;

		if(_VariantChangesScript ==null)
		{
			_VariantChangesScript =  GameObject.Find("BaseObject").GetComponent<MainScript>().GetVariantChangeScript();
		}

		_VariantChangesScript.SetLumber(bLumber,string.Empty);

		switch(currentState)
		{
			case model.EInteriorState.eInteriorState_Free:
				break;
			case model.EInteriorState.eInteriorState_Window:
				// Textures are loaded on the first use of a state and kept in their fields for
				// later calls.
				if(window_switch ==null)
				{
					window_switch = Resources.Load("Window/Switch") as Texture;	
				}
				if(window_mainboard ==null)
				{
					window_mainboard = Resources.Load("Window/SwitchBoard") as Texture;
				}
				// At 1024x768 the board sits at (50,150). The left-column switches are offset 3
				// pixels right and the right column 35; front switches sit 38 pixels down and rear
				// ones 101. So the front-left switch starts at (53,188).
				rect_window_mainboard = new Rect(50f*widthRatio,150f*heightRatio,window_mainboard.width*widthRatio,window_mainboard.height*heightRatio);
				rect_window_frontleft = new Rect(rect_window_mainboard.x+3*widthRatio,rect_window_mainboard.y+38*heightRatio,window_switch.width*widthRatio,window_switch.height*heightRatio);
				rect_window_frontright = new Rect(rect_window_mainboard.x+35*widthRatio,rect_window_mainboard.y+38*heightRatio,window_switch.width*widthRatio,window_switch.height*heightRatio);
				rect_window_rearleft = new Rect(rect_window_mainboard.x+3*widthRatio,rect_window_mainboard.y+101*heightRatio,window_switch.width*widthRatio,window_switch.height*heightRatio);
				rect_window_rearright = new Rect(rect_window_mainboard.x+35*widthRatio,rect_window_mainboard.y+101*heightRatio,window_switch.width*widthRatio,window_switch.height*heightRatio);
				break;
			case model.EInteriorState.eInteriorState_Seat:

				// The variant model string picks between two seat panels; ELEGANCE adds preset,
				// "Set", lumbar and a second up/down control.
				if(model.AppModel.pCurrentVariant.Model == "ELEGANCE")
				{
					// seat_base is shared with the other variant's texture, so it is reloaded
					// whenever the loaded texture is not "Seat_button".
					if(seat_base == null || seat_base.name != "Seat_button")
					{
						seat_base = Resources.Load("Seat/Seat_button") as Texture;//!Refer: <Assets/Resources/Seat/Seat_button.png>
					}

					rect_seat_base = new Rect (30*widthRatio,100*heightRatio,seat_base.width*widthRatio,seat_base.height*heightRatio);

					// The four small buttons sit in one row 13 pixels below the panel top: "Set"
					// at 31, then presets 1, 2 and 3 at 59, 88 and 115 pixels from the left edge.
					rect_seat_preset1 = new Rect(rect_seat_base.x+59f*widthRatio,rect_seat_base.y+13f*heightRatio,22*widthRatio,12*heightRatio);
					rect_seat_preset2 = new Rect(rect_seat_base.x+88f*widthRatio,rect_seat_base.y+13f*heightRatio,22*widthRatio,12*heightRatio);
					rect_seat_preset3 = new Rect(rect_seat_base.x+115f*widthRatio,rect_seat_base.y+13f*heightRatio,22*widthRatio,12*heightRatio);
					rect_seat_preset_save = new Rect(rect_seat_base.x+31f*widthRatio,rect_seat_base.y+13f*heightRatio,22*widthRatio,12*heightRatio);
					
					rect_seat_lumber_hor = new Rect(rect_seat_base.x+22f*widthRatio,rect_seat_base.y+92*heightRatio,32*widthRatio,20*heightRatio);
					rect_seat_lumber_vert = new Rect(rect_seat_base.x+5f*widthRatio,rect_seat_base.y+62*heightRatio,21*widthRatio,28*heightRatio);

					rect_seat_roll = new Rect(rect_seat_base.x+154*widthRatio,rect_seat_base.y+39*heightRatio,42*widthRatio,54*heightRatio);
					rect_seat_frontback = new Rect(rect_seat_base.x+91*widthRatio,rect_seat_base.y+92*heightRatio,32*widthRatio,20*heightRatio);
					
					rect_seat_updown = new Rect(rect_seat_base.x+65*widthRatio,rect_seat_base.y+62*heightRatio,21*widthRatio,28*heightRatio);
					rect_seat_updown2 = new Rect(rect_seat_base.x+136*widthRatio,rect_seat_base.y+62*heightRatio,21*widthRatio,28*heightRatio);
				}
				else
				{
					// This branch reloads its texture on every call, and its up/down rectangle
					// covers the panel's top-left 115x65 area.
					seat_base = Resources.Load("Seat/Active_Seat_Buttons") as Texture;//!Refer: <Assets/Resources/Seat/Active_Seat_Buttons.png>
					rect_seat_base = new Rect (30*widthRatio,100*heightRatio,seat_base.width*widthRatio,seat_base.height*heightRatio);

					rect_seat_roll = new Rect (rect_seat_base.x+115f*widthRatio,rect_seat_base.y+0f*heightRatio,72*widthRatio,75*heightRatio);
					rect_seat_frontback = new Rect (rect_seat_base.x+184*widthRatio,rect_seat_base.y+0*heightRatio,56*widthRatio,65*heightRatio);
					rect_seat_updown2 = new Rect(rect_seat_base.x,rect_seat_base.y,115f*widthRatio,65*heightRatio);			

				}

				break;
			case model.EInteriorState.eInteriorState_Orvm:

				// The mirror control counts as enabled when SideMrrCntrlRight exists and is not
				// open; a missing object leaves it disabled.
				if(openCloseObjects.TryGetValue("SideMrrCntrlRight",out tmpObj))
				{
					if (tmpObj.State == EOpenCloseState.eOpenCloseState_Open)
					{
						bEnabled = false;
					} 
					else
					{
						bEnabled = true;
					}
				}
				else
				{
					bEnabled = false;
				}

				if(orvm_tex == null)
				{
					orvm_tex = Resources.Load("Orvm/orvm") as Texture;
				}
				// One rectangle covers the whole mirror texture, so the panel acts as a single
				// button.
				rect_orvm_base = new Rect(30*widthRatio,150f*heightRatio,orvm_tex.width*widthRatio,orvm_tex.height*heightRatio);
		
				break;
			case model.EInteriorState.eInteriorState_Steering:
				if(common_horizontal_movement == null)
				{
					common_horizontal_movement = Resources.Load("Common/HMovement") as Texture;
				}
				if(common_vertical_movement ==null)
				{
					common_vertical_movement = Resources.Load("Common/VMovement") as Texture;
				}
				// The up/down rectangle is sized from the vertical-movement texture, while OnGUI
				// draws the horizontal-movement texture in it.
				rect_steering_updown = new Rect(30*widthRatio,150f*heightRatio,common_vertical_movement.width*widthRatio,common_vertical_movement.height*heightRatio);
				// The roll control is placed directly below the up/down control, with a gap of 10
				// scaled pixels.
				rect_steering_roll = new Rect(rect_steering_updown.x, rect_steering_updown.y+rect_steering_updown.height+10*heightRatio, common_vertical_movement.width*widthRatio,common_vertical_movement.height*heightRatio);
				break;
			case model.EInteriorState.eInteriorState_Glove:
				if(glove == null)
				{
					glove = Resources.Load("Glove/glove") as Texture;
				}
				// Like the other single-button states, it starts at (30,150) scaled; at 1024x768
				// that is exactly (30,150).
				rect_glove = new Rect(30*widthRatio,150f*heightRatio,glove.width*widthRatio,glove.height*heightRatio);
				break;
			case model.EInteriorState.eInteriorState_RearArmRest:
				if(common_rotation == null)
				{
					common_rotation = Resources.Load("Common/Rotation") as Texture;
				}
				rect_armrest = new Rect(30*widthRatio,150f*heightRatio,common_rotation.width*widthRatio,common_rotation.height*heightRatio);
				break;
			// The jumbo box reuses the rotation texture and position of the rear armrest, so only
			// the toggled object differs.
			case model.EInteriorState.eInteriorState_JumboBox:
				if(common_rotation == null)
				{
					common_rotation = Resources.Load("Common/Rotation") as Texture;
				}
				rect_jumbobox = new Rect(30*widthRatio,150f*heightRatio,common_rotation.width*widthRatio,common_rotation.height*heightRatio);
				break;
			case model.EInteriorState.eInteriorState_ReadingLamp:
				if(reading_lamp == null)
				{
					reading_lamp = Resources.Load("ReadingLamp/Reading_light") as Texture;
				}
				rect_readinglamp = new Rect(30*widthRatio,150f*heightRatio,reading_lamp.width*widthRatio,reading_lamp.height*heightRatio);
				break;
			case model.EInteriorState.eInteriorState_SunRoof:
				if(sunroof == null)
				{
					sunroof = Resources.Load("Sunroof/Sunroof") as Texture;
				}
				rect_sunroof = new Rect(30*widthRatio,150f*heightRatio,sunroof.width*widthRatio,sunroof.height*heightRatio);
				break;
			case model.EInteriorState.eInteriorState_RearWindscreen:
				// Unlike the mirror, this control is enabled when its object, VisorNetCntrl, is
				// open.
				if(openCloseObjects.TryGetValue("VisorNetCntrl",out tmpObj))
				{
					if(tmpObj.State == EOpenCloseState.eOpenCloseState_Open)
					{
						bEnabled = true;
					}
					else
					{
						bEnabled = false;
					}
				}
				else
				{
					bEnabled = false;
				}

				if(on_off_base == null)
				{
					on_off_base = Resources.Load("Common/base2") as Texture;//!Refer: <Assets/Resources/Common/base2.png>
				}
				if(on_off_button == null)
				{
					on_off_button = Resources.Load("Common/button") as Texture;//!Refer: <Assets/Resources/Common/button.png>
				}
				rect_rearwindscreen_base = new Rect(30*widthRatio,150f*heightRatio,on_off_base.width*widthRatio,on_off_base.height*heightRatio);
				// The on slot starts 1 scaled pixel and the off slot 41 scaled pixels from the
				// base's left edge; both share the base's top.
				rect_rearwindscreen_on = new Rect(rect_rearwindscreen_base.x+1*widthRatio,rect_rearwindscreen_base.y,on_off_button.width*widthRatio,on_off_button.height*heightRatio);
				rect_rearwindscreen_off = new Rect(rect_rearwindscreen_base.x+41*widthRatio,rect_rearwindscreen_base.y,on_off_button.width*widthRatio,on_off_button.height*heightRatio);
				break;
		}	
	}

	/// <summary>
	/// Handles only frames in which the left button goes down, so holding the button toggles
	/// nothing more. Within a branch the first matching rectangle wins, and a missing dictionary
	/// key makes the click a no-op.
	/// </summary>
	void Update()
	{

		if(Input.GetMouseButtonDown(0))
		{
			// Input.mousePosition has its origin at the bottom left, while the Rects use GUI
			// coordinates from the top left, so y is flipped. On a 768-pixel screen a press at
			// y=600 becomes 168.
			mousePos = new Vector3(Input.mousePosition.x,Screen.height - Input.mousePosition.y);

			OpenCloseObject tmpObj = null;
			model.EInteriorState currentState = (model.EInteriorState)activeBtn;
			switch(currentState)
			{
			case model.EInteriorState.eInteriorState_Free:
				break;
			case model.EInteriorState.eInteriorState_Window:
				// Rear-left is tested first; switch rectangles do not overlap, so the order
				// changes nothing unless the layout offsets are edited.
				if(rect_window_rearleft.Contains(mousePos))//!Window Backdoor_Left
				{
					if(openCloseObjects.TryGetValue("backDoorWindor_2",out tmpObj))
					{
						_OpenCloseScript.ToggleState(tmpObj);
					}
				}
				else if(rect_window_frontleft.Contains(mousePos))
				{
					if(openCloseObjects.TryGetValue("FrontWindw_L",out tmpObj))
					{
						_OpenCloseScript.ToggleState(tmpObj);
					}
				}
				else if(rect_window_frontright.Contains(mousePos))
				{
					if(openCloseObjects.TryGetValue("FrontWindw_R",out tmpObj))
					{
						_OpenCloseScript.ToggleState(tmpObj);
					}
				}
				else if(rect_window_rearright.Contains(mousePos))
				{
					if(openCloseObjects.TryGetValue("backDoorWindor_R",out tmpObj))
					{
						_OpenCloseScript.ToggleState(tmpObj);
					}
				}
				break;
			case model.EInteriorState.eInteriorState_Seat:
				if(model.AppModel.pCurrentVariant.Model == "ELEGANCE")
				{
					// The current lumbar flag is sent again with an empty type before any hit
					// test.
					_VariantChangesScript.SetLumber(bLumber,string.Empty);

					// Button-to-object mapping: frontback to SeatCntrlBckFrnt, roll to
					// SeatCntrlRecline, updown to SeatBaseRotateRear, updown2 to SeatCntrUpDwn.
					if(rect_seat_frontback.Contains(mousePos))
					{
						if(openCloseObjects.TryGetValue("SeatCntrlBckFrnt",out tmpObj))
						{
							_OpenCloseScript.ToggleState(tmpObj);
						}				
					}
					else if(rect_seat_roll.Contains(mousePos))
					{
						if(openCloseObjects.TryGetValue("SeatCntrlRecline",out tmpObj))
						{
							_OpenCloseScript.ToggleState(tmpObj);
						}
					}
					else if(rect_seat_updown.Contains(mousePos))
					{
						if(openCloseObjects.TryGetValue("SeatBaseRotateRear",out tmpObj))
						{
							_OpenCloseScript.ToggleState(tmpObj);
						}
					}
					else if(rect_seat_updown2.Contains(mousePos))
					{
						if(openCloseObjects.TryGetValue("SeatCntrUpDwn",out tmpObj))
						{
							_OpenCloseScript.ToggleState(tmpObj);
						}
					}
					else if(rect_seat_lumber_hor.Contains(mousePos))
					{
						// Example: hor click turns lumbar on as "hor"; hor again turns it off; ver
						// then turns it on as "ver" without a second click.
						Debug.Log("lumber hor");
						if(bLumber && sLumberType == "hor")
						{
							bLumber = false;
						}
						else
						{
							bLumber = true;
						}
						sLumberType = "hor";
						_VariantChangesScript.SetLumber(bLumber,"hor");
					}                        
					else if(rect_seat_lumber_vert.Contains(mousePos))
					{
						Debug.Log("lumber ver");
						if(bLumber && sLumberType == "ver")
						{
							bLumber = false;
						}
						else
						{
							bLumber = true;
						}
						sLumberType = "ver";
						_VariantChangesScript.SetLumber(bLumber,"ver");
					}
					else if(rect_seat_preset1.Contains(mousePos))
					{
						EOpenCloseState front_back = EOpenCloseState.eOpenCloseState_Close;
						EOpenCloseState roll = EOpenCloseState.eOpenCloseState_Close;
						EOpenCloseState up_down = EOpenCloseState.eOpenCloseState_Close;

						// SeatBaseRotateRear is stored in the UpDown2 slot and SeatCntrUpDwn in
						// the UpDown slot.
						if(openCloseObjects.TryGetValue("SeatCntrlBckFrnt",out tmpObj))
						{
							front_back = tmpObj.State;
							if(bShouldSave)
							{
								preset1.UpdatePresetFrontBack(front_back);
							}
							else if(preset1.GetFrontBack() != tmpObj.State)
							{
								_OpenCloseScript.ToggleState(tmpObj);
							}
						}

						if(openCloseObjects.TryGetValue("SeatCntrlRecline",out tmpObj))
						{
							roll = tmpObj.State;
							if(bShouldSave)
							{
								preset1.UpdatePresetRoll(roll);
							}
							else if(preset1.GetRoll() != tmpObj.State)
							{
								_OpenCloseScript.ToggleState(tmpObj);
							}
						}

						if(openCloseObjects.TryGetValue("SeatBaseRotateRear",out tmpObj))
						{
							up_down = tmpObj.State;
							if(bShouldSave)
							{
								preset1.UpdatePresetUpDown2(up_down);
							}
							else if(preset1.GetUpDown2() != tmpObj.State)
							{
								_OpenCloseScript.ToggleState(tmpObj);
							}
						}	

						// Save mode ends only here, so if SeatCntrUpDwn is not in the dictionary
						// the next preset click also saves.
						if(openCloseObjects.TryGetValue("SeatCntrUpDwn",out tmpObj))
						{
							up_down = tmpObj.State;
							if(bShouldSave)
							{
								preset1.UpdatePresetUpDown(up_down);
								bShouldSave = false;
							}
							else if( preset1.GetUpDown() != tmpObj.State)
							{
								_OpenCloseScript.ToggleState(tmpObj);
							}
						}		
					}
					else if(rect_seat_preset2.Contains(mousePos))
					{
						EOpenCloseState front_back = EOpenCloseState.eOpenCloseState_Close;
						EOpenCloseState roll = EOpenCloseState.eOpenCloseState_Close;
						EOpenCloseState up_down = EOpenCloseState.eOpenCloseState_Close;

						if(openCloseObjects.TryGetValue("SeatCntrlBckFrnt",out tmpObj))
						{
							front_back = tmpObj.State;
							if(bShouldSave)
							{
								preset2.UpdatePresetFrontBack(front_back);
							}
							else if(preset2.GetFrontBack() != tmpObj.State)
							{
								_OpenCloseScript.ToggleState(tmpObj);
							}
						}
						
						if(openCloseObjects.TryGetValue("SeatCntrlRecline",out tmpObj))
						{
							roll = tmpObj.State;
							if(bShouldSave)
							{
								preset2.UpdatePresetRoll(roll);
							}
							else if(preset2.GetRoll() != tmpObj.State)
							{
								_OpenCloseScript.ToggleState(tmpObj);
							}
						}
						
						if(openCloseObjects.TryGetValue("SeatBaseRotateRear",out tmpObj))
						{
							up_down = tmpObj.State;
							if(bShouldSave)
							{
								preset2.UpdatePresetUpDown2(up_down);
							}
							else if(preset2.GetUpDown2() != tmpObj.State)
							{
								_OpenCloseScript.ToggleState(tmpObj);
							}
						}	

						if(openCloseObjects.TryGetValue("SeatCntrUpDwn",out tmpObj))
						{
							up_down = tmpObj.State;
							if(bShouldSave)
							{
								preset2.UpdatePresetUpDown(up_down);
								bShouldSave = false;
							}
							else if(preset2.GetUpDown() != tmpObj.State)
							{
								_OpenCloseScript.ToggleState(tmpObj);
							}
						}	
					}
					else if(rect_seat_preset3.Contains(mousePos))
					{
						EOpenCloseState front_back = EOpenCloseState.eOpenCloseState_Close;
						EOpenCloseState roll = EOpenCloseState.eOpenCloseState_Close;
						EOpenCloseState up_down = EOpenCloseState.eOpenCloseState_Close;

						
						if(openCloseObjects.TryGetValue("SeatCntrlBckFrnt",out tmpObj))
						{
							front_back = tmpObj.State;
							if(bShouldSave)
							{
								preset3.UpdatePresetFrontBack(front_back);
							}
							else if(preset3.GetFrontBack() != tmpObj.State)
							{
								_OpenCloseScript.ToggleState(tmpObj);
							}
						}
						
						if(openCloseObjects.TryGetValue("SeatCntrlRecline",out tmpObj))
						{
							roll = tmpObj.State;
							if(bShouldSave)
							{
								preset3.UpdatePresetRoll(roll);
							}
							else if(preset3.GetRoll() != tmpObj.State)
							{
								_OpenCloseScript.ToggleState(tmpObj);
							}
						}
						
						if(openCloseObjects.TryGetValue("SeatBaseRotateRear",out tmpObj))
						{
							up_down = tmpObj.State;
							if(bShouldSave)
							{
								preset3.UpdatePresetUpDown2(up_down);
							}
							else if(preset3.GetUpDown2() != tmpObj.State)
							{
								_OpenCloseScript.ToggleState(tmpObj);
							}
						}	
						
						if(openCloseObjects.TryGetValue("SeatCntrUpDwn",out tmpObj))
						{
							up_down = tmpObj.State;
							if(bShouldSave)
							{
								preset3.UpdatePresetUpDown(up_down);
								bShouldSave = false;
							}
							else if(preset3.GetUpDown() != tmpObj.State)
							{
								_OpenCloseScript.ToggleState(tmpObj);
							}
						}
					}
					else if(rect_seat_preset_save.Contains(mousePos))
					{
						bShouldSave = true;
					}
				}
				else
				{
					// The simpler seat panel has three direct toggles and no presets or lumbar
					// control.
					if(rect_seat_frontback.Contains(mousePos))
					{
						if(openCloseObjects.TryGetValue("SeatCntrlBckFrnt",out tmpObj))
						{
							_OpenCloseScript.ToggleState(tmpObj);
						}				
					}
					else if(rect_seat_roll.Contains(mousePos))
					{
						if(openCloseObjects.TryGetValue("SeatCntrlRecline",out tmpObj))
						{
							_OpenCloseScript.ToggleState(tmpObj);
						}
					}
					else if(rect_seat_updown2.Contains(mousePos))
					{
						if(openCloseObjects.TryGetValue("SeatCntrUpDwn",out tmpObj))
						{
							_OpenCloseScript.ToggleState(tmpObj);
						}
					}
				}
				break;
			case model.EInteriorState.eInteriorState_Orvm:
				// Clicking the mirror panel toggles the right mirror and then, only if the right
				// mirror was found, the left one. bEnabled is set from the right mirror's state
				// read after the toggle.
				if(rect_orvm_base.Contains(mousePos))
				{
					if(openCloseObjects.TryGetValue("SideMrrCntrlRight",out tmpObj))
					{
						_OpenCloseScript.ToggleState(tmpObj);

						if(tmpObj.State == EOpenCloseState.eOpenCloseState_Close)
						{
							bEnabled = true;
						}
						else 
						{
							bEnabled = false;
						}

						// Cleared before the second lookup; TryGetValue writes the out parameter
						// either way.
						tmpObj = null;

						if(openCloseObjects.TryGetValue("SideMrrCntrlLeft",out tmpObj))
						{
							_OpenCloseScript.ToggleState(tmpObj);
						}
					}
				}
				break;
			case model.EInteriorState.eInteriorState_Steering:
				// The roll rectangle is tested first, then the up/down rectangle.
				if(rect_steering_roll.Contains(mousePos))
				{
					if(openCloseObjects.TryGetValue("SteeringCntrlRotate",out tmpObj))
					{
						_OpenCloseScript.ToggleState(tmpObj);
					}
				}
				else if(rect_steering_updown.Contains(mousePos))
				{
					if(openCloseObjects.TryGetValue("SteeringCntrlTelscopy",out tmpObj))
					{
						_OpenCloseScript.ToggleState(tmpObj);
					}
				}
				break;
			case model.EInteriorState.eInteriorState_Glove:

				if(rect_glove.Contains(mousePos))
				{
					if(openCloseObjects.TryGetValue("GLoveBoxCntrl",out tmpObj))
					{
						_OpenCloseScript.ToggleState(tmpObj);
					}
				}
				break;
			case model.EInteriorState.eInteriorState_RearArmRest:

				if(rect_armrest.Contains(mousePos))
				{
					if(openCloseObjects.TryGetValue("handrestCntrlBack",out tmpObj))
					{
						_OpenCloseScript.ToggleState(tmpObj);
					}
				}
				break;
			case model.EInteriorState.eInteriorState_JumboBox:

				if(rect_jumbobox.Contains(mousePos))
				{
					if(openCloseObjects.TryGetValue("JumboboxCntrl",out tmpObj))
					{
						_OpenCloseScript.ToggleState(tmpObj);
					}
				}
				break;
			case model.EInteriorState.eInteriorState_ReadingLamp:

				if(rect_readinglamp.Contains(mousePos))
				{
					if(openCloseObjects.TryGetValue("ReadingLamp",out tmpObj))
					{
						_OpenCloseScript.ToggleState(tmpObj);
					}
				}
				break;
			case model.EInteriorState.eInteriorState_SunRoof:

				if(rect_sunroof.Contains(mousePos))
				{
					if(openCloseObjects.TryGetValue("SunRoof_Ambition",out tmpObj))
					{
						_OpenCloseScript.ToggleState(tmpObj);
					}
				}
				break;
			case model.EInteriorState.eInteriorState_RearWindscreen:
				// The toggle and bEnabled respond to a press anywhere on the base, not only on the
				// on or off slot, and bEnabled follows VisorNetCntrl's state read after the
				// toggle.
				if(rect_rearwindscreen_base.Contains(mousePos))
				{
					if(openCloseObjects.TryGetValue("VisorNetCntrl",out tmpObj))
					{
						_OpenCloseScript.ToggleState(tmpObj);
						
						if(tmpObj.State == EOpenCloseState.eOpenCloseState_Open)
						{
							bEnabled = true ;
						}
						else
						{
							bEnabled = false;
						}
					}
				}
				break;
			default:
				break;
			}
		}
	}

	/// <summary>
	/// Runs for each GUI event. It draws the current state's textures from the rectangles
	/// Initialize laid out, and flags model.AppModel.bGUI_Clicked for a left press on the panel.
	/// </summary>
	void OnGUI()
	{
		// Stays (0,0) unless this event is a left mouse down. Every panel starts at least 30
		// scaled pixels from the left edge, so the origin never registers as a hit.
		Vector2 mousePos=Vector2.zero;
		if(Event.current.button==0 && Event.current.type== EventType.mouseDown)
		{
			mousePos = Event.current.mousePosition;
		}
		
		model.EInteriorState currentState = (model.EInteriorState)activeBtn;

		// interiorSkin is the default; the Window and Orvm states switch to their own skins.
		GUI.skin = interiorSkin;
		switch(currentState)
		{
		case model.EInteriorState.eInteriorState_Free:
			break;
		case model.EInteriorState.eInteriorState_Window:
			GUI.skin = windowSkin;
			GUI.DrawTexture(rect_window_mainboard,window_mainboard);

			GUI.DrawTexture(rect_window_frontleft,window_switch);
			GUI.DrawTexture(rect_window_frontright,window_switch);
			GUI.DrawTexture(rect_window_rearleft,window_switch);
			GUI.DrawTexture(rect_window_rearright,window_switch);
			
			// The flag is set when the press lands on the board or any switch.
			if(rect_window_mainboard.Contains(mousePos) 
			                || rect_window_frontleft.Contains(mousePos) 
			                || rect_window_frontright.Contains(mousePos) 
			                || rect_window_rearleft.Contains(mousePos) 
			                || rect_window_rearright.Contains(mousePos)
			                )
			{
				Debug.Log("");
				model.AppModel.bGUI_Clicked =true;
			}
			break;
		case model.EInteriorState.eInteriorState_Seat:
			GUI.DrawTexture(rect_seat_base,seat_base);
			// Preset and "Set" labels are drawn as text over the ELEGANCE panel, using the white
			// bold 10-point centred style from Start.
			if(model.AppModel.pCurrentVariant.Model == "ELEGANCE")
			{
				GUI.Label(rect_seat_preset1,"1",seatPresetStyle);
				GUI.Label(rect_seat_preset2,"2",seatPresetStyle);
				GUI.Label(rect_seat_preset3,"3",seatPresetStyle);
				GUI.Label(rect_seat_preset_save,"Set",seatPresetStyle);
			}

			// The base rectangle covers the whole seat panel, so any press on it sets the flag.
			if(rect_seat_roll.Contains(mousePos) 
			                                    || rect_seat_frontback.Contains(mousePos) 
			                                    || rect_seat_updown.Contains(mousePos) 
			                                    || rect_seat_base.Contains(mousePos))
			{
				Debug.Log("");
				model.AppModel.bGUI_Clicked =true;
			}
			break;
		case model.EInteriorState.eInteriorState_Orvm:
			GUI.skin = sideMirrorSkin;
			GUI.DrawTexture(rect_orvm_base,orvm_tex);

			if(rect_orvm_base.Contains(mousePos))
			{
				Debug.Log("");
				model.AppModel.bGUI_Clicked =true;
			}
			break;
		case model.EInteriorState.eInteriorState_Steering:
			GUI.DrawTexture(rect_steering_updown,common_horizontal_movement);
			GUI.DrawTexture(rect_steering_roll,common_vertical_movement);
			if(rect_steering_updown.Contains(mousePos) || rect_steering_roll.Contains(mousePos))
			{
				Debug.Log("");
				model.AppModel.bGUI_Clicked =true;
			}
			break;
		case model.EInteriorState.eInteriorState_Glove:
			GUI.DrawTexture(rect_glove,glove);

			if(rect_glove.Contains(mousePos))
			{
				Debug.Log("");
				model.AppModel.bGUI_Clicked =true;
			}
			break;
		case model.EInteriorState.eInteriorState_RearArmRest:
			GUI.DrawTexture(rect_armrest,common_rotation);

			if(rect_armrest.Contains(mousePos))
			{
				Debug.Log("");
				model.AppModel.bGUI_Clicked =true;
			}
			break;
		case model.EInteriorState.eInteriorState_JumboBox:

			GUI.DrawTexture(rect_jumbobox,common_rotation);

			if(rect_jumbobox.Contains(mousePos))
			{
				Debug.Log("");
				model.AppModel.bGUI_Clicked =true;
			}
			break;
		case model.EInteriorState.eInteriorState_ReadingLamp:
			GUI.DrawTexture(rect_readinglamp,reading_lamp);

			if(rect_readinglamp.Contains(mousePos))
			{
				Debug.Log("");
				model.AppModel.bGUI_Clicked =true;
			}
			break;
		case model.EInteriorState.eInteriorState_SunRoof:
			GUI.DrawTexture(rect_sunroof,sunroof);
			if(rect_sunroof.Contains(mousePos))
			{
				Debug.Log("");
				model.AppModel.bGUI_Clicked =true;
			}
			break;
		case model.EInteriorState.eInteriorState_RearWindscreen:
			GUI.DrawTexture(rect_rearwindscreen_base,on_off_base);

			// The button is drawn in the on slot when bEnabled is true, otherwise in the off slot.
			if(bEnabled)
			{
				GUI.DrawTexture(rect_rearwindscreen_on,on_off_button);
			}
			else
			{
				GUI.DrawTexture(rect_rearwindscreen_off,on_off_button);
			}

			if(rect_rearwindscreen_base.Contains(mousePos))
			{
				Debug.Log("");
				model.AppModel.bGUI_Clicked =true;
			}
			break;
		default:
			break;
		}
	}
}
