/**
* This class represents the Variant of a car Model
*/

using System;
using System.Collections.Generic;
using UnityEngine;

namespace components
{
	public class Variant
	{
		private string			sMake;
		private string			sModel;
		private string			sName;
		private float			fPrice;
		private string			sImageUrl;
		private EWheelDrive		eDrive;
		private EWheels			eWheelType;
		private ECarWindowType	eCarWindows;
		
		private string			sVariantBundleId;	
		private string			sAlloysBundleId;
		private string			sAccessoriesBundleId;
		
		private VariantAlloy		_CurrentAlloy;
		private VariantColor 		_CurrentColor;
		private VariantAccessory 	_CurrentAccessory;
		
		private List<VariantAlloy>	    aAlloys;
		private List<VariantColor> 		aColors;
		private List<VariantAccessory>  aAccessories;
		
		private bool 	bBodyColorDoorHandles;
		private bool 	bBodyColorSideMirrors;
		private bool 	bBodyColorBumper;		
		
		private string  sEngineName;
		private string 	sFuel;
		private string 	sTransmission;
				
		// public Constructor, init Model
		public Variant(string make, string model)
		{
			sMake 	= make;
			sModel	= model;
			
			aAlloys 	= new List<VariantAlloy>();
			aColors		= new List<VariantColor>();
			aAccessories= new List<VariantAccessory>();
		}
		
