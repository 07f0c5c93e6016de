/*
 * Exercises the car scene end to end through SceneTest's label taps, screen-point taps, key
 * presses and frame steps, then reads back open states, animation clips, GUI draw calls and camera
 * transforms. Each test starts from the scene freshly loaded by the base constructor, so toggles
 * do not carry over between tests. Dispose fails any test during which a frame recorded an
 * exception.
 */
using UnityEngine;
using Xunit;

public class FeatureTests : SceneTest
{
	[Fact]
	public void ExteriorButtonsWorkDoorsLampsAndIndicatorsAndAimTheCamera()
	{
		Tap("EXTERIOR");

		Tap("LEFT FRONT DOOR");
		Assert.True(IsOpen("FrontLeftDoorCntrl"));
		// The Open clip starts playing within the two frames that Tap steps.
		Assert.True(Part("FrontLeftDoorCntrl").animation.isPlaying);
		Run("frames 120");
		// After 120 frames the clip sits at its end and has stopped.
		Assert.Equal(Clip("FrontLeftDoorCntrl").length, Clip("FrontLeftDoorCntrl").time);
		Assert.False(Part("FrontLeftDoorCntrl").animation.isPlaying);
		// The view turns toward the door: yaw 25, pitch 358 and field of view 49, all compared
		// after rounding to whole numbers.
		Assert.Equal(25, Part("TargetObject").transform.rotation.eulerAngles.y, 0);
		Assert.Equal(358, Part("ExteriorCameraHolder").transform.rotation.eulerAngles.x, 0);
		Assert.Equal(49, Part("ExteriorCamera").camera.fieldOfView, 0);
		Assert.True(Ticked("LEFT FRONT DOOR"));
		Tap("LEFT FRONT DOOR");
		Run("frames 120");
		Assert.False(IsOpen("FrontLeftDoorCntrl"));
		// Closing plays the clip back to time 0.
		Assert.Equal(0, Clip("FrontLeftDoorCntrl").time);

		Tap("FOG LAMPS");
		// One button opens both fog lights, which are tracked as two entries.
		Assert.True(IsOpen("FOG_Light_L") && IsOpen("FOG_Light_R"));

		Tap("FRONT HEADLAMPS");
		Assert.True(IsOpen("HeadLight_L") && IsOpen("HeadLight_R"));
		// The headlamps also swap the tail lamp texture, and switching them off restores it.
		Assert.Equal("Tail_Light_illumination", Part("tailLamp").renderer.material.mainTexture.name);
		Tap("FRONT HEADLAMPS");
		Assert.False(IsOpen("HeadLight_L") || IsOpen("HeadLight_R"));
		Assert.Equal("Tail_Light_NEW", Part("tailLamp").renderer.material.mainTexture.name);

		Tap("PARKING / WARNING LIGHTS");
		Assert.True(Part("Indicatr").activeSelf && Part("Indicator_MidLeft").activeSelf && Part("Indicator_MidRight").activeSelf);
		Tap("PARKING / WARNING LIGHTS");
		Assert.False(Part("Indicatr").activeSelf || Part("Indicator_MidLeft").activeSelf || Part("Indicator_MidRight").activeSelf);
	}

	[Fact]
	public void EachTrimOffersItsInteriorSpots()
	{
		// The labels contain a newline and must match the drawn text exactly.
		string[] aVariants = { "ACTIVE\n1.4 TSI Petrol (MT)", "AMBITION\n1.8 TSI Petrol (MT)", "ELEGANCE\n2.0 TDI Diesel (AT)" };
		// Each row holds whether ORVM and whether SUNROOF with RETRACTABLE SUNSCREEN are offered:
		// ACTIVE offers neither, AMBITION offers only ORVM, and ELEGANCE offers both.
		bool[,] aOffers = { { false, false }, { true, false }, { true, true } };
		for (int i = 0; i < aVariants.Length; i++)
		{
			Tap("VARIANTS");
			Tap(aVariants[i]);
			Tap("INTERIOR");
			Assert.True(Part("InteriorCameraHolder").activeInHierarchy);
			Assert.Equal(aOffers[i, 0], Drawn("ORVM"));
			// Drawn does not page the panel, unlike Tap, so five N presses move the list to the
			// page holding READING LAMP.
			Run("key N", "key N", "key N", "key N", "key N");
			Assert.True(Drawn("READING LAMP"));
			Assert.Equal(aOffers[i, 1], Drawn("SUNROOF") && Drawn("RETRACTABLE SUNSCREEN"));
		}
	}

