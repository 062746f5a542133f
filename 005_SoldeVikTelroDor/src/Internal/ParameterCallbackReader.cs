using System;
using System.Threading.Tasks;

namespace SoldeVik.TelroDor.Internal;

internal static class ParameterCallbackReader
{
    public static Func<Task> GetCallback(ToolParameter2 parameter) => parameter.ExecuteCallback;
}
