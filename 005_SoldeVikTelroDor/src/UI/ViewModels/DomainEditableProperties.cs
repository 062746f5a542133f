/*
 * Serializable flags for editable domain properties, one bit each from Owner (2) up to Values
 * (256). No member uses value 1. Combining Name (4) with Values (256) gives 260.
 */
using System;

namespace SoldeVik.TelroDor.UI.ViewModels
{
	[Serializable]
	[Flags]
	public enum DomainEditableProperties
	{
		None        = 0b000000000,
		Owner       = 0b000000010,
		Name        = 0b000000100,
		Description = 0b000001000,
		DomainType  = 0b000010000,
		FieldType   = 0b000100000,
		SplitPolicy = 0b001000000,
		MergePolicy = 0b010000000,
		Values      = 0b100000000,
		All         = 0b111111100
	}
}
