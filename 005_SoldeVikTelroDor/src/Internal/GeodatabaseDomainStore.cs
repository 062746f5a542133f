/*
 * Keeps an editable in-memory copy of the domains of one geodatabase and writes the edits back
 * through geoprocessing tools. The constructor or LoadWorkspaceAsync opens a workspace, and
 * SetWorkspace reloads every domain from it. AddDomain, CreateDomain, RemoveDomain and TrackDomain
 * then change two shared collections: _domains holds the current definitions, and _pendingNames
 * holds the saved names that are waiting to be deleted. ValidateDomainsAsync replays these edits
 * on the ArcGIS worker thread in a fixed order: deletions, then changes to saved domains, then
 * creation of new ones. It collects the failures and throws them together at the end. After each
 * write succeeds, the definition is swapped for a fresh copy read back from the geodatabase.
 */
using ArcGIS.Core.Data;
using ArcGIS.Desktop.Catalog;
using ArcGIS.Desktop.Core;
using ArcGIS.Desktop.Core.Geoprocessing;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using ArcGIS.Desktop.Mapping;

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;

using SoldeVik.TelroDor.Enums;
using SoldeVik.TelroDor.Exceptions;

using DomainFieldType = SoldeVik.TelroDor.Enums.DomainFieldType;
using DomainType = SoldeVik.TelroDor.Enums.DomainType;

namespace SoldeVik.TelroDor.Internal;

public sealed class GeodatabaseDomainStore {
	/// <summary>
	/// GenerateUniqueName uses this base name when the caller gives no name.
	/// </summary>
	private const string DefaultDomainName = "Domain";

	/// <summary>
	/// The value is the name the definition had when it was registered. UpdateDomainsAsync keys
	/// saved domains by this stored name, so it can still match them to geodatabase domains after
	/// their Name has been edited locally.
	/// </summary>
	private readonly Dictionary<DomainDefinition, string> _domains = [];

	/// <summary>
	/// Holds the OriginalName of saved domains that were removed locally. TrackDomain takes a name
	/// back out, which cancels its deletion.
	/// </summary>
	private readonly HashSet<string> _pendingNames = [];

	public GeodatabaseDomainStore(IEnumerable<string> paths, string path = null) {
		// Blank and duplicate paths are dropped. For example, {"a.gdb", " ", "a.gdb"} becomes the
		// single name "a.gdb". When the caller gives no path, that name is opened. With no names
		// at all, nothing is opened and Geodatabase stays null.
		var seen = new HashSet<string>();
		foreach (var p in paths)
			if (!string.IsNullOrWhiteSpace(p))
				seen.Add(p);
		DomainNames = new ObservableCollection<string>(seen);

		if (string.IsNullOrWhiteSpace(path))
			path = DomainNames.FirstOrDefault();
		if (path is not null)
			SetWorkspace(path);
	}

	/// <summary>
	/// Creates a store for the workspaces of the active map, the catalog selection and the project.
	/// </summary>
	/// <returns>Task containing the new store.</returns>
	public static Task<GeodatabaseDomainStore> CreateAsync()
		=> QueuedTask.Run(() => new GeodatabaseDomainStore(GetGDBPaths(), GetSelectedCatalogGDB()));

	/// <summary>
	/// Collects the geodatabase path behind every dataset in the active map. Datasets on other
	/// kinds of datastore are ignored. A dataset whose datastore cannot be read is skipped by the
	/// empty catch.
	/// </summary>
	private static IEnumerable<string> GetGDBPaths() {
		HashSet<string> result = [];
		var curMap = MapView.Active?.Map;
		if (curMap is not null)
			foreach (Dataset dataset in curMap.GetAllDatasets()) {
				try {
					Datastore datastore = dataset.GetDatastore();
					if (datastore is Geodatabase)
						result.Add(datastore.GetPath().LocalPath);
				} catch { }
			}
		// The project's default geodatabase is always added, so the set has an entry even when no
		// map is active.
		result.Add(Project.Current.DefaultGeodatabasePath);
		return result;
	}

