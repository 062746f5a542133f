/*
 * Exports one or more feature classes or tables into a single spreadsheet file.
 * ConstructParameters builds the input list and ties the output path and domain-description
 * parameters to it through update handlers, which regenerate the default path and enable or
 * disable the domain option. Execute wraps each input in a LayerFieldSource, records usage
 * statistics and hands everything to MapTableCollector for the export. SaveParametersState and
 * LoadParametersState copy the three boolean options to and from the customizable properties so
 * their values carry over between runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ArcGIS.Core.Data;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.Core.Customization_old;
using SoldeVik.TelroDor.Parameters;
using IBooleanParameter = SoldeVik.TelroDor.Internal.IBooleanParameter;
using IFileParameter = SoldeVik.TelroDor.Internal.IFileParameter;

namespace SoldeVik.TelroDor.Tools.TableToExcel;

[Customizable(CustomizableAttribute.CustomizationGroup.Components, IsHidden = true)]
internal sealed class Table2ExcelMultipleTool : ToolBase
{
	/// <summary>
	/// Passed to LayerSourceHelpers.DispatchAsync as the tool name when the default output path is
	/// generated.
	/// </summary>
	public const string ToolNameToGenerateDefaultPath = "TableToExcel";

	public static class ParameterNames
	{
		public const string InputTables = "in_table";

		public const string OutputFile = "out_file";

		public const string DomainSubtypeDescriptions = "domain_descriptions";

		public const string FieldAliases = "field_aliases";

		public const string OpenFile = "open_file";
	}

	/// <summary>
	/// Written by SaveParametersState and pushed back into the domain-description parameter by
	/// LoadParametersState.
	/// </summary>
	[CustomizableProperty(false)]
	public bool ExportDomainDescriptions { get; set; }

	[CustomizableProperty(false)]
	public bool ExportFieldAliases { get; set; }

	/// <summary>
	/// Only SaveParametersState assigns this; LoadParametersState reads it back into the open-file
	/// parameter.
	/// </summary>
	[CustomizableProperty(true)]
	public bool OpenFile { get; private set; }

	public override IParameterCollection ConstructParameters()
	{
		DatasetOptions datasetOptions = new DatasetOptions();
		// The flags are combined, so both feature classes and standalone tables are accepted as
		// inputs.
		datasetOptions.DatasetType = XtDatasetType.FeatureClass | XtDatasetType.Table;
		SourceItemList inputTables = new SourceItemList(Name, ParameterNames.InputTables, datasetOptions, ParameterType.Required, true);

		OutputFileParameter outputFile = new OutputFileParameter(Name, ParameterNames.OutputFile, ParameterType.Required, ParameterDirection.Output);
		outputFile.DesiredExtension = "";
		outputFile.AddFileFilter(Properties.Resources.ExcelFileFilter, new string[] { "" });
		// The output file is tied to the input list, and UpdateOutputFile is its update handler.
		outputFile.AddHostParameter(inputTables);
		outputFile.AddUpdateHandler(UpdateOutputFile);

		BooleanParameter domainDescriptions = new BooleanParameter(Name, ParameterNames.DomainSubtypeDescriptions, ParameterType.Optional, ParameterDirection.Input);
		domainDescriptions.Value = false;
		domainDescriptions.AddHostParameter(inputTables);
		domainDescriptions.AddUpdateHandler(UpdateDomainDescription);

		BooleanParameter fieldAliases = new BooleanParameter(Name, ParameterNames.FieldAliases, ParameterType.Optional, ParameterDirection.Input);
		fieldAliases.Value = false;

		BooleanParameter openFile = new BooleanParameter(Name, ParameterNames.OpenFile, ParameterType.Optional, ParameterDirection.Input);
		openFile.Value = false;
		// The initial open-file value follows the licence state reported by
		// LicenseManager.IsLicensed().
		openFile.Value = LicenseManager.IsLicensed();

		return new NamedItemCollection { inputTables, outputFile, domainDescriptions, fieldAliases, openFile };
	}

	private Task UpdateOutputFile()
	{
		IParameter inputTables = Parameters[ParameterNames.InputTables];
		IParameter outputFile = Parameters[ParameterNames.OutputFile];
		return LayerSourceHelpers.DispatchAsync(ToolNameToGenerateDefaultPath, outputFile, inputTables, true, false);
	}

	private async Task UpdateDomainDescription()
	{
		SourceItemList inputTables = (SourceItemList)Parameters[ParameterNames.InputTables];
		bool isEnabled = true;
		// Only entries that implement IFieldSource are checked; with none, the option stays
		// enabled.
		IFieldSource[] tables = inputTables.Entries.OfType<IFieldSource>().ToArray();
		if (tables.Length != 0)
		{
			// Table definitions are read inside QueuedTask.Run because ArcGIS Pro requires
			// geodatabase access on its main CIM thread.
			isEnabled = await QueuedTask.Run(() => HasExportableTables(tables));
		}
		BooleanParameter domainDescriptions = ProviderExtensions.GetValue<BooleanParameter>(Parameters, ParameterNames.DomainSubtypeDescriptions);
		domainDescriptions.Enabled = isEnabled;
		// A disabled option is forced to false so that Execute never receives a true value the
		// user can no longer see or change.
		if (!domainDescriptions.Enabled)
		{
			domainDescriptions.Value = false;
		}
	}

	/// <summary>
	/// Returns true when any input has subtypes or a coded-value domain with at least one value. An
	/// input whose source or table resolves to null counts as false, and a NotSupportedException
	/// counts as false for that input only. Any other exception makes the whole method return true,
	/// which keeps the option enabled. For example, if the first input has no definition and the
	/// second has subtypes, the result is true.
	/// </summary>
	private static bool HasExportableTables(IFieldSource[] tables)
	{
		try
		{
			// Any stops at the first match, so tables after a matching one are not opened.
			return tables.Select((IFieldSource t) =>
			{
				Table table = t.ToSource()?.GetTable();
				TableDefinition definition = table == null ? null : table.GetDefinition();
				return (Source: t, Definition: definition);
			}).Any(x =>
			{
				if (x.Definition == null)
				{
					return false;
				}
				try
				{
					if (x.Definition.GetSubtypes().Any())
					{
						return true;
					}
					return x.Source.Fields
						.Select((IFieldDefinition f) => f.DomainDefinition)
						.OfType<CodedValueDomain3>()
						.Any((CodedValueDomain3 d) => d.CodedValues.Count > 0);
				}
				catch (NotSupportedException)
				{
				}
				return false;
			});
		}
		catch
		{
		}
		return true;
	}

	protected override Task<IMessageLog> ValidateParameterInternal(IMessageLog result, IParameter param)
	{
		// No extra validation is done; the log is returned unchanged.
		return Task.FromResult<IMessageLog>(result);
	}

	public override async Task Execute(IParameterCollection parameters, ICancelTracker trackCancel = null, OptionSet options = null, IToolMessages messages = null)
	{
		SourceItemList inputTables = (SourceItemList)parameters[ParameterNames.InputTables];
		IReadOnlyList<IDataSource> inputDataSources = inputTables.Entries;

		// Selection is wanted when the options are enabled or the list asks for it, but it is used
		// only if a selection actually exists.
		bool useSelection = (options != null && options.Enabled) || inputTables.UseSelection;
		if (useSelection)
		{
			useSelection = await inputTables.HasSelection.GetValueAsync();
		}

		// LayerFieldSource wrappers are built on the QueuedTask because ToSource touches map and
		// data objects.
		List<LayerFieldSource> dataSources = await QueuedTask.Run(() => inputDataSources.Select((IDataSource inputDataSource) =>
		{
			LayerFieldSource dataSource = new LayerFieldSource(inputDataSource.ToSource());
			dataSource.UseSelectionIfAny = useSelection;
			return dataSource;
		}).ToList());

		await QueuedTask.Run(() =>
		{
			ParameterStatistics.SetInputDatastoreType(inputTables, Name);
			ParameterStatistics.SetInputRowsCount(inputTables, Name, useSelection);
			// Field counts are summed over all inputs; for example, two tables with 3 and 5 fields
			// give 8.
			int fieldsCount = dataSources.Sum((LayerFieldSource x) => x.GetFields(false).ToArray().Length);
			StatisticsManager.SetValue(Name, StatisticsPropertyType.FieldsCount, fieldsCount);
		});

		string outputPath = ((IFileParameter)parameters[ParameterNames.OutputFile]).FullName;
		IBooleanParameter domainDescriptions = ProviderExtensions.GetValue<IBooleanParameter>(parameters, ParameterNames.DomainSubtypeDescriptions);
		IBooleanParameter fieldAliases = ProviderExtensions.GetValue<IBooleanParameter>(parameters, ParameterNames.FieldAliases);
		BooleanParameter openFile = (BooleanParameter)parameters[ParameterNames.OpenFile];

		StatisticsManager.SetValue(Name, StatisticsPropertyType.ExportDomainSubtypeDescriptions, domainDescriptions.Value);
		StatisticsManager.SetValue(Name, StatisticsPropertyType.ExportFieldAliases, fieldAliases.Value);
		StatisticsManager.SetValue(Name, StatisticsPropertyType.OpenAfterExecution, openFile.Value);

		MapTableCollector exporter = new MapTableCollector();
		exporter.Layers = dataSources;
		// The file is opened afterwards only when the option is both checked and enabled.
		exporter.OpenFile = openFile.Value && openFile.Enabled;
		exporter.OutputPath = outputPath;
		exporter.ExportDomainDescriptions = domainDescriptions.Value;
		exporter.ExportFieldAliases = fieldAliases.Value;
		await exporter.ExportAsync(trackCancel);
	}

	public override void SaveParametersState()
	{
		// The base state is saved first, and then the three option values are copied into the
		// properties.
		base.SaveParametersState();
		BooleanParameter domainDescriptions = (BooleanParameter)Parameters[ParameterNames.DomainSubtypeDescriptions];
		ExportDomainDescriptions = domainDescriptions.Value;
		BooleanParameter fieldAliases = (BooleanParameter)Parameters[ParameterNames.FieldAliases];
		ExportFieldAliases = fieldAliases.Value;
		BooleanParameter openFile = (BooleanParameter)Parameters[ParameterNames.OpenFile];
		OpenFile = openFile.Value;
	}

	public override void LoadParametersState()
	{
		// The option values are assigned after the base load, so they replace anything that call
		// put into these parameters.
		base.LoadParametersState();
		((BooleanParameter)Parameters[ParameterNames.DomainSubtypeDescriptions]).Value = ExportDomainDescriptions;
		((BooleanParameter)Parameters[ParameterNames.FieldAliases]).Value = ExportFieldAliases;
		((BooleanParameter)Parameters[ParameterNames.OpenFile]).Value = OpenFile;
	}
}
