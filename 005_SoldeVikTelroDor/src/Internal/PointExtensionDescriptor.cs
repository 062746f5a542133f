/*
 * Describes a point extension element with five attributes. Three doubles are typed as
 * GpxGeometryKind.Double, while a string display mode and a CategoryExtension style value are
 * typed as GpxGeometryKind.String. The converter array is filled once per instance when the object
 * is built. The nested PointFieldNames keys it reads are initialized on first access to that
 * static class.
 */
namespace SoldeVik.TelroDor.Internal
{
    internal sealed class PointExtensionDescriptor : GpxExtensionsV2Base
    {
        /// <summary>
        /// Every entry passes the same decoded string as its last CreateConverter argument. Each
        /// entry gets its attribute name and second string from its own AttributeDescriptor.Create
        /// call.
        /// </summary>
        private readonly ValueConverter[] _attributes = new ValueConverter[]
        {
            ExtensionItemBase.CreateConverter<double>(PointFieldNames.FirstValueKey, AttributeDescriptor.Create(StringResourceDecoder.Decrypt("", 61553), StringResourceDecoder.Decrypt("", 60210), GpxGeometryKind.Double), StringResourceDecoder.Decrypt("", 58167)),
            ExtensionItemBase.CreateConverter<double>(PointFieldNames.SecondValueKey, AttributeDescriptor.Create(StringResourceDecoder.Decrypt("", 61000), StringResourceDecoder.Decrypt("", 62339), GpxGeometryKind.Double), StringResourceDecoder.Decrypt("", 58167)),
            ExtensionItemBase.CreateConverter<double>(PointFieldNames.ThirdValueKey, AttributeDescriptor.Create(StringResourceDecoder.Decrypt("", 63361), StringResourceDecoder.Decrypt("", 60914), GpxGeometryKind.Double), StringResourceDecoder.Decrypt("", 58167)),
            ExtensionItemBase.CreateConverter<string>(PointFieldNames.DisplayMode, AttributeDescriptor.Create(StringResourceDecoder.Decrypt("", 59734), StringResourceDecoder.Decrypt("", 62023), GpxGeometryKind.String), StringResourceDecoder.Decrypt("", 58167)),
            ExtensionItemBase.CreateConverter<CategoryExtension>(PointFieldNames.StyleKey, AttributeDescriptor.Create(StringResourceDecoder.Decrypt("", 62021), StringResourceDecoder.Decrypt("", 61889), GpxGeometryKind.String), StringResourceDecoder.Decrypt("", 58167))
        };

        public override string Tag
        {
            get { return StringResourceDecoder.Decrypt("", 58413); }
        }

        public override ValueConverter[] Attributes
        {
            // Returns the stored array itself, not a copy.
            get { return _attributes; }
        }

        public static class PointFieldNames
        {
            /// <summary>
            /// Keys are decoded once when the class initializes and are then reused by every
            /// descriptor instance.
            /// </summary>
            public static readonly string FirstValueKey = StringResourceDecoder.Decrypt("", 57359);
            public static readonly string SecondValueKey = StringResourceDecoder.Decrypt("", 60107);
            public static readonly string ThirdValueKey = StringResourceDecoder.Decrypt("", 57823);
            public static readonly string DisplayMode = StringResourceDecoder.Decrypt("", 63302);
            public static readonly string StyleKey = StringResourceDecoder.Decrypt("", 58263);
        }
    }
}
