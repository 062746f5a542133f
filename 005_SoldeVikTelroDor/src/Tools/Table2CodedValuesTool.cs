/*
 * Fills a coded value domain from the values of one field in a table or feature class, with an
 * optional string field supplying descriptions. ConstructParameters builds the four parameters,
 * and both field selectors are hosted on the input table so they list its fields.
 * ValidateParameterInternal checks each parameter by name, and Execute reads the values and calls
 * UpdateCodedValueDomain on the queued task. That method reads rows through a cursor, converts the
 * codes and merges duplicates in a keyed collection, then optionally clears the domain before
 * adding the results. The domain given to the constructor supplies the field type used for
 * filtering and receives the new entries.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using ArcGIS.Core.Data;
using ArcGIS.Desktop.Extensions;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Enums;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Objects.Data;
using SoldeVik.TelroDor.Parameters;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.UI.Dialogs;

namespace SoldeVik.TelroDor.Tools
{
    internal sealed class Table2CodedValuesTool : ToolBase
    {
        /// <summary>
        /// Domain being filled; its FieldType decides which input fields are accepted as codes,
        /// both when the parameters are built and when they are validated.
        /// </summary>
        private readonly CodedValueDomain2 _domain;

        public Table2CodedValuesTool()
        {
        }

        public Table2CodedValuesTool(CodedValueDomain2 domain)
        {
            _domain = domain;
        }

        public override bool AddToHistory => false;

        public override IParameterCollection ConstructParameters()
        {
            DatasetOptions datasetOptions = new DatasetOptions();
            datasetOptions.DatasetType = XtDatasetType.FeatureClass | XtDatasetType.Table;
            // Required input that accepts feature classes and tables.
            SourceItemList inputDataSource = new SourceItemList(Name, "in_table", datasetOptions, ParameterType.Required, false);

            FieldSelector? codeField = default;
            FieldSelector? descriptionField = default;
            EnumValueParameter<DomainUpdateOption>? updateOption = default;

            codeField = new FieldSelector(Name, "code_field", ParameterType.Required, ParameterDirection.Input);
            // The code field offers only field types that the domain's type maps to, and the host
            // link fills its list from the chosen input.
            codeField.AddFilters(_domain.FieldType.GetFilters());
            codeField.AddHostParameter(inputDataSource);

            descriptionField = new FieldSelector(Name, "desc_field", ParameterType.Optional, ParameterDirection.Input);
            // Descriptions are optional and limited to String fields.
            descriptionField.AddFilter(SoldeVik.TelroDor.Objects.Data.FieldType.String);
            descriptionField.AddHostParameter(inputDataSource);

            EnumValueParameter<DomainUpdateOption> inputUpdateOption = new EnumValueParameter<DomainUpdateOption>(Name, "domain_update_option", ParameterType.Optional, ParameterDirection.Input, null);
            // The tool defaults to Append, while a direct call to UpdateCodedValueDomain defaults
            // to Replace.
            inputUpdateOption.Value = DomainUpdateOption.Append;
            updateOption = inputUpdateOption;

            // These names must match the keys that ValidateParameterInternal and Execute look up,
            // which are also listed in ParameterNames.
            NamedItemCollection collection = new NamedItemCollection
            {
                inputDataSource, codeField, descriptionField, updateOption
            };

            return collection;
        }

        protected override Task<IMessageLog> ValidateParameterInternal(IMessageLog result, IParameter param)
        {
#pragma warning disable IDE0002 // Simplify member access
            string paramName = param.Name;
#pragma warning restore IDE0002 // Simplify member access

            if (paramName == "in_table")
            {
                // The field scan runs only while the input has not yet been validated, so it is
                // not repeated for an input already checked.
                if (!((ToolParameter2)param).HasBeenValidated)
                {
                    IFieldSource? fieldSource = ((SourceItemList)param).FirstEntry as IFieldSource;
                    if (fieldSource is not null)
                    {
                        IFieldDefinition[]? fields = fieldSource.Fields;
                        // An error is raised when no field matches the domain's type, or when the
                        // source reports no fields at all; an input that is not a field source
                        // gets no error here.
                        if (fields is not null && fields.Length != 0)
                        {
                            if (!fields.Any(field => _domain.FieldType.GetFilters().Contains(field.FieldType)))
                            {
                                result.AddError(Strings.ErrorInvalidInputField, ErrorSeverity.High);
                            }
                        }
                        else
                        {
                            result.AddError(Strings.ErrorInvalidInputField, ErrorSeverity.High);
                        }
                    }
                }
            }
            else if (paramName == "code_field")
            {
                // The code field is checked against the same filter set that was used to build its
                // selector.
                Table2DomainTool.ValidateFieldParameter(result, (FieldSelector)param, (SourceItemList)Parameters["in_table"], _domain.FieldType.GetFilters().ToArray());
            }
            else if (paramName == "desc_field")
            {
                Table2DomainTool.ValidateFieldParameter(result, (FieldSelector)param, (SourceItemList)Parameters["in_table"], new[] { SoldeVik.TelroDor.Objects.Data.FieldType.String });
            }

            return Task.FromResult(result);
        }

        public override async Task Execute(IParameterCollection parameters, ICancelTracker? trackCancel = null, OptionSet? options = null, IToolMessages? messages = null)
        {
            var inputDataSourceParameter = (SourceItemList)parameters["in_table"];

            // The selection is used only when the source has one and the parameter asks for it, so
            // a source with no selection is read in full even when UseSelection is true.
            bool useSelection = await inputDataSourceParameter.HasSelection.GetValueAsync();

            if (useSelection)
            {
                // Do we use selection if any?
                useSelection = inputDataSourceParameter.UseSelection;
            }

            var dataSource = inputDataSourceParameter.FirstEntry;

            var codeFieldParameter = (FieldSelector)parameters["code_field"];
            var codeField = codeFieldParameter.SelectedField;
            var descriptionFieldParameter = (FieldSelector)parameters["desc_field"];
            var descriptionField = descriptionFieldParameter.SelectedField;

            var updateOptionParam = (EnumValueParameter<DomainUpdateOption>)parameters["domain_update_option"];

            // Geodatabase reads and domain edits run on the ArcGIS Pro queued task; usage
            // statistics are recorded before the domain is updated.
            await QueuedTask.Run(() =>
            {
                ParameterStatistics.SetInputDatastoreType(inputDataSourceParameter, Name);
                ParameterStatistics.SetEnumValue(updateOptionParam, Name, StatisticsPropertyType.UpdateDomainValuesType);

                UpdateCodedValueDomain(
                    _domain,
                    dataSource.ToSource(),
                    codeField,
                    descriptionField,
                    useSelection,
                    updateOptionParam.Value, trackCancel);
            });
        }

        private sealed class CodedValueEntry
        {
            /// <summary>
            /// A null code throws; the reading loop passes only non-null converted values.
            /// </summary>
            public CodedValueEntry(object? code, string? description = null)
            {
                Code = code ?? throw new InvalidOperationException("Attempt to add a value that was unexpectedly NULL");
                this.Description = description;
            }

            public object Code { get; }

            public string? Description { get; set; }
        }

        /// <summary>
        /// Entries are keyed by their converted code, so duplicates are found with object equality,
        /// and the collection keeps the order in which codes were first seen.
        /// </summary>
        private sealed class CodedValueEntryEntries : KeyedCollection<object, CodedValueEntry>
        {
            protected override object GetKeyForItem(CodedValueEntry item)
            {
                return item.Code;
            }
        }

        internal static void UpdateCodedValueDomain(CodedValueDomain2 domain, DataSource? rowSource, IFieldDefinition codeField, IFieldDefinition? descriptionField, bool useSelection = false, DomainUpdateOption updateOption = DomainUpdateOption.Replace, ICancelTracker? tracker = null)
        {
            if (rowSource is null)
            {
                return;
            }

            var queryFilter = new QueryFilter
            {
                SubFields = String.Format("{0}", codeField.Name)
            };

            // Select rows to read values from to create domain
            var query = new FeatureQuery
            {
                Source = rowSource,
                Filter = queryFilter,
                UseSelection = useSelection
            };
            long rowCount = 0;
            // The using declaration disposes the cursor on every exit, including a cancellation
            // exception thrown inside the loops.
            using var rowCursor = query.OpenCursor(tracker, out rowCount);
            {
                if (rowCursor is null)
                {
                    return;
                }

                if (tracker is not null)
                {
                    tracker.ThrowIfCancellationRequested();
                }
                var codeFieldIndex = rowCursor.FindField(codeField.Name);
                // An index of -1 means descriptions are not read, and every entry then keeps a
                // null description.
                var descriptionFieldIndex = -1;
                if (descriptionField is not null && !String.IsNullOrWhiteSpace(descriptionField.Name))
                {
                    descriptionFieldIndex = rowCursor.FindField(descriptionField.Name);
                }

                var entries = new CodedValueEntryEntries();

                while (rowCursor.MoveNext())
                {
                    if (tracker is not null)
                    {
                        tracker.ThrowIfCancellationRequested();
                    }
                    var r = rowCursor.Current;
                    var code = r[codeFieldIndex];
                    if (code is not null)
                    {
                        // A row is skipped when its code is null, when the domain cannot convert
                        // it, when the conversion gives null, or when it gives a blank string.
                        if (domain.TryConvertValue(code, out object? codedValueName))
                        {
                            if (codedValueName is not null)
                            {
                                if (codedValueName is not string s || !String.IsNullOrWhiteSpace(s))
                                {
                                    string? description = default;
                                    if (descriptionFieldIndex >= 0)
                                    {
                                        var val = r[descriptionFieldIndex];
                                        if (val is not null && val is not DBNull)
                                        {
                                            // Non-string description values are turned into text,
                                            // while null and DBNull leave the description empty.
                                            description = Convert.ToString(val);
                                        }
                                    }
                                    // The first row with a given code creates the entry, and later
                                    // rows only fill a description that is still blank; for
                                    // example, rows (1, ""), (1, "Road"), (1, "Rail") give code 1
                                    // the description "Road".
                                    if (!entries.Contains(codedValueName))
                                    {
                                        entries.Add(new CodedValueEntry(codedValueName, description));
                                    }
                                    else if (!String.IsNullOrWhiteSpace(description))
                                    {
                                        var entry = entries[codedValueName];
                                        if (String.IsNullOrWhiteSpace(entry.Description))
                                        {
                                            entry.Description = description;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }


                // Clearing happens only after every row has been read, so a cancellation during
                // the read leaves the domain unchanged; Append leaves the existing entries in
                // place.
                if (updateOption == DomainUpdateOption.Replace)
                {
                    domain.Clear();
                }

                // Entries are added in first-seen order, and a cancellation in this loop leaves
                // only the entries added before it.
                foreach (var entry in entries)
                {
                    if (tracker is not null)
                    {
                        tracker.ThrowIfCancellationRequested();
                    }
                    domain.AddEntry(entry.Code, entry.Description);
                }

            }
        }

        /// <summary>
        /// Public constants for the parameter names that the methods above use as string literals.
        /// </summary>
        public static class ParameterNames
        {
            public const string InputTable = "in_table";
            public const string CodeField = "code_field";
            public const string DescriptionField = "desc_field";
            public const string UpdateOption = "domain_update_option";
        }
    }
}
