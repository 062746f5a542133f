namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// What Near (spider diagram) hands to its worker: the input features, the candidate (near) features, whether each
/// uses its selection, the output feature class and the near fields to write.
/// </summary>
internal sealed class SpiderDiagramSettings
{
    public FeatureSource MainSource { get; set; }

    public bool UseOnlySelectedMainSource { get; set; }

    public FeatureSource[] CandidateSources { get; set; }

    public bool UseOnlySelectedCandidateSources { get; set; }

    public string OutputWorkspace { get; set; }

    public string OutputName { get; set; }

    public string OutputWorkspacePath { get; set; }

    public bool Overwrite { get; set; }

    public ExportOptions Options { get; set; }
}
