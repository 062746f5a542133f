/*
 * Exports the rows of a chosen table or feature class to a delimited text file.
 * ConstructParameters builds eight parameters and links several of them to the input table or to
 * the delimiter choice through host parameters and update handlers. Execute reads the parameter
 * values, records usage statistics, builds a LayerFieldSource on the QueuedTask thread, works out
 * the delimiter and encoding, and hands everything to CsvExporter. LoadParametersState and
 * SaveParametersState copy the option parameters to and from the customizable properties, so a
 * user's choices carry over between runs.
 */
using ArcGIS.Core.Data;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Core.Customization_old;
using SoldeVik.TelroDor.Enums;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Parameters;
using SoldeVik.TelroDor.Tools.Statistics;

namespace SoldeVik.TelroDor.Tools.ExportToFile;

/// <summary>
/// Tool to export the rows of a feature class or table to a CSV text file
/// </summary>
[Customizable(CustomizableAttribute.CustomizationGroup.Components, IsHidden = false)]
public sealed class Export2FileTool : ToolBase
{
    /// <summary>
    /// Passed as the tool-name argument to LayerSourceHelpers.DispatchAsync in UpdateOutputFile.
    /// </summary>
    public const string ToolNameToGenerateDefaultPath = "TableToText";

    /// <summary>
    /// These keys both name the parameters in ConstructParameters and look them up later through
    /// the indexer, so a renamed key must match in both places or the casts fail.
    /// </summary>
    public static class ParameterNames
    {
        public const string InputTable = "in_table";
        public const string OutputFile = "out_file";
        public const string Fields = "fields";
        public const string Delimiter = "delimiter";
        public const string CustomDelimiter = "custom_delimiter";
        public const string DomainSubtypeDescriptions = "domain_descriptions";
        public const string FieldAliases = "field_aliases";
        public const string OpenFile = "open_file";
    }

    /// <summary>
    /// CUSTOM has no entry here, so Execute reads custom delimiter text from its own parameter, and
    /// any other unmapped value becomes an empty string.
    /// </summary>
    public static readonly Dictionary<DelimiterType, string> DelimitersDictionary = new()
    {
        { DelimiterType.COLON, ":" },
        { DelimiterType.COMMA, "," },
        { DelimiterType.EQUAL_SIGN, "=" },
        { DelimiterType.SEMICOLON, ";" },
        { DelimiterType.SPACE, " " },
        { DelimiterType.TAB, "\t" },
    };

    /// <summary>
    /// WindowsAnsi maps to Encoding.Default, which GetEncoding also returns for any value missing
    /// from this map.
    /// </summary>
    private static readonly Dictionary<TextEncoding, Encoding> Encodings = new()
    {
        { TextEncoding.WindowsAnsi, Encoding.Default },
        { TextEncoding.UTF8, Encoding.UTF8 },
        { TextEncoding.UTF16, Encoding.Unicode },
    };

