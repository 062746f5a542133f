/*
 * Presents a parameter-name list as a GPCalculatorExpression table of two GPString columns. It has
 * a single ValueList filter, whose values are the list's current names, read from ParameterNames
 * on every access.
 */
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.Geoprocessing;

public sealed class ParametersGpParameter : GpParameterBase
{
    public override string[] DataType { get; } = new string[1] { "GPCalculatorExpression" };

    public override string[][] Columns { get; } = new string[2][]
    {
        new string[2]
        {
            "GPString",
            string.Empty
        },
        new string[2]
        {
            "GPString",
            string.Empty
        }
    };

    public override string[] FilterTypes { get; } = new string[1] { "ValueList" };

    /// <summary>
    /// The explicit cast throws InvalidCastException when a non-null object implementing
    /// IParameterNameList is not also a ToolParameter2.
    /// </summary>
    public ParametersGpParameter(IParameterNameList parameter)
        : base((ToolParameter2)parameter)
    {
    }

    public override string[][] Filters
    {
        get
        {
            IParameterNameList rowParameterGroup = (IParameterNameList)base.ToolParameter;
            return new string[1][] { rowParameterGroup.ParameterNames };
        }
    }
}
