using ArcGIS.Core.Data;
using ArcGIS.Desktop.Framework;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using ArcGIS.Desktop.Mapping;
using System.Linq;
using System.Threading.Tasks;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Core.Customization_old;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Parameters;
using SoldeVik.TelroDor.Tools.Statistics;
using IBooleanParameter = SoldeVik.TelroDor.Internal.IBooleanParameter;
using IFileParameter = SoldeVik.TelroDor.Internal.IFileParameter;

namespace SoldeVik.TelroDor.Tools.TableToExcel
{
    [CustomizableAttribute(CustomizableAttribute.CustomizationGroup.Components, IsHidden = true)]
    public sealed class Table2ExcelTool : ToolBase
    {
        public static class ParameterNames
        {
            public const string InputTable = "in_table";
            public const string OutputFile = "out_file";
            public const string Fields = "fields";
            public const string DomainSubtypeDescriptions = "domain_descriptions";
            public const string FieldAliases = "field_aliases";
            public const string ExportRelates = "export_relates";
            public const string OpenFile = "open_file";
        }

        public const string ToolNameToGenerateDefaultPath = "TableToExcel";    

        [CustomizablePropertyAttribute(false)]
        public bool ExportDomainDescriptions { get; set; }

        [CustomizablePropertyAttribute(false)]
        public bool ExportFieldAliases { get; set; }

        [CustomizablePropertyAttribute(false)]
        public bool ExportRelates { get; set; }

        [CustomizablePropertyAttribute(true)]
        public bool OpenFile { get; private set; }

        public override IParameterCollection ConstructParameters()
        {
            var inputTableParameter = new SourceItemList(
                Name, ParameterNames.InputTable,
                new DatasetOptions { DatasetType = XtDatasetType.FeatureClass | XtDatasetType.Table },
                ParameterType.Required, false
            );

            var outputFileParameter = new OutputFileParameter(Name, ParameterNames.OutputFile, ParameterType.Required, ParameterDirection.Output)
            {
                DesiredExtension = StringResourceDecoder.Decrypt("", 60848)
            };
            outputFileParameter.AddFileFilter(Properties.Resources.EXCEL_FILE_FILTER, new string[] { StringResourceDecoder.Decrypt("", 60848) });
            outputFileParameter.AddHostParameter(inputTableParameter);
            outputFileParameter.AddUpdateHandler(UpdateOutputFile);

            var fieldsParameter = new FieldListParameter(Name, ParameterNames.Fields, ParameterType.Required);
            fieldsParameter.AddHostParameter(inputTableParameter);

            var exportDomainsDescriptionsParameter = new BooleanParameter(Name, ParameterNames.DomainSubtypeDescriptions, ParameterType.Optional, ParameterDirection.Input)
            {
                Value = false
            };
            exportDomainsDescriptionsParameter.AddHostParameter(inputTableParameter);
            exportDomainsDescriptionsParameter.AddUpdateHandler(UpdateDomainDescription);

            var exportFieldAliasesParameter = new BooleanParameter(Name, ParameterNames.FieldAliases, ParameterType.Optional, ParameterDirection.Input)
            {
                Value = false
            };

            var exportRelatesParameter = new BooleanParameter(Name, ParameterNames.ExportRelates, ParameterType.Optional, ParameterDirection.Input)
            {
                Value = false
            };
            exportRelatesParameter.AddHostParameter(inputTableParameter);
            exportRelatesParameter.AddUpdateHandler(UpdateExportRelatesParameter);

            var openParameter = new BooleanParameter(Name, ParameterNames.OpenFile, ParameterType.Optional, ParameterDirection.Input)
            {
                Value = LicenseManager.IsLicensed(),
            };

            return new NamedItemCollection
            {
                inputTableParameter, outputFileParameter, fieldsParameter,
                exportDomainsDescriptionsParameter, exportFieldAliasesParameter, exportRelatesParameter, openParameter
            };
        }