	/// <summary>
	/// For a selected geodatabase item, returns its path. For a layer or table, returns the
	/// datastore path of the first child that has a dataset, and otherwise the connection text of
	/// the first child. Any exception, or no selection, gives null.
	/// </summary>
	private static string GetSelectedCatalogGDB() {
		object selected = Internal.Catalog.GetSelectedItem();
		if (selected is null)
			return null;

		try {
			if (selected is GDBProjectItem gdbItem)
				return gdbItem.Path;

			if (selected is DataSourceMember dsm) {
				// get the GDB connection of the first dataset in the layer/table
				IReadOnlyList<MapMember> children = dsm.GetChildren();
				var ds = children.Select(static mm => mm.GetDataset()).FirstOrDefault(static a => a is not null);
				string path = ds?.GetDatastore().GetPath().LocalPath;
				if (!string.IsNullOrEmpty(path))
					return path;

				// otherwise, try the connection of the map members
				path = children.Select(static mm => MapMemberConnectionResolver.GetDataConnection(mm).ToString()).FirstOrDefault();
				return path;
			}
		} catch { }

		return null;
	}

	public IEnumerable<DomainDefinition> DomainDefinitions => _domains.Select(static kv => kv.Key);
	/// <summary>
	/// Returns a copy, so callers cannot change the pending deletions.
	/// </summary>
	public IReadOnlyCollection<string> PendingNames => _pendingNames.ToHashSet();

	public TextValidator CurrentTable { get; private set; }

	public Geodatabase Geodatabase { get; private set; }

	public string WorkspacePath { get; private set; } = string.Empty;

	/// <summary>
	/// This is the constant false, so the read-only checks in HasChanges, the Can methods and
	/// ValidateDomainsAsync never stop anything.
	/// </summary>
	public bool IsReadOnly => false;
	public ObservableCollection<string> DomainNames { get; }

	public DomainDatasetCatalog CurrentSelection { get; private set; }

	/// <summary>
	/// SetWorkspace makes ArcGIS data calls, so this wrapper runs it on QueuedTask, as CreateAsync
	/// does for the constructor.
	/// </summary>
	public Task LoadWorkspaceAsync(string path) => QueuedTask.Run(() => SetWorkspace(path));

	/// <summary>
	/// When the open fails, the target path becomes empty. If the target equals the current
	/// WorkspacePath, the method returns before reloading, so asking again for the same workspace
	/// keeps unsaved definitions. Otherwise the definitions are rebuilt from the new geodatabase,
	/// and the catalog and validator helpers are recreated for it.
	/// </summary>
	public void SetWorkspace(string path) {
		Geodatabase geodatabase = DatasetUtilities.OpenGeodatabase(path);
		string workspacePath = string.Empty;
		if (geodatabase is not null)
			workspacePath = path;
		if (string.Equals(workspacePath, WorkspacePath))
			return;
		Geodatabase = geodatabase;
		WorkspacePath = workspacePath;
		ResetDomains();
		CurrentSelection = Geodatabase is not null ? new DomainDatasetCatalog(Geodatabase) : null;
		CurrentTable = Geodatabase is not null ? new TextValidator(Geodatabase) : null;
	}

	public bool HasChanges() {
		if (IsReadOnly)
			return false;
		// Pending deletions count as changes even when no definition reports IsModified.
		if (_pendingNames.Count > 0)
			return true;
		return _domains.Keys.Any(static d => d.IsModified());
	}

	/// <summary>
	/// Names are compared with ordinal, case-sensitive equality. The definition is registered under
	/// its Name at this moment.
	/// </summary>
	public void AddDomain(DomainDefinition domain) {
		if (domain is null)
			throw new ArgumentNullException(StringResourceDecoder.Decrypt("", 60707));
		if (FindDomainByName(domain.Name) is not null)
			throw new InvalidOperationException(StringResourceDecoder.Decrypt("", 63727));
		_domains.Add(domain, domain.Name);
	}

