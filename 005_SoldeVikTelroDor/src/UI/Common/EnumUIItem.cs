using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.UI.ViewModels;

namespace SoldeVik.TelroDor.UI.Common
{
    /// <summary>
    /// Provides a concrete basis for using <typeparamref name="TEnum"/> in UI controls
    /// such as ComboBox's, Buttons, and text boxes... Any enum realized as a 
    /// <see cref="EnumUIItem{TEnum}"/> can provide both internal logic as well
    /// as serve as a UI adapter for casting to TEnum and displaying its values.
    /// </summary>
    /// <typeparam name="TEnum"></typeparam>
    [DebuggerDisplay("{DisplayName} ({Value,nq})")]
    public sealed class EnumUIItem<TEnum> : BaseViewModel, IEquatable<EnumUIItem<TEnum>> where TEnum : struct, Enum
    {
        /// <summary>
        /// Constructs a new instance of an <see cref="EnumUIItem{TEnum}"/>
        /// </summary>
        /// <param name="value">The enum value</param>
        /// <exception cref="InvalidEnumArgumentException"></exception>
        public EnumUIItem(TEnum value)
        {
            if (!Enum.IsDefined(typeof(TEnum), value))
            {
                throw new InvalidEnumArgumentException(nameof(value), Convert.ToInt32(value), typeof(TEnum));
            }

            SetProperties(value, ReflectionNameHelper.GetEnumDisplayName(typeof(TEnum), value), ReflectionNameHelper.GetEnumDescription(typeof(TEnum), value));
        }
        /// <summary>
        /// Constructs a new instance of an <see cref="EnumUIItem{TEnum}"/>
        /// </summary>
        /// <param name="value">The enum value</param>
        /// <exception cref="InvalidEnumArgumentException"></exception>
        /// <exception cref="ArgumentNullException"></exception>
        /// <exception cref="ArgumentException"></exception>
        public EnumUIItem(TEnum value, string displayName, string? description = null)
        {
            if (!Enum.IsDefined(typeof(TEnum), value))
            {
                throw new InvalidEnumArgumentException(nameof(value), Convert.ToInt32(value), typeof(TEnum));
            }
            if (displayName is null)
            {
                throw new ArgumentNullException(nameof(displayName));
            }
            if (displayName.Length == 0)
            {
                throw new ArgumentException("Value is empty", nameof(displayName));
            }
            SetProperties(value, displayName, string.IsNullOrWhiteSpace(description) ? displayName : description);
        }
        /// <summary>
        /// The displayed value
        /// </summary>
        public string DisplayName { get; private set; }
        /// <summary>
        /// The description, if any
        /// </summary>
        public string Description { get; private set; }
        /// <summary>
        /// The EnumValue.ToString()
        /// </summary>
        public string Value { get; private set; }
        /// <summary>
        /// The EnumValue as typeof(TEnum)
        /// </summary>
        public TEnum RealValue { get; private set; }

        /// <summary>
        /// Performs the backing property updates for the display value of EnumUIItem,
        /// </summary>
        /// <param name="value"></param>
        /// <param name="displayName"></param>
        /// <param name="description"></param>
        private void SetProperties(TEnum value, string displayName, string description)
        {
            RealValue = value;
            Value = Enum.GetName(typeof(TEnum), RealValue);
            DisplayName = displayName;
            Description = description;
        }
        /// <summary>
        /// Returns true if this instance equals the other instance
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public bool Equals(EnumUIItem<TEnum>? other)
        {
            if (other is null)
            {
                return false;
            }
            if (this == other)
            {
                return true;
            }

            return RealValue.Equals(other.RealValue);
        }
        /// <summary>
        /// Returns true if the given object equals this instance
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object? obj)
        {
            return Equals(obj as EnumUIItem<TEnum>);
        }
        /// <summary>
        /// Returns the hashcode for this instance
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode() => RealValue.GetHashCode();
        /// <summary>
        /// Returns the value of the DisplayName property
        /// </summary>
        /// <returns></returns>
        public override string ToString() => DisplayName;
        /// <summary>
        /// Converts an <see cref="EnumUIItem{TEnum}"/> to its <see cref="Enum"/> value
        /// </summary>
        /// <param name="value"></param>
        public static explicit operator TEnum(EnumUIItem<TEnum> value) => value.RealValue;
        /// <summary>
        /// Given a predicate to test with, returns a list of TEnum values wrapped
        /// as <see cref="EnumUIItem{TEnum}"/>
        /// </summary>
        /// <param name="predicate"></param>
        /// <returns></returns>
        public static IEnumerable<EnumUIItem<TEnum>> Wrap(Func<TEnum, bool>? predicate = default)
        {
            predicate ??= new Func<TEnum, bool>(_ => true);
            return EnumHelper.GetValues<TEnum>().Where(predicate).Select(x => new EnumUIItem<TEnum>(x));
        }
    }
}
