using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder345
    {
        public static CIMObject pnb(string json, JsonDeserializationSettings settings) => CIMObject.FromJson(json, settings);
    }
}
