/*
 * Declares a native setter for the DLL search directory, a progress reporter with a settable
 * range, step, position and cancel flag, and a message log. The log keeps errors and warnings
 * apart, tags each with a severity or level, and can be cloned as a whole.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace SoldeVik.TelroDor.Internal
{
    internal static class NativeMethods
    {
        public static class Kernel32
        {
            /// <summary>
            /// Binds to the kernel32 export of the same name, which returns true on success.
            /// </summary>
            [DllImport("kernel32.dll", EntryPoint = "SetDllDirectory")]
            public static extern bool SetDllDirectory(string pathName);
        }
    }

    public interface IProgressReporter
    {
        bool IsCanceled { get; }

        /// <summary>
        /// Message is write-only: the reporter accepts messages but gives none back.
        /// </summary>
        string Message { set; }

        void SetIndeterminate();

        int CurrentPosition { get; set; }

        int MinRange { get; set; }

        int MaxRange { get; set; }

        int StepValue { get; set; }

        void Step();
    }

    public enum ErrorSeverity
    {
        /// <summary>
        /// Unspecified is -1, below Low at 0, and it is the default severity for AddError.
        /// </summary>
        Unspecified = -1,
        Low = 0,
        Medium = 1,
        High = 2,
        Critical = 3
    }

    public interface IMessageLog
    {
        IEnumerable<string> Errors { get; }

        IEnumerable<string> Warnings { get; }

        bool HasErrors { get; }

        bool HasWarnings { get; }

        void AddError(string message, ErrorSeverity severity = ErrorSeverity.Unspecified);

        bool HasError(ErrorSeverity severity);

        void AddWarning(string message, WarningLevel level = WarningLevel.Unspecified);

        bool HasWarning(WarningLevel level);

        IMessageLog Clone();
    }

    public enum WarningLevel
    {
        Unspecified = -1,
        Low = 0,
        Medium = 1,
        High = 2
    }
}
