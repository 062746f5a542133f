namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// A new, empty GPX document (Export to GPX fills it and saves it).
/// </summary>
internal static class SingletonHolder0022
{
    public static IGpxSource CreateGpxSource(IComponentResolver resolver) => DatasetManager.Instance.CreateDataset();
}
