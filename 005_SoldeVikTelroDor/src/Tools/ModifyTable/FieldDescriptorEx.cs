/*
 * Extends the base field descriptor with geometry, capitalization, value-source and source-field
 * settings for data-contract serialization. The serializer ignores the enum-typed properties and
 * carries them through string twins, which parse back into the enums on deserialization.
 */
using System;
using System.Runtime.Serialization;
using SoldeVik.Core.Data.Fields;
using SoldeVik.TelroDor.Objects.Data;
using SoldeVik.TelroDor.Tools.DataConverters;

namespace SoldeVik.TelroDor.Tools.ModifyTable
{
    [Serializable]
    [DataContract]
    public sealed class FieldDescriptorEx : FieldDescriptor
    {
        [DataMember(Name = "geometryDef", EmitDefaultValue = false, Order = 100)]
        public GeometryDescriptor GeometryDef { get; set; }

        /// <summary>
        /// Has no DataMember attribute, so the data-contract serializer leaves it out.
        /// </summary>
        public RasterDescriptor RasterDef { get; set; }

        [IgnoreDataMember]
        public CapitalizationType Capitalization { get; set; }

        [DataMember(Name = "capitalization", EmitDefaultValue = false, Order = 101)]
        public string CapitaliationStr
        {
            // Emitted only for String fields; other types give null, which EmitDefaultValue=false
            // then omits.
            get => Type == FieldType.String ? Capitalization.ToString() : null;
            set
            {
                // Type must already be String when this runs, or the value is dropped. Unparseable
                // text leaves Capitalization unchanged.
                if (Type == FieldType.String)
                {
                    if (Enum.TryParse(value, out CapitalizationType c))
                    {
                        Capitalization = c;
                    }
                }
            }
        }

        [IgnoreDataMember]
        public FieldValueSourceType ValueSource { get; set; }

        [DataMember(Name = "valueSource", Order = 102)]
        public string ValueSourceStr
        {
            // Without EmitDefaultValue=false, the enum's name is always written.
            get => ValueSource.ToString();
            set
            {
                if (Enum.TryParse(value, out FieldValueSourceType v))
                {
                    ValueSource = v;
                }
            }
        }

        [DataMember(Name = "sourceField", EmitDefaultValue = false, Order = 103)]
        public string SourceFieldName { get; set; }

        [IgnoreDataMember]
        public object ErrorValue { get; set; }

        [IgnoreDataMember]
        public object[] AllowedValues { get; set; }
    }
}
