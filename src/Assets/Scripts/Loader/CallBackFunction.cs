using System;
using UnityEngine;

namespace utils.DataLoader
{
	/// <summary>
	/// Delegate function for callback
	/// </summary>
	public delegate void CallBackFunction();
}
