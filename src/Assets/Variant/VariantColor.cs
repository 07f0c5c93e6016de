/*
 * This class represents the color of a variant of a Car Model
 * */
using UnityEngine;

namespace components
{
	public class VariantColor : CarComponent
	{
		private int	iRValue;
		private int iGValue;
		private int iBValue;
		
		/// <summary>
		/// Public Constructor
		/// </summary>
		public VariantColor()
		{
			iRValue = 0;
			iGValue = 0;
			iBValue = 0;
		}
		
		/// <summary>
		/// Gets or sets the R Value.
		/// </summary>
		/// <value>The Color R Value.</value>
		public int RValue
		{
			get
			{
				return iRValue;
			}
		
			set
			{
				iRValue = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the G value.
		/// </summary>
		/// <value>The color G Value.</value>
		public int GValue
		{
			get
			{
				return iGValue;
			}
		
			set
			{
				iGValue = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the B value.
		/// </summary>
		/// <value>The color B Value.</value>
		public int BValue
		{
			get
			{
				return iBValue;
			}
		
			set
			{
				iBValue = value;
			}
		}
	}
}
