/*
 * Chooses the kernel function, either none or quartic, each with resource keys and a setting
 * identifier.
 */
using System;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Properties;

namespace SoldeVik.TelroDor
{
	////// Type of kernel function to be used in the tool
	/// 
	[Serializable]
	public enum KernelFunctionType
    {
        /// <summary>
        /// NONE uses the shared SoldeVik_NoAction identifier, while QUARTIC's identifier sits under
        /// SoldeVik_Density_; NONE is 0 and so the default.
        /// </summary>
        [LocalizedDisplayName(typeof(EnumRes), "KernelFunctionType_NONE")]
        [LocalizedDescription(typeof(EnumRes), "KernelFunctionType_NONE_Description")]
        [SettingIdentifier("SoldeVik_NoAction")]
        NONE = 0,

        [LocalizedDisplayName(typeof(EnumRes), "KernelFunctionType_QUARTIC")]
        [LocalizedDescription(typeof(EnumRes), "KernelFunctionType_QUARTIC_Description")]
        [SettingIdentifier("SoldeVik_Density_KernelFunction_Quartic")]
        QUARTIC = 1
    }
}
