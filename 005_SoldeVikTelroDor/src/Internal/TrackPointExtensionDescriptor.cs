/*
 * Describes a track point extension element with seven attributes under the alias, namespace and
 * prefix of GpxExtensionBase. Three doubles use GpxGeometryKind.Double. A string display mode, a
 * CategoryExtension color, an Address value and a string label all use GpxGeometryKind.String.
 * Each instance carries its own converter array, built once at construction and exposed through
 * Attributes, while the field keys live in the nested static class and are shared.
 */
namespace SoldeVik.TelroDor.Internal
{
    internal sealed class TrackPointExtensionDescriptor : GpxExtensionBase
    {
        /// <summary>
        /// Array position follows declaration order. All seven entries share the same decoded
        /// string as their last CreateConverter argument, and each builds its own
        /// AttributeDescriptor from two further decoded strings.
        /// </summary>
        private readonly ValueConverter[] _attributes = new ValueConverter[]
        {
            ExtensionItemBase.CreateConverter<double>(TrackPointFieldNames.FirstMeasureKey, AttributeDescriptor.Create(StringResourceDecoder.Decrypt("", 59104), StringResourceDecoder.Decrypt("", 59918), GpxGeometryKind.Double), StringResourceDecoder.Decrypt("", 59586)),
            ExtensionItemBase.CreateConverter<double>(TrackPointFieldNames.SecondMeasureKey, AttributeDescriptor.Create(StringResourceDecoder.Decrypt("", 57947), StringResourceDecoder.Decrypt("", 57826), GpxGeometryKind.Double), StringResourceDecoder.Decrypt("", 59586)),
            ExtensionItemBase.CreateConverter<double>(TrackPointFieldNames.ThirdMeasureKey, AttributeDescriptor.Create(StringResourceDecoder.Decrypt("", 58482), StringResourceDecoder.Decrypt("", 59547), GpxGeometryKind.Double), StringResourceDecoder.Decrypt("", 59586)),
            ExtensionItemBase.CreateConverter<string>(TrackPointFieldNames.DisplayMode, AttributeDescriptor.Create(StringResourceDecoder.Decrypt("", 58752), StringResourceDecoder.Decrypt("", 58626), GpxGeometryKind.String), StringResourceDecoder.Decrypt("", 59586)),
            ExtensionItemBase.CreateConverter<CategoryExtension>(TrackPointFieldNames.ColorKey, AttributeDescriptor.Create(StringResourceDecoder.Decrypt("", 59475), StringResourceDecoder.Decrypt("", 60913), GpxGeometryKind.String), StringResourceDecoder.Decrypt("", 59586)),
            ExtensionItemBase.CreateConverter<Address>(TrackPointFieldNames.AddressKey, AttributeDescriptor.Create(StringResourceDecoder.Decrypt("", 60966), StringResourceDecoder.Decrypt("", 61696), GpxGeometryKind.String), StringResourceDecoder.Decrypt("", 59586)),
            ExtensionItemBase.CreateConverter<string>(TrackPointFieldNames.LabelKey, AttributeDescriptor.Create(StringResourceDecoder.Decrypt("", 60810), StringResourceDecoder.Decrypt("", 60339), GpxGeometryKind.String), StringResourceDecoder.Decrypt("", 59586))
        };

        public override string Tag
        {
            // The tag string is decoded again on every access.
            get { return StringResourceDecoder.Decrypt("", 61576); }
        }

        public override ValueConverter[] Attributes
        {
            // Callers receive this instance's array by reference, so changes to its entries
            // persist for this descriptor.
            get { return _attributes; }
        }

        public static class TrackPointFieldNames
        {
            /// <summary>
            /// These static readonly keys are decoded once, before the first access to any of them,
            /// and are shared by all instances.
            /// </summary>
            public static readonly string FirstMeasureKey = StringResourceDecoder.Decrypt("", 58917);
            public static readonly string SecondMeasureKey = StringResourceDecoder.Decrypt("", 63275);
            public static readonly string ThirdMeasureKey = StringResourceDecoder.Decrypt("", 61281);
            public static readonly string DisplayMode = StringResourceDecoder.Decrypt("", 61454);
            public static readonly string ColorKey = StringResourceDecoder.Decrypt("", 57420);
            public static readonly string AddressKey = StringResourceDecoder.Decrypt("", 63144);
            public static readonly string LabelKey = StringResourceDecoder.Decrypt("", 61450);
        }
    }
}
