/*
 * Plays the configurator as a user would, by tapping drawn tabs, variants, colours and
 * accessories. It then asserts on AppModel's prices and selections, on which car parts are active
 * and on what the last frame drew. Prices are whole rupees, 1399000 for the first variant in Candy
 * White with nothing fitted.
 */
using model;
using UnityEngine;
using Xunit;

public class ConfiguratorTests : SceneTest
{
	/// <summary>
	/// The button is reached from its drawn label: 9 pixels past the label rectangle's right edge
	/// and y below its top; two frames then run before the caller checks.
	/// </summary>
	void TapAccessoryButton(string name, float y)
	{
		DrawCall d = Show(name);
		TapAt(d.rRect.x + d.rRect.width + 9, d.rRect.y + y);
		Run("frames 2");
	}

	[Fact]
	public void StartShowsTheSplashThenReadsTheCatalogueAndShowsTheCar()
	{
		Load("splash", 1);
		// Drawn sees only the last frame, since the host clears its draw list at every frame.
		Assert.True(Drawn("Loading..0"));

		Run("frames 6");
		// Six frames must be enough to read the four-variant catalogue, select the first and
		// colour it Candy White.
		Assert.Equal(4, AppModel.aVariants.Count);
		Assert.Same(AppModel.aVariants[0], AppModel.pCurrentVariant);
		Assert.Equal("Candy White", AppModel.pCurrentVariant.CurrentColor.Name);
		Assert.Same(Part("ExteriorCamera").camera, Camera.main);
		Assert.True(Part("Exterior_Light").activeInHierarchy);
		Assert.False(Part("Lights_Interior").activeInHierarchy);
		Assert.False(Part("InteriorCameraHolder").activeInHierarchy);
		Assert.True(Drawn("Rs 1399000"));
		foreach (string sTab in new string[] { "VARIANTS", "COLOURS", "ACCESSORIES", "EXTERIOR", "INTERIOR" })
		{
			Assert.True(Drawn(sTab), sTab);
		}
		Assert.False(Drawn("ALLOYS"));
	}

	[Fact]
	public void PickingAVariantShowsItsTrimAndPrice()
	{
		Tap("VARIANTS");

		Tap("AMBITION\n1.8 TSI Petrol (MT)");
		Assert.Equal(1649000, AppModel.fNetPrice);
		// activeInHierarchy also needs every parent active, while activeSelf is the part's own
		// flag, so parts under switched-off parents are checked with the latter.
		Assert.True(Part("Gearlever_Ambition").activeInHierarchy);
		Assert.False(Part("Gearlever_Active").activeInHierarchy);
		Assert.True(Part("rear_parking_sensor_ambition").activeSelf);
		Assert.True(Part("Manual_Peddle").activeSelf);
		Assert.False(Part("GearLever_Auto").activeSelf);

		Tap("AMBITION\n2.0 TDI Diesel (AT)");
		Assert.Equal(1799000, AppModel.fNetPrice);
		Assert.True(Part("GearLever_Auto").activeSelf);
		Assert.True(Part("Pedalautomtc").activeSelf);
		Assert.False(Part("GearLever_Manual").activeSelf);
		Assert.False(Part("Manual_Peddle").activeSelf);

		Tap("ELEGANCE\n2.0 TDI Diesel (AT)");
		Assert.Equal(1999000, AppModel.fNetPrice);
		Assert.True(Part("Bonet_Elegance").activeSelf);
		Assert.False(Part("Bonet_Active").activeSelf);
		Assert.True(Part("SunRoof_Ambition").activeSelf);
		Assert.True(Part("VisorNetCntrl").activeSelf);
		Assert.True(Part("Leds_Elegance").activeSelf);
		Assert.Equal("Jalralix_Tyre", Part("low_poly_tyre").renderer.material.mainTexture.name);

		Tap("ACTIVE\n1.4 TSI Petrol (MT)");
		Assert.Equal(1399000, AppModel.fNetPrice);
		Assert.True(Part("Bonet_Active").activeSelf);
		Assert.True(Part("SteeringActive").activeSelf);
		Assert.False(Part("SteeringAmbition").activeSelf);
		Assert.False(Part("VisorNetCntrl").activeSelf);
		Assert.True(Part("Gearlever_Active").activeInHierarchy);
		Assert.False(Part("rear_parking_sensor_ambition").activeSelf);
		Assert.Equal("Jalralix_Active_Tyre", Part("low_poly_tyre").renderer.material.mainTexture.name);

		// The host finishes destruction at the end of a frame, hence one frame; picking AMBITION
		// afterwards must still switch its other parts, such as the mirror, with this part gone.
		GameObject.Destroy(Part("rear_parking_sensor_ambition"));
		Run("frames 1");
		Tap("AMBITION\n1.8 TSI Petrol (MT)");
		Assert.True(Part("Rearviewmirror_ambition").activeSelf);
	}

