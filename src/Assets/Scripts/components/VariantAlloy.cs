/*
 * This class represents the alloy of a variant of a Car Model
 * */
using UnityEngine;

namespace components
{
	/// <summary>
	/// Adds nothing to CarComponent. Name, Price and Image are filled in by
	/// Variant.AddVariantAlloy.
	/// </summary>
	public class VariantAlloy : CarComponent
	{
		// public Constructor
		public VariantAlloy()
		{
		}
	}
}
