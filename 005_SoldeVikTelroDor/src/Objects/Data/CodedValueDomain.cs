using System.Collections.Generic;

namespace SoldeVik.TelroDor.Objects.Data;

public sealed class CodedValueDomain : Domain
{
    public IDictionary<object, string> Value2Name { get; set; }
}