	[Fact]
	public void PickingAColourPaintsTheCarAndMovesThePriceByTheDifference()
	{
		// Fetched once before any tap, so each colour must be written into this same shared
		// material for the later reads to see it.
		Material pPaint = Part("backDoor_L2").renderer.sharedMaterial;
		Tap("COLOURS");

		Tap("Cappuccino Beige");
		// Beige adds 8000 and Race Blue 10000; going from Beige to Race Blue gives 1409000, not
		// 1417000, so the price moves by the difference between colours.
		Assert.Equal(1407000, AppModel.fNetPrice);
		Assert.Equal(201 / 255f, pPaint.GetColor("_Color").r, 3);
		Assert.Equal(152 / 255f, pPaint.GetColor("_Color").b, 3);
		Assert.Equal(5.8f, pPaint.GetFloat("_Shininess"), 3);

		Tap("Race Blue");
		Assert.Equal(1409000, AppModel.fNetPrice);
		Assert.Equal(138 / 255f, pPaint.GetColor("_Color").b, 3);
		Tap("VARIANTS");
		Tap("AMBITION\n1.8 TSI Petrol (MT)");
		Tap("ACTIVE\n1.4 TSI Petrol (MT)");
		// Leaving ACTIVE and coming back keeps the Race Blue surcharge: the colour survives a
		// variant change.
		Assert.Equal(1409000, AppModel.fNetPrice);
		Tap("COLOURS");

		Tap("Candy White");
		Assert.Equal(1399000, AppModel.fNetPrice);
		// Candy White returns the price to 1399000, so it carries no surcharge.
		Assert.Equal(1, pPaint.GetColor("_SpecColor").g, 3);
		Assert.Equal(0.466f, pPaint.GetFloat("_Shininess"), 3);
		Assert.Equal(0.875f, pPaint.GetFloat("_Gloss"), 3);
	}

	[Fact]
	public void AccessoriesGoOnAndOffWithThePriceAndTheWheelsSwap()
	{
		Tap("ACCESSORIES");
		Assert.True(Drawn("Rs 2500"));

		TapAccessoryButton("Mud Flaps", 17);
		// A fitted accessory is a new object named after it under Acc_Body, adding 2500 (1399000
		// to 1401500); a second tap removes the object and the 2500.
		Assert.Same(Part("Acc_Body").transform, Part("Mud Flaps").transform.parent);
		Assert.Equal(1401500, AppModel.fNetPrice);
		TapAccessoryButton("Mud Flaps", 17);
		Assert.Null(Part("Mud Flaps"));
		Assert.Equal(1399000, AppModel.fNetPrice);

		TapAccessoryButton("Alloy Wheels 16", 17);
		Assert.NotNull(Part("Alloy Wheels 16"));
		// While Alloy Wheels 16 is fitted, both stock wheel renderers are off; after removal only
		// WheelCaps comes back and Alloys stays hidden.
		Assert.False(Part("Alloys").renderer.enabled);
		Assert.False(Part("WheelCaps").renderer.enabled);
		TapAccessoryButton("Alloy Wheels 16", 17);
		Assert.Null(Part("Alloy Wheels 16"));
		Assert.True(Part("WheelCaps").renderer.enabled);
		Assert.False(Part("Alloys").renderer.enabled);

		// Offset 37 reaches a second button below the one at 17; it must show the accessory's
		// image, which x closes.
		TapAccessoryButton("Seat Covers", 37);
		Assert.True(Drawn("acc_seat_covers") && Drawn("Image"));
		Tap("x");
		Assert.False(Drawn("Image"));

		Run("key P");
		// After key P and mud flaps, AMBITION must show its bare 1649000, yet fitting mud flaps
		// there and returning to ACTIVE gives 1399000 + 2500.
		TapAccessoryButton("Mud Flaps", 17);
		Tap("VARIANTS");
		Tap("AMBITION\n1.8 TSI Petrol (MT)");
		Assert.Equal(1649000, AppModel.fNetPrice);
		Tap("ACCESSORIES");
		TapAccessoryButton("Mud Flaps", 17);
		Tap("VARIANTS");
		Tap("ACTIVE\n1.4 TSI Petrol (MT)");
		Assert.Equal(1401500, AppModel.fNetPrice);
	}

