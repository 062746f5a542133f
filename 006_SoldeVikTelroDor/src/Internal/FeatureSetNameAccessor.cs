namespace SoldeVik.TelroDor.Internal
{
    internal static class FeatureSetNameAccessor
    {
        public static string GetName(IFeatureSet featureSet) => featureSet.Name;
    }
}
