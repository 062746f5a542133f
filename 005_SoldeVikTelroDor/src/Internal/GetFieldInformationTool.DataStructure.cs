/*
 * Options for the field-information tool: the input fields to describe, plus the output column
 * definitions for each requested statistic and property.
 */
using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
  internal sealed class FieldSchemaOptions : ImportOptions
  {
    public IEnumerable<IFieldDefinition> InputFields { get; set; }
    public IReadOnlyDictionary<FieldStatistics, FieldDefinition> Statistics { get; set; }
    public IReadOnlyDictionary<FieldProperties, FieldDefinition> Properties { get; set; }
  }
}