	[Fact]
	public void TheInteriorAndAccessoryBundlesLoadBehindTheirLabels()
	{
		Load("mobile_3", 0);
		bool bInteriorLabel = false, bAccessoryLabel = false;
		// Each frame is checked on its own because Drawn holds one frame only; both 0% labels must
		// appear while their assets are still null.
		for (int i = 0; i < 10; i++)
		{
			Run("frames 1");
			if (Drawn("Loading Interior..0%"))
			{
				bInteriorLabel = true;
				Assert.Null(AppModel.asset_Interior);
			}
			if (Drawn("Loading Accessories..0%"))
			{
				bAccessoryLabel = true;
				Assert.Null(AppModel.asset_Accessories);
			}
		}
		Assert.True(bInteriorLabel && bAccessoryLabel);
		// The interior must end up under TargetObject, and by the tenth frame no Loading label may
		// be drawn.
		Assert.Same(Part("TargetObject").transform, Part("Octavia_Interior(Clone)").transform.parent);
		Assert.NotNull(AppModel.asset_Interior);
		Assert.NotNull(AppModel.asset_Accessories.LoadAsync("Roof Rails", typeof(GameObject)).asset);
		Assert.False(Host.Drawn.Exists(d => d.sText.StartsWith("Loading")));
	}

	[Fact]
	public void EscapeQuits()
	{
		Run("key Escape");
		// QuitRequested reads a flag that LoadScene resets, so only a quit in this scene can set
		// it.
		Assert.True(Host.QuitRequested);
	}

	[Fact]
	public void ACatalogueThatCannotBeReadIsLoggedAndTheAppGoesOn()
	{
		// The catalogue URL points at a missing file: the error must be logged, no variants built
		// and nothing drawn in the last frame.
		string sLog = Log(() => Load("mobile_3", 6, () => AppModel.sJsonURL = "/assets/missing.json"));
		Assert.Contains("Error :: Couldn't open file", sLog);
		Assert.Empty(AppModel.aVariants);
		Assert.Empty(Host.Drawn);
	}

	[Fact]
	public void AMissingThumbnailShowsTheDefaultImage()
	{
		// The second colour's image is made unreadable; the default image must be drawn for it
		// while the first colour keeps its own.
		AppModel.pCurrentVariant.GetSupportedColors()[1].Image = "/images/missing.png";
		Tap("COLOURS");
		Assert.True(Drawn("default"));
		Assert.True(Drawn("color_candy_white"));
	}

	[Fact]
	public void ATapOnNothingChangesNothing()
	{
		// A tap at (100, 100) must hit nothing: after five frames no openable part is open and the
		// price is unchanged.
		TapAt(100, 100);
		Run("frames 5");
		Assert.DoesNotContain(Part("BaseObject").GetComponent<utils.OpenClose.OpenCloseScript>().GetOpenCloseObjects().Values, o => o.State == utils.OpenClose.EOpenCloseState.eOpenCloseState_Open);
		Assert.Equal(1399000, AppModel.fNetPrice);
	}
}
