namespace SoldeVik.TelroDor.Internal
{
    internal static class SourceReader
    {
        public static string oht(FileDownloader downloader) => downloader.TargetPath;
    }
}