	public DomainDefinition CreateDomain(DomainType domainType, string name = null) {
		// Values outside the enum are rejected first. Any defined value other than Range or
		// CodedValue falls through to the ArgumentException. The new domain is not registered; the
		// caller adds it afterwards.
		if (!Enum.IsDefined(typeof(DomainType), domainType))
			throw new InvalidEnumArgumentException(StringResourceDecoder.Decrypt("", 60569), (int)domainType, typeof(DomainType));

		DomainDefinition domain;
		if (domainType == DomainType.Range)
			domain = new RangeDomainImpl();
		else if (domainType == DomainType.CodedValue)
			domain = new CodedValueDomain2();
		else
			throw new ArgumentException(StringResourceDecoder.Decrypt("", 59265), StringResourceDecoder.Decrypt("", 60569));

		domain.Name = GenerateUniqueName(name);
		return domain;
	}

	/// <summary>
	/// The name is first passed through the current validator, or one built without a geodatabase.
	/// A separator and a counter starting at 1 are then appended until no registered definition
	/// uses the result. For example, if "Domain" and the validated "Domain" plus separator plus "1"
	/// are both taken, "2" is tried next. Only registered definitions are checked, not pending
	/// deletions.
	/// </summary>
	public string GenerateUniqueName(string name = null) {
		if (string.IsNullOrEmpty(name))
			name = DefaultDomainName;

		TextValidator validator = CurrentTable ?? new TextValidator(null);
		string result = validator.Validate(name);
		int seq = 1;
		while (FindDomainByName(result) is not null)
			result = validator.Validate(string.Concat(name, StringResourceDecoder.Decrypt("", 58884), (seq++).ToString(CultureInfo.InvariantCulture)));
		return result;
	}

	/// <summary>
	/// After the argument check, this and CanDeleteDomain only report !IsReadOnly.
	/// </summary>
	public bool CanUpdateDomain(DomainDefinition domain) {
		ArgumentGuard.NotNull(domain, StringResourceDecoder.Decrypt("", 59613));
		return !IsReadOnly;
	}

	public bool CanDeleteDomain(DomainDefinition domain) {
		ArgumentGuard.NotNull(domain, StringResourceDecoder.Decrypt("", 63459));
		return !IsReadOnly;
	}

	public void RemoveDomain(DomainDefinition domain) {
		ArgumentGuard.NotNull(domain, StringResourceDecoder.Decrypt("", 60183));
		if (!CanDeleteDomain(domain))
			throw new InvalidOperationException(StringResourceDecoder.Decrypt("", 57537));
		// Removing a definition that is not registered does nothing.
		if (!_domains.TryGetValue(domain, out _))
			return;
		_domains.Remove(domain);
		// Only saved domains (IsEnabled) are queued for deletion, under their OriginalName. A
		// definition that was never saved simply disappears.
		if (domain.IsEnabled)
			_pendingNames.Add(domain.OriginalName);
	}

	/// <summary>
	/// Re-registers the definition unless another one already uses its name. In either case its
	/// pending deletion is cancelled.
	/// </summary>
	public void TrackDomain(DomainDefinition domain) {
		ArgumentGuard.NotNull(domain, StringResourceDecoder.Decrypt("", 57578));
		if (FindDomainByName(domain.Name) is null)
			_domains.Add(domain, domain.Name);
		_pendingNames.Remove(domain.OriginalName);
	}

	public DomainDefinition FindDomainByName(string name) {
		ArgumentGuard.NotNull(name, StringResourceDecoder.Decrypt("", 63342));
		return _domains.Keys.FirstOrDefault(d => string.Equals(d.Name, name));
	}

	/// <summary>
	/// Writes the pending deletions, the changes of existing domains and the new domains to the geodatabase.
	/// </summary>
	public async Task<bool> ValidateDomainsAsync(IProgressReporter reporter) {
		// Returns false without throwing when no workspace is open or the reporter is already
		// cancelled.
		if (Geodatabase is null || IsReadOnly || IsCancelled(reporter))
			return false;

		List<Exception> errors = [];
		try {
			// A failure for one domain is added to errors and the loops go on to the next domain.
			// Only cancellation stops the whole run.
			await QueuedTask.Run(async () => {
				if (_pendingNames is not null && _pendingNames.Any())
					await DeleteDomains(reporter, errors);
				if (_domains is not null && _domains.Any()) {
					await UpdateDomainsAsync(reporter, errors);
					await CreateDomainsAsync(reporter, errors);
				}
			});
		} catch (UserCancelException ex) {
			throw new AggregateException(errors.Prepend(ex));
		}

		if (errors.Any())
			throw new AggregateException(errors);
		// True only when every deletion, update and creation succeeded.
		return true;
	}

