using System;

namespace SoldeVik.TelroDor.Internal;

internal static class ExceptionHelper
{
    public static ArgumentOutOfRangeException CreateException(string paramName, string message) => new ArgumentOutOfRangeException(paramName, message);
}