	[Fact]
	public void EachInteriorSpotMovesTheCameraAndItsControlWorksItsPart()
	{
		// Columns: button label, the holder the interior camera must reach, and the part its
		// control opens.
		string[,] aSpots = {
			{ "ELECTRIC WINDOW", "Interior_WindowCamHolder", "FrontWindw_L" }, { "SEAT", "Interior_SeatCamHolder", "SeatCntrlBckFrnt" },
			{ "ORVM", "Interior_OrvmCamHolder", "SideMrrCntrlRight" }, { "STEERING WHEEL", "Interior_SteeringCamHolder", "SteeringCntrlTelscopy" },
			{ "GLOVE BOX", "Interior_GloveBoxCamHolder", "GLoveBoxCntrl" }, { "REAR ARM REST", "Interior_RearArmRestCamHolder", "handrestCntrlBack" },
			{ "JUMBO BOX", "Interior_JumboBoxCamHolder", "JumboboxCntrl" }, { "READING LAMP", "Interior_ReadingLampCamHolder", "ReadingLamp" },
			{ "SUNROOF", "Interior_SunroofCamHolder", "SunRoof_Ambition" }, { "RETRACTABLE SUNSCREEN", "Interior_RearWindscreenCamHolder", "VisorNetCntrl" },
		};
		Tap("VARIANTS");
		Tap("ELEGANCE\n2.0 TDI Diesel (AT)");
		Tap("INTERIOR");
		for (int i = 0; i < aSpots.GetLength(0); i++)
		{
			Tap(aSpots[i, 0]);
			Run("frames 150");
			Assert.True(Vector3.Distance(Part(aSpots[i, 1]).transform.position, Part("InteriorCameraHolder").transform.position) < 0.05f, aSpots[i, 0]);
			// The control is tapped at (60, 202) for ELECTRIC WINDOW, (137, 202) for SEAT, and
			// (60, 180) for every other spot.
			TapAt(i == 1 ? 137 : 60, i <= 1 ? 202 : 180);
			Assert.True(IsOpen(aSpots[i, 2]), aSpots[i, 2]);
		}
		// The left mirror ends up open too, although no row names it.
		Assert.True(IsOpen("SideMrrCntrlLeft"));
	}

	[Fact]
	public void EleganceSeatPresetsRecallAndLumbarArrowsShow()
	{
		Tap("VARIANTS");
		Tap("ELEGANCE\n2.0 TDI Diesel (AT)");
		Tap("INTERIOR");
		Tap("SEAT");
		Run("frames 150");

		TapAt(137, 202);
		Assert.True(IsOpen("SeatCntrlBckFrnt"));
		// With the seat open, taps at (72, 119) and then (100, 119) come before it is closed. A
		// later tap at (100, 119) brings the open state back, and one at (129, 119) brings a
		// closed state.
		TapAt(72, 119);
		TapAt(100, 119);
		TapAt(137, 202);
		Assert.False(IsOpen("SeatCntrlBckFrnt"));
		TapAt(100, 119);
		Assert.True(IsOpen("SeatCntrlBckFrnt"));
		TapAt(129, 119);
		Assert.False(IsOpen("SeatCntrlBckFrnt"));

		TapAt(68, 202);
		Assert.True(Part("Lumber_Arrow").activeSelf);
		TapAt(45, 176);
		Assert.True(Part("Lumber_Verticle").activeSelf);
		Assert.False(Part("Lumber_Arrow").activeSelf);
	}

	[Fact]
	public void TappingAPartOpensAndClosesItAndTheExteriorTickFollows()
	{
		// TapPart flips the projected y because GUI y runs down from the top.
		TapPart("FrontLeftDoorCntrl");
		Assert.True(IsOpen("FrontLeftDoorCntrl"));
		// Opening plays the clip at speed 0.5, and closing reverses it at -0.5.
		Assert.Equal(0.5f, Clip("FrontLeftDoorCntrl").speed);
		TapPart("FrontLeftDoorCntrl");
		Assert.False(IsOpen("FrontLeftDoorCntrl"));
		Assert.Equal(-0.5f, Clip("FrontLeftDoorCntrl").speed);

		TapPart("FOG_Light_R");
		Assert.True(IsOpen("FOG_Light_L") && IsOpen("FOG_Light_R"));

		Tap("EXTERIOR");
		Assert.False(Ticked("LEFT FRONT DOOR"));
		TapPart("BackDoorL");
		Assert.True(IsOpen("BackDoorL"));
		// The tick appears only after a frame, but closing clears it at once.
		Run("frames 1");
		Assert.True(Ticked("LEFT REAR DOOR"));
		TapPart("BackDoorL");
		Assert.False(IsOpen("BackDoorL"));
		Assert.False(Ticked("LEFT REAR DOOR"));
	}

	[Fact]
	public void ThePanelPagesWithKeysAndArrowsAndTheCrossClosesIt()
	{
		Tap("EXTERIOR");
		Assert.True(Drawn("FRONT HEADLAMPS"));
		Assert.False(Drawn("BOOT"));
		Run("key N");
		Assert.False(Drawn("FRONT HEADLAMPS"));
		Assert.True(Drawn("BOOT"));
		// (1010, 700) pages forward, key P pages back, and (15, 700) also pages back.
		TapAt(1010, 700);
		TapAt(1010, 700);
		Assert.True(Drawn("PARKING / WARNING LIGHTS"));
		Assert.True(Drawn("LEFT FRONT DOOR"));
		Run("key P");
		Assert.True(Drawn("FOG LAMPS"));
		TapAt(15, 700);
		Assert.True(Drawn("FRONT HEADLAMPS"));

		// (1015, 648) closes the panel, after which VARIANTS sits flush with the screen bottom.
		TapAt(1015, 648);
		Assert.False(Drawn("FRONT HEADLAMPS"));
		Assert.Equal(Screen.height, Host.Drawn.Find(d => d.sText == "VARIANTS").rRect.yMax, 0);
		// Paging after the panel is closed must not throw.
		Run("key N");
		TapAt(1010, 700);
	}
}
