/*
 * Flags enum in which EnableAll is 0, meaning neither disable bit (1 or 2) is set.
 */
using System;

namespace SoldeVik.TelroDor.UI
{
	[Serializable]
	[Flags]
	public enum UpdateNotificationResult
	{
		EnableAll = 0,
		DisableAll = 1,
		DisableSpecificVersion = 1 << 1
	}
}