		/// <summary>
		/// Gets or sets the Engine value.
		/// </summary>
		/// <value>The Engine value.</value>
		public string Engine
		{
			get
			{
				return sEngineName;
			}
			set
			{
				sEngineName = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the Fuel value.
		/// </summary>
		/// <value>The Fuel value.</value>
		public string Fuel
		{
			get
			{
				return sFuel;
			}
			set
			{
				sFuel = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the Transmission value.
		/// </summary>
		/// <value>The Transmission value.</value>
		public string Transmission
		{
			get
			{
				return sTransmission;
			}
			set
			{
				sTransmission = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the type of the wheel.
		/// </summary>
		/// <value>The type of the wheel.</value>
		public EWheels WheelType
		{
			get
			{
				return eWheelType;
			}
			
			set
			{
				eWheelType = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the windows type.
		/// </summary>
		/// <value>The windows type.</value>
		public ECarWindowType Windows
		{
			get
			{
				return eCarWindows;
			}
			
			set
			{
				eCarWindows = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the door handles.
		/// </summary>
		/// <value>if Door handles body color, set to true, otherwise false.</value>
		public bool DoorHandles
		{
			get
			{
				return bBodyColorDoorHandles;
			}
			set
			{
				bBodyColorDoorHandles = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the side mirrors.
		/// </summary>
		/// <value>if Side mirrors body color, set to true, otherwise false.</value>
		public bool SideMirrors
		{
			get
			{
				return bBodyColorSideMirrors;
			}
		
			set
			{
				bBodyColorSideMirrors = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the bumper.
		/// </summary>
		/// <value>if Bumper body color, set to true, otherwise false.</value>
		public bool Bumper
		{
			get
			{
				return bBodyColorBumper;
			}
		
			set
			{
				bBodyColorBumper = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the Variant name.
		/// </summary>
		/// <value>The variant name.</value>
		public string Name
		{
			get
			{
				return sName;
			}
		
			set
			{
				sName = value;
			}
		}
		
		/// <summary>
		/// Gets the Model name.
		/// </summary>
		/// <value>The model.</value>
		public string Model
		{
			get
			{
				return sModel;
			}
		}
		
		/// <summary>
		/// Gets or sets the on road price.
		/// </summary>
		/// <value>The price.</value>
		public float Price
		{
			get
			{
				return fPrice;
			}
	
			set
			{
				fPrice = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the thumbnail of the model.
		/// </summary>
		/// <value>The image.</value>
		public string Image
		{
			get
			{
				return sImageUrl;
			}
			
			set
			{
				sImageUrl = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the drive type.
		/// </summary>
		/// <value>The drive.</value>
		public EWheelDrive Drive
		{
			get
			{
				return eDrive;
			}
		
			set
			{
				eDrive = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the current alloy.
		/// </summary>
		/// <value>The alloy in use.</value>
		public VariantAlloy CurrentAlloy
		{
			get
			{
				return _CurrentAlloy;
			}
			set
			{
				_CurrentAlloy = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the current color.
		/// </summary>
		/// <value>The color in use.</value>
		public VariantColor CurrentColor
		{
			get
			{
				return _CurrentColor;
			}
		
			set
			{
				_CurrentColor = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the current accessory.
		/// </summary>
		/// <value>The accessory in use.</value>
		public VariantAccessory CurrentAccessory
		{
			get
			{
				return _CurrentAccessory;
			}
		
			set
			{
				_CurrentAccessory = value;
			}
		}
		
		/// <summary>
		/// Adds the variant alloy.
		/// </summary>
		/// <param name="name">Alloy name.</param>
		/// <param name="price">Alloy Price.</param>
		/// <param name="imageUrl">Full path to thumbnail url.</param>
		public void AddVariantAlloy(string name, float 	price, string imageUrl)
		{
			VariantAlloy va = new VariantAlloy();
			
			va.Name 	= name;
			va.Price 	= price;
			va.Image	= imageUrl;
			
			// Only the first alloy added becomes current. Later additions never change the
			// selection.
			if(aAlloys.Count == 0)
			{
				_CurrentAlloy = va;
			}
						
			aAlloys.Add(va);
		}
		
		/// <summary>
		/// Adds the variant color.
		/// </summary>
		/// <param name="name">Color name.</param>
		/// <param name="price">color Price.</param>
		/// <param name="imageUrl">Full path to thumbnail url.</param>
		/// <param name="r">unused as of now.</param>
		/// <param name="g">unused as of now.</param>
		/// <param name="b">unused as of now.</param>
		public void AddVariantColor(string name, float price, string imageUrl, int r, int g, int b)
		{
			VariantColor vc = new VariantColor();
			
			vc.Name 	= name;
			vc.Price 	= price;
			vc.Image	= imageUrl;
			// Stored but not otherwise used by Variant.
			vc.RValue 	= r;
			vc.BValue 	= b;
			vc.GValue 	= g;
				
			// Only the first color added becomes current, as with alloys.
			if(aColors.Count == 0)
			{
				_CurrentColor = vc;
			}
						
			aColors.Add(vc);
		}
		
		/// <summary>
		/// Adds the variant accessory.
		/// </summary>
		/// <param name="name">Accessory name.</param>
		/// <param name="price">Accessory Price.</param>
		/// <param name="imageUrl">thumbnail url.</param>
		/// <param name="type">permanent|optional <see cref="System.String"/></param>
		/// <param name="objectName">Game object Name in the car model.</param>
		public void AddVariantAccessory(string name, float price, string imageUrl, string type, string category, string objectName)
		{
			// Does not touch CurrentAccessory. That selection is only changed through its
			// property.
			VariantAccessory va = new VariantAccessory();
			
			va.Name 		= name;
			va.Price 		= price;
			va.Image		= imageUrl;
			va.Type 		= type;
			va.GameObjectName= objectName;
			va.Category		= category;
			
			// Exact, case-sensitive match. Any other type, including null or "Permanent", leaves
			// the accessory unequipped.
			if(type == "permanent")
			{
				va.Equipped = true;
			}
			else
			{
				va.Equipped = false;
			}
						
			aAccessories.Add(va);
		}
		
		/// <summary>
		/// Gets the supported colors.
		/// </summary>
		/// <returns>The supported colors.</returns>
		public List<VariantColor> GetSupportedColors()
		{
			// Returns the internal list itself, so a caller that adds or removes colors changes
			// this variant. Colors added that way skip the first-item selection rule in
			// AddVariantColor.
			return aColors;
		}
		
		/// <summary>
		/// Gets the supported accessories.
		/// </summary>
		/// <returns>The supported accessories.</returns>
		public List<VariantAccessory> GetSupportedAccessories()
		{
			// Same live list as the one AddVariantAccessory fills, so changes by callers are seen
			// here.
			return aAccessories;
		}
		
		/// <summary>
		/// Gets the supported alloys.
		/// </summary>
		/// <returns>The supported alloys.</returns>
		public List<VariantAlloy> GetSupportedAlloys()
		{
			// Same live list as the one AddVariantAlloy fills.
			return aAlloys;
		}
	}
}
