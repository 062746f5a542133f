/*
 * Enumerates five brush identifiers; the Serializable attribute lets .NET serialization store
 * these values.
 */
using System;

namespace SoldeVik.TelroDor.UI.Common
{
	[Serializable]
    public enum ColorSchemeBrush
	{
		XtWindowBackgroundBrush,
		XtWindowWorkAreaBackgroundBrush,
		AccentColorBrush,
		AccentColorBrush3,
		IdealAccentColorBrush
	}
}
