/*
 * Declares small service contracts: localized resource lookup by name across cultures, component
 * resolution constrained to RegistryBase, two-way conversion between objects and registry value
 * entries, start and stop, settings serialization over a string-keyed dictionary, and registration
 * of config items.
 */
using System.Collections.Generic;
using System.Globalization;

namespace SoldeVik.TelroDor.Internal
{
    internal interface ILocalizedResources
    {
        object Localize(string name);

        IEnumerable<CultureInfo> Cultures { get; }
    }

    internal interface IComponentResolver
    {
        T Resolve<T>() where T : RegistryBase;
    }

    internal interface IValueConverter2
    {
        RegistryValueEntry ConvertToValue(object value);

        object ConvertToObject(RegistryValueEntry entry);
    }

    internal interface ILifecycle
    {
        void Start();

        void Stop();
    }

    internal interface ISettingsSerializer
    {
        void Serialize(IDictionary<string, object> values);

        void Deserialize(IDictionary<string, object> values);
    }

    internal interface IReportRegistry
    {
        void Register(ConfigItemBase item);

        void Unregister(ConfigItemBase item);
    }
}