	/// <summary>
	/// Gives null for any geodatabase that is not a remote database.
	/// </summary>
	public Task<string> GetWorkspaceNameAsync() => QueuedTask.Run(GetDatabaseName);

	/// <summary>
	/// Each read of this property starts a new query on QueuedTask.
	/// </summary>
	public Task<int> DomainCountAsync => QueuedTask.Run(GetDomainCount);

	private static bool IsCancelled(IProgressReporter reporter) {
		if (reporter is null)
			return false;
		return reporter.IsCanceled;
	}

	/// <summary>
	/// AddDomain throws if two geodatabase domains turn into definitions with the same name.
	/// </summary>
	private void ResetDomains() {
		_domains.Clear();
		if (Geodatabase is null)
			return;
		foreach (DomainDefinition domain in Geodatabase.GetDomains().Select(DomainDefinition.FromArcGISDomain))
			AddDomain(domain);
	}

	/// <summary>
	/// Domains that are no longer in the geodatabase are dropped from the pending set without
	/// calling a tool. The loop runs over a copy because it removes names as it goes.
	/// </summary>
	private async Task DeleteDomains(IProgressReporter reporter, ICollection<Exception> errors) {
		if (_pendingNames.Count <= 0)
			return;
		ThrowIfCancelled(reporter);

		Dictionary<string, Domain> existing = Geodatabase.GetDomains().ToDictionary(static d => d.GetName());
		string gdbPath = Geodatabase.GetPath().LocalPath;
		foreach (string name in _pendingNames.ToList()) {
			ThrowIfCancelled(reporter);
			if (!existing.TryGetValue(name, out Domain domain)) {
				_pendingNames.Remove(name);
				continue;
			}
			try {
				IGPResult result = await GeoprocessingHelpers.DeleteDomainAsync(gdbPath, name, null, GPExecuteToolFlags.None);
				// When the tool fails, the domain is read back into _domains, unless a definition
				// already uses that name, so it is not lost locally. ThrowIfFailed then records
				// the error and the name stays pending.
				if (result.IsFailed) {
					DomainDefinition restored = DomainDefinition.FromArcGISDomain(domain);
					if (FindDomainByName(restored.Name) is null)
						_domains.Add(restored, restored.Name);
				}
				FieldResultHandler.ThrowIfFailed(result, GeoprocessingHelpers.ToolNames.SetCodedValuesTool);
				existing.Remove(name);
				_pendingNames.Remove(name);
			} catch (Exception ex) {
				errors.Add(new GPException(string.Format(Properties.Resources.DeleteDomainFailed, name, GetErrorMessage(ex))));
			}
		}
	}

