namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// A 3D model placed by a placemark. It is read for its identifier only: nothing of the add-in draws or converts models.
    /// </summary>
    internal sealed class KmlModel : KmlGeometry
    {
        internal const string ElementTag = "Model";

        protected override string Tag => ElementTag;
    }
}
