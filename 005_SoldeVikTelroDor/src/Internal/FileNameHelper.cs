/*
 * Prepares file names for writing into a directory and checks path lengths against fixed limits.
 * The two Try methods replace invalid file-name characters with underscores. They then append an
 * increasing number until the name is not in ReservedNames and, once the name has been altered,
 * does not collide with an existing entry; each reports whether the caller's name survived
 * unchanged. GetExtension and SanitizeFileName are standalone string helpers, while
 * IsValidPathLength and IsPathWithinLimits compare lengths against MaxPathLength and
 * MaxDirectoryPathLength. The only shared state is the read-only ReservedNames array, filled once
 * when the class is first used.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;

namespace SoldeVik.TelroDor.Internal
{
    internal static class FileNameHelper
    {
        // The maximum path length.
        public const int MaxPathLength = 259;

        // The maximum length of the directory part of a path.
        public const int MaxDirectoryPathLength = 247;

        // Replaces invalid characters in a file name and appends a number while the name is reserved or a changed name is already taken.
        // Returns true if the name was left unchanged.
        public static bool TryCreateUniqueFileName(string path, string fileName, out string uniqueFileName)
        {
            ArgumentNullException.ThrowIfNull(path);
            ArgumentNullException.ThrowIfNull(fileName);
            char[] invalidChars = Path.GetInvalidFileNameChars();
            string cleanName = fileName;
            bool isUnchanged = true;
            // IndexOfAny runs first so the replace loop and the flag change happen only when
            // needed; the set of invalid characters comes from GetInvalidFileNameChars and depends
            // on the platform.
            if (fileName.IndexOfAny(invalidChars) > -1)
            {
                isUnchanged = false;
                foreach (char invalidChar in invalidChars)
                    cleanName = cleanName.Replace(invalidChar, '_');
            }
            string extension = Path.GetExtension(cleanName);
            string baseName = Path.GetFileNameWithoutExtension(cleanName);
            // A name such as ".txt" has an empty base, so the part of a random file name before
            // its dot stands in and gives the numbering something to extend.
            if (String.IsNullOrEmpty(baseName)) baseName = Path.GetFileNameWithoutExtension(Path.GetRandomFileName());
            string name = baseName;
            string fullPath = Path.Combine(path, cleanName);
            try
            {
                // The loop has no bound and ends only through the break or an exception.
                for (int number = 1; ; number++)
                {
                    // Reserved names count only when there is no extension, and existence is
                    // checked only after the name has changed. An unchanged name that already
                    // exists therefore passes on the first round and is returned with true.
                    // Example: "a/b.txt" becomes "a_b.txt"; if that exists, "a_b1.txt", then
                    // "a_b2.txt" are tried.
                    bool isTaken = (String.IsNullOrEmpty(extension) && IsReservedName(name))
                        || ((Directory.Exists(fullPath) || File.Exists(fullPath)) && !isUnchanged);
                    if (!isTaken)
                        break;
                    isUnchanged = false;
                    name = baseName + number.ToString();
                    fullPath = String.IsNullOrEmpty(extension) ? Path.Combine(path, name) : Path.Combine(path, name + extension);
                }
            }
            catch (Exception)
            {
                // Any exception thrown inside the loop swaps the base for a random one while
                // keeping the extension; isUnchanged keeps whatever value it had when the throw
                // happened.
                name = Path.GetFileNameWithoutExtension(Path.GetRandomFileName());
            }
            uniqueFileName = String.IsNullOrEmpty(extension) ? name : name + extension;
            return isUnchanged;
        }
        /// <summary>
        /// Unlike TryCreateUniqueFileName, this method puts the number after the whole cleaned
        /// name, extension included, so "a_b.txt" becomes "a_b.txt1". It checks only files, not
        /// directories, applies the reserved check whatever the extension, and catches no
        /// exceptions.
        /// </summary>
        public static bool TryGetAvailableFileName(string path, string fileName, out string availableFileName)
        {
            ArgumentNullException.ThrowIfNull(path);
            ArgumentNullException.ThrowIfNull(fileName);
            char[] invalidChars = Path.GetInvalidFileNameChars();
            string cleanName = fileName;
            bool isUnchanged = true;
            if (fileName.IndexOfAny(invalidChars) > -1)
            {
                isUnchanged = false;
                foreach (char invalidChar in invalidChars)
                    cleanName = cleanName.Replace(invalidChar, '_');
            }
            availableFileName = cleanName;
            int number = 1;
            while ((File.Exists(Path.Combine(path, availableFileName)) && !isUnchanged) || IsReservedName(availableFileName))
            {
                isUnchanged = false;
                availableFileName = cleanName + number.ToString();
                number++;
            }
            return isUnchanged;
        }
        private static bool IsReservedName(string name)
        {
            return ReservedNames.Contains(name, StringComparer.OrdinalIgnoreCase);
        }
        // A replacement for GetExtension, that handles a filename without extension properly.
        public static string GetExtension(string fileName)
        {
            ArgumentNullException.ThrowIfNull(fileName);
            int dotIndex;
            string text;
            int startIndex;
            dotIndex = fileName.LastIndexOf('.');
            // dotIndex > 0 rejects a leading dot and the upper bound rejects a trailing one, so
            // ".bashrc" and "file." give an empty string while "archive.tar.gz" gives ".gz".
            if (dotIndex > 0 && dotIndex < fileName.Length - 1)
            {
                text = fileName;
                startIndex = dotIndex;
                return text.Substring(startIndex, text.Length - startIndex);
            }
            return String.Empty;
        }
        // Removes invalid filename characters. This method cannot be used for a path or directory.
        public static string SanitizeFileName(string fileName)
        {
            char[] invalidChars = Path.GetInvalidFileNameChars();
            StringBuilder builder = new StringBuilder();
            string text = fileName;
            char character;
            for (int index = 0; index < text.Length; index++)
            {
                character = text[index];
                // Invalid characters are dropped rather than replaced, so the result can be
                // shorter or even empty, e.g. "a/b" becomes "ab".
                if (!invalidChars.Contains(character))
                    builder.Append(character);
            }
            return builder.ToString();
        }
        // Checks if the path is not longer than 259 characters and that its directory is not longer than 247 characters.
        public static bool IsValidPathLength(string path)
        {
            ArgumentNullException.ThrowIfNull(path);
            if (path.Length > MaxPathLength)
                return false;
            // GetDirectoryName gives null or empty for a root or a bare file name; in that case
            // only the total length is checked.
            string directory = Path.GetDirectoryName(path);
            if (!String.IsNullOrEmpty(directory))
            {
                if (directory.Length > MaxDirectoryPathLength)
                    return false;
            }
            return true;
        }
        // Checks if the directory is not longer than 247 characters and that the combined path is not longer than 259 characters.
        public static bool IsPathWithinLimits(string directory, string fileName)
        {
            ArgumentNullException.ThrowIfNull(directory);
            ArgumentNullException.ThrowIfNull(fileName);
            if (directory.Length > MaxDirectoryPathLength)
                return false;
            // Path.Combine inserts a separator when the directory lacks one. A 247-character
            // directory plus an 11-character name makes 247+1+11 = 259 and passes, while a
            // 12-character name makes 260 and fails.
            if (Path.Combine(directory, fileName).Length > MaxPathLength)
                return false;
            return true;
        }

        /// <summary>
        /// IsReservedName compares against these entries ordinally and ignoring case; the array is
        /// built once, at type initialization.
        /// </summary>
        private static readonly string[] ReservedNames = new string[]
        {
            StringResourceDecoder.Decrypt("", 62982), StringResourceDecoder.Decrypt("", 58413), StringResourceDecoder.Decrypt("", 58634),
            StringResourceDecoder.Decrypt("", 61348), StringResourceDecoder.Decrypt("", 63514), StringResourceDecoder.Decrypt("", 58961),
            StringResourceDecoder.Decrypt("", 62155), StringResourceDecoder.Decrypt("", 59936), StringResourceDecoder.Decrypt("", 59680),
            StringResourceDecoder.Decrypt("", 59011), StringResourceDecoder.Decrypt("", 58912), StringResourceDecoder.Decrypt("", 60142),
            StringResourceDecoder.Decrypt("", 59651), StringResourceDecoder.Decrypt("", 62453), StringResourceDecoder.Decrypt("", 59840),
            StringResourceDecoder.Decrypt("", 60158), StringResourceDecoder.Decrypt("", 61645), StringResourceDecoder.Decrypt("", 63180),
            StringResourceDecoder.Decrypt("", 63294), StringResourceDecoder.Decrypt("", 60576), StringResourceDecoder.Decrypt("", 61592),
            StringResourceDecoder.Decrypt("", 57980), StringResourceDecoder.Decrypt("", 61980), StringResourceDecoder.Decrypt("", 61573),
            StringResourceDecoder.Decrypt("", 58981)
        };
    }
}
