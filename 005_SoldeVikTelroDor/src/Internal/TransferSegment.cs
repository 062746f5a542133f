namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// What a KML import read and wrote: the placemarks found in the document and those imported.
    /// </summary>
    internal sealed class TransferSegment
    {
        public int FeatureCount { get; set; }

        public int ImportedCount { get; set; }
    }
}
