/*
 * Four serializable arithmetic operations numbered 0 to 3; Addition is the default value.
 */
using System;

namespace SoldeVik.TelroDor.UI.View
{
	[Serializable]
	public enum MathOperation
	{
		Addition,
		Division,
		Multiplication,
		Subtraction
	}
}