	private async Task UpdateDomainsAsync(IProgressReporter reporter, ICollection<Exception> errors) {
		ThrowIfCancelled(reporter);

		// Only saved definitions take part, keyed by the name they were registered under.
		Dictionary<string, DomainDefinition> persisted = _domains
			.Where(static kv => kv.Key.IsEnabled)
			.ToDictionary(static kv => kv.Value, static kv => kv.Key);
		string gdbPath = Geodatabase.GetPath().LocalPath;

		foreach (Domain gdbDomain in Geodatabase.GetDomains()) {
			ThrowIfCancelled(reporter);
			string name = gdbDomain.GetName();
			if (!persisted.TryGetValue(name, out DomainDefinition domain))
				continue;

			bool failed = false;
			bool propertiesChanged = domain.Name != name
				|| domain.Description != gdbDomain.GetDescription()
				|| domain.SplitPolicy != gdbDomain.GetSplitPolicy().ToDomainSplitPolicy()
				|| domain.MergePolicy != gdbDomain.GetMergePolicy().ToDomainMergePolicy();

			// Properties are altered first. On success, both OriginalName and the local name move
			// to the new name, so the value tools below target the renamed domain. If the alter
			// fails, those tools still use the old name.
			if (propertiesChanged) {
				try {
					IGPResult result = await GeoprocessingHelpers.AlterDomainAsync(gdbPath, name, domain.Name, domain.Description, domain.SplitPolicy, domain.MergePolicy, null, GPExecuteToolFlags.None);
					FieldResultHandler.ThrowIfFailed(result, GeoprocessingHelpers.ToolNames.AlterFieldTool);
					domain.OriginalName = domain.Name;
					name = domain.Name;
				} catch (Exception ex) {
					failed = true;
					errors.Add(new GPException(string.Format(Properties.Resources.AlterDomainFailed, domain.Name, GetErrorMessage(ex))));
				}
			}

			ThrowIfCancelled(reporter);
			// The definition is replaced by a fresh copy only when something was written and
			// nothing failed. A failed edit stays in memory, so the next save tries it again.
			bool refresh = propertiesChanged;

			// When either bound differs, both bounds are written as a pair of strings.
			if (domain is RangeDomainImpl range && gdbDomain is RangeDomain gdbRange) {
				if (!RangeEquals(range, gdbRange)) {
					refresh = true;
					try {
						(string min, string max) = range.GetDefaultStringPair();
						IGPResult result = await GeoprocessingHelpers.SetValueForRangeDomainAsync(gdbPath, name, min, max, null, GPExecuteToolFlags.None);
						FieldResultHandler.ThrowIfFailed(result, GeoprocessingHelpers.ToolNames.DeleteFieldTool);
						range.CaptureDefaults();
					} catch (Exception ex) {
						failed = true;
						errors.Add(new GPException(string.Format(Properties.Resources.SetRangeFailed, domain.Name, GetErrorMessage(ex))));
					}
				}
			} else if (domain is CodedValueDomain2 coded && gdbDomain is CodedValueDomain gdbCoded && !CodedValuesEqual(coded, gdbCoded)) {
				refresh = true;
				IList<object> oldCodes = gdbCoded.GetCodedValuePairs().Keys;
				try {
					if (oldCodes.Count > 0) {
						IEnumerable<string> codes;
						// The old codes are turned back into strings for the delete tool. A date
						// at midnight becomes a short date. A TimeOnly at its minimum becomes
						// empty. Floating values with a very small non-zero magnitude, up to
						// 1e-05, use a separate format with trailing zeros trimmed. All other
						// numbers use the invariant culture, so 0.5 becomes "0.5".
						if (domain.FieldType == DomainFieldType.Date)
							codes = oldCodes.Cast<DateTime>().Select(static d => d.TimeOfDay == TimeSpan.Zero ? d.ToShortDateString() : d.ToString());
						else if (domain.FieldType == DomainFieldType.TimeOnly)
							codes = oldCodes.Cast<TimeOnly>().Select(static t => t.Equals(TimeOnly.MinValue) ? string.Empty : t.ToString());
						else if (domain.FieldType == DomainFieldType.Double)
							codes = oldCodes.Cast<double>().Select(static v => Math.Abs(v) > 1e-16 && Math.Abs(v) <= 1e-05
								? v.ToString(StringResourceDecoder.Decrypt("", 62076)).TrimEnd('0')
								: v.ToString(CultureInfo.InvariantCulture));
						else if (domain.FieldType == DomainFieldType.Single)
							codes = oldCodes.Cast<float>().Select(static v => Math.Abs(v) > 1e-08f && Math.Abs(v) <= 1e-05f
								? v.ToString(StringResourceDecoder.Decrypt("", 63398)).TrimEnd('0')
								: v.ToString(CultureInfo.InvariantCulture));
						else
							codes = oldCodes.Select(static c => Convert.ToString(c));

						IGPResult deleteResult = await GeoprocessingHelpers.DeleteCodedValueFromDomainAsync(gdbPath, name, codes, null, GPExecuteToolFlags.None);
						FieldResultHandler.ThrowIfFailed(deleteResult, GeoprocessingHelpers.ToolNames.ListFieldsTool);
					}

					for (int i = 0; i < coded.Count; i++) {
						(string code, string description) = coded.GetEntryAsStrings(i);
						IGPResult result = await GeoprocessingHelpers.AddCodedValueToDomainAsync(gdbPath, name, code, description, null, GPExecuteToolFlags.None);
						FieldResultHandler.ThrowIfFailed(result, GeoprocessingHelpers.ToolNames.CalculateFieldTool);
					}
					coded.RebuildSnapshot();
				} catch (Exception ex) {
					failed = true;
					errors.Add(new GPException(string.Format(Properties.Resources.SetCodedValuesFailed, domain.Name, GetErrorMessage(ex))));
				}
			}

			if (refresh && !failed)
				RefreshDomain(domain);
		}
	}

