/*
 * Gives a tool run's outcome; Success is 0 and is therefore the default value.
 */
namespace SoldeVik.TelroDor.Core
{
    using System;

    [Serializable]
    public enum ToolResult
    {
        Success = 0,
        Cancel = 1,
        Failure = 2,
        Executing = 3
    }
}
