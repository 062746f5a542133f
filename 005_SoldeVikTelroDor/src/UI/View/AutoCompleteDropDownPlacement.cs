/*
 * Two placements, Control or Cursor; Control has value 0 and is the default.
 */
using System;

namespace SoldeVik.TelroDor.UI.View
{
	[Serializable]
	public enum AutoCompleteDropDownPlacement
	{
		Control,
		Cursor
	}
}
