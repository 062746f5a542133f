namespace SoldeVik.TelroDor.Internal
{
    internal static class FeaturePrimaryTextAccessor
    {
        // The feature's place in its folders: "folder (name".
        public static string GetText(KmlFeature feature) => feature.QualifiedName;
    }
}
