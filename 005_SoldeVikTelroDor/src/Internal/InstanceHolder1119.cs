using System;
using SoldeVik.TelroDor.UI.ViewModels;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets whether an enumeration page may be left without a value.
/// </summary>
internal static class InstanceHolder1119
{
    public static void SetFlag<TEnum>(EnumSelectorViewModel<TEnum> page, bool value) where TEnum : struct, Enum => page.IsNullable = value;
}
