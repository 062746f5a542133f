/*
 * Describes an extension element with two attributes, a bool highlight flag and a string color,
 * both typed as GpxGeometryKind.String. Alias, namespace and prefix come from GpxExtensionBase, so
 * this class adds only its tag and the converter array.
 */
namespace SoldeVik.TelroDor.Internal
{
    internal sealed class DisplayColorExtensionDescriptor : GpxExtensionBase
    {
        /// <summary>
        /// Order here is the order Attributes exposes. Both entries pass the same decoded string as
        /// the last CreateConverter argument, and each builds its own AttributeDescriptor from two
        /// further decoded strings.
        /// </summary>
        private readonly ValueConverter[] _attributes = new ValueConverter[]
        {
            ExtensionItemBase.CreateConverter<bool>(DisplayColorFieldNames.HighlightKey, AttributeDescriptor.Create(StringResourceDecoder.Decrypt("", 59411), StringResourceDecoder.Decrypt("", 60031), GpxGeometryKind.String), StringResourceDecoder.Decrypt("", 62980)),
            ExtensionItemBase.CreateConverter<string>(DisplayColorFieldNames.DisplayColor, AttributeDescriptor.Create(StringResourceDecoder.Decrypt("", 61949), StringResourceDecoder.Decrypt("", 58665), GpxGeometryKind.String), StringResourceDecoder.Decrypt("", 62980))
        };

        public override string Tag
        {
            get { return StringResourceDecoder.Decrypt("", 60263); }
        }

        public override ValueConverter[] Attributes
        {
            get { return _attributes; }
        }

        public static class DisplayColorFieldNames
        {
            public static readonly string HighlightKey = StringResourceDecoder.Decrypt("", 58980);
            public static readonly string DisplayColor = StringResourceDecoder.Decrypt("", 57720);
        }
    }
}