	/// <summary>
	/// Takes every definition that is not yet saved and, for each, creates the domain, marks it
	/// saved, writes its values, and reads it back. Any failure removes the partly created domain
	/// from the geodatabase and resets OriginalName and IsEnabled, so the next save retries the
	/// creation.
	/// </summary>
	private async Task CreateDomainsAsync(IProgressReporter reporter, ICollection<Exception> errors) {
		ThrowIfCancelled(reporter);

		string gdbPath = Geodatabase.GetPath().LocalPath;
		// The list is copied because RefreshDomain removes and adds entries in _domains during the
		// loop.
		List<DomainDefinition> newDomains = _domains.Keys.Where(static d => !d.IsEnabled).ToList();
		foreach (DomainDefinition domain in newDomains) {
			ThrowIfCancelled(reporter);
			Exception failure = null;
			try {
				IGPResult result = await GeoprocessingHelpers.CreateDomainAsync(domain.SplitPolicy, domain.MergePolicy, domain.Type, domain.FieldType, gdbPath, domain.Name, domain.Description, null, GPExecuteToolFlags.None);
				FieldResultHandler.ThrowIfFailed(result, GeoprocessingHelpers.ToolNames.ListDomainsTool);
				domain.IsEnabled = true;
				domain.OriginalName = domain.Name;

				if (domain is RangeDomainImpl range) {
					(string min, string max) = range.GetDefaultStringPair();
					result = await GeoprocessingHelpers.SetValueForRangeDomainAsync(gdbPath, domain.Name, min, max, null, GPExecuteToolFlags.None);
					FieldResultHandler.ThrowIfFailed(result, GeoprocessingHelpers.ToolNames.DeleteFieldTool);
					range.CaptureDefaults();
				} else if (domain is CodedValueDomain2 coded) {
					for (int i = 0; i < coded.Count; i++) {
						(string code, string description) = coded.GetEntryAsStrings(i);
						result = await GeoprocessingHelpers.AddCodedValueToDomainAsync(gdbPath, domain.Name, code, description, null, GPExecuteToolFlags.None);
						FieldResultHandler.ThrowIfFailed(result, GeoprocessingHelpers.ToolNames.CalculateFieldTool);
					}
					coded.RebuildSnapshot();
				}

				RefreshDomain(domain);
			} catch (Exception ex) {
				failure = ex;
			}

			if (failure is null)
				continue;

			await GeoprocessingHelpers.DeleteDomainAsync(gdbPath, domain.Name, null, GPExecuteToolFlags.None);
			domain.OriginalName = null;
			domain.IsEnabled = false;
			errors.Add(new GPException(string.Format(Properties.Resources.CreateDomainFailed, domain.Name, GetErrorMessage(failure))));
		}
	}

