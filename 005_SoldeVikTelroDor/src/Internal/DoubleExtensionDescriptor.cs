/*
 * Describes an extension element with two double attributes, each mapped with
 * GpxGeometryKind.Double, under the namespace settings of GpxExtensionsV2Base.
 */
namespace SoldeVik.TelroDor.Internal
{
    internal sealed class DoubleExtensionDescriptor : GpxExtensionsV2Base
    {
        /// <summary>
        /// The array is created once per instance and returned by reference from Attributes, so a
        /// caller that replaces an entry changes what this descriptor reports.
        /// </summary>
        private readonly ValueConverter[] _attributes = new ValueConverter[]
        {
            ExtensionItemBase.CreateConverter<double>(DoubleFieldNames.FirstMeasureKey, AttributeDescriptor.Create(StringResourceDecoder.Decrypt("", 57941), StringResourceDecoder.Decrypt("", 58120), GpxGeometryKind.Double), StringResourceDecoder.Decrypt("", 62476)),
            ExtensionItemBase.CreateConverter<double>(DoubleFieldNames.SecondMeasureKey, AttributeDescriptor.Create(StringResourceDecoder.Decrypt("", 59078), StringResourceDecoder.Decrypt("", 61095), GpxGeometryKind.Double), StringResourceDecoder.Decrypt("", 62476))
        };

        public override string Tag
        {
            // Decrypt runs on each read of Tag, so the name is not cached.
            get { return StringResourceDecoder.Decrypt("", 58303); }
        }

        public override ValueConverter[] Attributes
        {
            get { return _attributes; }
        }

        public static class DoubleFieldNames
        {
            public static readonly string FirstMeasureKey = StringResourceDecoder.Decrypt("", 61394);
            public static readonly string SecondMeasureKey = StringResourceDecoder.Decrypt("", 60979);
        }
    }
}
