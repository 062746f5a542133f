/*
 * Which layers an identify covers, and whether its layout is horizontal or vertical.
 */
using System;

namespace SoldeVik.TelroDor.Tools.IdentifyPro
{
	[Serializable]
	public enum IdentifyType
	{
		Topmost = 0,
		All = 1,
		Visible = 2,
		Selectable = 3,
		Selected = 4,
		Custom = 5,
	}

	[Serializable]
	public enum LayoutDirection
	{
		Horizontal = 0,
		Vertical = 1,
	}
}
