/*
* This class represents the accessories of a variant of a Car Model
* */
using System;
using UnityEngine;

namespace components
{
	public class VariantAccessory : CarComponent
	{
		private bool				bEquipped;
		private string				sType;
		private string				sCategory;
		private string				sNameInModel;
		
		//	public Constructor
		public VariantAccessory()
		{
			bEquipped 	= false;
		}
		
		/// <summary>
		/// Gets or sets a value indicating whether this instance is equipped.
		/// </summary>
		/// <value><c>true</c> if equipped; otherwise, <c>false</c>.</value>
		public bool Equipped
		{
			get
			{
				return bEquipped;
			}
		
			set
			{
				bEquipped = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the GameObject name.
		/// </summary>
		/// <value>The game object name.</value>
		public string GameObjectName
		{
			get
			{
				return sNameInModel;
			}
		
			set
			{
				sNameInModel = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the type. {optional, permanent}
		/// </summary>
		/// <value>The type.</value>
		public string Type
		{
			get
			{
				return sType;
			}
		
			set
			{
				sType = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the category. {exterior, interior}
		/// </summary>
		/// <value>The category.</value>
		public string Category
		{
			get
			{
				return sCategory;
			}
		
			set
			{
				sCategory = value;
			}
		}
	}
}
