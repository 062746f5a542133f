/*
 * Single or Multiple selection; Single has value 0 and is the default.
 */
using System;

namespace SoldeVik.TelroDor.UI.View
{
	[Serializable]
	public enum AutoCompleteSelectionMode
	{
		Single,
		Multiple
	}
}
