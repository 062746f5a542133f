using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder116
    {
        public static Envelope ovl(string json) => GeometryEngine.Instance.ImportFromJson(JsonImportFlags.jsonImportDefaults, json).Extent;
    }
}
