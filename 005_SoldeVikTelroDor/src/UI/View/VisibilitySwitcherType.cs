/*
 * Flags 1, 2 and 4 combine freely; for example, MouseOver together with Selected gives 5.
 */
using System;

namespace SoldeVik.TelroDor.UI.View
{
	[Flags]
	public enum VisibilitySwitcherType
	{
		None     = 0b000,
		MouseOver  = 0b001,
		Focused  = 0b010,
		Selected = 0b100
	}
}
