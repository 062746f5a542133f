namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// The window that shows the user a licence status and tells whether to go on (created by its type name).
    /// </summary>
    internal interface IStatusSource
    {
        bool Show(ErrorCode code);
    }
}
