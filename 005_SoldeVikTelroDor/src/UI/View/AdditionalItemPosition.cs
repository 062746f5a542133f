/*
 * Serializable choice between two positions; First has value 0 and is the default.
 */
using System;

namespace SoldeVik.TelroDor.UI.View
{
	[Serializable]
	public enum AdditionalItemPosition
	{
		First,
		Last
	}
}
