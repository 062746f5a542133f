using SoldeVik.TelroDor.Geoprocessing.Utilities;
using SoldeVik.TelroDor.Objects.Data;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder0572
    {
        public static FieldType rtt(string type) => GPUtils.ParseFieldType(type);
    }
}
