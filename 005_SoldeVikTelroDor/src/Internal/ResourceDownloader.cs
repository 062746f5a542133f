using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// Use to temporarily download a file from a web URL.  You MUST remember to Dispose when your're done with this object.
    /// </summary>
    internal sealed class ResourceDownloader : IDisposable
    {
        private TempFile _tempFile;
        private string _localFile;
        private ResourceDownloader() { }
        /// <summary>
        /// Attempts to download the file into a new temporary path.
        /// </summary>
        public static ResourceDownloader Create(string href, string basePath)
        {
            ResourceDownloader download = new ResourceDownloader();
            download.Initialize(href, basePath);
            return download;
        }

        private void Initialize(string href, string basePath)
        {
            if (href.StartsWith(Uri.UriSchemeFile) || href.StartsWith(Uri.UriSchemeHttp))
            {
                // Download to temporary folder.
                string fileName = String.Concat(Path.GetRandomFileName(), GetExtension(href));
                _tempFile = new TempFile();
                string localFile = _tempFile.GetPath(fileName);
                Download(href, localFile);
                FileName = localFile;
            }
            else if (File.Exists(href)) // check for local files without the file scheme.
            {
                FileName = href;
            }
            else if (String.IsNullOrEmpty(basePath))
            {
                FileName = string.Empty;
            }
            else // Resolve relative to the base path.
            {
                FileName = Path.Combine(basePath, href);
            }
        }

        /// <summary>
        /// Where a marker image that can't be had at its address is looked for next: the file of that name beside the add-in.
        /// </summary>
        public static string GetFallbackUrl(string href) =>
            Path.Combine(AppContext.BaseDirectory, Path.GetFileName(href ?? string.Empty));

        private static string GetExtension(string path)
        {
            string ext = GetOriginalFileName(path);

            if (String.IsNullOrEmpty(ext))
                return System.IO.Path.GetExtension(path);

            return String.Concat(".", ext);
        }

        private static string GetOriginalFileName(string path)
        {
            string query = new Uri(path).Query.TrimStart('?');

            if (String.IsNullOrEmpty(query))
                return null;

            string queryParamVal =
                    query.Split('&', StringSplitOptions.None)
                            .FirstOrDefault(s => s.StartsWith("q="));

            if (queryParamVal != null)
                return queryParamVal.Substring(2);

            return null;
        }

        private static void Download(string url, string destFilePath)
        {
            using (var client = new HttpClient())
            using (var request = new HttpRequestMessage(HttpMethod.Get, url))
            using (HttpResponseMessage response = client.Send(request))
            {
                response.EnsureSuccessStatusCode();
                using (var stream = response.Content.ReadAsStream())
                using (var fs = new FileStream(destFilePath, FileMode.OpenOrCreate))
                {
                    stream.CopyTo(fs);
                }
            }
        }

        public string FileName
        {
            get => _localFile;
            private set => _localFile = value;
        }

        public void Dispose()
        {
            if (_tempFile is null)
                return;

            _tempFile.Dispose();
        }
    }
}
