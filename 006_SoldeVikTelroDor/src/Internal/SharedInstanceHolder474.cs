using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder474
    {
        public static CIMColorSubstitution[] upl(CIMPictureFill fill) => fill.ColorSubstitutions;
    }
}
