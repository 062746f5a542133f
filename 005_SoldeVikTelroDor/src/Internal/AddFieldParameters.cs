/*
 * Settings that AddFieldCommand reads: the field to create and fill, plus the source, tolerance,
 * offset, rotation and enabled flags it passes to FeatureLabelSource.
 */
namespace SoldeVik.TelroDor.Internal;

internal sealed class AddFieldParameters : SelectionSourceBase
{
    public FeatureSource Source { get; set; }

    public bool IsEnabled { get; set; }

    public string FieldName { get; set; }

    public double? Tolerance { get; set; }

    public double Offset { get; set; }

    public RotationStyle Rotation { get; set; }

    public AddFieldParameters() { }
}
