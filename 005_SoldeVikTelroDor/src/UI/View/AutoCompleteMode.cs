/*
 * Three serializable modes; Suggest has value 0 and is the default value.
 */
using System;

namespace SoldeVik.TelroDor.UI.View
{
	[Serializable]
	public enum AutoCompleteMode
	{
		Suggest,
		Append,
		SuggestAppend
	}
}
