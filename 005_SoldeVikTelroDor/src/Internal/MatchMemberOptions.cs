/*
 * Pairs a map member with its data source path and collects other candidate paths for it. It also
 * stores data source changes as a tree that is saved to and loaded from an XML file.
 * MapMemberItem3 works out a display name, reversed path segments and a drive root once, in its
 * constructor. It filters sibling paths before adding them on the UI dispatcher. DatasourceNode
 * holds a new path and a current path for each change, and EnumerateDatasources flattens a loaded
 * tree to its leaves.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal
{
	public sealed class MapMemberItem3
	{
		private bool _isActive;

		private readonly MapMember _member;

		private readonly DataSourcePath _sourceItem;

		private readonly string[] _pathParts;

		private readonly string _rootName;

		private readonly string _displayName;

		private readonly ObservableCollection<DataSourcePath> _siblings;

		private LayerSourceInfo _handler;

		private readonly HashSet<string> _seenNames;

		public MapMemberItem3(MapMember member, DataSourcePath sourceItem, ObservableCollection<DataSourcePath> siblings)
		{
			_seenNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
			_member = member ?? throw new ArgumentNullException(nameof(member));
			_sourceItem = sourceItem ?? throw new ArgumentNullException(nameof(sourceItem));
			_siblings = siblings ?? throw new ArgumentNullException(nameof(siblings));
			_displayName = Path.GetFileName(SourceItem.FullPath);
			// RemoveEmptyEntries guarantees each segment is non-empty, so the Last() call in the
			// filter below cannot fail on an empty string.
			string[] parts = SourceItem.FullPath.Split(DatasetHelpers.PathSeparators, StringSplitOptions.RemoveEmptyEntries);
			// Segments that end in the volume separator, such as a drive prefix, are dropped. The
			// rest are reversed so the deepest segment comes first, and the display name goes at
			// index 0.
			_pathParts = parts
				.Where(part => part.Last() != Path.VolumeSeparatorChar)
				.Reverse()
				.Prepend(DisplayName)
				.ToArray();
			// On Windows, "C:\data\roads.shp" splits on ':' into two parts, which gives a root of
			// "C:". A path with no colon yields one part and an empty root.
			string[] volumeParts = SourceItem.FullPath.Split(new[] { Path.VolumeSeparatorChar }, StringSplitOptions.RemoveEmptyEntries);
			_rootName = volumeParts.Length > 1 ? string.Concat(volumeParts[0], Path.VolumeSeparatorChar.ToString()) : string.Empty;
		}

		public bool IsActive
		{
			get => this._isActive;
			set => this._isActive = value;
		}

		public MapMember Member => this._member;

		public DataSourcePath SourceItem => this._sourceItem;

		public string[] PathParts => this._pathParts;

		public string RootName => this._rootName;

		public string DisplayName => this._displayName;

		public HashSet<string> SeenNames => this._seenNames;

		public ObservableCollection<DataSourcePath> Siblings => this._siblings;

		public LayerSourceInfo Handler
		{
			get => _handler;
			set => _handler = value;
		}

		public void ClearItems()
		{
			this.SeenNames.Clear();
			// Siblings is cleared on the WPF application dispatcher, which is the same thread
			// AddItem adds on. Invoke blocks until the clear has run.
			System.Windows.Application.Current.Dispatcher.Invoke(new Action(this.Siblings.Clear));
		}

		public void AddItem(DataSourcePath item)
		{
			if (string.IsNullOrEmpty(item?.Name))
			{
				return;
			}
			// An item that names this member's own source path is never added as its own sibling.
			if (string.Equals(item.FullPath, SourceItem.FullPath, StringComparison.InvariantCultureIgnoreCase))
			{
				return;
			}
			// The duplicate check and the add run under one lock, so two threads cannot both pass
			// the check for the same path. The lock is held until the dispatcher has finished the
			// add.
			lock (this)
			{
				if (Siblings.Any(sibling => string.Equals(sibling.FullPath, item.FullPath, StringComparison.OrdinalIgnoreCase)))
				{
					return;
				}
				System.Windows.Application.Current.Dispatcher.Invoke(() => Siblings.Add(item));
			}
		}

		public void AddItems(IReadOnlyList<DataSourcePath> items)
		{
			// Distinct compares by DataSourcePath's own equality. AddItem then also drops paths
			// that match, ignoring case.
			using (IEnumerator<DataSourcePath> enumerator = Enumerable.Distinct<DataSourcePath>(items).GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					DataSourcePath current = enumerator.Current;
					this.AddItem(current);
				}
			}
		}
	}

	public sealed class DatasourceNode
	{
		private const string ItemName = "Datasource";

		private const string CurrentDatasourceItemName = "CurrentDatasource";

		private const string NewDatasourceItemName = "NewDatasource";

		private const string ChildrenItemName = "Children";

		private const string DatasourcesListAttributeName = "DatasourcesList";

		/// <summary>
		/// Used by FromXElement, which fills the private setters through an object initializer.
		/// </summary>
		private DatasourceNode()
		{
		}

		public DatasourceNode(DataSourcePath newSource, DataSourcePath currentSource, IEnumerable<DatasourceNode> children)
		{
			if (newSource == null)
			{
				throw new ArgumentNullException(nameof(newSource));
			}
			if (currentSource == null)
			{
				throw new ArgumentNullException(nameof(currentSource));
			}
			this.Datasource = newSource.FullPath;
			this.CurrentDatasource = currentSource.FullPath;
			this.Children = children;
		}

		public string Datasource { get; private set; }

		public string CurrentDatasource { get; private set; }

		public IEnumerable<DatasourceNode> Children { get; private set; }

		public XElement ToXElement()
		{
			return new XElement("Change",
				new XElement("NewDatasource", this.Datasource),
				new XElement("CurrentDatasource", this.CurrentDatasource),
				new XElement("Children"));
		}

		public static DatasourceNode FromXElement(XElement element)
		{
			// Missing elements become an empty string or an empty child sequence. Child Change
			// elements are read recursively and lazily, when Children is enumerated.
			var item = new DatasourceNode
			{
				Datasource = element.Element("NewDatasource")?.Value ?? string.Empty,
				CurrentDatasource = element.Element("CurrentDatasource")?.Value ?? string.Empty,
				Children = element.Element("Children")?.Elements("Change").Select(e => FromXElement(e))
						   ?? Enumerable.Empty<DatasourceNode>()
			};
			return item;
		}

		public static void SaveDatasources(string path, IEnumerable<DatasourceNode> datasources)
		{
			new XDocument(new XElement("DatasourcesList", datasources.Select(p => p.ToXElement()))).Save(path);
		}

		public static IEnumerable<DatasourceNode> LoadDatasources(string path)
		{
			if (!string.IsNullOrEmpty(path))
			{
				try
				{
					// An unreadable file, or one without a DatasourcesList root, is caught below
					// and yields an empty sequence.
					return XDocument.Load(path).Element("DatasourcesList").Elements("Change").Select(FromXElement);
				}
				catch
				{
					return Enumerable.Empty<DatasourceNode>();
				}
			}
			return Enumerable.Empty<DatasourceNode>();
		}

		/// <summary>
		/// Walks the tree depth first and yields only leaf nodes. For A with children B and C, only
		/// B and C are returned, and A itself is not.
		/// </summary>
		public static IEnumerable<DatasourceNode> EnumerateDatasources(IEnumerable<DatasourceNode> items)
		{
			foreach (DatasourceNode item in items)
			{
				IEnumerable<DatasourceNode> children = item.Children;
				if (children != null && children.Any())
				{
					foreach (DatasourceNode child in EnumerateDatasources(children))
					{
						yield return child;
					}
				}
				else
				{
					yield return item;
				}
			}
		}
	}
}
