using System;
using SoldeVik.TelroDor.UI.ViewModels;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Creates the page that selects the value of an enumeration parameter.
/// </summary>
internal static class InstanceHolder3088
{
    public static EnumSelectorViewModel<TEnum> CreateEnumSelector<TEnum>(EnumValueParameter<TEnum> parameter) where TEnum : struct, Enum
        => new EnumSelectorViewModel<TEnum>(parameter);
}
