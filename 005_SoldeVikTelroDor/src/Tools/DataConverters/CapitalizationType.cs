/*
 * Capitalization choices, each carrying a LocalizedDescription attribute that names the resource
 * type and key for its display text. Each key must exist in those resources.
 */
using System;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.Tools.DataConverters
{
	[Serializable]
	public enum CapitalizationType
	{
		[LocalizedDescription(typeof(SoldeVik.TelroDor.UI.Resources), "CapitalizationType_None")]
		None = 0,
		[LocalizedDescription(typeof(SoldeVik.TelroDor.UI.Resources), "CapitalizationType_Upper")]
		Upper = 1,
		[LocalizedDescription(typeof(SoldeVik.TelroDor.UI.Resources), "CapitalizationType_Lower")]
		Lower = 2,
		[LocalizedDescription(typeof(SoldeVik.TelroDor.UI.Resources), "CapitalizationType_Word")]
		Word = 3,
		[LocalizedDescription(typeof(SoldeVik.TelroDor.UI.Resources), "CapitalizationType_String")]
		String = 4,
	}
}
