using System;

namespace SoldeVik.TelroDor
{
	////// Type of holes policy when converting Multipatch to Multipoint
	/// 
	[Serializable]
	public enum HolesPolicy
    {
        PREVENT_HOLES = 0,
        ALLOW_HOLES = 1
    }
}
