using System;

namespace SoldeVik.TelroDor.UI.Common
{
    public static class EnumUIItemHelper
    {
        /// <summary>
        /// Wraps TEnum as an EnumUIItem
        /// </summary>
        /// <typeparam name="TEnum">The enum type to wrap</typeparam>
        /// <param name="value">An enum value for which underlying properties that service metadata for UI controls will be defined</param>
        /// <returns>A new instance of an EnumUIItem{TEnum} for use in Xaml, ComboBox's, etc.</returns>
        public static EnumUIItem<TEnum> Wrap<TEnum>(this TEnum value) where TEnum : struct, Enum => new EnumUIItem<TEnum>(value);
    }
}
