/*
 * Two choices for empty search text; ShowNothing has value 0 and is the default.
 */
using System;

namespace SoldeVik.TelroDor.UI.View
{
	[Serializable]
	public enum EmptySearchTextMode
	{
		ShowNothing,
		ShowAll
	}
}
