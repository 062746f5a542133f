namespace SoldeVik.TelroDor.Configurator
{
    using SoldeVik.TelroDor.Internal;
    using SoldeVik.TelroDor.Properties;
    using System;

    [Serializable]
    public enum ConfigGroup
    {
        [LocalizedDescription(typeof(Resource), "ConfigGroup_General")]
        [RegistryKeyName("General")]
        General,
        [LocalizedDescription(typeof(Resource), "ConfigGroup_Components")]
        [RegistryKeyName("Components")]
        Components,
    }
}
