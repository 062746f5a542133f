/*
 * Defines an ExtensionItemBase subclass that supplies Alias, NamespaceUri and Prefix alongside Tag
 * and Attributes. Each of those four string properties is an expression body over
 * StringResourceDecoder.Decrypt, so each read decodes again. Attributes exposes one array of five
 * converters built per instance, three typed double with GpxGeometryKind.Double and two typed int
 * with GpxGeometryKind.Integer, each keyed by a field of the nested TrackPointKeys class.
 */
#pragma warning disable CS3015

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class TrackPointExtensionSchema : ExtensionItemBase
    {
        protected const string AliasPrefix = "tpx1";

        protected const string NamespaceUri2 = "http://www.garmin.com/xmlschemas/TrackPointExtension/v1";

        public override string Alias => StringResourceDecoder.Decrypt("gpxtpx", 58575);

        public override string NamespaceUri => StringResourceDecoder.Decrypt("", 59388);

        public override string Prefix => StringResourceDecoder.Decrypt("http://www.topografix.com/GPX/1/1", 61961);

        public override string Tag => StringResourceDecoder.Decrypt("TrackPointExtension", 58906);

        public override ValueConverter[] Attributes => attributes;

        /// <summary>
        /// Every entry passes the same Decrypt call as its third argument, so all five converters
        /// share that value. The generic type and the GpxGeometryKind are kept in step for each
        /// entry: double goes with Double, and int goes with Integer.
        /// </summary>
        private readonly ValueConverter[] attributes =
        [
            ExtensionItemBase.CreateConverter<double>(TrackPointExtensionSchema.TrackPointKeys.FirstDoubleKey, AttributeDescriptor.Create(StringResourceDecoder.Decrypt("tpx1:TrackPointExtension/tpx1:Cad", 57542), StringResourceDecoder.Decrypt("tpx1:TrackPointExtension/tpx1:Cad", 61192), GpxGeometryKind.Double), StringResourceDecoder.Decrypt("PointExtension", 61390)),
            ExtensionItemBase.CreateConverter<double>(TrackPointExtensionSchema.TrackPointKeys.SecondDoubleKey, AttributeDescriptor.Create(StringResourceDecoder.Decrypt("tpx1:TrackPointExtension/tpx1:atemp", 57541), StringResourceDecoder.Decrypt("tpx1:TrackPointExtension/tpx1:atemp", 60040), GpxGeometryKind.Double), StringResourceDecoder.Decrypt("PointExtension", 61390)),
            ExtensionItemBase.CreateConverter<double>(TrackPointExtensionSchema.TrackPointKeys.ThirdDoubleKey, AttributeDescriptor.Create(StringResourceDecoder.Decrypt("tpx1:TrackPointExtension/tpx1:depth", 63062), StringResourceDecoder.Decrypt("tpx1:TrackPointExtension/tpx1:depth", 62883), GpxGeometryKind.Double), StringResourceDecoder.Decrypt("PointExtension", 61390)),
            ExtensionItemBase.CreateConverter<int>(TrackPointExtensionSchema.TrackPointKeys.FirstIntKey, AttributeDescriptor.Create(StringResourceDecoder.Decrypt("tpx1:TrackPointExtension/tpx1:hr", 62090), StringResourceDecoder.Decrypt("tpx1:TrackPointExtension/tpx1:hr", 59299), GpxGeometryKind.Integer), StringResourceDecoder.Decrypt("PointExtension", 61390)),
            ExtensionItemBase.CreateConverter<int>(TrackPointExtensionSchema.TrackPointKeys.SecondIntKey, AttributeDescriptor.Create(StringResourceDecoder.Decrypt("tpx1:TrackPointExtension/tpx1:wtemp", 62302), StringResourceDecoder.Decrypt("tpx1:TrackPointExtension/tpx1:wtemp", 63624), GpxGeometryKind.Integer), StringResourceDecoder.Decrypt("PointExtension", 61390))
        ];

        /// <summary>
        /// Each field is set by its own Decrypt call, once, the first time TrackPointKeys is
        /// touched, which happens when an instance's attributes field is built.
        /// </summary>
        public static class TrackPointKeys
        {
            public static readonly string FirstDoubleKey = StringResourceDecoder.Decrypt("", 63685);

            public static readonly string SecondDoubleKey = StringResourceDecoder.Decrypt("", 62945);

            public static readonly string ThirdDoubleKey = StringResourceDecoder.Decrypt("", 61447);

            public static readonly string FirstIntKey = StringResourceDecoder.Decrypt("", 60281);

            public static readonly string SecondIntKey = StringResourceDecoder.Decrypt("", 62583);
        }
    }
}
