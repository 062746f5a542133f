namespace SoldeVik.TelroDor.Internal
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Net.Http;

    /// <summary>
    /// Resolves the image of an overlay to a local file, downloading web images into a temporary file.
    /// </summary>
    internal sealed class FileDownloader : IDisposable
    {
        private TempFile tempFile;
        private string targetPath;

        private FileDownloader() { }

        /// <summary>
        /// Creates a <see cref="FileDownloader" /> for the given image reference.
        /// </summary>
        /// <param name="overlayHref">The reference to the image, a web address or a path.</param>
        /// <param name="baseDirectory">The folder against which a relative path is resolved.</param>
        /// <returns>The <see cref="FileDownloader" /> holding the resolved path.</returns>
        public static FileDownloader Create(string overlayHref, string baseDirectory)
        {
            var downloader = new FileDownloader();
            downloader.SetupKmlFile(overlayHref, baseDirectory);
            return downloader;
        }

        /// <summary>
        /// Resolves the image reference to a local file path.
        /// </summary>
        /// <param name="overlayHref">The reference to the image, a web address or a path.</param>
        /// <param name="baseDirectory">The folder against which a relative path is resolved.</param>
        private void SetupKmlFile(string overlayHref, string baseDirectory)
        {
            if (overlayHref.StartsWith("http") || overlayHref.StartsWith("https"))
            {
                string fileName = StringJoiner.Concat(UniqueName.Create(), GetFileExtension(overlayHref));
                this.tempFile = new TempFile();
                string filePath = this.tempFile.Resolve(fileName);
                DownloadFile(overlayHref, filePath);
                TargetPath = filePath;
            }
            else if (LocalFile.Exists(overlayHref))
            {
                TargetPath = overlayHref;
            }
            else if (SpatialReferenceStringChecker.IsNullOrEmpty(baseDirectory))
            {
                TargetPath = string.Empty;
            }
            else
            {
                TargetPath = PathJoiner.Join(baseDirectory, overlayHref);
            }
        }

        /// <summary>
        /// Gets the file extension for the image at the given address.
        /// </summary>
        /// <param name="imageUrl">The address of the image.</param>
        /// <returns>The file extension, including the leading separator.</returns>
        private static string GetFileExtension(string imageUrl)
        {
            string format = GetFormatParameter(imageUrl);
            if (SpatialReferenceStringChecker.IsNullOrEmpty(format))
                return UrlPath.GetExtension(imageUrl);
            return StringJoiner.Concat(StringDecoder.Decode("", 60102), format);
        }

        /// <summary>
        /// Gets the value of the format parameter from the query of the given address.
        /// </summary>
        /// <param name="imageUrl">The address of the image.</param>
        /// <returns>The format, or <c>null</c> when the query has none.</returns>
        private static string GetFormatParameter(string imageUrl)
        {
            string query = new Uri(imageUrl).Query.TrimStart('?');
            if (SpatialReferenceStringChecker.IsNullOrEmpty(query))
                return null;

            string formatParameter = query.Split('&', StringSplitOptions.None)
                .FirstOrDefault(parameter => parameter.StartsWith(StringDecoder.Decode("", 60462)));
            if (formatParameter != null)
                return formatParameter.Substring(7);
            return null;
        }

        /// <summary>
        /// Downloads the file at the given address.
        /// </summary>
        /// <param name="layerURL">The address of the file.</param>
        /// <param name="fileName">The path to which the file is written.</param>
        private static void DownloadFile(string layerURL, string fileName)
        {
            using HttpClient client = new();
            using var req = new HttpRequestMessage(HttpMethod.Get, layerURL);
            using var res = client.Send(req);
            res.EnsureSuccessStatusCode();

            using var contentStream = res.Content.ReadAsStream();
            using var fs = new FileStream(fileName, FileMode.OpenOrCreate);
            contentStream.CopyTo(fs);
        }

        /// <summary>
        /// Gets the local path of the image.
        /// </summary>
        public string TargetPath
        {
            get { return this.targetPath; }
            private set { this.targetPath = value; }
        }

        public void Dispose()
        {
            var file = this.tempFile;
            if (file == null) return;
            file.Dispose();
        }
    }
}
