/*
 * Adds a readable and writable string Value to a tool parameter.
 */
using SoldeVik.TelroDor.Parameters;

namespace SoldeVik.TelroDor.Tools.Parameters
{
    public interface IStringValueParameter: IToolParameter
    {
        string Value { get; set; }
    }
}
