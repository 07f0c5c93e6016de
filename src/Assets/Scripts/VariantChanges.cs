/*
 * Configures a car model scene for a trim variant by showing and hiding scene objects and swapping
 * textures and materials, based on the Model and Transmission strings of AppModel.pCurrentVariant.
 * UpdateChanges first looks up scene objects by name and loads resources, each only while its
 * field is still null, and caches them in the fields. It then hides every variant-specific object
 * and turns on only those for the current Model ("ACTIVE", "AMBITION", or any other value, which
 * gets the elegance set) and Transmission ("AT" or otherwise manual). SetParkingIndicators and
 * SetLumber use fields that only UpdateChanges fills, so it must run before them.
 * ChangeTailLampTex looks up its own objects.
 */
using UnityEngine;
using model;

public class VariantChanges : MonoBehaviour
{
 	//Variant is loaded get GameObjects for features
	GameObject activeBumper, ambitionBumper, eleganceBumper;
	GameObject activeSteering, ambitionSteering, eleganceSteering;
	GameObject activeDIN, ambitionDIN, eleganceDIN;
	GameObject activeRoof, ambitionRoof, eleganceRoof;
	GameObject tyre;
	/// <summary>
	/// The elegance tyre and specular textures are not loaded separately; UpdateChanges copies the
	/// ambition references into them.
	/// </summary>
	Texture activeTyreTex, eleganceTyreTex, ambitionTyreTex, activeTyreTexSpec, eleganceTyreTexSpec, ambitionTyreTexSpec;
	GameObject activeHeadlight, ambitionHeadlight, eleganceHeadlight;
	GameObject retractibleVisor, gearPanelObject;
	GameObject RightFrontDoorPanel, RightRearDoorPanel, LeftRearDoorPanel, LeftFrontDoorPanel;
	GameObject windowBeadingLeftFront, windowBeadingLeftRear, windowBeadingRightFront, windowBeadingRightRear;
	GameObject activeSeatBase, ambitionSeatBase, eleganceSeatBase, fogLampReflector_L, TailLamp;
	/// <summary>
	/// The two beading materials are read from the left front beading renderer's material slots 0
	/// and 1, so slot order decides which is chrome and which is plastic.
	/// </summary>
	Material fogLampChrome, fogLampBlack, windowBeadingChrome, windowBeadingPlastic;
	Texture gearWoodenTex, gearSilverTex, gearWoodenTexManual, plasticSeat, leatherSeat;
	Texture tailLampLitTex, tailLampUnlitTex;
	/// <summary>
	/// Holds the sharedMaterial of FrontSeatR2, so texture and colour changes reach every renderer
	/// using that material, not just one seat.
	/// </summary>
	Material seatMaterial;
	GameObject pLED, ParkingIndicators,ParkingIndicator_MidLeft, ParkingIndicator_MidRight, Evnmt_Merc, LumberArrow,LumberArrowVert;
	GameObject ambitionRearParkingSensor, manualPeddle, autoPeddle;
	Texture autoGearTex,manualGearTex;
	GameObject gearLeverManual,gearLeverAuto, gearLeverManual_active, gearLeverManual_ambition;
	GameObject activeRearviewMirror,ambitionRearviewMirror,eleganceRearviewMirror,airbagObject;
	Texture activeSeatTexture,eleganceSeatTexture;
	Light fogLight_L, fogLight_R;
	GameObject CoPas_Lumber_Elegance, Copas_Seatbase_Elegance, Copas_Seatbase_Active, Copas_Seatbase_Ambition;

