/*
 * Defines a GpxExtensionBase subclass whose Attributes list holds two converters, a string keyed
 * by LabelKeys.LabelKey and a Position[] keyed by LabelKeys.ItemsKey, both sharing the same
 * decoded third argument.
 */
#pragma warning disable CS3015

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class LabelAttributeSet : GpxExtensionBase
    {
        public override string Tag => StringResourceDecoder.Decrypt("Address", 60961);

        public override ValueConverter[] Attributes => attributes;

        /// <summary>
        /// The order here is the order callers see through Attributes: the string converter at
        /// index 0 and the Position[] converter at index 1.
        /// </summary>
        private readonly ValueConverter[] attributes =
        [
            ExtensionItemBase.CreateConverter<string>(LabelAttributeSet.LabelKeys.LabelKey, AttributeDescriptor.Create(StringResourceDecoder.Decrypt("Garmin/Annotation/v1/Street", 57490), StringResourceDecoder.Decrypt("Garmin/Annotation/v1/Street", 58264), GpxGeometryKind.String), StringResourceDecoder.Decrypt("Garmin/Annotation/v1", 63507)),
            ExtensionItemBase.CreateConverter<Position[]>(LabelAttributeSet.LabelKeys.ItemsKey, AttributeDescriptor.Create(StringResourceDecoder.Decrypt("Garmin/Annotation/v1/XrefLinks", 58190), StringResourceDecoder.Decrypt("Garmin/Annotation/v1/XrefLinks", 59478), GpxGeometryKind.String), StringResourceDecoder.Decrypt("Garmin/Annotation/v1", 63507))
        ];

        public static class LabelKeys
        {
            public static readonly string LabelKey = StringResourceDecoder.Decrypt("", 57380);

            public static readonly string ItemsKey = StringResourceDecoder.Decrypt("", 60358);
        }
    }
}
