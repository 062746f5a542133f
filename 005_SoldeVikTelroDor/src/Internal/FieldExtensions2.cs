/*
 * Turns a field from the core data API, or from a map's FieldDescription, into one FieldDefinition
 * record. Both converters take the type through FieldTypeConverter.drsi and the domain through the
 * matching DomainExtensions converter, and both set IsAlias by the same rule. They differ in where
 * the default value, editability, visibility and description come from. FieldDefinition is a plain
 * settable record whose initializers supply the values that neither converter sets.
 */
using Bridge = ArcGIS.Desktop.Mapping;
using ADLC = ArcGIS.Core.Data;
using CIM = ArcGIS.Core.Internal.CIM;
using System;
using System.Linq;
using SoldeVik.TelroDor.Objects.Data;

namespace SoldeVik.TelroDor.Internal
{
    internal static class FieldExtensions2
    {
        public static IFieldDefinition ToFieldDefinition(this ADLC.Field field)
        {
            var name = field.Name;
            var type = FieldTypeConverter.drsi(field.FieldType);
            // IsAlias is true for a Date field of scale 1 or an OID field of length 8, so length
            // and scale are read first for that test.
            int length = field.Length;
            int scale = field.Scale;
            // For a core field, IsDerived follows HasDefaultValue and Description is the full
            // field name. IsVisible is always true and HasNullableSet always false.
            var definition = new FieldDefinition
            {
                Name = name,
                AliasName = field.AliasName ?? field.Name,
                ModelName = field.ModelName,
                FieldType = type,
                IsNullable = field.IsNullable,
                IsRequired = field.IsRequired,
                IsDomainFixed = field.IsDomainFixed,
                IsEditable = field.IsEditable,
                IsDerived = field.HasDefaultValue,
                Length = length,
                Precision = field.Precision,
                Scale = scale,
                DomainDefinition = field.GetDomain(null).ToDomainDescription(),
                DefaultValue = field.GetDefaultValue(null),
                IsVisible = true,
                HasNullableSet = false,
                Description = name,
                IsAlias = (type == FieldType.Date && scale == 1) || (type == FieldType.OID && length == 8),
            };
            return definition;
        }

        public static IFieldDefinition ToFieldDefinition(this Bridge.FieldDescription fieldDescription, string modelNameDelimiter = null)
        {
            // The CIM field from SelfInstanceHolder001.fbmk supplies length, scale, default value,
            // model name, nullability, required flag and domain.
            CIM.Field cimField = SelfInstanceHolder001.fbmk(fieldDescription);
            string name = fieldDescription.Name;
            var type = FieldTypeConverter.drsi(fieldDescription.Type);
            int length = cimField.Length;
            int scale = cimField.Scale;
            // IsDerived here means only that the CIM default value is not null.
            object defaultValue = cimField.DefaultValue;
            // Splitting on dots gives both the Description, which is the last chunk, and the
            // HasNullableSet test. For "owner.parcels.AREA" with delimiter "__" there are three
            // chunks and the name lacks "__", so HasNullableSet is true and Description is "AREA".
            // A name without a dot, or a null delimiter, gives false. The null check runs first,
            // so Contains is never called with null.
            string[] chunks = name.Split('.', StringSplitOptions.None);

            var definition = new FieldDefinition
            {
                Name = name,
                AliasName = fieldDescription.Alias ?? fieldDescription.Name,
                ModelName = cimField.ModelName,
                FieldType = type,
                IsNullable = cimField.IsNullable,
                IsRequired = cimField.Required,
                IsDomainFixed = cimField.DomainFixed,
                IsEditable = !fieldDescription.IsReadOnly,
                IsDerived = defaultValue != null,
                Length = length,
                Precision = cimField.Precision,
                Scale = scale,
                DomainDefinition = cimField.Domain.ToCimDomainDescription(),
                DefaultValue = defaultValue,
                IsVisible = fieldDescription.IsVisible,
                HasNullableSet = chunks.Length > 1 && modelNameDelimiter != null && !name.Contains(modelNameDelimiter),
                Description = chunks.Last(),
                IsAlias = (type == FieldType.Date && scale == 1) || (type == FieldType.OID && length == 8),
            };

            return definition;
        }

        /// <summary>
        /// IsManaged, IsSearchable and IsSystemField are set by neither converter, so they keep
        /// false, true and false.
        /// </summary>
        internal sealed class FieldDefinition : IFieldDefinition, IEntity
        {
            internal FieldDefinition()
            {
            }

            public string Name { get; set; }
            public string AliasName { get; set; }
            public string ModelName { get; set; }
            public FieldType FieldType { get; set; }
            public bool IsNullable { get; set; } = true;
            public bool IsRequired { get; set; }
            public bool IsDomainFixed { get; set; }
            public bool IsEditable { get; set; } = true;
            public bool IsDerived { get; set; }
            public int Length { get; set; }
            public int Precision { get; set; }
            public int Scale { get; set; }
            public FieldDomain DomainDefinition { get; set; }
            public object DefaultValue { get; set; }
            public bool IsVisible { get; set; } = true;
            public bool HasNullableSet { get; set; }
            public string Description { get; set; }
            public bool IsAlias { get; set; }
            public bool IsManaged { get; set; }
            public bool IsSearchable { get; set; } = true;
            public bool IsSystemField { get; set; }
        }
    }
}
