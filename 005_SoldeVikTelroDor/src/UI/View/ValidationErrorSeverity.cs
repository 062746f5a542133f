/*
 * Flags where None is 0, Warning 1 and Error 2, so a value holding both Warning and Error is 3.
 */
using System;

namespace SoldeVik.TelroDor.UI.View
{
	[Flags]
	public enum ValidationErrorSeverity
	{
		None    = 0b000,
		Warning = 0b001,
		Error   = 0b010,
	}
}
