using System.Collections.Generic;
using System.Linq;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder0433
    {
        public static KmlFeature FindFeature(XmlEntryContainer container) => container.Entries?.FirstOrDefault();
    }
}
