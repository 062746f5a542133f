/*
 * Finds projects that use a chosen set of datasets inside chosen folders, runs the search on a
 * BackgroundTaskRunner, and exports the hits as comma-separated text or as XML passed through an
 * XSLT stylesheet. Initialize must run first. It creates the runner, fills the dataset list from
 * the active map or the catalog selection, and fills the folder list from the current user's
 * registry, with a default folder as fallback. Search starts the runner. Its worker builds an
 * ExecutionResult and passes each ContentSearcher hit to SearchResults and ItemFound. Its
 * completion callback sets the final status, logs the result, records statistics and raises
 * SearchFinished. The folder list is written back to the registry each time a search starts.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Xsl;
using ArcGIS.Desktop.Core;
using ArcGIS.Desktop.Mapping;
using Microsoft.Win32;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Core.Customization_old;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.History;
using SoldeVik.TelroDor.Tools.Statistics;

namespace SoldeVik.TelroDor.Tools.FindProjects
{
  [Customizable(CustomizableAttribute.CustomizationGroup.Components, RegistryKey = "FindProjects", IsHidden = true)]
  public sealed class FindProjectsTool : CategorizedComponent
  {
    /// <summary>
    /// Created in Initialize, so Search and Cancel require Initialize to have run.
    /// </summary>
    private BackgroundTaskRunner _workerWrapper;
    /// <summary>
    /// The worker method builds this result and SearchCompleted finishes it, so the worker must run
    /// before the completion callback reads it.
    /// </summary>
    private ExecutionResult _executionResult;

    public IList<DatasetMapping> SearchResults { get; } = [];

    /// <summary>
    /// Raised once per hit inside the worker loop, right after the hit is added to SearchResults.
    /// </summary>
    public event EventHandler<DatasetMapping> ItemFound;
    /// <summary>
    /// Raised last in SearchCompleted, after the result has been logged and the statistics
    /// committed.
    /// </summary>
    internal event EventHandler<ExecutionResultEventArgs2> SearchFinished;

    private readonly string _registryKey = @"";

    public FindProjectsTool()
    {
    }

    /// <summary>
    /// Read only by InitializeDatasets, so it must be set before Initialize. Values other than
    /// FromMap and FromCatalog leave the dataset list empty.
    /// </summary>
    public ExtentSource2 InitializeFrom { get; set; }

    /// <summary>
    /// The datasets to search for projects.
    /// </summary>
    public IDataSourceCollection Datasets => _datasets;
    private DataSourceLoader _datasets;

    /// <summary>
    /// Determines whether the input datasets should be checked for existence.
    /// </summary>
    [CustomizableProperty(null, DefaultValue = true, IsHidden = true, RegistryKey = "ValidateDatasets")]
    public bool ValidateInputDatasets { get; set; }

    /// <summary>
    /// The folders to search within for projects.
    /// </summary>
    public IDataSourceCollection Folders => _folders;
    /// <summary>
    /// Created by InitializeFolders. SaveFolders stores every entry of ReadOnlyItems together with
    /// whether it is also in Items, and the search uses Items.
    /// </summary>
    public ItemDropProvider _folders;

    /// <summary>
    /// Initializes the tool.
    /// </summary>
    /// <returns>A task that represents the initialization operation.</returns>
    public async Task Initialize()
    {
      // Wires the private Search(Func<bool>) as the worker and SearchCompleted as the callback.
      // Datasets load before folders, and folders load the saved registry state.
      _workerWrapper = new BackgroundTaskRunner(Search, SearchCompleted);
      await InitializeDatasets();
      await InitializeFolders();
    }

    /// <summary>
    /// Searches for projects in the background.
    /// </summary>
    public void Search()
    {
      _workerWrapper.Run();
      // Persists the folder list and its flags each time a search is started.
      SaveState();
    }

    /// <summary>
    /// Cancels the currently running search operation.
    /// </summary>
    public void Cancel()
    {
      _workerWrapper.Cancel();
    }

    /// <summary>
    /// Initializes the input datasets.
    /// </summary>
    /// <returns>A task that represents the initialization operation.</returns>
    private async Task InitializeDatasets()
    {
      _datasets = new DataSourceLoader();
      // The rule is attached only here, so changing ValidateInputDatasets after Initialize does
      // not affect this loader.
      if (ValidateInputDatasets)
      {
        _datasets.AddValidationRule(ValidateDatasets);
      }

      switch (InitializeFrom)
      {
        case ExtentSource2.FromMap:
          var activeMapView = MapView.Active;
          if (activeMapView is null)
          {
            // Without an active map view the loader stays empty.
            return;
          }

          // Layers and standalone tables are flattened out of their groups and merged with Union,
          // which drops a member that appears in both lists.
          var members = activeMapView.Map.GetLayersAsFlattenedList().Union<MapMember>(activeMapView.Map.GetStandaloneTablesAsFlattenedList()).ToArray();

          await _datasets.AddAllAsync(members);

          break;
        case ExtentSource2.FromCatalog:
          var projectWindow = Project.GetCatalogPane(true);
          if (projectWindow is null)
          {
            return;
          }

          var items = projectWindow.SelectedItems;
          // Only the catalog paths of the selected items are passed on, not the items themselves.
          var itemNames = items.Select(x => x.Path).ToArray();

          await _datasets.AddAllAsync(itemNames);

          break;
      }
    }

    /// <summary>
    /// Validates the input datasets.
    /// </summary>
    /// <returns>A task that represents the validation operation.</returns>
    private Task<IMessageLog> ValidateDatasets()
    {
      var messages = new KeyedValidationResults<string>();

      // Only entries the loader could not open are checked. Each one whose path is neither an
      // existing file nor an existing directory gets an error recorded under that path.
      var failedDatasets = _datasets.Items.OfType<FailedDataSource>().ToArray();
      for (var i = 0; i < failedDatasets.Length; i++)
      {
        var value = failedDatasets[i].DataSourcePath;
        var isFile = File.Exists(value);
        var isFolder = Directory.Exists(value);

        if (!isFile && !isFolder && value != @"")
        {
          messages[value].AddError(Properties.Resources.FindProjects_PathNotFound, ErrorSeverity.High);
        }
      }

      return Task.FromResult<IMessageLog>(messages);
    }

    /// <summary>
    /// Initializes the folders to search within.
    /// </summary>
    /// <returns>A task that represents the initialization operation.</returns>
    private async Task InitializeFolders()
    {
      _folders = new ItemDropProvider();
      _folders.AddValidationRule(ValidateFolders);
      await LoadState();

      // Restored registry state takes precedence, so the default folder is added only when nothing
      // was restored.
      if (_folders.ReadOnlyItems.Count != 0)
      {
        return;
      }

      // Uses the parent of the project's home folder, so C:\Work\Proj gives C:\Work. When
      // GetDirectoryName yields null, as for a root path, the user's Documents folder is used.
      var defaultFolder = Path.GetDirectoryName(Project.Current?.HomeFolderPath ?? string.Empty) ?? Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
      var source = await _folders.LoadItemAsync(defaultFolder);
      // The second argument is the flag that LoadFolders restores from the registry. Here it is
      // true.
      _folders.AddItem(source, true);
    }

    /// <summary>
    /// Validates the folders to search within.
    /// </summary>
    /// <returns>A task that represents the validation operation.</returns>
    private Task<IMessageLog> ValidateFolders()
    {
      var messages = new KeyedValidationResults<string>();

      // Each failed folder gets an error keyed by its path. The message is chosen by whether its
      // Error is File or Folder, and any other kind gives a null message.
      var documentPaths = _folders.Items.OfType<FailedDataSource>().ToArray();
      for (var i = 0; i < documentPaths.Length; i++)
      {
        var item = documentPaths[i];

        var value = item.DataSourcePath;
        var type = item.Error;

        string comment;
        if (type is UpdateMode.File)
        {
          comment = Properties.Resources.Project_FolderFilter_Comment;
        }
        else if (type is UpdateMode.Folder)
        {
          comment = Properties.Resources.Project_FolderPath_Comment;
        }
        else
        {
          comment = null;
        }

        messages[value].AddError(comment, ErrorSeverity.High);
      }

      return Task.FromResult<IMessageLog>(messages);
    }

    /// <summary>
    /// Searches for projects using the checked datasets and folders.
    /// </summary>
    /// <param name="checkCancel">A function to check if the operation should be canceled.</param>
    private void Search(Func<bool> checkCancel)
    {
      // A new result is built on every run. Status stays Executing until SearchCompleted copies
      // the runner's status into it.
      _executionResult = new ExecutionResult { Tool = new History.Tool(this), Parameters = new ToolParameters { Params = [] }, Messages = new ToolMessages() };
      _executionResult.Id = Name;
      _executionResult.Status = ToolResult.Executing;
      _executionResult.Start = DateTime.Now.Ticks;

      // Datasets and folders are reduced to their identifiers before searching, and their counts
      // go to statistics under this tool's Name.
      var datasets = _datasets.Items.Select(x => x.Identifier).ToArray();
      var folders = _folders.Items.Select(x => x.Identifier).ToArray();

      StatisticsManager.SetValue(Name, StatisticsPropertyType.DatasetsCount, datasets.Length);
      StatisticsManager.SetValue(Name, StatisticsPropertyType.FoldersCount, folders.Length);

      // Each yielded hit is stored and announced in turn. checkCancel is passed to the searcher
      // unchanged.
      foreach (var result in new ContentSearcher(datasets, folders, checkCancel).Search())
      {
        SearchResults.Add(result);
        ItemFound?.Invoke(this, result);
      }

      // This line is not reached if the searcher throws, so Finish is then left unset.
      _executionResult.Finish = DateTime.Now.Ticks;
    }

    /// <summary>
    /// Handles the completion of the search operation.
    /// </summary>
    private void SearchCompleted(BackgroundTaskRunner.Result result)
    {
      var executionResult = _executionResult;
      var toolResult = result.Status;
      // The runner's status replaces Executing. Any runner error is added as an error message
      // before the result is logged.
      executionResult.Status = toolResult;

      var exception = result.Error;
      if (exception is not null)
      {
        _executionResult.Messages.AddError(exception.Message);
      }

      ExecutionResultLogger.SaveResult(_executionResult);

      var foundSearchResults = SearchResults.ToArray();
      // Counts distinct project paths rather than hits, so three hits in two paths give a
      // ProjectsCount of 2.
      var projectSourceDirectories = foundSearchResults.Select(x => x.SearchResult.Path).Distinct().ToArray();
      StatisticsManager.SetValue(Name, StatisticsPropertyType.ProjectsCount, projectSourceDirectories.Length);

      SaveStatistics(_executionResult);

      // Copying the delegate first keeps the null check and the call on the same handler list.
      var handler = SearchFinished;
      if (handler is null)
      {
        return;
      }

      var foundSearchResultsArgs = new ExecutionResultEventArgs2(_executionResult);

      handler(this, foundSearchResultsArgs);
    }

    /// <summary>
    /// Saves the statistics of a finished run.
    /// </summary>
    /// <param name="result">The execution result to save.</param>
    private static void SaveStatistics(ExecutionResult result)
    {
      var uniqueFilePath = result.Id;
      try
      {
        var messages = result.Messages;
        if (messages.HasErrors || messages.HasWarnings)
        {
          StatisticsManager.SetValue(uniqueFilePath, StatisticsPropertyType.FinishedWithMessages, true);
        }

        // Any status other than Success, Cancel or Failure throws. The empty catch absorbs it, so
        // RunResult and ProcessTime stay unset, while the finally block still commits whatever was
        // set.
        var runResult = result.Status switch
        {
          ToolResult.Success => RunResultType.Success,
          ToolResult.Cancel => RunResultType.Cancel,
          ToolResult.Failure => RunResultType.Failure,
          _ => throw new ArgumentOutOfRangeException(nameof(result))
        };

        StatisticsManager.SetValue(uniqueFilePath, StatisticsPropertyType.RunResult, runResult);

        var duration = result.Elapsed;
        if (duration.HasValue)
        {
          StatisticsManager.SetElapsedTimeValue(uniqueFilePath, StatisticsPropertyType.ProcessTime, duration.Value);
        }
      }
      catch { }
      finally
      {
        // Runs whether or not an exception occurred. It commits the properties keyed by the
        // result's Id, which Search sets to the tool's Name.
        StatisticsManager.CommitProperties(uniqueFilePath, false);
      }
    }

    public void SaveToFile(string path, IReadOnlyList<string> columns)
    {
      SaveToFile(SearchResults, path, columns);
    }

    private static void SaveToFile(IEnumerable<DatasetMapping> results, string path, IReadOnlyList<string> columns)
    {
      // A single buffer sized by columns.Count is reused for every row. FillValues writes indexes
      // 0 to 6, so columns must hold at least seven names.
      var value = new { values = new string[columns.Count] };

      // Used as the first text line and as the XML Date attribute. The date uses the current
      // culture's short date format.
      var commentValue = $"EsriFindProjectsTool - {DateTime.Now:d}";
      // Hits are grouped by Location. Each group becomes a location line or a Row, followed by one
      // record per hit.
      var grouped = results.GroupBy(x => x.SearchResult.Location);
      if (!string.Equals(Path.GetExtension(path), @"", StringComparison.OrdinalIgnoreCase))
      {
        using var writer = new StreamWriter(path, false, Encoding.UTF8, 1024);

        // The text layout is this tool and date line, then the header joined from the column
        // names, then for each location its name on its own line followed by one comma-separated
        // line per hit.
        writer.WriteLine(commentValue);

        writer.WriteLine(JoinValues(columns.ToArray()));

        foreach (var item in grouped)
        {
          var directory = item.Key;
          writer.WriteLine(directory);

          var items = item.ToArray();
          for (var i = 0; i < items.Length; i++)
          {
            var searchResult = items[i];
            FillValues(value.values, searchResult);
            var values = JoinValues(value.values);
            writer.WriteLine(values);
          }
        }

        writer.Flush();
      }
      else
      {
        var comment = new XDeclaration("1.0", Encoding.UTF8.WebName, null);
        var content = new[]
        {
          new XElement("StatisticsExport", new XAttribute("Date", commentValue),
            new XElement("Columns",
              columns.Select(c => new XElement("Column", new XAttribute("Name", c))))
        )};
        var xmlDocument = new XDocument(comment, content);

        var xmlRoot = xmlDocument.Root;
        foreach (var item in grouped)
        {
          var directory = item.Key;
          // Each hit becomes a Value element of Cell children. ToArray copies the buffer's strings
          // before the next hit refills it.
          var rowNode = new XElement("Row", new XAttribute("Path", directory), item.Select(x =>
          {
            FillValues(value.values, x);
            return new XElement("Value", value.values.Select(v => new XElement("Cell", v)).ToArray());
          }));

          xmlRoot.Add(rowNode);
        }

        //work with the CLR XslTransform class
        var xmlTransform = new XslCompiledTransform();

        // The stylesheet comes from resources, and the transformed output, not the raw XML, is
        // written to path.
        using var xmlTextReader = new StringReader(Properties.Resources.Xml_LogStatistics_Xslt);
        using var xsltReader = new XmlTextReader(xmlTextReader);
        xmlTransform.Load(xsltReader);

        using var xmlTextWriter = new XmlTextWriter(path, Encoding.UTF8);
        xmlTransform.Transform(xmlDocument.CreateReader(), xmlTextWriter);
        xmlTextWriter.Flush();
      }
    }

    private static void FillValues(string[] values, DatasetMapping item)
    {
      var attributes = item.SearchResult;
      values[0] = attributes.Name;
      values[1] = item.Map;
      values[2] = item.Dataset;
      // Dates are written in the XML round-trip form, which keeps their DateTimeKind.
      values[3] = XmlConvert.ToString(attributes.DateCreated, XmlDateTimeSerializationMode.RoundtripKind);
      values[4] = XmlConvert.ToString(attributes.DateModified, XmlDateTimeSerializationMode.RoundtripKind);
      values[5] = XmlConvert.ToString(attributes.DateAccessed, XmlDateTimeSerializationMode.RoundtripKind);
      values[6] = attributes.SizeAsString;
    }

    private static string JoinValues(object[] values, bool preComma = false)
    {
      var stringBuilder = new StringBuilder();
      for (var i = 0; i < values.Length; i++)
      {
        // With preComma every value, the first included, is preceded by a comma. So a and b give
        // ,a,b instead of a,b.
        if (preComma ? i >= 0 : i > 0)
        {
          _ = stringBuilder.Append(',');
        }

        // Each value goes through ToString, so entries must be non-null.
        _ = stringBuilder.Append(ValidateValue(values[i].ToString()));
      }

      return stringBuilder.ToString();
    }

    /// <summary>
    /// Escapes quotes in the specified source string and encloses it in quotes when it holds special characters or leading or trailing spaces.
    /// </summary>
    /// <param name="source">The source string to be validated.</param>
    private static string ValidateValue(string source)
    {
      char[] specialChars = [',', ';'];

      var quote = '"';
      // Null, empty and whitespace-only strings are returned unchanged and unquoted.
      if (string.IsNullOrWhiteSpace(source))
      {
        return source;
      }

      // Quotes are doubled first, and any value that held a quote is then wrapped as well. So say
      // "hi" becomes "say ""hi""".
      var currentVal = source.Replace(quote.ToString(), $"{quote}{quote}");

      // Besides a quote, a comma, a semicolon, or a leading or trailing space also forces
      // wrapping, so a value with a leading space is returned enclosed in quotes.
      if (currentVal.Contains(quote) || currentVal.IndexOfAny(specialChars) >= 0 ||
          currentVal[0] == ' ' || currentVal[currentVal.Length - 1] == ' ')
      {
        currentVal = quote + currentVal + quote;
      }

      return currentVal;
    }

    /// <summary>
    /// Saves the tool's state to the registry.
    /// </summary>
    private void SaveState()
    {
      try
      {
        // Any exception here is swallowed, so saving state cannot interrupt the start of a search.
        using var root = Registry.CurrentUser.CreateSubKey(_registryKey, RegistryKeyPermissionCheck.ReadWriteSubTree);
        if (root is null)
        {
          return;
        }

        SaveFolders(root);
      }
      catch { }
    }

    private void SaveFolders(RegistryKey componentKey)
    {
      try
      {
        // The subtree is rebuilt from scratch so that folders removed since the last save
        // disappear. Passing false means a missing subtree is not an error.
        componentKey.DeleteSubKeyTree(nameof(_folders), false);
        using var foldersKey = componentKey.CreateSubKey(nameof(_folders), RegistryKeyPermissionCheck.ReadWriteSubTree);
        if (foldersKey is null)
        {
          return;
        }

        var values = _folders.ReadOnlyItems;
        var checkedValues = _folders.Items;
        var count = values.Count;
        for (var i = 0; i < count; i++)
        {
          // Each folder gets its own subkey, named _folders plus its index. The subkey holds a
          // single value whose name is the folder's identifier and whose data is its flag.
          using var currentSubKey = foldersKey.CreateSubKey($@"{nameof(_folders)}{i}");
          if (currentSubKey is null)
          {
            continue;
          }

          var value = values[i];
          var folderName = value.Identifier;
          var asValue = checkedValues.Contains(value);
          currentSubKey.SetValue(folderName, asValue);
        }
      }
      catch { }
    }

    /// <summary>
    /// Asynchronously loads the tool's state from the registry.
    /// </summary>
    private async Task LoadState()
    {
      try
      {
        using var root = Registry.CurrentUser.OpenSubKey(_registryKey ?? string.Empty, RegistryKeyPermissionCheck.ReadSubTree);
        if (root is null)
        {
          return;
        }

        await LoadFolders(root);
      }
      catch { }
    }

    private async Task LoadFolders(RegistryKey componentKey)
    {
      try
      {
        using var foldersKey = componentKey.OpenSubKey(nameof(_folders),
          RegistryKeyPermissionCheck.ReadSubTree);
        // A missing key, or one with no subkeys, leaves the folder list empty, which lets
        // InitializeFolders add its default folder.
        var subKeyNames = foldersKey?.GetSubKeyNames();
        if (subKeyNames is null || subKeyNames.Length is 0)
        {
          return;
        }

        for (var i = 0; i < subKeyNames.Length; i++)
        {
          using var currentSubKey = foldersKey!.OpenSubKey(subKeyNames[i], RegistryKeyPermissionCheck.ReadSubTree);
          var objects = currentSubKey?.GetValueNames();
          // Subkeys without exactly one value are skipped, which matches the one-value layout
          // SaveFolders writes.
          if (objects is null || objects.Length is not 1)
          {
            continue;
          }

          var key = objects[0];
          // The stored flag is read back with Convert.ToBoolean and passed to AddItem with the
          // loaded folder.
          var folderValue = Convert.ToBoolean(currentSubKey!.GetValue(key));
          var value = await _folders.LoadItemAsync(key);

          // Folders that load as null or as a FailedDataSource are dropped rather than restored.
          if (value is null or FailedDataSource)
          {
            continue;
          }

          _folders.AddItem(value, folderValue);
        }
      }
      catch { }
    }
  }
}
