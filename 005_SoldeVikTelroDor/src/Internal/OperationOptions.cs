namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// What Near (update the input table) hands to its worker: the input features, the candidate (near) features,
/// whether each uses its selection, and the near fields to write.
/// </summary>
internal sealed class OperationOptions : SelectionSourceBase
{
    public FeatureSource InputSource { get => FeatureSource; set => FeatureSource = value; }

    public bool UseInputSelection { get => UseSelection; set => UseSelection = value; }

    public FeatureSource[] CandidateSources { get; set; }

    public bool UseCandidateSelection { get; set; }

    public ExportOptions Options { get; set; }
}
