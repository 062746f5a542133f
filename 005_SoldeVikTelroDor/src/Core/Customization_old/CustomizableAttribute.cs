/*
 * Defines two attributes that mark classes and properties as customizable, carrying a group,
 * defaults, allowed values, bounds, registry keys and visibility flags for whatever code reads
 * them by reflection.
 */
#nullable disable

using System;

namespace SoldeVik.TelroDor.Core.Customization_old
{
    /// <summary>
    /// Inherited=false means a subclass of a marked class does not get this attribute through
    /// inherited attribute lookup.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited=false)]
    public sealed class CustomizableAttribute : Attribute
    {
        public enum CustomizationGroup
        {
            General,
            Components
        }

        public CustomizableAttribute(CustomizationGroup group)
        {
            Group = group;
        }

        public CustomizationGroup Group { get; set; }

        public string RegistryKey { get; set; }

        public bool IsHidden { get; set; }
    }

    [AttributeUsage(AttributeTargets.Property, Inherited=false)]
    sealed class CustomizablePropertyAttribute : Attribute
    {
        /// <summary>
        /// With no argument DefaultValue stays null; BufferConfig passes 0.0, which is stored as a
        /// boxed double.
        /// </summary>
        public CustomizablePropertyAttribute(object defaultValue = null)
        {
            DefaultValue = defaultValue;
        }

        /// <summary>
        /// Both checks throw before anything is assigned, and Enum.ToObject boxes the number as the
        /// enum type, so BufferConfig's (typeof(Units), (int)Units.Meters) stores Units.Meters
        /// rather than a plain int.
        /// </summary>
        public CustomizablePropertyAttribute(Type enumType, int enumValue)
        {
            if (!enumType.IsEnum)
                throw SoldeVik.TelroDor.Internal.SingletonHolder2776.CreateArgumentException("Enum type", "Must be an Enum");

            if (!Enum.IsDefined(enumType, enumValue))
                throw SoldeVik.TelroDor.Internal.SingletonHolder2776.CreateArgumentException("Enum value", "Does not exist");
            DefaultValue = Enum.ToObject(enumType, enumValue);
        }

        public object DefaultValue { get; set; }

        public object[] Values { get; set; }

        public object Min { get; set; }

        public object Max { get; set; }

        public string RegistryKey { get; set; }

        public CustomizablePropertyApplyOnType ApplyOn { get; set; }

        public bool IsHidden { get; set; }

        public string RegistryPath { get; set; }

        public XtSpecialCustomizablePropertyType SpecialCustomizableProperty { get; set; }

        public string DefaultValueGetterName { get; set; }

        public bool DontSaveToRegistry { get; set; }
        
        public string ValuesGetterName { get; set; }
        
        public bool DontSortValues { get; set; }
    }
}
