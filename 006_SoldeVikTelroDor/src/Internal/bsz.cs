using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class bsz
    {
        public static void qgy(StyleMap2 styleMap, List<StyleMap> pairs) => styleMap.Styles = pairs;
    }
}
