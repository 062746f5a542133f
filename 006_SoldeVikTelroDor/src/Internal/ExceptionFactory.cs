using System;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// Builds the exceptions that the KML readers and helpers throw for a missing argument or a bad element.
    /// </summary>
    internal static class ExceptionFactory
    {
        public static ArgumentNullException nye(string paramName) => new ArgumentNullException(paramName);

        public static ArgumentNullException Create(string paramName) => new ArgumentNullException(paramName);

        public static ArgumentNullException CreateArgumentNull(string paramName) => new ArgumentNullException(paramName);

        public static ArgumentNullException ArgumentNull(string paramName) => new ArgumentNullException(paramName);

        public static FormatException CreateInvalidLatLonBox() => new FormatException();
    }
}
