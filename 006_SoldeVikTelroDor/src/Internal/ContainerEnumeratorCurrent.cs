using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class ContainerEnumeratorCurrent
    {
        public static ContainerNode GetCurrent(IEnumerator<ContainerNode> enumerator) => enumerator.Current;
    }
}