    /// <inheritdoc />
    public override IParameterCollection ConstructParameters()
    {
        // The flags are combined, so the input list offers both feature classes and tables.
        var datasetOptions = new DatasetOptions
        {
            DatasetType = XtDatasetType.FeatureClass | XtDatasetType.Table,
        };
        var inputTableParameter = new SourceItemList(Name, ParameterNames.InputTable, datasetOptions, ParameterType.Required, false);

        var outputFileParameter = new OutputFileParameter(Name, ParameterNames.OutputFile, ParameterType.Required, ParameterDirection.Output)
        {
            DesiredExtension = "csv",
        };
        outputFileParameter.AddFileFilter(Properties.Resources.CSVFileType, ["csv"]);
        outputFileParameter.AddHostParameter(inputTableParameter);
        // The input table is the host, and UpdateOutputFile fills in a default path derived from
        // it.
        outputFileParameter.AddUpdateHandler(UpdateOutputFile);

        var fieldsParameter = new FieldListParameter(Name, ParameterNames.Fields, ParameterType.Required);
        fieldsParameter.AddHostParameter(inputTableParameter);

        var delimiterParameter = new EnumValueParameter<DelimiterType>(Name, ParameterNames.Delimiter, ParameterType.Required, ParameterDirection.Input, null)
        {
            Value = DelimiterType.COMMA,
        };

        var customDelimiterParameter = new FieldParameter(Name, ParameterNames.CustomDelimiter, ParameterType.Optional, ParameterDirection.Input);
        customDelimiterParameter.AddHostParameter(delimiterParameter);
        customDelimiterParameter.AddUpdateHandler(UpdateCustomDelimiter);
        // Starts disabled; UpdateCustomDelimiter turns it on only while the delimiter choice is
        // CUSTOM.
        customDelimiterParameter.Enabled = false;

        var domainDescriptionsParameter = new BooleanParameter(Name, ParameterNames.DomainSubtypeDescriptions, ParameterType.Optional, ParameterDirection.Input)
        {
            Value = false,
        };
        domainDescriptionsParameter.AddHostParameter(inputTableParameter);
        // UpdateDomainDescription disables this option and clears it when the input has nothing to
        // describe.
        domainDescriptionsParameter.AddUpdateHandler(UpdateDomainDescription);

        var fieldAliasesParameter = new BooleanParameter(Name, ParameterNames.FieldAliases, ParameterType.Optional, ParameterDirection.Input)
        {
            Value = false,
        };

        var openFileParameter = new BooleanParameter(Name, ParameterNames.OpenFile, ParameterType.Optional, ParameterDirection.Input)
        {
            Value = false,
        };

        var parameters = new NamedItemCollection
        {
            inputTableParameter,
            outputFileParameter,
            fieldsParameter,
            delimiterParameter,
            customDelimiterParameter,
            domainDescriptionsParameter,
            fieldAliasesParameter,
            openFileParameter,
        };
        return parameters;
    }

    /// <inheritdoc/>
    public override async Task Execute(IParameterCollection parameters, ICancelTracker trackCancel = null, OptionSet options = null, IToolMessages messages = null)
    {
        var inputDataSourceParameter = (SourceItemList)parameters[ParameterNames.InputTable];
        var tableDataSource = inputDataSourceParameter.FirstEntry.ToSource();
        // The selection is requested by either the run options or the parameter, then replaced by
        // the awaited HasSelection value, so it stays true only if that also reports true.
        var useSelection = options?.Enabled == true || inputDataSourceParameter.UseSelection;
        if (useSelection)
            useSelection = await inputDataSourceParameter.HasSelection.GetValueAsync();

        var fieldsParameter = parameters.GetValue<FieldListParameter>(ParameterNames.Fields);
        // Field names keep the order in which SelectedFields yields them, and that order is passed
        // on to the field source.
        var fieldNames = fieldsParameter.SelectedFields.Select(f => f.Name).ToArray();

        // The field source is built inside QueuedTask.Run, the ArcGIS Pro worker thread that data
        // access calls require.
        var result = await QueuedTask.Run(() =>
        {
            var fieldSource = new LayerFieldSource(tableDataSource);
            fieldSource.FieldNames = fieldNames;
            fieldSource.UseSelectionIfAny = useSelection;
            return fieldSource;
        });

        // Statistics that read the input's datastore type and row count also run on the QueuedTask
        // thread.
        await QueuedTask.Run(() =>
        {
            ParameterStatistics.SetInputDatastoreType(inputDataSourceParameter, Name);
            ParameterStatistics.SetInputRowsCount(inputDataSourceParameter, Name, useSelection);
            StatisticsManager.SetValue(Name, StatisticsPropertyType.FieldsCount, fieldNames);
        });

        var outputFile = ((SoldeVik.TelroDor.Internal.IFileParameter)parameters[ParameterNames.OutputFile]).FullName;
        // For "C:\out\data.csv" this records "csv"; a path with no extension records null.
        var extension = GetFileExtension(outputFile);
        StatisticsManager.SetValue(Name, StatisticsPropertyType.OutputFileExtension, extension);

        var domainDescriptionsParameter = (SoldeVik.TelroDor.Internal.IBooleanParameter)parameters[ParameterNames.DomainSubtypeDescriptions];
        var fieldAliasesParameter = (SoldeVik.TelroDor.Internal.IBooleanParameter)parameters[ParameterNames.FieldAliases];
        var openFileParameter = (BooleanParameter)parameters[ParameterNames.OpenFile];
        StatisticsManager.SetValue(Name, StatisticsPropertyType.ExportDomainSubtypeDescriptions, domainDescriptionsParameter.Value);
        StatisticsManager.SetValue(Name, StatisticsPropertyType.ExportFieldAliases, fieldAliasesParameter.Value);
        StatisticsManager.SetValue(Name, StatisticsPropertyType.OpenAfterExecution, openFileParameter.Value);

        var delimiterType = ((EnumValueParameter<DelimiterType>)parameters[ParameterNames.Delimiter]).Value;
        ParameterStatistics.SetEnumValue(delimiterType, Name, StatisticsPropertyType.TextDelimiter);

        var customDelimiterParameter = (FieldParameter)parameters[ParameterNames.CustomDelimiter];
        // SEMICOLON resolves to ";" through the dictionary, while CUSTOM uses the custom delimiter
        // parameter's text as it stands.
        var delimiter = delimiterType == DelimiterType.CUSTOM
            ? customDelimiterParameter.Value
            : DelimitersDictionary.TryGetValue(delimiterType, out var value)
                ? value
                : string.Empty;

        // The encoding comes from the TextEncoding property rather than from a tool parameter.
        await new CsvExporter
        {
            Source = result,
            FilePath = outputFile,
            OpenFile = openFileParameter.Value,
            ExportDomainDescriptions = domainDescriptionsParameter.Value,
            ExportFieldAliases = fieldAliasesParameter.Value,
            Delimiter = delimiter,
            Encoding = GetEncoding(TextEncoding),
        }.ExportAsync(trackCancel);
    }

