using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class ContainerEnumeratorFactory
    {
        public static IEnumerator<ContainerNode> GetEnumerator(IEnumerable<ContainerNode> containers) => containers.GetEnumerator();
    }
}
