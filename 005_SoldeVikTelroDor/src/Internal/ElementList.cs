/*
 * A plain list type holding the ObservedElement items attached to elements.
 */
using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

internal sealed class ElementList : List<ObservedElement>
{
}
