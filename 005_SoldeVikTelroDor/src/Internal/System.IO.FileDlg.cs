/*
 * Defines the file-type filters used by file parameters. Each FileSelectionFilter pairs a caption
 * with a set of extensions held in a FileExtensions wrapper, which strips leading dots and rejects
 * null or empty entries on Add. The static All filter is marked fixed, so its caption comes from
 * DefaultValues and cannot be set. ToString and ListExtensions render a filter as its caption
 * followed by "*.ext" patterns for display.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Parameters;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class FileSelectionFilter : IFileFilter
    {
        public static readonly IFileFilter All;
        static FileSelectionFilter()
        {
            var all = new FileSelectionFilter(true);
            // Assigned to the field directly instead of through the Extensions getter, so this
            // filter's list is a plain List rather than the case-insensitive set created there.
            all.extensions = new FileExtensions(new List<string>(new[] { "ALL_FILES_EXTENSION" }));
            All = all;
        }
        readonly bool isFixed;
        String caption;
        FileExtensions extensions;
        private FileSelectionFilter(bool @fixed)
        {
            isFixed = @fixed;
        }
        public FileSelectionFilter()
        {
        }
        public FileSelectionFilter(string caption, params string[] extensions)
        {
            this.caption = caption;
            // Each extension goes through FileExtensions.Add, so ".csv" is stored as "csv" and a
            // null or empty entry throws partway through construction.
            foreach (var ext in extensions)
                Extensions.Add(ext);
        }

        public string Caption
        {
            // A fixed filter ignores any stored caption and always reports the default all-files
            // caption.
            get => !isFixed ? caption : DefaultValues.allFilesTypeCaption;
            set
            {
                if (isFixed)
                    throw new InvalidOperationException("Filter is fixed and cannot be changed!");
                caption = value;
            }
        }

        public ICollection<string> Extensions
        {
            get
            {
                // Created lazily as a case-insensitive set, so adding "CSV" after "csv" keeps one
                // entry, and Contains and Remove also ignore case.
                if (extensions == null)
                    extensions = new FileExtensions(new HashSet<string>(StringComparer.OrdinalIgnoreCase));
                return extensions;
            }
        }

        IEnumerable<string> IFileFilter.Extensions2
        {
            get { return Extensions; }
        }

        public override string ToString()
        {
            return string.Concat(Caption, " (", FileSelectionFilter.ListExtensions(Extensions));
        }

        internal static string ListExtensions(IEnumerable<string> extensions)
        {
            // Example: {csv, txt} gives "*.csv, *.txt", and an empty collection gives an empty
            // string.
            return string.Join(", ", extensions.Select(e => "*." + e));
        }

        
        internal sealed class FileExtensions : ICollection<string>
        {
            readonly ICollection<string> extensions;

            internal FileExtensions(ICollection<string> collection)
            {
                extensions = collection;
            }

            public void Add(string item)
            {
                if (item == null)
                    throw new ArgumentNullException("Extension");
                // Only leading dots are removed, so "..csv" becomes "csv", while "." becomes empty
                // and is rejected below.
                item = item.TrimStart('.');
                if (String.IsNullOrEmpty(item))
                    throw new ArgumentException("Extension cannot be null or empty string!", "Extension");
                extensions.Add(item);
            }

            public void Clear()
            {
                extensions.Clear();
            }

            /// <summary>
            /// Contains and Remove pass the item through without trimming, so ".csv" does not match
            /// a stored "csv".
            /// </summary>
            public bool Contains(string item)
            {
                return extensions.Contains(item);
            }

            public void CopyTo(string[] array, int arrayIndex)
            {
                extensions.CopyTo(array, arrayIndex);
            }

            public int Count => extensions.Count;
            public bool IsReadOnly => extensions.IsReadOnly;
            public bool Remove(string item)
            {
                return extensions.Remove(item);
            }

            public IEnumerator<string> GetEnumerator()
            {
                return extensions.GetEnumerator();
            }

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }
        }
    }
}
