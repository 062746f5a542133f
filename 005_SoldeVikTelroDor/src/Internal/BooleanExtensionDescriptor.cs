/*
 * Describes an extension element carrying one boolean attribute, exposing its tag name and a
 * single-entry converter array on top of GpxExtensionsV2Base.
 */
namespace SoldeVik.TelroDor.Internal
{
    internal sealed class BooleanExtensionDescriptor : GpxExtensionsV2Base
    {
        /// <summary>
        /// Built once per instance. The bool value is mapped with GpxGeometryKind.String, and
        /// Attributes hands out this same array rather than a copy.
        /// </summary>
        private readonly ValueConverter[] _attributes = new ValueConverter[]
        {
            ExtensionItemBase.CreateConverter<bool>(BooleanFieldNames.FlagKey, AttributeDescriptor.Create(StringResourceDecoder.Decrypt("", 57353), StringResourceDecoder.Decrypt("", 59108), GpxGeometryKind.String), StringResourceDecoder.Decrypt("", 57618))
        };

        public override string Tag
        {
            get { return StringResourceDecoder.Decrypt("", 60922); }
        }

        public override ValueConverter[] Attributes
        {
            get { return _attributes; }
        }

        public static class BooleanFieldNames
        {
            public static readonly string FlagKey = StringResourceDecoder.Decrypt("", 62906);
        }
    }
}
