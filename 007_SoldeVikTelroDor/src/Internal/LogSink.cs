namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Where the part's licensing trace goes.
/// </summary>
internal interface LogSink
{
    void Write(string message);
}