	/// <summary>
	/// Uses the first inner exception of a flattened AggregateException. When the message contains
	/// the marker text, everything up to the first colon plus the character after it is cut off.
	/// For example, "X: bad value" becomes "bad value".
	/// </summary>
	private static string GetErrorMessage(Exception ex) {
		Exception inner = ex is AggregateException aggregate ? aggregate.Flatten().InnerExceptions.FirstOrDefault() : null;
		string message = (inner ?? ex).Message;
		if (message.Contains(StringResourceDecoder.Decrypt("", 59297))) {
			int index = message.IndexOf(':');
			if (index >= 0)
				message = message.Substring(index + 2);
		}
		return message;
	}

	/// <summary>
	/// Replaces the definition with one built from the geodatabase domain of the same name, which
	/// clears its modified state. If no such domain exists, it returns false and the definition
	/// stays.
	/// </summary>
	private bool RefreshDomain(DomainDefinition domain) {
		Domain match = Geodatabase.GetDomains().FirstOrDefault(d => string.Equals(d.GetName(), domain.Name));
		if (match is null)
			return false;
		_domains.Remove(domain);
		AddDomain(DomainDefinition.FromArcGISDomain(match));
		return true;
	}

	/// <summary>
	/// A different count means the lists differ. Entries are compared by position with the
	/// SortedList pairs, which are in key order, so the same entries in another local order count
	/// as changed. Codes that fail to convert are skipped rather than treated as a difference.
	/// </summary>
	private static bool CodedValuesEqual(CodedValueDomain2 domain, CodedValueDomain gdbDomain) {
		int count = gdbDomain.GetCodedValuePairs().Count;
		if (domain.Count != count)
			return false;

		SortedList<object, string> pairs = gdbDomain.GetCodedValuePairs();
		for (int i = 0; i < count; i++) {
			if (!domain.TryConvertValue(pairs.Keys[i], out object code))
				continue;
			(object value, string name) = domain.GetCodeAndName(i);
			if (domain.Comparer.Compare(value, code) != 0)
				return false;
			if (!string.Equals(name, pairs.Values[i], StringComparison.Ordinal))
				return false;
		}
		return true;
	}

	/// <summary>
	/// Both bounds must convert and compare equal. A bound that fails to convert counts as a
	/// difference and causes both bounds to be rewritten.
	/// </summary>
	private static bool RangeEquals(RangeDomainImpl domain, RangeDomain gdbDomain)
		=> MinValueEquals(domain, gdbDomain) && MaxValueEquals(domain, gdbDomain);

	private static bool MinValueEquals(RangeDomainImpl domain, RangeDomain gdbDomain)
		=> domain.TryConvertValue(gdbDomain.GetMinValue(), out object value)
			&& domain.Comparer.Compare(domain.MinValue, value) == 0;

	private static bool MaxValueEquals(RangeDomainImpl domain, RangeDomain gdbDomain)
		=> domain.TryConvertValue(gdbDomain.GetMaxValue(), out object value)
			&& domain.Comparer.Compare(domain.MaxValue, value) == 0;

	/// <summary>
	/// Unlike IsCancelled, this reads reporter directly, so every path that reaches it needs a
	/// non-null reporter.
	/// </summary>
	private static void ThrowIfCancelled(IProgressReporter reporter) {
		if (reporter.IsCanceled)
			throw new UserCancelException();
	}

	/// <summary>
	/// Finds the key anywhere in the connection string, ignoring case, and returns the text after
	/// it up to the next ';' or newline. For example, the key followed by "abc;more" gives "abc".
	/// </summary>
	private string GetDatabaseName() {
		if (Geodatabase.GetGeodatabaseType() != GeodatabaseType.RemoteDatabase)
			return null;

		string connection = Geodatabase.GetConnectionString();
		string key = StringResourceDecoder.Decrypt("", 60591);
		int start = connection.IndexOf(key, StringComparison.InvariantCultureIgnoreCase);
		if (start < 0)
			return null;

		string value = connection.Substring(start + key.Length);
		int end = value.IndexOfAny([';', '\n']);
		if (end >= 0)
			value = value.Substring(0, end);
		return value;
	}

	/// <summary>
	/// Counts the domains stored in the geodatabase, not the local edits.
	/// </summary>
	private int GetDomainCount() => Geodatabase.GetDomains().Count;
}
