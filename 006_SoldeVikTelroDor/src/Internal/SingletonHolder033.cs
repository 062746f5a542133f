using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder033
    {
        public static Dictionary<FieldCode, object> GetValues(GeometryState state) => state.Attributes;
    }
}
