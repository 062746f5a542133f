using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// A feature of a GPX document: its columns, its attribute values and its object id.
/// </summary>
public interface GpxFeature
{
    IEnumerable<ColumnSpec> GetCommonColumns();

    IEnumerable<ColumnSpec> GetSpecificColumns();

    IEnumerable<object> GetAttributeValues();

    long GetPrimaryKeyValue();
}
