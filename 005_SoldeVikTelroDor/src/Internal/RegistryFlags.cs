using System;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// Flags stored in the current user registry
    /// </summary>
    internal static class RegistryFlags
    {
        /// <summary>
        /// True when the registry flag is present and set to 1
        /// </summary>
        public static bool IsRegistryFlagEnabled()
        {
            var value = RegistryQuery.ReadCurrentUserValue("REGISTRY_FLAG_KEY", "REGISTRY_FLAG_VALUE");

            return value != null && Convert.ToInt32(value) == 1;
        }
    }
}
