/*
 * Names the two configuration groups; each member's attributes pair a localized description
 * resource key with a registry key name.
 */
namespace SoldeVik.TelroDor.Configurator
{
    using SoldeVik.TelroDor.Internal;
    using SoldeVik.TelroDor.Properties;
    using System;

    [Serializable]
    public enum ConfigGroup
    {
        [LocalizedDescription(typeof(Resources), "ConfigGroup_General")]
        [RegistryKeyName("General")]
        General,
        [LocalizedDescription(typeof(Resources), "ConfigGroup_Components")]
        [RegistryKeyName("Components")]
        Components,
    }
}