    /// <inheritdoc />
    public override void LoadParametersState()
    {
        // Base state loads first, and these lines then overwrite the option parameters with the
        // persisted property values.
        base.LoadParametersState();
        ((BooleanParameter)Parameters[ParameterNames.DomainSubtypeDescriptions]).Value = ExportDomainDescriptions;
        ((BooleanParameter)Parameters[ParameterNames.FieldAliases]).Value = ExportFieldAliases;
        ((BooleanParameter)Parameters[ParameterNames.OpenFile]).Value = OpenFile;
        var delimiterParameter = (EnumValueParameter<DelimiterType>)Parameters[ParameterNames.Delimiter];
        delimiterParameter.Value = Delimiter;
        var customDelimiter = (FieldParameter)Parameters[ParameterNames.CustomDelimiter];
        // A null stored custom delimiter is shown as an empty string.
        customDelimiter.Value = CustomDelimiter ?? string.Empty;
        delimiterParameter.ApplyFilter(null, DelimiterType.COMMA);
    }

    /// <inheritdoc />
    public override void SaveParametersState()
    {
        base.SaveParametersState();
        // Mirrors LoadParametersState; the custom delimiter text is saved even when the delimiter
        // choice is not CUSTOM.
        ExportDomainDescriptions = ((BooleanParameter)Parameters[ParameterNames.DomainSubtypeDescriptions]).Value;
        ExportFieldAliases = ((BooleanParameter)Parameters[ParameterNames.FieldAliases]).Value;
        OpenFile = ((BooleanParameter)Parameters[ParameterNames.OpenFile]).Value;
        Delimiter = ((EnumValueParameter<DelimiterType>)Parameters[ParameterNames.Delimiter]).Value;
        CustomDelimiter = ((FieldParameter)Parameters[ParameterNames.CustomDelimiter]).Value;
    }

    /// <inheritdoc />
    protected override Task<IMessageLog> ValidateParameterInternal(IMessageLog result, IParameter param)
    {
        // Only the input table is checked here; every other parameter returns the log unchanged.
        if (param.Name == ParameterNames.InputTable)
        {
            // A selection that is not an IFieldSource adds no error.
            if (((IDataSourceCollection2)param).Selected is not IFieldSource tableDataSource)
                return Task.FromResult(result);

            // When the table cannot be opened, the method stops after one error, so the field
            // check below is skipped.
            if (tableDataSource.ToSource()?.GetTable() == null)
            {
                result.AddError(Properties.Resources.InputTableError, ErrorSeverity.High);
                return Task.FromResult(result);
            }

            // A null or empty field array means there is nothing to export.
            if (tableDataSource.Fields is not { } fields || fields.Length == 0)
                result.AddError(Properties.Resources.NoFieldsError, ErrorSeverity.High);
        }

        return Task.FromResult(result);
    }

