namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// What Near (new table) hands to its worker: the input features, the candidate (near) features, whether each
/// uses its selection, the output table and the near fields to write.
/// </summary>
internal sealed class AlignmentParameters
{
    public FeatureSource InputSource { get; set; }

    public bool UseInputLayerSelection { get; set; }

    public FeatureSource[] CandidateSources { get; set; }

    public bool UseCandidateLayersSelection { get; set; }

    public string OutputWorkspace { get; set; }

    public string OutputTableName { get; set; }

    public ExportOptions Options { get; set; }
}
