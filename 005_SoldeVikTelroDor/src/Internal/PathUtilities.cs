/*
 * Static file-system helpers for copying directory trees, deleting and clearing entries, resolving
 * and relativizing paths, comparing or hashing files, replacing a file through a temporary copy,
 * and choosing a free file name. CopyItems and ClearDirectory both delete through DeleteItem, and
 * CopyItems recurses into itself for each subfolder. GetUniqueFilePath splits a path and passes it
 * to CreateUniqueName, which probes candidate names through IsExistingFile. Path resolution goes
 * through System.Uri in GetRelativePath, NormalizePath and TryResolvePath, while ResolveFullPath
 * walks segments by hand. The class keeps no state apart from one read-only character set.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text.RegularExpressions;

namespace SoldeVik.TelroDor.Internal
{
    internal static class PathUtilities
    {
        /// <summary>
        /// Built once from the platform's invalid file-name characters and read only by
        /// RemoveProhibitedChars.
        /// </summary>
        private static readonly string ProhibitedChars = new string(Path.GetInvalidFileNameChars());

        /// <summary>
        /// The target must be non-empty, because its last character is read before any other check.
        /// </summary>
        public static void CopyItems(string source, string target, bool skipUnchanged = false, bool createSourceFolder = true, string[] exclude = null)
        {
            char lastCharacter = target[target.Length - 1];
            if (lastCharacter != Path.DirectorySeparatorChar)
            {
                target = target + Path.DirectorySeparatorChar.ToString();
            }
            // Appends the source's last path segment, split on either slash, so the copy lands in
            // a folder named after the source.
            if (createSourceFolder)
            {
                target = string.Concat(target, source.Split(new char[] { '/', '\\' }).Last(), StringResourceDecoder.Decrypt("", 62192));
            }
            if (!Directory.Exists(target))
            {
                Directory.CreateDirectory(target);
            }
            string[] items = Directory.GetFileSystemEntries(source);
            for (int i = 0; i < items.Length; i++)
            {
                string item = items[i];
                string targetPath = target + Path.GetFileName(item);
                if (Directory.Exists(item))
                {
                    // A file already sitting where a subfolder must go is deleted first, so the
                    // recursive call can create the directory there.
                    if (File.Exists(targetPath))
                    {
                        DeleteItem(targetPath);
                    }
                    // Recursion passes createSourceFolder as false, so targetPath itself becomes
                    // the subfolder, and the recursive call adds its trailing separator again.
                    CopyItems(item, targetPath, skipUnchanged, false, null);
                    continue;
                }
                // Files count as unchanged only when both UTC last-write times match exactly; size
                // and content are not compared.
                if (skipUnchanged && File.Exists(targetPath) && File.GetLastWriteTimeUtc(targetPath) == File.GetLastWriteTimeUtc(item))
                {
                    continue;
                }
                DeleteItem(targetPath);
                File.Copy(item, targetPath, true);
            }
        }

        /// <summary>
        /// Both arguments must be absolute paths, or the Uri constructors throw. For example, base
        /// "C:\a\b" and path "C:\a\b\c\d.txt" give "c\d.txt".
        /// </summary>
        public static string GetRelativePath(string path, string basePath)
        {
            Uri pathUri = new Uri(path);
            // Without the trailing separator, MakeRelativeUri would treat the last base segment as
            // a file, and the result would start with "b\" in the example above.
            if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                basePath = basePath + Path.DirectorySeparatorChar.ToString();
            }
            Uri baseUri = new Uri(basePath);
            try
            {
                return Uri.UnescapeDataString(baseUri.MakeRelativeUri(pathUri).OriginalString.Replace('/', Path.DirectorySeparatorChar));
            }
            catch (Exception)
            {
                // Only reached if the first attempt throws; it repeats the same relative URI but
                // reads it through ToString.
                return Uri.UnescapeDataString(baseUri.MakeRelativeUri(pathUri).ToString().Replace('/', Path.DirectorySeparatorChar));
            }
        }

        public static string RemoveProhibitedChars(string value)
        {
            // Each prohibited character is removed by its own Replace pass, so every occurrence of
            // each one is stripped.
            return ProhibitedChars.Aggregate(value, (result, c) => result.Replace(c.ToString(), ""));
        }

        /// <summary>
        /// Rooted paths and an empty basePath return the input unchanged, while an empty path
        /// returns basePath.
        /// </summary>
        public static string ResolveFullPath(string basePath, string path)
        {
            if (Path.IsPathRooted(path))
            {
                return path;
            }
            if (string.IsNullOrEmpty(basePath))
            {
                return path;
            }
            if (!string.IsNullOrWhiteSpace(path) && path.StartsWith(StringResourceDecoder.Decrypt("", 58754)))
            {
                // Every occurrence of the prefix is removed, not just the leading one, and the
                // result is returned without being combined with basePath.
                return path.Replace(StringResourceDecoder.Decrypt("", 58754), "");
            }
            if (string.IsNullOrEmpty(path))
            {
                return basePath;
            }
            // Separators are taken out of the invalid set so that the pattern built below leaves
            // directory separators alone.
            string invalidChars = (new string(Path.GetInvalidPathChars()) + new string(Path.GetInvalidFileNameChars()))
                .Replace(Path.AltDirectorySeparatorChar.ToString(), "")
                .Replace(Path.DirectorySeparatorChar.ToString(), "");
            var folderPath = new Regex(string.Concat(StringResourceDecoder.Decrypt("", 60170), Regex.Escape(invalidChars), StringResourceDecoder.Decrypt("", 61552)))
                .Replace(path, invalidChars)
                .Replace(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar);
            List<string> foundryPathSegments = basePath.Replace(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar).Split(Path.DirectorySeparatorChar, StringSplitOptions.None).ToList();
            var pathSegments = folderPath.Split(Path.DirectorySeparatorChar, StringSplitOptions.None);
            // Whitespace-only and empty segments are skipped, so the Last() call below always sees
            // at least one character.
            foreach (var segment in pathSegments.Where(x => x != StringResourceDecoder.Decrypt("", 61767) && !string.IsNullOrWhiteSpace(x)))
            {
                // Each ".." drops one trailing base segment and stops once the list is empty. For
                // example, base "C:\a\b" with "..\c\d" gives "C:\a\c\d".
                if (segment == "..")
                {
                    if (foundryPathSegments.Count != 0)
                    {
                        foundryPathSegments.RemoveAt(foundryPathSegments.Count - 1);
                    }
                }
                else if (segment.Last() != '.')
                {
                    foundryPathSegments.Add(segment);
                }
            }
            return string.Join(Path.DirectorySeparatorChar.ToString(), foundryPathSegments);
        }

        public static string NormalizePath(string fileUri)
        {
            try
            {
                Uri uri = new Uri(fileUri);
                // The result is the unescaped URI path, so percent-escapes become characters and
                // the separators are forward slashes.
                return Uri.UnescapeDataString(uri.AbsolutePath);
            }
            catch (Exception)
            {
                string invalidChars = new string(Path.GetInvalidPathChars()) + new string(Path.GetInvalidFileNameChars());
                // Reached when the input does not parse as a URI; matches of the pattern built
                // around the invalid characters are stripped instead.
                return new Regex(string.Concat(StringResourceDecoder.Decrypt("", 58666), Regex.Escape(invalidChars), StringResourceDecoder.Decrypt("", 62553))).Replace(fileUri, "");
            }
        }

        public static string TryResolvePath(string relativePath, string folderPath)
        {
            try
            {
                // Each call strips one leading separator. Path.Combine would otherwise treat the
                // rooted relative part as the whole result and discard folderPath.
                if (relativePath.Length > 0 && relativePath[0] == Path.DirectorySeparatorChar)
                {
                    return TryResolvePath(relativePath.Substring(1, relativePath.Length - 1), folderPath);
                }
                var uri = new Uri(Path.Combine(folderPath, relativePath));
                return Uri.UnescapeDataString(uri.AbsolutePath);
            }
            catch (Exception)
            {
                // Any failure, such as folderPath not being absolute so that the Uri constructor
                // throws, yields null instead of an exception.
                return null;
            }
        }

        public static bool FilesAreEqual(string path1, string path2)
        {
            try
            {
                using (FileStream file1 = File.OpenRead(path1), file2 = File.OpenRead(path2))
                {
                    // A length mismatch ends the check before any bytes are read.
                    if (file1.Length != file2.Length)
                    {
                        return false;
                    }
                    byte[] buffer1 = new byte[1024];
                    byte[] buffer2 = new byte[1024];
                    // Reads both files in matching 1024-byte chunks and returns at the first chunk
                    // whose length or bytes differ.
                    while (file1.Position != file1.Length)
                    {
                        int bytesRead1 = file1.Read(buffer1, 0, 1024);
                        int bytesRead2 = file2.Read(buffer2, 0, 1024);
                        if (bytesRead1 != bytesRead2)
                        {
                            return false;
                        }
                        for (int i = 0; i < bytesRead1; i++)
                        {
                            if (buffer1[i] != buffer2[i])
                            {
                                return false;
                            }
                        }
                    }
                    return true;
                }
            }
            catch (Exception)
            {
                // Any exception, for example a missing file or a sharing violation, is reported as
                // unequal.
                return false;
            }
        }

        /// <summary>
        /// Returns the 32-byte SHA-256 digest of the whole file; open and read errors propagate to
        /// the caller.
        /// </summary>
        public static byte[] ComputeFileHash(string path)
        {
            using (var hashProvider = SHA256.Create())
            {
                using (var api = File.OpenRead(path))
                {
                    return hashProvider.ComputeHash(api);
                }
            }
        }

        /// <summary>
        /// On success, the content of path ends up at newPath and path no longer exists. Returns
        /// false without touching anything if path is empty or missing.
        /// </summary>
        public static bool ReplaceFileSafely(string path, string newPath)
        {
            if (string.IsNullOrEmpty(path) || string.IsNullOrEmpty(newPath) || !File.Exists(path))
            {
                return false;
            }
            // The temporary name is a new GUID in newPath's directory, so it cannot clash with
            // either file name.
            var tempPath = Path.Combine(Path.GetDirectoryName(newPath), Guid.NewGuid().ToString());
            bool result;
            try
            {
                File.Move(path, tempPath);
                File.Delete(newPath);
                File.Copy(tempPath, newPath, true);
                result = true;
            }
            catch (Exception)
            {
                try
                {
                    // Moves the content back to its original name, but only if it is still parked
                    // at the temporary path and nothing has reappeared at path.
                    if (File.Exists(tempPath) && !File.Exists(path))
                    {
                        File.Move(tempPath, path);
                    }
                }
                catch (Exception)
                {
                }
                result = false;
            }
            finally
            {
                // Runs on both outcomes and removes the temporary copy whenever it still exists.
                if (!string.IsNullOrEmpty(tempPath) && File.Exists(tempPath))
                {
                    File.Delete(tempPath);
                }
            }
            return result;
        }

        public static byte[] ReadFileBytesIfExists(string path)
        {
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
            {
                return null;
            }
            return File.ReadAllBytes(path);
        }

        /// <summary>
        /// The caller owns the returned read-only stream and must dispose it; null means the path
        /// was empty or the file is missing.
        /// </summary>
        public static FileStream OpenFileIfExists(string path)
        {
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
            {
                return null;
            }
            return File.OpenRead(path);
        }

        /// <summary>
        /// Directories are deleted recursively and files directly; a path that is neither is
        /// silently ignored.
        /// </summary>
        public static void DeleteItem(string path)
        {
            if (Directory.Exists(path))
            {
                Directory.Delete(Path.GetFullPath(path), true);
            }
            if (File.Exists(path))
            {
                File.Delete(Path.GetFullPath(path));
            }
        }

        /// <summary>
        /// Deletes every entry inside the folder but keeps the folder itself; throws if it does not
        /// exist.
        /// </summary>
        public static void ClearDirectory(string path)
        {
            if (!Directory.Exists(path))
            {
                throw new DirectoryNotFoundException(path);
            }
            string[] entries = Directory.GetFileSystemEntries(path);
            for (int i = 0; i < entries.Length; i++)
            {
                DeleteItem(entries[i]);
            }
        }

        /// <summary>
        /// Returns true only when neither a file nor a directory exists at the path, which is the
        /// condition CreateUniqueName's loop tests.
        /// </summary>
        public static bool IsExistingFile(string path)
        {
            return !File.Exists(path) && !Directory.Exists(path);
        }

        /// <summary>
        /// For example, "C:\out\log.txt" is split into "C:\out", "log" and ".txt".
        /// </summary>
        public static string GetUniqueFilePath(string fullPath)
        {
            if (string.IsNullOrWhiteSpace(fullPath))
            {
                throw new ArgumentNullException("Full path cannot be null or empty.");
            }
            var directoryName = Path.GetDirectoryName(fullPath);
            var fileName = Path.GetFileNameWithoutExtension(fullPath);
            var extension = Path.GetExtension(fullPath);
            return CreateUniqueName(directoryName, fileName, extension);
        }

        public static string CreateUniqueName(string directory, string baseName, string extension)
        {
            if (string.IsNullOrWhiteSpace(directory))
            {
                throw new ArgumentNullException("Directory cannot be null or empty.");
            }
            if (string.IsNullOrWhiteSpace(baseName))
            {
                throw new ArgumentNullException("File name cannot be null or empty.");
            }
            string FormatDisplayName(int n)
            {
                // Number 0 gives the plain name, and n > 0 inserts "_(n)" before the extension.
                // For example, "log.txt" becomes "log_(1).txt".
                return Path.Combine(directory, $"{baseName}{(n > 0 ? $"_({n})" : string.Empty)}{extension}");
            }
            int num = 0;
            var guidPath = FormatDisplayName(num);
            // Counts upward from 0 and returns the first candidate with no file or folder at it.
            while (!IsExistingFile(guidPath))
            {
                num++;
                guidPath = FormatDisplayName(num);
            }
            return guidPath;
        }
    }
}