    /// <summary>
    /// These properties hold the persisted values that SaveParametersState writes and
    /// LoadParametersState reads back.
    /// </summary>
    [CustomizableProperty(null, IsHidden = true)]
    public string CustomDelimiter { get; set; }

    [CustomizableProperty(typeof(DelimiterType), 0, IsHidden = true)]
    public DelimiterType Delimiter { get; set; }

    [CustomizableProperty(false, IsHidden = true)]
    public bool ExportDomainDescriptions { get; set; }

    [CustomizableProperty(false, IsHidden = true)]
    public bool ExportFieldAliases { get; set; }

    [CustomizableProperty(false, IsHidden = true)]
    public bool OpenFile { get; set; }

    /// <summary>
    /// Not backed by any parameter; only Execute reads it, through GetEncoding.
    /// </summary>
    [CustomizableProperty(typeof(TextEncoding), 1)]
    public TextEncoding TextEncoding { get; set; }

    private Task UpdateOutputFile()
    {
        var outputFile = Parameters[ParameterNames.OutputFile];
        var input = Parameters[ParameterNames.InputTable];
        // Uses the input table to propose a default output path for the tool name above.
        return LayerSourceHelpers.DispatchAsync(ToolNameToGenerateDefaultPath, outputFile, input, true, false);
    }

    private Task UpdateCustomDelimiter()
    {
        // Enabling depends only on the current delimiter value, so switching away from CUSTOM
        // disables the field but keeps its text.
        var delimiterParameter = (EnumValueParameter<DelimiterType>)Parameters[ParameterNames.Delimiter];
        ((FieldParameter)Parameters[ParameterNames.CustomDelimiter]).Enabled = delimiterParameter.Value == DelimiterType.CUSTOM;
        return Task.CompletedTask;
    }

    private async Task UpdateDomainDescription()
    {
        var inputTableParameter = (SourceItemList)Parameters[ParameterNames.InputTable];
        // The option stays enabled when the first entry is not a field source, because there is
        // nothing to inspect.
        var isEnabled = true;
        var dataSource = inputTableParameter.FirstEntry;
        var tableDataSource = dataSource as IFieldSource;

        if (tableDataSource != null)
        {
            // Reading the table definition needs the QueuedTask thread.
            isEnabled = await QueuedTask.Run(() =>
            {
                try
                {
                    var table = tableDataSource.ToSource()?.GetTable();
                    var definition = table?.GetDefinition();
                    // A table or definition that cannot be read leaves the option enabled rather
                    // than hiding it.
                    if (definition == null)
                        return true;

                    // Any subtype gives descriptions to export, so no domain check is needed.
                    if (definition.GetSubtypes().Any())
                        return true;

                    var fieldInfos = tableDataSource.Fields;
                    // Otherwise the option is enabled only if some field has a coded value domain
                    // with at least one code; for example, range domains alone give false.
                    return fieldInfos
                        .Select(f => f.DomainDefinition)
                        .OfType<CodedValueDomain3>()
                        .Any(d => d.CodedValues.Count > 0);
                }
                catch (NotSupportedException)
                {
                    // A source that throws NotSupportedException disables the option, while any
                    // other exception falls through to enabled.
                    return false;
                }
                catch
                {
                }

                return true;
            });
        }

        var outputDomainDescriptionParameter = (BooleanParameter)Parameters[ParameterNames.DomainSubtypeDescriptions];
        outputDomainDescriptionParameter.Enabled = isEnabled;

        // Clearing the value keeps Execute from asking for descriptions that the disabled control
        // could not change.
        if (!outputDomainDescriptionParameter.Enabled)
            outputDomainDescriptionParameter.Value = false;
    }

    private static Encoding GetEncoding(TextEncoding textEncoding)
    {
        // Values missing from the map fall back to Encoding.Default.
        return Encodings.TryGetValue(textEncoding, out var value)
            ? value
            : Encoding.Default;
    }

    /// <summary>
    /// Returns the extension without its dot, or null when there is none or Path.GetExtension
    /// throws ArgumentException.
    /// </summary>
    private static string GetFileExtension(string fileName)
    {
        try
        {
            var extension = Path.GetExtension(fileName);
            // The range drops the leading dot, so ".csv" becomes "csv".
            if (!string.IsNullOrEmpty(extension))
                return extension[1..];
        }
        catch (ArgumentException)
        {
        }

        return null;
    }
}
