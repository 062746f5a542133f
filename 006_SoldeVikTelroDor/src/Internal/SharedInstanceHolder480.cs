using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder480
    {
        public static CIMColorSubstitution[] upx(CIMPictureStroke stroke) => stroke.ColorSubstitutions;
    }
}
