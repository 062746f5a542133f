namespace SoldeVik.TelroDor.Internal;

internal static partial class SelfHolder4532
{
    public static FeatureSource dvrw(SourceProperties source) => source.FeatureSource;
    public static FeatureSource GetFeatureSource(SourceProperties source) => source.FeatureSource;
    public static FeatureSource GetDataSource(SourceProperties source) => source.FeatureSource;
    public static FeatureSource Invoke(SourceProperties source) => source.FeatureSource;
}
