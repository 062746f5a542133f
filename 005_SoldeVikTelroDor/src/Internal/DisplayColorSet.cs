/*
 * Defines a GpxExtensionBase subclass with a single string-valued converter, returned through
 * Attributes; the converter is keyed by ColorKeys.DisplayColor and typed GpxGeometryKind.String,
 * and Tag is decoded again on each read.
 */
#pragma warning disable CS3015

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class DisplayColorSet : GpxExtensionBase
    {
        public override string Tag => StringResourceDecoder.Decrypt("DisplayColor", 57695);

        public override ValueConverter[] Attributes => attributes;

        private readonly ValueConverter[] attributes =
        [
            ExtensionItemBase.CreateConverter<string>(DisplayColorSet.ColorKeys.DisplayColor, AttributeDescriptor.Create(StringResourceDecoder.Decrypt("Garmin/DisplayColorExtension/v1/DisplayColor", 58456), StringResourceDecoder.Decrypt("Garmin/DisplayColorExtension/v1/DisplayColor", 62204), GpxGeometryKind.String), StringResourceDecoder.Decrypt("Garmin/OverrideColorExtension/v1", 60043))
        ];

        public static class ColorKeys
        {
            /// <summary>
            /// Read while an instance's attributes field is initialized, which forces this class's
            /// static fields to be set first.
            /// </summary>
            public static readonly string DisplayColor = StringResourceDecoder.Decrypt("", 59588);
        }
    }
}
