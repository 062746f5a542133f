/*
 * Describes one GPX extension element as a GpxExtensionBase subclass: Tag supplies the element
 * name, and Attributes hands back a fixed list of two double-valued converters. Each converter
 * pairs a key from the nested CoordinateKeys class with an AttributeDescriptor and a shared third
 * string, all resolved through StringResourceDecoder.Decrypt.
 */
#pragma warning disable CS3015

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class CoordinateSet : GpxExtensionBase
    {
        /// <summary>
        /// Because this is expression-bodied, Decrypt runs again on every read rather than once.
        /// </summary>
        public override string Tag => StringResourceDecoder.Decrypt("DepthInMeters", 58991);

        public override ValueConverter[] Attributes => attributes;

        /// <summary>
        /// Built once per instance; Attributes returns this same array on every call.
        /// </summary>
        private readonly ValueConverter[] attributes =
        [
            ExtensionItemBase.CreateConverter<double>(CoordinateSet.CoordinateKeys.LatitudeKey, AttributeDescriptor.Create(StringResourceDecoder.Decrypt("Garmin/WaterDepthExtension/v1/DepthInMeters", 57723), StringResourceDecoder.Decrypt("Garmin/WaterDepthExtension/v1/DepthInMeters", 59366), GpxGeometryKind.Double), StringResourceDecoder.Decrypt("Garmin/WaterDepthExtension/v1", 61519)),
            ExtensionItemBase.CreateConverter<double>(CoordinateSet.CoordinateKeys.LongitudeKey, AttributeDescriptor.Create(StringResourceDecoder.Decrypt("Garmin/WaterDepthExtension/v1/Temperature", 61316), StringResourceDecoder.Decrypt("Garmin/WaterDepthExtension/v1/Temperature", 57498), GpxGeometryKind.Double), StringResourceDecoder.Decrypt("Garmin/WaterDepthExtension/v1", 61519))
        ];

        public static class CoordinateKeys
        {
            public static readonly string LatitudeKey = StringResourceDecoder.Decrypt("", 57666);

            public static readonly string LongitudeKey = StringResourceDecoder.Decrypt("", 61282);
        }
    }
}
