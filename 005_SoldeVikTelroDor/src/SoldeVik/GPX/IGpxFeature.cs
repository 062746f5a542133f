/*
 * GPX feature contract: an ID, read-only values, and basic plus additional field descriptions.
 */
using System.Collections.Generic;

namespace SoldeVik.GPX
{
  public interface IGpxFeature
  {
    int ID { get; set; }

    IReadOnlyList<object> Values { get; }

    IReadOnlyList<FieldInfo> BasicFields { get; }

    IReadOnlyList<FieldInfo> AdditionalFields { get; }
  }
}