        public override async Task Execute(IParameterCollection parameters, ICancelTracker trackCancel = null, OptionSet options = null, IToolMessages messages = null)
        {
            var inputDataSourceParameter = (SourceItemList)parameters[ParameterNames.InputTable];
            var dataSource = inputDataSourceParameter.FirstEntry;
            var inputRowSource = dataSource.ToSource();
            bool useSelection = ((options is not null && options.Enabled) || inputDataSourceParameter.UseSelection) && await inputDataSourceParameter.HasSelection.GetValueAsync();
            var fieldsParameterValue = parameters.GetValue<FieldListParameter>(ParameterNames.Fields);
            string[] fieldNames = fieldsParameterValue.SelectedFields.Select(f => f.Name).ToArray();
            StatisticsManager.SetValue(Name, StatisticsPropertyType.FieldsCount, fieldNames.Length);

            var fieldSource = await QueuedTask.Run(() =>
            {
                var rsp = new LayerFieldSource(inputRowSource);
                rsp.FieldNames = fieldNames;
                rsp.UseSelectionIfAny = useSelection;
                return rsp;
            }, System.Threading.Tasks.TaskCreationOptions.None
            );

            await QueuedTask.Run(() =>
            {
                ParameterStatistics.SetInputDatastoreType(inputDataSourceParameter, Name);
                ParameterStatistics.SetInputRowsCount(inputDataSourceParameter, Name, useSelection);
                StatisticsManager.SetValue(Name, StatisticsPropertyType.FieldsCount, fieldNames.Length);
            }, System.Threading.Tasks.TaskCreationOptions.None
            );

            var outParameter = (IFileParameter)parameters[ParameterNames.OutputFile];
            var outputFilePath = outParameter.FullName;
            var exportDomainsParameter = parameters.GetValue<IBooleanParameter>(ParameterNames.DomainSubtypeDescriptions);
            var exportFieldAliasesParameter = parameters.GetValue<IBooleanParameter>(ParameterNames.FieldAliases);
            var openFileParameter = (BooleanParameter)parameters[ParameterNames.OpenFile];
            var exportRelatesParameter = (BooleanParameter)parameters[ParameterNames.ExportRelates];

            StatisticsManager.SetValue(Name, StatisticsPropertyType.ExportDomainSubtypeDescriptions,
                exportDomainsParameter.Value);

            StatisticsManager.SetValue(Name, StatisticsPropertyType.ExportFieldAliases,
                exportFieldAliasesParameter.Value);

            StatisticsManager.SetValue(Name, StatisticsPropertyType.OpenAfterExecution,
                openFileParameter.Value);

            StatisticsManager.SetValue(Name, StatisticsPropertyType.ExportRelates,
                exportRelatesParameter.Value);

            await new MapTableCollector
            {
                Source = fieldSource,
                OutputPath = outputFilePath,
                OpenFile = openFileParameter.Value && openFileParameter.Enabled,
                ExportDomainDescriptions = exportDomainsParameter.Value,
                ExportFieldAliases = exportFieldAliasesParameter.Value,
                ExportRelates = exportRelatesParameter.Value
            }.ExportAsync(trackCancel);
        }

        public override void SaveParametersState()
        {
            base.SaveParametersState();
            ExportDomainDescriptions = ((BooleanParameter)Parameters[ParameterNames.DomainSubtypeDescriptions]).Value;
            ExportFieldAliases = ((BooleanParameter)Parameters[ParameterNames.FieldAliases]).Value;
            ExportRelates = ((BooleanParameter)Parameters[ParameterNames.ExportRelates]).Value;
            OpenFile = ((BooleanParameter)Parameters[ParameterNames.OpenFile]).Value;
        }

        public override void LoadParametersState()
        {
            base.LoadParametersState();
            ((BooleanParameter)Parameters[ParameterNames.DomainSubtypeDescriptions]).Value = ExportDomainDescriptions;
            ((BooleanParameter)Parameters[ParameterNames.FieldAliases]).Value = ExportFieldAliases;
            ((BooleanParameter)Parameters[ParameterNames.ExportRelates]).Value = ExportRelates;
            ((BooleanParameter)Parameters[ParameterNames.OpenFile]).Value = OpenFile;
        }

