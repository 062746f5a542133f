/*
 * Wraps a field, field-selection or any other tool parameter as a string-typed geoprocessing
 * parameter. Overload resolution on the argument's static type chooses which constructor runs.
 */
using System;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.Geoprocessing;

public sealed class StringValueGpParameter : GpParameterBase
{
    public override string[] DataType { get; } = new string[1] { "GPString" };

    public StringValueGpParameter(FieldParameter parameter)
        : base(parameter)
    {
    }

    public StringValueGpParameter(IFieldSelectionParameter parameter)
        : base(parameter)
    {
        DataType = new[]{"GPString"};
    }

    /// <summary>
    /// This overload, which the factory uses for unmatched types, reports the data type "String"
    /// rather than "GPString".
    /// </summary>
    public StringValueGpParameter(IParameter parameter)
        : base(parameter)
    {
        DataType = new[]{"String"};
    }
}
