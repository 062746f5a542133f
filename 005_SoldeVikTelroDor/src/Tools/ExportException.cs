/*
 * An exception type that carries only a message and adds no state of its own.
 */
using System;

namespace SoldeVik.TelroDor.Tools
{
    public class ExportException : Exception
    {
        public ExportException(string message) : base(message)
        {
        }
    }
}