        protected override Task<IMessageLog> ValidateParameterInternal(IMessageLog result,
            IParameter param)
        {
            // Limit care number of fields selected
            switch (param.Name)
            {
                case ParameterNames.InputTable:
                {
                    var dataSource = ((IDataSourceCollection2)param).Selected as IFieldSource;
                    if (dataSource == null) break;

                    var dataset = dataSource.ToSource()?.GetTable();
                    if (dataset == null)
                    {
                        result.AddError(Properties.Resources.ERROR_DATASOURCE_NOT_DETERMINABLE, ErrorSeverity.High);
                        break;
                    }

                    var fs = dataSource.Fields;
                    if (fs != null && fs.Length != 0) break;
                    result.AddError(Properties.Resources.ERROR_NO_FIELDS, ErrorSeverity.High);
                    break;
                }

                case ParameterNames.Fields:
                {
                    var fieldItems = ((ISelectedFieldsParameter)param).SelectedFields;

                    var nSelected = fieldItems?.Count() ?? 0;

                    if (nSelected > 0)
                    {
                        var nMax = 16384;
                        if (nSelected > nMax)
                        {
                            result.AddError(string.Format(Properties.Resources.EXCEL_TOO_MANY_FIELDS, nMax), ErrorSeverity.High);
                        }
                    }

                    break;
                }
            }

            return Task.FromResult(result);
        }

        private Task UpdateOutputFile()
        {
            var outParameter = Parameters[ParameterNames.OutputFile];
            var inParameter = Parameters[ParameterNames.InputTable];

            return LayerSourceHelpers.DispatchAsync(ToolNameToGenerateDefaultPath, outParameter, inParameter, true, false);
        }

        private async Task UpdateDomainDescription()
        {
            var inParameter = (SourceItemList)Parameters[ParameterNames.InputTable];
            var hasDomains = true;
            var tableDataSource = inParameter.FirstEntry as IFieldSource;

            if (tableDataSource != null)
            {
                hasDomains = await QueuedTask.Run(() =>
                {
                    try
                    {
                        var tableDefinition = tableDataSource.ToSource()?.GetTable()?.GetDefinition();
                        if (tableDefinition != null)
                        {
                            if (tableDefinition.GetSubtypes().Any())
                                return true;

                            var fields = tableDataSource.Fields;
                            return fields.Select(f => f.DomainDefinition).OfType<CodedValueDomain3>().Any(d => d.CodedValues.Count > 0);
                        }
                    }
                    catch (System.NotSupportedException)
                    {
                        return false;
                    }
                    catch
                    {
                    }
                    return true;
                }, System.Threading.Tasks.TaskCreationOptions.None
                );
            }

            var exportDomainsParameter = (BooleanParameter)Parameters[ParameterNames.DomainSubtypeDescriptions];
            exportDomainsParameter.Enabled = hasDomains;
            if (!exportDomainsParameter.Enabled)
                exportDomainsParameter.Value = false;
        }

        private async Task UpdateExportRelatesParameter()
        {
            var inputTableParameter = (SourceItemList)Parameters[ParameterNames.InputTable];
            var exportRelates = true;

            if (!inputTableParameter.IsEmpty2 && !(inputTableParameter.FirstEntry is FailedDataSource))
            {
                exportRelates = await QueuedTask.Run(() =>
                {
                    try
                    {
                        var dataSource = inputTableParameter.FirstEntry;
                        var rowSource = dataSource as IRowSource2;
                        if (rowSource != null)
                        {
                            var displayTable = rowSource.Layer?.Unwrap<IDisplayTable>();
                            if (displayTable != null)
                            {
                                var map = MapView.Active?.Map;
                                if (map != null && displayTable.GetRelatedDisplayTables(map, true).Any())
                                    return true;

                                return MapTableResolver.Resolve(displayTable.GetTable()).GetRelationshipClassDefinitions().Any();
                            }
                        }
                        else if (dataSource is DatasetDataSource datasetDataSource)
                        {
                            if (datasetDataSource.Dataset is Table table)
                                return table.GetRelationshipClassDefinitions().Any();
                        }
                    }
                    catch (System.NotSupportedException)
                    {
                        return false;
                    }
                    catch
                    {
                    }
                    return true;
                }, System.Threading.Tasks.TaskCreationOptions.None
                );
            }

            var exportRelatedParameter = (BooleanParameter)Parameters[ParameterNames.ExportRelates];
            exportRelatedParameter.Enabled = exportRelates;
            if (!exportRelatedParameter.Enabled)
                exportRelatedParameter.Value = false;
        }
    }
}
