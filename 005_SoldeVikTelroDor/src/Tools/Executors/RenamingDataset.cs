/*
 * Turns a catalog item into a rename candidate that the UI can bind to. The constructor splits
 * enterprise names into database, user and dataset parts and builds a new path item from the
 * proposed name. It also takes a category from the path extension and checks that category against
 * a whitelist to decide renamability. The NewName setter normalises every assigned value. Setting
 * IsChecked calls Validate, which awaits ValidateAndCorrectName, may rewrite NewName in place, and
 * stores the status in IsValid. IsValid raises change notifications for the image and tooltip
 * bindings. Equality and hashing rest only on OldName and OriginalName.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using ArcGIS.Core.Data;
using ArcGIS.Desktop.Core;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using ArcGIS.Desktop.Mapping;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.Tools.Executors
{
    /// <summary>
    /// Class that models proposed raw name of a dataset, assumed to be an item in the Project tab on Catalog Pane
    /// </summary>
    public sealed class RenamingDataset : INotifyPropertyChanged
    {
        #region Fields

        private ExportOption _isValid;

        private string _newName;

        private string _originalName;

        private string _path;

        private Item _item;

        private string _validationStatusToolTip;

        private bool _isChecked;

        #endregion

        public RenamingDataset(Item item)
        {
            // Built first because CheckIsItemRenamable, at the end of the constructor, compares
            // Category against this list.
            this.WhiteListedCategories = new List<string>()
            {
                StringResourceDecoder.Decrypt("", 58711),
                StringResourceDecoder.Decrypt("", 63105),
                StringResourceDecoder.Decrypt("", 62996),
                StringResourceDecoder.Decrypt("", 60987),
                StringResourceDecoder.Decrypt("", 61164),
                StringResourceDecoder.Decrypt("", 58769),
                StringResourceDecoder.Decrypt("", 58828),
                StringResourceDecoder.Decrypt("", 63042),
                StringResourceDecoder.Decrypt("", 57587),
                StringResourceDecoder.Decrypt("", 59969),
                StringResourceDecoder.Decrypt("", 59217),
                StringResourceDecoder.Decrypt("", 57528),
                StringResourceDecoder.Decrypt("", 61722),
                StringResourceDecoder.Decrypt("", 63306),
                StringResourceDecoder.Decrypt("", 63317),
                StringResourceDecoder.Decrypt("", 58279),
                StringResourceDecoder.Decrypt("", 63686),
                StringResourceDecoder.Decrypt("", 63073),
            };

            // Enterprise names are split twice on SDEInternalSeparator: the first piece becomes
            // the database name, the second the user name, and the remainder the original name.
            // For example, "db.user.parcels" gives "db", "user" and "parcels".
            if (RenamingDataset.SDEDatasetCategoryNames.Contains(item.Type))
            {
                // 1. for SDE DB
                var separatedColumns = item.Name.SplitAtFirst(RenamingDataset.SDEInternalSeparator);
                this.SDEDatabaseName = separatedColumns.Item1;
                var separatedColumns2 = separatedColumns.Item2.SplitAtFirst(RenamingDataset.SDEInternalSeparator);
                this.SDEUserName = separatedColumns2.Item1;
                this.OriginalName = separatedColumns2.Item2;
            }
            else
            {
                // 2. for file-based resource
                this.OriginalName = item.Name;
            }

            // Holds the catalog type string of the item, not an extension taken from its path.
            this.FileExtension = item.Type;
            // Assigning through the setter already normalises the name, so "my roads" becomes
            // "my_roads" while OriginalName stays "my roads".
            this.NewName = this.OriginalName;
            // The setter runs Validate at once, before DataLayer and Item are assigned; IsValid is
            // set again further down the constructor.
            this.IsChecked = true;

            // A separator is appended only when the folder lacks a trailing one, so the
            // concatenated path never holds a doubled separator.
            var tmpDir = PathSplitter.Split(item.Path).Item1;

            string directorySeparator = string.Empty;
            if (!tmpDir.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
            {
                directorySeparator = System.IO.Path.DirectorySeparatorChar.ToString();
            }

            // The enterprise path joins folder, database, user and the normalised NewName with a
            // decoded separator; other items use folder plus NewName.
            string tmpPath = RenamingDataset.SDEDatasetCategoryNames.Contains(item.Type)
                                 ? string.Concat(new[] { tmpDir, directorySeparator, this.SDEDatabaseName, StringResourceDecoder.Decrypt("", 63310), this.SDEUserName, StringResourceDecoder.Decrypt("", 63310), this.NewName })
                                 : string.Concat(tmpDir, directorySeparator, this.NewName);

            // Category keeps the leading dot returned by GetExtension, e.g. ".shp" for
            // "C:\data\roads.shp". Enterprise items and extensionless paths stay empty and are
            // renamable only if the whitelist holds an empty entry.
            this.Category = string.Empty;
            if (System.IO.Path.HasExtension(item.Path))
            {
                if (!RenamingDataset.SDEDatasetCategoryNames.Contains(item.Type))
                {
                    this.Category = System.IO.Path.GetExtension(item.Path);
                }
            }

            // From here on, Item points at the path built from the proposed name.
            // IsEnterpriseDataset, GetDataset, GetDatastore and TryGetRelevantPath read this item,
            // not the constructor argument.
            this.Item = ItemFactory.Instance.Create(tmpPath, ItemFactory.ItemType.PathItem);
            this.DataLayer = this.GetLayerAsync(item);
            this.IsValid = ExportOption.ByDefaultValidated;
            // Resolved from the argument item, not from the rebuilt path item.
            this.WorkspaceGroup = WorkspaceGroupResolver.Resolve(item);
            this.Path = MapHelper.FindLayerURI(this.DataLayer);
            // Must stay last, since it needs both Category and WhiteListedCategories to be set.
            this.IsRenamable = this.CheckIsItemRenamable();
        }

        #region Public Properties

        /// <summary>
        /// Raw name to validate and correct
        /// </summary>
        public string NewName
        {
            get => this._newName;
            set
            {
                // Every assignment, including the corrections made during validation, first
                // replaces a decoded substring and then turns spaces into underscores. A null
                // value throws on Replace.
                value = value.Replace(StringResourceDecoder.Decrypt("", 60392), StringResourceDecoder.Decrypt("", 63241));
                this._newName = value.Replace(' ', '_');
                NotifyPropertyChanged(StringResourceDecoder.Decrypt("", 58103));
            }
        }

        public string FileExtension
        {
            get;
            set;
        }

        public string OriginalName
        {
            get => this._originalName;

            set
            {
                this._originalName = value;
                NotifyPropertyChanged(StringResourceDecoder.Decrypt("", 58641));
            }
        }

        public string Category
        {
            get;
            set;
        }

        public string Path
        {
            get => this._path;

            set
            {
                this._path = value;
                NotifyPropertyChanged(StringResourceDecoder.Decrypt("", 63623));
            }
        }

        /// <summary>
        /// Similar to <see cref="Path"/>
        /// </summary>
        public string SDEDatabaseName
        {
            get;
        }

        /// <summary>
        /// Similar to <see cref="Path"/>
        /// </summary>
        public string SDEUserName
        {
            get;
        }

        public string OldName
        {
            get;
            internal set;
        }

        public Item Item
        {
            get => this._item;
            set
            {
                this._item = value;
                NotifyPropertyChanged(StringResourceDecoder.Decrypt("", 61950));
            }
        }

        public MapMember DataLayer { get; internal set; }

        /// <summary>
        /// Used to fetch Workspace Factory type. Workspace is an alias for Geodatabase in ArcGIS Pro SDK. <see href="https://pro.arcgis.com/en/pro-app/2.8/sdk/api-reference/topic7084.html"/>
        /// </summary>
        public ItemMetadata WorkspaceGroup { get; internal set; }

        public bool HasLayerInfo => this.DataLayer != null;

        /// <summary>
        /// Tests the type of the path item created in the constructor, so the result follows that
        /// item rather than the original catalog item.
        /// </summary>
        public bool IsEnterpriseDataset => RenamingDataset.SDEDatasetCategoryNames.Contains(this._item.Type);

        /// <summary>
        /// Static and shared by all instances; membership of a type string here chooses the
        /// enterprise branches in the constructor.
        /// </summary>
        public static string[] SDEDatasetCategoryNames { get; } =
        {
            StringResourceDecoder.Decrypt("", 62502),
            StringResourceDecoder.Decrypt("", 61304),
            StringResourceDecoder.Decrypt("", 60133)
        };

        public bool IsChecked
        {
            get => this._isChecked;
            set
            {
                // The flag is stored before Validate so that Validate sees the new value. Validate
                // is async void, so this setter and its notification can finish before IsValid
                // changes.
                this._isChecked = value;
                this.Validate();

                NotifyPropertyChanged(nameof(IsChecked));
            }
        }

        /// <summary>
        /// Status of whether <see cref="NewName"/> is a valid <see href = "https://pro.arcgis.com/en/pro-app/2.8/sdk/api-reference/topic25432.html" > ArcGIS.Core.Data.DatasetType </see> ID.
        /// </summary>
        public ExportOption IsValid
        {
            get => this._isValid;

            set
            {
                this._isValid = value;
                // One stored value raises two property-change notifications, each under a decoded
                // name.
                NotifyPropertyChanged(StringResourceDecoder.Decrypt("", 61704));
                NotifyPropertyChanged(StringResourceDecoder.Decrypt("", 63234));
            }
        }

        public string ValidationStatusImageSource
        {
            get
            {
                // Maps each status to an image source. ByDefaultValidated and any unlisted value
                // give an empty string, and the setter discards assigned values.
                return this.IsValid switch
                {
                    ExportOption.Valid => StringResourceDecoder.Decrypt("", 62003),
                    ExportOption.NameTooLong => StringResourceDecoder.Decrypt("", 58630),
                    ExportOption.InvalidID => StringResourceDecoder.Decrypt("", 57951),
                    ExportOption.ByDefaultValidated => string.Empty,
                    _ => string.Empty
                };
            }

            set
            {
            }
        }

        public string ValidationStatusToolTip
        {
            get => this._validationStatusToolTip;

            set
            {
                this._validationStatusToolTip = value;
                NotifyPropertyChanged(StringResourceDecoder.Decrypt("", 62816));
            }
        }

        public bool IsRenamable { get; private set; }

        public RichTextBoxHelpers.RenamingOutcome Result { get; set; }

        #endregion

        #region Private Methods

        private bool CheckIsItemRenamable()
        {
            // List.Contains uses ordinal, case-sensitive string equality, so ".SHP" does not match
            // a ".shp" entry.
            if (this.WhiteListedCategories.Contains(this.Category))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Now is just a stub that provides no layer.
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        private MapMember GetLayerAsync(Item item)
        {
            return null;
        }

        /// <summary>
        /// Reference object for the file path as another Project Item
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        private Task<Dataset> GetDataset(Item item)
        {
            // Runs on the QueuedTask thread. A generic open is tried first, blocking on Result; a
            // null result or any exception falls through to the type-specific openers below.
            return QueuedTask.Run(() =>
            {
                if (item == null)
                {
                    return null;
                }

                try
                {
                    var anything = DatasetUtilities.OpenDatasetAsync<Dataset>(item.Path).Result;
                    if (anything != null)
                    {
                        return anything;
                    }
                }
                catch
                {
                }

                // Item1 is taken as the parent folder that the workspace connections are built
                // from.
                var folderAndDataItemName = PathSplitter.Split(item.Path);
                var folder = folderAndDataItemName.Item1;

                try
                {
                    // if item is file-based or sde-based, else open as project item
                    if (item.Type == StringResourceDecoder.Decrypt("", 62702))
                    {
                        // Connects to the folder as a shapefile workspace and opens the feature
                        // class by item name.
                        using (var dataStore = new FileSystemDatastore(new FileSystemConnectionPath(new Uri(folder), FileSystemDatastoreType.Shapefile)))
                        {
                            var fc = dataStore.OpenDataset<FeatureClass>(item.Name);
                            return fc;
                        }
                    }
                    else if (item.Type == StringResourceDecoder.Decrypt("", 59198))
                    {
                        // Treats the folder as a file geodatabase and opens a table by item name.
                        using (var geodb = new Geodatabase(new FileGeodatabaseConnectionPath(new Uri(folder))))
                        {
                            var table = geodb.OpenDataset<Table>(item.Name);
                            return table;
                        }
                    }
                    else if (item.Type == StringResourceDecoder.Decrypt("", 61216))
                    {
                        // When the folder does not end with the decoded suffix, the connection
                        // moves one folder up before the geodatabase is opened.
                        if (!folder.EndsWith(StringResourceDecoder.Decrypt("", 59519), StringComparison.OrdinalIgnoreCase))
                        {
                            folder = PathSplitter.Split(folder).Item1;
                        }

                        using (var geodb = new Geodatabase(new FileGeodatabaseConnectionPath(new Uri(folder))))
                        {
                            var fc = geodb.OpenDataset<FeatureClass>(item.Name);
                            return fc;
                        }
                    }
                }
                catch (Exception thrown)
                {
                    // Failures are logged, and the method then returns null, as it does for types
                    // matching no branch.
                    SingletonHolder0275.LogException(thrown);
                }

                return null;
            });
        }

        #endregion

        #region Public Methods

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (!(obj is RenamingDataset anotherDataset))
            {
                return false;
            }

            // by definition, for item to be unique, both names have to be unique
            if (anotherDataset.OldName == this.OldName && anotherDataset.OriginalName == this.OriginalName)
            {
                return true;
            }

            return false;
        }

        public override int GetHashCode()
        {
            // Concat treats null as empty, keeping the hash consistent with Equals for unset
            // OldName values.
            return string.Concat(this.OldName, this.OriginalName).GetHashCode(); // use them to hash the object
        }

        /// <summary>
        /// Validates and Corrects <see cref="NewName"/> in-place, if desired.
        /// </summary>
        /// <returns>Validation status of <see cref="NewName"/>.</returns>
        private async Task<ExportOption> ValidateAndCorrectName()
        {
            // A missing layer and an empty name both return InvalidID with the same tooltip.
            if (this.DataLayer == null)
            {
                this.ValidationStatusToolTip = ValidationMessages.DatasetUnavailable;
                return ExportOption.InvalidID;
            }

            if (string.IsNullOrEmpty(this.NewName))
            {
                this.ValidationStatusToolTip = ValidationMessages.DatasetUnavailable;
                return ExportOption.InvalidID;
            }

            try
            {
                // ConfigureAwait(true) resumes on the caller's context, so the NewName rewrites
                // and notifications below happen there rather than on the queued thread.
                var dataset = await QueuedTask.Run(() => this.GetDatastore()).ConfigureAwait(true); // running on worker thread
                if (dataset == null)
                {
                    this.ValidationStatusToolTip = ValidationMessages.DatasetUnavailable;
                    return ExportOption.InvalidID;
                }

                // 1. get list of invalid characters
                IEnumerable<char> naughtyBits = dataset.InvalidCharacters;
                // A null list is treated as empty, so no pattern is built and the matching steps
                // are skipped.
                if (naughtyBits == null)
                {
                    naughtyBits = Enumerable.Empty<char>();
                }

                // 2. generate regex expression with the list of invalid characters
                // 3. check if schema fragments contain invalid character
                Regex naughtyRegex = null;
                if (naughtyBits.Any())
                {
                    // Builds a character class. ']' and '-' are escaped by hand because
                    // Regex.Escape leaves them alone. For '-', '$' and ' ' the pattern becomes
                    // "[\-\$\ ]", and IgnoreCase makes any letter in the set match both cases.
                    naughtyRegex = new Regex($"[{string.Empty + string.Concat(naughtyBits.Select(c => c == ']' || c == '-' ? $"\\{c}" : Regex.Escape(c.ToString())))}]", RegexOptions.IgnoreCase);
                }

                IEnumerable<char> naughtyStarters = dataset.InvalidStartCharacters;
                if (naughtyStarters == null)
                {
                    naughtyStarters = Enumerable.Empty<char>();
                }

                Regex naughtyStartersRegex = null;
                if (naughtyStarters.Any())
                {
                    naughtyStartersRegex = new Regex($"[{string.Empty + string.Concat(naughtyStarters.Select(c => c == ']' || c == '-' ? $"\\{c}" : Regex.Escape(c.ToString())))}]", RegexOptions.IgnoreCase);
                }

                // When the starter pattern matches, a decoded prefix is prepended; the assignment
                // goes through the setter and is normalised again.
                if (naughtyStartersRegex?.IsMatch(this.NewName) == true)
                {
                    this.NewName = string.Concat(StringResourceDecoder.Decrypt("", 63579), this.NewName);
                }

                var fragmentsContainNaughtyBit = naughtyRegex?.IsMatch(this.NewName);

                if (fragmentsContainNaughtyBit == true)
                {
                    // Every match is replaced with a decoded replacement, so "a$b" with '$'
                    // invalid becomes "a", replacement, "b".
                    this.NewName = naughtyRegex.Replace(this.NewName, StringResourceDecoder.Decrypt("", 63102));
                }

                // 4. check name length
                if (string.Equals(this.Item.Type, StringResourceDecoder.Decrypt("", 57718)))
                {
                    // The 13-character limit applies only when the item type equals a decoded type
                    // and cuhq accepts the path. It returns before the Valid result.
                    if (InstanceHolder4717.cuhq(this.Item.Path))
                    {
                        if (this.NewName.Length > 13)
                        {
                            this.ValidationStatusToolTip = ValidationMessages.NameTooLong;
                            return ExportOption.NameTooLong;
                        }
                    }
                }
            }
            catch (Exception thrown)
            {
                // Exceptions are logged, and the method then reports Valid.
                SingletonHolder0275.LogException(thrown);
            }

            return ExportOption.Valid;
        }

        public void SetStatus(ExportOption status)
        {
            // IsValid is set first. The tooltip is cleared only for the passing states;
            // NameTooLong and InvalidID keep whatever tooltip validation set.
            this.IsValid = status;
            switch (status)
            {
                case ExportOption.Valid:
                case ExportOption.ByDefaultValidated:
                    this.ValidationStatusToolTip = null;
                    break;
                case ExportOption.NameTooLong:
                case ExportOption.InvalidID:
                    break;
            }
        }

        /// <summary>
        /// The Master Method to run all validation checks.
        /// </summary>
        public async void Validate()
        {
            // The caller cannot await this async void method. The unchecked branch completes
            // synchronously, while the checked branch assigns IsValid only after the name check
            // finishes.
            if (this.IsChecked)
            {
                this.IsValid = await this.ValidateAndCorrectName();
            }
            else
            {
                this.IsValid = ExportOption.ByDefaultValidated;
            }
        }

        public Task<Dataset> GetDataset()
        {
            // Opens the path item built in the constructor from the proposed name.
            return this.GetDataset(this.Item);
        }

        public bool TryGetRelevantPath(out string path)
        {
            var geodatabase = DatasetUtilities.OpenGeodatabase(this._item.Path);
            // The lookup uses OriginalName, not NewName, in the geodatabase opened from the item
            // path.
            if (geodatabase != null && DatasetUtilities.TryOpenDataset<Table>(geodatabase, this.OriginalName, out var table))
            {
                var tableFolder = PathSplitter.Split(table.GetPath().AbsolutePath).Item1;
                // Takes the table's folder, turns forward slashes into backslashes and unescapes
                // it, so "C:/data/my%20gdb.gdb/roads" gives "C:\data\my gdb.gdb".
                path = Uri.UnescapeDataString(tableFolder.Replace('/', '\\'));
                return true;
            }

            // On failure the out value still receives the layer URI, and false is returned.
            path = MapHelper.FindLayerURI(this.DataLayer);
            return false;
        }

        protected void NotifyPropertyChanged(string info)
        {
            // The pattern copies the handler into a local, so an unsubscribe between the check and
            // the call cannot make it null.
            if (!(this.PropertyChanged is { } eventHandler))
            {
                return;
            }

            eventHandler.Invoke(this, new PropertyChangedEventArgs(info));
        }

        #endregion

        #region Event Handlers

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        /// <summary>
        /// Splits enterprise item names into database, user and dataset parts in the constructor.
        /// </summary>
        public const char SDEInternalSeparator = '.';

        public const string SDEFeatureClassCategoryName = "Enterprise Geodatabase Feature Class";

        public const string SDETableCategoryName = "Enterprise Geodatabase Table";

        public const string SDEFeatureDatasetCategoryName = "Enterprise Geodatabase Feature Dataset";

        public const string SDEFileExtension = ".sde";

        public const string GDBFileExtension = ".gdb";

        /// <summary>
        /// Filled once per instance in the constructor and only read by CheckIsItemRenamable.
        /// </summary>
        private readonly List<string> WhiteListedCategories;

        /// <summary>
        /// Resolves the datastore profile of the current <see cref="Item"/>, falling back to a default profile.
        /// </summary>
        /// <returns>The datastore profile, or <see langword="null"/> if there is no item.</returns>
        private FieldTypeProfile GetDatastore()
        {
            var item = this.Item;
            if (item == null)
            {
                return null;
            }

            // Looks up a profile for the item path and falls back to FileSystem, so null comes
            // back only when Item is null.
            var datastore = FieldTypeProfile.ForWorkspace(this.Item.Path);
            if (datastore == null)
            {
                datastore = FieldTypeProfile.FileSystem;
            }

            return datastore;
        }
    }
}
