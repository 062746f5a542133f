/*
 * Four serializable search modes numbered 0 to 3; StartsWith is the default value.
 */
using System;

namespace SoldeVik.TelroDor.UI.View
{
	[Serializable]
	public enum TextSearchMode
	{
		StartsWith,
		Contains,
		StartsWithCaseSensitive,
		ContainsCaseSensitive,
	}
}
