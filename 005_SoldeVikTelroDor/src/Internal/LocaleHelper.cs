/*
 * Declares two enums: scale modes, with None first so that it takes the default value 0, and
 * registry hives.
 */
namespace SoldeVik.TelroDor.Internal
{
    public enum ScaleMode
    {
        None,
        HorizontalScale,
        Logarithmic,
        Exponential,
        Percent,
        Reciprocal,
        VerticalScale,
        Square,
        SquareRoot,
        Cube,
        Inverse
    }

    internal enum RegistryHive
    {
        ClassesRoot,
        CurrentUser,
        LocalMachine,

        CurrentVersionRoot
    }
}
