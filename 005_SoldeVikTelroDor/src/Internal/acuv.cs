using SoldeVik.TelroDor.Exceptions;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Makes the exception a cancelled export throws.
/// </summary>
internal static class acuv
{
    public static UserCancelException efpe() => new UserCancelException();
}
