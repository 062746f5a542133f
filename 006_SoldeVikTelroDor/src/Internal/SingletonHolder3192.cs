namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder3192
    {
        public static int sny(string path, int mode) => NativeLibraryLoader.Chmod(path, mode);
    }
}
