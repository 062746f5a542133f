/*
 * Scale range options: ordering direction, which bounds are open or closed by default, and linear
 * or logarithmic spacing.
 */
using System;

namespace SoldeVik.TelroDor.Tools.ScaleManager
{
	[Serializable]
	public enum ScaleDirectionType
	{
		MaximumToMinimum = 0,
		MinimumToMaximum = 1,
	}

	[Serializable]
	public enum ScaleRangeBoundDefaultKind
	{
		OpenedMaximumClosedMinimum = 0,
		ClosedMaximumOpenedMinimum = 1,
		ClosedMaximumClosedMinimum = 2,
	}

	[Serializable]
	public enum ScaleType
	{
		Linear = 0,
		Logarithmic = 1,
	}
}