	// Use this for initialization
	void Start ()
	{

	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	/// <summary>
	/// The three indicator fields are only filled by UpdateChanges; before that they are null and
	/// SetActive throws a NullReferenceException.
	/// </summary>
	public void SetParkingIndicators(bool flag)
	{
		ParkingIndicators.SetActive (flag);
		ParkingIndicator_MidRight.SetActive (flag);
		ParkingIndicator_MidLeft.SetActive (flag);
	}

	//Variables must be loaded before chaanges can be called
	public void LoadRequiredVariables()
	{
		// Delegates to UpdateChanges, which both fills the cached references and applies the
		// current variant, so calling it again also reapplies the variant.
		UpdateChanges();
	}

	/// <summary>
	/// Finds and loads its own objects on demand, so it works without UpdateChanges. If "tailLamp"
	/// is not found, the field stays null and the lookup is tried again on the next call.
	/// </summary>
	public void ChangeTailLampTex(bool bLit)
	{
		if (TailLamp == null) {
			TailLamp = GameObject.Find("tailLamp");
		}

		if (tailLampLitTex == null) {
			tailLampLitTex = (Texture)Resources.Load("Textures/Tail_Light_illumination");
		}

		if (tailLampUnlitTex == null) {
			tailLampUnlitTex = (Texture)Resources.Load("Textures/Tail_Light_NEW");
		}

		if (bLit) {
			// Renderer.material gives this renderer its own material instance, so only the tail
			// lamp object's texture changes.
			TailLamp.renderer.material.mainTexture = tailLampLitTex;
		} else {
			TailLamp.renderer.material.mainTexture = tailLampUnlitTex;
		}

	}

	/// <summary>
	/// Both arrows are hidden first, so at most one is visible afterwards. An arrow is shown only
	/// when flag is true, type is "hor" or "ver", and Model is exactly "ELEGANCE". For example,
	/// SetLumber(true, "ver") on an ACTIVE variant, or any call with another type string, leaves
	/// both hidden.
	/// </summary>
	public void SetLumber(bool flag, string type)
	{
		LumberArrow.SetActive (false);
		LumberArrowVert.SetActive (false);

		if (flag && type == "hor") {
			if(AppModel.pCurrentVariant.Model == "ELEGANCE")
			{
				LumberArrow.SetActive (true);
			}
		} else if (flag && type == "ver") {
			if(AppModel.pCurrentVariant.Model == "ELEGANCE")
			{
				LumberArrowVert.SetActive (true);
			}
		}
	}

	/// <summary>
	/// Runs in two phases: the cached lookups, then, inside the try block, hiding all variant
	/// objects and showing the current variant's set. GameObject.Find only returns active objects,
	/// so a lookup has to happen before the object is hidden. Once a reference is cached, later
	/// calls keep using it even while the object is inactive.
	/// </summary>
	public void UpdateChanges()
	{
		if (activeBumper == null) {
			activeBumper = GameObject.Find("Bonet_Active");
		}

		if (ambitionBumper == null) {
			// Active and ambition use the same bonnet object, so only two bumper objects are
			// looked up.
			ambitionBumper = activeBumper;
		}

		if (eleganceBumper == null) {
			eleganceBumper = GameObject.Find("Bonet_Elegance");
		}

		if (activeSteering == null) {
			activeSteering = GameObject.Find("SteeringActive");
		}
		
		if (ambitionSteering == null) {
			ambitionSteering = GameObject.Find("SteeringAmbition");
		}
		
		if (eleganceSteering == null) {
			eleganceSteering = ambitionSteering;
		}

		if (activeDIN == null) {
			activeDIN = GameObject.Find("ActiveStereo");
		}
		
		if (ambitionDIN == null) {
			ambitionDIN = GameObject.Find("AmbitionStereo");
		}
		
		if (eleganceDIN == null) {
			eleganceDIN = ambitionDIN;
		}

		if (activeRoof == null) {
			activeRoof = GameObject.Find("Sunroof_Active");
		}

		if (ambitionRoof == null) {
			ambitionRoof = activeRoof;
		}
		
		if (eleganceRoof == null) {
			eleganceRoof = GameObject.Find("SunRoof_Ambition");
		}

		if (tyre == null) {
			tyre = GameObject.Find("low_poly_tyre");
		}

		if (activeTyreTex == null) {
			activeTyreTex = (Texture)Resources.Load("Textures/Jalralix_Active_Tyre");
		}

		if (ambitionTyreTex == null) {
			ambitionTyreTex = (Texture)Resources.Load("Textures/Jalralix_Tyre");
		}

		if (eleganceTyreTex == null) {
			eleganceTyreTex = ambitionTyreTex;
		}

		if (activeTyreTexSpec == null) {
			activeTyreTexSpec = (Texture)Resources.Load("Textures/Jalralix_Active_Tyre_Spec");
		}
		
		if (ambitionTyreTexSpec == null) {
			ambitionTyreTexSpec = (Texture)Resources.Load("Textures/Jalralix_Tyre_Specular");
		}
		
		if (eleganceTyreTexSpec == null) {
			eleganceTyreTexSpec = ambitionTyreTexSpec;
		}

		if (activeHeadlight == null) {
			activeHeadlight = GameObject.Find("Headlamp_Active");
		}
		
		if (ambitionHeadlight == null) {
			ambitionHeadlight = activeHeadlight;
		}
		
		if (eleganceHeadlight == null) {
			eleganceHeadlight = GameObject.Find("Headlamp_Elegance");
		}

		if (retractibleVisor == null) {
			retractibleVisor = GameObject.Find("VisorNetCntrl");
		}

		if (windowBeadingLeftFront == null) {
			windowBeadingLeftFront = GameObject.Find("window_beading_left_front");
		}

		if (windowBeadingRightFront == null) {
			windowBeadingRightFront = GameObject.Find("window_beading_right_front");
		}

		if (windowBeadingRightRear == null) {
			windowBeadingRightRear = GameObject.Find("window_beading_right_rear");
		}

		if (windowBeadingLeftRear == null) {
			windowBeadingLeftRear = GameObject.Find("window_beading_left_rear");
		}

		if (windowBeadingChrome == null) {
			// Renderer.materials returns instanced copies. The null guards mean they are read only
			// once, from the beading's first state, before any variant has replaced its materials.
			windowBeadingChrome = windowBeadingLeftFront.renderer.materials[0];
		}
		
		if (windowBeadingPlastic == null) {
			windowBeadingPlastic = windowBeadingLeftFront.renderer.materials[1];
		}

		
		if (gearPanelObject == null) {
			gearPanelObject = GameObject.Find("GearBaseObject");
		}

		if (RightFrontDoorPanel == null) {
			RightFrontDoorPanel = GameObject.Find("RightFrontDoorPanel");
		}
		
		if (RightRearDoorPanel == null) {
			RightRearDoorPanel = GameObject.Find("RightRearDoorPanel");
		}
		
		if (LeftRearDoorPanel == null) {
			LeftRearDoorPanel = GameObject.Find("LeftRearDoorPanel");
		}
		
		if (LeftFrontDoorPanel == null) {
			LeftFrontDoorPanel = GameObject.Find("LeftFrontDoorPanel");
		}

		if (gearWoodenTex == null) {
			gearWoodenTex = (Texture)Resources.Load("Textures/gear_plate_Baked");
		}

		if (gearSilverTex == null) {
			gearSilverTex = (Texture)Resources.Load("Textures/gear_plate_Active");
		}

		if (gearWoodenTexManual == null) {
			gearWoodenTexManual = (Texture)Resources.Load("Textures/gear_plate_ambition_M");
		}

		if (plasticSeat == null) {
			plasticSeat = (Texture)Resources.Load("Textures/active_seats2");
		}

		if (leatherSeat == null) {
			leatherSeat = (Texture)Resources.Load("Textures/Jalralix_seats_new");
		}

		if (seatMaterial == null) {
			// Throws if no active object named "FrontSeatR2" exists, because renderer is read
			// straight off the Find result.
			seatMaterial = GameObject.Find("FrontSeatR2").renderer.sharedMaterial;
		}

		if (fogLampChrome == null) {
			fogLampChrome = (Material)Resources.Load("Materials/Chrome22");
		}

		if (fogLampBlack == null) {
			fogLampBlack = (Material)Resources.Load("Materials/dsf1");
		}

		if (fogLampReflector_L == null) {
			fogLampReflector_L = GameObject.Find("Foglamp_Reflector_L");
		}

		if (activeSeatBase == null) {
			activeSeatBase = GameObject.Find("SeatBase_Active");
		}
		
		if (ambitionSeatBase == null) {
			ambitionSeatBase = activeSeatBase;
		}
		
		if (eleganceSeatBase == null) {
			eleganceSeatBase = GameObject.Find("SeatBase_Elegance");
		}

		if (ParkingIndicator_MidLeft == null) {
			ParkingIndicator_MidLeft = GameObject.Find("Indicator_MidLeft");
			// The indicators are hidden only on the first lookup. Later UpdateChanges calls leave
			// their state alone, and SetParkingIndicators controls them after that.
			ParkingIndicator_MidLeft.SetActive(false);
		}
		
		if (ParkingIndicator_MidRight == null) {
			ParkingIndicator_MidRight = GameObject.Find("Indicator_MidRight");
			ParkingIndicator_MidRight.SetActive(false);
		}

		if (pLED == null) {
			pLED = GameObject.Find("Leds_Elegance");
		}

		if (ParkingIndicators == null) {
			ParkingIndicators = GameObject.Find("Indicatr");
			ParkingIndicators.SetActive(false);
		}

		if (LumberArrow == null) {
			LumberArrow = GameObject.Find("Lumber_Arrow");
		}

		if (LumberArrowVert == null) {
			LumberArrowVert = GameObject.Find("Lumber_Verticle");
		}

		if (CoPas_Lumber_Elegance == null) {
			CoPas_Lumber_Elegance = GameObject.Find("Elegance_Lumber_Copas");
		}

		if (manualGearTex == null) {
			manualGearTex = (Texture)Resources.Load("Textures/Active_gear_Baked");
		}

		if (autoGearTex == null) {
			autoGearTex = (Texture)Resources.Load("Textures/gear_Baked");
		}

		if (manualPeddle == null) {
			manualPeddle = GameObject.Find("Manual_Peddle");
		}

		if (autoPeddle == null) {
			autoPeddle = GameObject.Find("Pedalautomtc");
		}

		// May be missing from the scene; later uses check for null instead of assuming it exists.
		if (ambitionRearParkingSensor == null) {
			ambitionRearParkingSensor = GameObject.Find("rear_parking_sensor_ambition");
		}


		if (fogLight_L == null)
		{
			// Keeps the Light component rather than the GameObject; both fog lights get their
			// colour set in every variant branch.
			fogLight_L = GameObject.Find("FOG_Light_L").GetComponent<Light>();
		}
		if (fogLight_R == null)
		{
			fogLight_R = GameObject.Find("FOG_Light_R").GetComponent<Light>();
		}

		if (activeRearviewMirror == null) {
			activeRearviewMirror = GameObject.Find ("Rearviewmirror_active");
		}

		if (ambitionRearviewMirror == null) {
			ambitionRearviewMirror = GameObject.Find ("Rearviewmirror_ambition");
		}

		if (eleganceRearviewMirror == null) {
			eleganceRearviewMirror = ambitionRearviewMirror;
		}

		if (airbagObject == null) {
			airbagObject = GameObject.Find("RightWall");
		}

		if (activeSeatTexture == null) {
			activeSeatTexture = (Texture)Resources.Load("Textures/NotAirbagTex");
		}

		if (eleganceSeatTexture == null) {
			eleganceSeatTexture = (Texture)Resources.Load("Textures/AirbagTex");
		}


		if (gearLeverAuto == null) {
			gearLeverAuto = GameObject.Find("GearLever_Auto");
		}

		if (gearLeverManual == null) {
			gearLeverManual = GameObject.Find("GearLever_Manual");
		}

		if (gearLeverManual_active == null) {
			gearLeverManual_active = GameObject.Find("Gearlever_Active");
		}

		if (gearLeverManual_ambition == null) {
			gearLeverManual_ambition = GameObject.Find("Gearlever_Ambition");
		}

		if (Copas_Seatbase_Active == null) {
			Copas_Seatbase_Active = GameObject.Find("Copas_Seatbase_Active");
		}

		if (Copas_Seatbase_Elegance == null) {
			Copas_Seatbase_Elegance = GameObject.Find("Copas_Seatbase_Elegance");
		}

		if (Copas_Seatbase_Ambition == null) {
			Copas_Seatbase_Ambition = Copas_Seatbase_Active;
		}

		// MissingReferenceException, which Unity raises when code uses a destroyed object, is
		// caught with no action. The remaining steps are skipped and whatever was already hidden
		// stays hidden.
		try{

		// Everything variant-specific is hidden first, so exactly one trim's objects are visible
		// afterwards, even for objects that several trims share.
		LumberArrow.SetActive (false);
		LumberArrowVert.SetActive (false);

		activeBumper.SetActive(false);
		ambitionBumper.SetActive(false);
		eleganceBumper.SetActive(false);
		
		activeSteering.SetActive(false);
		ambitionSteering.SetActive(false);
		eleganceSteering.SetActive(false);
		
		activeDIN.SetActive(false);
		ambitionDIN.SetActive(false);
		eleganceDIN.SetActive(false);
		
		activeRoof.SetActive(false);
		ambitionRoof.SetActive(false);
		eleganceRoof.SetActive(false);

		activeHeadlight.SetActive(false);
		ambitionHeadlight.SetActive(false);
		eleganceHeadlight.SetActive(false);

		retractibleVisor.SetActive(false);

		gearLeverAuto.SetActive(false);
		gearLeverManual.SetActive(false);

		eleganceSeatBase.SetActive(false);
		activeSeatBase.SetActive(false);
		ambitionSeatBase.SetActive(false);

		pLED.SetActive (false);

		manualPeddle.SetActive (false);
		autoPeddle.SetActive (false);

		activeRearviewMirror.SetActive (false);
		ambitionRearviewMirror.SetActive (false);
		eleganceRearviewMirror.SetActive (false);
		
		CoPas_Lumber_Elegance.SetActive (false);

		Copas_Seatbase_Active.SetActive(false);
		Copas_Seatbase_Ambition.SetActive(false);
		Copas_Seatbase_Elegance.SetActive(false);

		if (ambitionRearParkingSensor != null) {
			ambitionRearParkingSensor.SetActive(false);
		}

		// Only the exact string "AT" selects the automatic lever and pedal; any other value,
		// including null, gets the manual set.
		if (AppModel.pCurrentVariant.Transmission == "AT") {
			gearLeverAuto.SetActive(true);
			autoPeddle.SetActive (true);
		} else {
			manualPeddle.SetActive (true);
			gearLeverManual.SetActive(true);

			// The manual sub-lever depends on Model: only "AMBITION" shows the ambition lever, and
			// every other model, elegance included, shows the active one.
			if(AppModel.pCurrentVariant.Model == "AMBITION")
			{
				gearLeverManual_ambition.SetActive(true);
				gearLeverManual_active.SetActive(false);
			}
			else
			{
				gearLeverManual_ambition.SetActive(false);
				gearLeverManual_active.SetActive(true);
			}
		}

		// The ACTIVE trim gets plastic window beading, the silver texture on the gear panel and
		// all four door panels, and the plastic seat texture.
		if (AppModel.pCurrentVariant.Model == "ACTIVE") {
			activeBumper.SetActive(true);
			activeSteering.SetActive(true);
			activeDIN.SetActive(true);
			activeRoof.SetActive(true);

			// These lines change the tyre renderer's own material instance: the main texture and
			// the shader's "_SpecMap" slot are swapped together so that they stay matched.
			tyre.renderer.material.mainTexture = activeTyreTex;
			tyre.renderer.material.SetTexture("_SpecMap", activeTyreTexSpec);
			
			activeHeadlight.SetActive(true);

			activeSeatBase.SetActive(true);

			// The chrome reflector is used by active and ambition; only the elegance branch sets
			// the black material.
			fogLampReflector_L.renderer.material = fogLampChrome;
			
			fogLight_L.color = new Color(1f,1f,1f,1f);
			fogLight_R.color = new Color(1f,1f,1f,1f);

			windowBeadingLeftFront.renderer.material = windowBeadingPlastic;
			windowBeadingRightFront.renderer.material = windowBeadingPlastic;
			windowBeadingRightRear.renderer.material = windowBeadingPlastic;
			windowBeadingLeftRear.renderer.material = windowBeadingPlastic;
		
			gearPanelObject.renderer.material.mainTexture = gearSilverTex;

			RightFrontDoorPanel.renderer.material.mainTexture = gearSilverTex;
			RightRearDoorPanel.renderer.material.mainTexture = gearSilverTex;
			LeftRearDoorPanel.renderer.material.mainTexture = gearSilverTex;
			LeftFrontDoorPanel.renderer.material.mainTexture = gearSilverTex;

			airbagObject.renderer.material.mainTexture = activeSeatTexture;

			activeRearviewMirror.SetActive(true);

			seatMaterial.mainTexture = plasticSeat;
			// A black specular colour (0,0,0,1) gives the plastic seat no specular tint. The
			// leather trims use (0.3, 0.29, 0.25, 1) instead.
			seatMaterial.SetColor("_SpecColor", new Color(0,0,0,1));
			Copas_Seatbase_Active.SetActive(true);
		}
		
	
		else if (AppModel.pCurrentVariant.Model == "AMBITION")
		{
			// The AMBITION trim gets chrome beading and wooden door panels; its gear panel texture
			// still depends on the transmission.
			ambitionBumper.SetActive(true);
			ambitionSteering.SetActive(true);
			ambitionDIN.SetActive(true);
			ambitionRoof.SetActive(true);

			tyre.renderer.material.mainTexture = ambitionTyreTex;
			tyre.renderer.material.SetTexture("_SpecMap", ambitionTyreTexSpec);
			
			ambitionHeadlight.SetActive(true);

			ambitionSeatBase.SetActive(true);

			fogLampReflector_L.renderer.material = fogLampChrome;
			
			fogLight_L.color = new Color(1f,1f,1f,1f);
			fogLight_R.color = new Color(1f,1f,1f,1f);
			
			windowBeadingLeftFront.renderer.material = windowBeadingChrome;
			windowBeadingRightFront.renderer.material = windowBeadingChrome;
			windowBeadingRightRear.renderer.material = windowBeadingChrome;
			windowBeadingLeftRear.renderer.material = windowBeadingChrome;

			if(AppModel.pCurrentVariant.Transmission == "AT")
			{
				// Automatic gets gear_plate_Baked and manual gets the ambition manual plate. The
				// door panels below always take the automatic wooden texture.
				gearPanelObject.renderer.material.mainTexture = gearWoodenTex;
			}
			else
			{
				gearPanelObject.renderer.material.mainTexture = gearWoodenTexManual;
			}
			
			RightFrontDoorPanel.renderer.material.mainTexture = gearWoodenTex;
			RightRearDoorPanel.renderer.material.mainTexture = gearWoodenTex;
			LeftRearDoorPanel.renderer.material.mainTexture = gearWoodenTex;
			LeftFrontDoorPanel.renderer.material.mainTexture = gearWoodenTex;
			// The rear parking sensor is shown only for this trim, and only if the scene contains
			// it.
			if (ambitionRearParkingSensor != null) {
				ambitionRearParkingSensor.SetActive(true);
			}

			airbagObject.renderer.material.mainTexture = activeSeatTexture;

			ambitionRearviewMirror.SetActive(true);

			seatMaterial.mainTexture = leatherSeat;
			seatMaterial.SetColor("_SpecColor", new Color(0.3f,0.29f,0.25f,1));
			Copas_Seatbase_Ambition.SetActive(true);
		}
		
	
		else
		{
			// Any Model other than exactly "ACTIVE" or "AMBITION" ends up here, including null or
			// a different letter case. For example, "Elegance" gets this whole set, but
			// SetLumber's "ELEGANCE" check still fails for it.
			eleganceBumper.SetActive(true);
			eleganceSteering.SetActive(true);
			eleganceDIN.SetActive(true);
			eleganceRoof.SetActive(true);

			tyre.renderer.material.mainTexture = eleganceTyreTex;
			tyre.renderer.material.SetTexture("_SpecMap", eleganceTyreTexSpec);
			
			eleganceHeadlight.SetActive(true);
			// Only this trim shows the retractable visor and the LED strip.
			retractibleVisor.SetActive(true);

			eleganceSeatBase.SetActive(true);
			pLED.SetActive (true);

			// The black fog lamp reflector is used only by this trim.
			fogLampReflector_L.renderer.material = fogLampBlack;
			
			fogLight_L.color = new Color(1f,1f,1f,1f);
			fogLight_R.color = new Color(1f,1f,1f,1f);
			
			windowBeadingLeftFront.renderer.material = windowBeadingChrome;
			windowBeadingRightFront.renderer.material = windowBeadingChrome;
			windowBeadingRightRear.renderer.material = windowBeadingChrome;
			windowBeadingLeftRear.renderer.material = windowBeadingChrome;
			
			if(AppModel.pCurrentVariant.Transmission == "AT")
			{
				gearPanelObject.renderer.material.mainTexture = gearWoodenTex;
			}
			else
			{
				gearPanelObject.renderer.material.mainTexture = gearWoodenTexManual;
			}

			// The elegance lumbar object is shown only here; every call hides it again first.
			CoPas_Lumber_Elegance.SetActive (true);
		
			RightFrontDoorPanel.renderer.material.mainTexture = gearWoodenTex;
			RightRearDoorPanel.renderer.material.mainTexture = gearWoodenTex;
			LeftRearDoorPanel.renderer.material.mainTexture = gearWoodenTex;
			LeftFrontDoorPanel.renderer.material.mainTexture = gearWoodenTex;
			
			eleganceRearviewMirror.SetActive(true);

			// This trim alone sets eleganceSeatTexture on the airbag object; the other two set
			// activeSeatTexture.
			airbagObject.renderer.material.mainTexture = eleganceSeatTexture;

			seatMaterial.mainTexture = leatherSeat;
			seatMaterial.SetColor("_SpecColor", new Color(0.3f,0.29f,0.25f,1));
			Copas_Seatbase_Elegance.SetActive(true);

		}

			}
			catch(MissingReferenceException)
			{
				
			}
	}
}
