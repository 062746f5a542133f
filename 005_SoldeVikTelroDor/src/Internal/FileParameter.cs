/*
 * Holds a file-path parameter whose text value is normalized when it is set. FullName and
 * SetAsText both go through SetValue, which skips unchanged text and, for output parameters,
 * passes the path through UpdateExtension before storing it in ValueAsText. UpdateExtension keeps
 * a path whose extension matches a registered filter; otherwise it applies DesiredExtension or the
 * first filter's first extension. DataSource builds a file descriptor from the stored path's
 * extension, and IsCompatible accepts any descriptor for outputs but only Any or File-flagged ones
 * otherwise. TableDescriptor adds a field list that raises a change notification when it is
 * replaced.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using SoldeVik.Core.Data.Fields;
using SoldeVik.TelroDor.Parameters;
using SoldeVik.TelroDor.UI;
using SoldeVik.TelroDor.UI.ViewModels;

namespace SoldeVik.TelroDor.Internal
{
    public class OutputFileParameter : ToolParameter2, IFileParameter, IParameter, IParameterEvents, IDisposable

    {
        /// <summary>
        /// Filters added through AddFileFilter; their extensions are also what UpdateExtension
        /// checks a path against.
        /// </summary>
        private readonly FileFilterList selectionFilters;
        private readonly String path;
        private string desiredExtension;
        public OutputFileParameter(String name, string displayName, ParameterType type = ParameterType.Required, ParameterDirection direction = ParameterDirection.Input)
            : base(name, displayName, type, direction)
        {
            selectionFilters = new FileFilterList();
        }

        public string FullName
        {
            get => ValueAsText;
            set
            {
                // SetValue may rewrite the extension, so FullName can read back differently from
                // what was set, and the notification is raised even when SetValue returns early on
                // unchanged text.
                SetValue(value);
                OnPropertyChanged(PropertyNames2.FullNameProperty.FullName);
            }
        }

        public string PathSeparator => path;

        public IEnumerable<IFileFilter> FileFilters => selectionFilters;

        public bool AllowMultiSelect
        {
            get => selectionFilters.AllowMultiSelect;
            set => selectionFilters.AllowMultiSelect = value;
        }

        public void AddFileFilter(string filterName, params string[] filters)
        {
            var filter = new FileSelectionFilter(filterName, filters);
            selectionFilters.Add(filter);
        }

        public String FilterText => selectionFilters.ToString();

        bool IFileParameter.AllowMultiple { get => AllowMultiSelect; set => AllowMultiSelect = value; }

        string IFileParameter.InitialFolder => PathSeparator;

        string IFileParameter.DisplayPath => FilterText;

        DataSourceDescriptor IFileParameter.Descriptor => DataSource;

        /// <summary>
        /// Built fresh on every read. Example: FullName "out/result.csv" gives subtype FileType
        /// "csv", while an empty or whitespace path yields a descriptor with only Type set.
        /// </summary>
        public DataSourceDescriptor DataSource
        {
            get
            {
                DataSourceDescriptor desc = new DataSourceDescriptor();
                desc.Type = XtDatasetType.File;
                string path = FullName;
                if (System.String.IsNullOrWhiteSpace(path))
                    return desc;
                desc.Subtypes.Add(DataSourceSubtype.FileType, Path.GetExtension(path).TrimStart('.'));
                return desc;
            }
        }

        /// <summary>
        /// When non-null, this takes precedence over the first filter's first extension in
        /// UpdateExtension.
        /// </summary>
        public String DesiredExtension
        {
            get => desiredExtension;
            set => desiredExtension = value;
        }

        public bool IsCompatible(DataSourceDescriptor descriptor)
        {
            switch (Direction)
            {
                case ParameterDirection.Output:
                    return true;
                default:
                    // Type is tested as flags, so a combined type that includes File counts as
                    // compatible.
                    if (descriptor.Type == XtDatasetType.Any)
                        return true;
                    if ((descriptor.Type & XtDatasetType.File) != 0)
                        return true;
                    return false;
            }
        }

        public override Task SetAsText(string text)
        {
            SetValue(text);
            return TaskUtils.Void();
        }

        private void SetValue(String value)
        {
            // Comparing before UpdateExtension means text equal to the stored value is never
            // re-normalized.
            if (System.String.Equals(ValueAsText, value))
                return;
            value = UpdateExtension(value);
            ValueAsText = value;
        }

        private String UpdateExtension(String path)
        {
           
            if (System.String.IsNullOrEmpty(path))
                return path;
            if (Direction != ParameterDirection.Output)
                return path;

            try
            {
                if (!System.String.IsNullOrEmpty(path))
                {
                    // A bare volume such as "C:" gets a directory separator appended, giving "C:\"
                    // on Windows.
                    if (path.EndsWith(Path.VolumeSeparatorChar))
                        path = path + Path.DirectorySeparatorChar;
                }
            }
            catch
            {
            }

            var allExtensions = selectionFilters.SelectMany(x => x.Extensions2);
            String extension = System.IO.Path.GetExtension(path);
            if (allExtensions.Any())
            {
                // The comparison ignores the leading dot and is case-sensitive. Example: with
                // filters {csv, txt}, "a.csv" is returned unchanged, while "a.dat" or "a.CSV"
                // falls through to replacement.
                if (allExtensions.Any(e => extension.TrimStart('.').Equals(e)))
                    return path;
            }
   
            String ext = desiredExtension;
            if (ext == null)
            {
                var firstFilter = selectionFilters.FirstOrDefault();
                ext = (firstFilter == null ? null : firstFilter.Extensions2.FirstOrDefault());
            }

            if (System.String.IsNullOrWhiteSpace(ext))
                return path;
            // Example: with DesiredExtension null and a first filter extension of "csv", the path
            // "a.dat" becomes "a.csv", and a path without an extension gains one.
            return Path.ChangeExtension(path, ext);
        }


    }

    public sealed class TableDescriptor : OutputFileParameter
    {
        private FieldDescriptor[] fields;
        public TableDescriptor(String name, string displayName) : base(name, displayName)
        {

        }

        public FieldDescriptor[] Fields
        {
            get => fields;
            set
            {
                fields = value;
                // Raised on every assignment, including reassignment of the same array.
                OnPropertyChanged();
            }
        }
    }
}
