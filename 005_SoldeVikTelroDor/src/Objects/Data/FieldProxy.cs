/*
 * Wraps two ArcGIS Pro field sources, table column definitions and map layer field descriptions,
 * in read-only proxies that expose the IField and IDisplayField interfaces. Callers use the two
 * ObtainProxy extension methods, which pick the proxy type from the source type and pass along an
 * index the caller supplies. Each proxy copies every value once in its constructor, so later reads
 * don't go back to the source.
 */
using System;
using System.Linq;
using System.Reflection;
using ArcGIS.Core.Data;
using ArcGIS.Core.Internal.CIM;
using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Objects.Data
{
    static class FieldProxy
    {
        /// <summary>
        /// The index is stored as given and is never checked against the field's actual position in
        /// a table.
        /// </summary>
        public static IField ObtainProxy(this ArcGIS.Core.Data.Field agpField, int index) =>
            new AgpFieldProxy(agpField, index);

        public static IDisplayField ObtainProxy(this ArcGIS.Desktop.Mapping.FieldDescription agpFieldDesc, int index) =>
            new AgpDisplayFieldProxy(agpFieldDesc, index);

        /// <summary>
        /// Every property is filled from the SDK field at construction. The default value and the
        /// domain are fetched once through the SDK getters, not again on each read.
        /// </summary>
        private sealed class AgpFieldProxy : IProxy<ArcGIS.Core.Data.Field>, IField
        {
            public AgpFieldProxy(ArcGIS.Core.Data.Field agpField, int index)
            {
                AliasName = agpField.AliasName;
                FieldType = agpField.FieldType.ToFieldType();
                Name = agpField.Name;
                Index = index;
                IsNullable = agpField.IsNullable.ToBoolEx();
                IsEditable = agpField.IsEditable;
                IsRequired = agpField.IsRequired.ToBoolEx();
                Length = agpField.Length;
                ModelName = agpField.ModelName;
                Precision = agpField.Precision;
                Scale = agpField.Scale;
                DefaultValue = agpField.GetDefaultValue();
                Domain = agpField.GetDomain().ToProxy();
                Origin = agpField;
            }

            public string AliasName { get; }

            public FieldType FieldType { get; }

            public string Name { get; }

            public int Index { get; }

            public BoolEx IsNullable { get; }

            public bool IsEditable { get; }

            public BoolEx IsRequired { get; }

            public int Length { get; }

            public string ModelName { get; }

            public int Precision { get; }

            public int Scale { get; }

            public object? DefaultValue { get; }

            public Domain Domain { get; }

            public ArcGIS.Core.Data.Field Origin { get; }
        }

        private sealed class AgpDisplayFieldProxy : IProxy<ArcGIS.Desktop.Mapping.FieldDescription>, IDisplayField
        {
            public AgpDisplayFieldProxy(ArcGIS.Desktop.Mapping.FieldDescription description, int index)
            {
                AliasName = description.AliasName();
                FieldType = description.FieldType().ToFieldType();
                Name = description.Name();
                Index = index;
                // A field description has no nullability or required flag, so both are reported as
                // Unknown. Editability is taken as the inverse of the description's read-only
                // flag.
                IsNullable = BoolEx.Unknown;
                IsEditable = !description.IsReadOnly();
                IsRequired = BoolEx.Unknown;

                // A joined name such as "Parcels.OWNER" splits into two parts, which gives
                // IsAttached true and OriginName "OWNER". A plain "OWNER" gives one part, so
                // IsAttached is false and OriginName is the whole name. Split always returns at
                // least one element, so Last never sees an empty sequence.
                var pathParts = Name.Split('.');
                IsAttached = pathParts.Length > 1;
                OriginName = pathParts.Last();

                // Définis les propriétés qui ne sont pas directement expsosées par 'description'
                try
                {
                    // Takes the first non-public instance field whose declared type is the
                    // internal CIM field. If there is none, or its value is null, the pattern test
                    // below fails. Length, Precision and Scale then stay 0, and ModelName,
                    // DefaultValue and Domain stay null.
                    var fields = typeof(FieldDescription).GetFields(BindingFlags.NonPublic | BindingFlags.Instance);

                    var field = fields
                        .Where(x => x.FieldType == typeof(ArcGIS.Core.Internal.CIM.Field))
                        .FirstOrDefault();

                    if (field?.GetValue(description) is ArcGIS.Core.Internal.CIM.Field cimField)
                    {
                        Length = cimField.Length;
                        ModelName = cimField.ModelName;
                        Precision = cimField.Precision;
                        Scale = cimField.Scale;
                        DefaultValue = cimField.DefaultValue;
                        Domain = cimField.Domain.ToProxy();
                    }
                }
                catch (Exception)
                {
                    // Pas grave; on aura une information un peu moins complète de la définition du champ.
                }
                // Origin is assigned after the try block, so it is set even when the reflection
                // step throws.
                Origin = description;
            }

            public string AliasName { get; }

            public FieldType FieldType { get; }

            public string Name { get; }

            public int Index { get; }

            public BoolEx IsNullable { get; }

            public bool IsEditable { get; }

            public BoolEx IsRequired { get; }

            public object? DefaultValue { get; }

            public Domain Domain { get; }

            public int Length { get; }

            public string ModelName { get; }

            public int Precision { get; }

            public int Scale { get; }

            /// <summary>
            /// Computed from the dot split of Name in the constructor, not read from the source
            /// description.
            /// </summary>
            public bool IsAttached { get; }

            public string OriginName { get; }

            public FieldDescription Origin { get; }
        }
    }
}
