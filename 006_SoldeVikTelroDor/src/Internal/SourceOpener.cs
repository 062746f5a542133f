namespace SoldeVik.TelroDor.Internal
{
    internal static class SourceOpener
    {
        public static FileDownloader ohr(string href, string baseDirectory) => FileDownloader.Create(href, baseDirectory);
    }
}
