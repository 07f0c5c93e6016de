/*
 * Stores a car component's name, price and image string as mutable properties with no checks;
 * unset values stay null or zero.
 */
using System;

namespace components
{
	public class CarComponent
	{
		private String sName;
		private float fPrice;
		private String sImageUrl;

		public CarComponent ()
		{
		}

		public String Name 
		{
			get{return sName;}
			set{sName = value;}
		}

		public float Price 
		{
			get{return fPrice;}
			set{fPrice = value;}
		}

		public String Image 
		{
			get{return sImageUrl;}
			set{sImageUrl = value;}
		}
	}
}
