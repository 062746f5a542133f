/*
 * Creates a standalone output table for an alignment run, adds the optional columns the export
 * options ask for, and then fills it with rows. StartImportAsync runs the steps in a fixed order
 * on the ArcGIS Pro worker thread: create or replace the table, add fields, write rows, and add
 * the table to the project. CreateOutputTableAsync sets _intermediateFileName and _inputTable, and
 * every later step reads them. AddOutputFieldsAsync records column positions in _fieldIndexes,
 * which the row writer then uses.
 */
using ArcGIS.Core.Data;
using ArcGIS.Desktop.Core.Geoprocessing;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Tools.Settings;
using SoldeVik.TelroDor.UI.Dialogs;
using SoldeVik.TelroDor.Utilities;
using Table = ArcGIS.Core.Data.Table;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class SpatialTableImporter
    {
        /// <summary>
        /// Text length given to the dataset path column.
        /// </summary>
        private const int DESCRIPTION_FIELD_LENGTH = 254;
        private const string DefaultFieldName = "Field1";

        /// <summary>
        /// Supplies the input source, candidate sources, selection flag and output location for
        /// every step.
        /// </summary>
        private readonly AlignmentParameters _parent;
        private readonly ExportOptions _options;
        /// <summary>
        /// Set only once the new table has been created and opened. It is the target for AddFields,
        /// the index lookups and the row writer.
        /// </summary>
        private Table? _inputTable = null;
        /// <summary>
        /// Output path as reported by DatasetCreator. It is used to open the table, to test the
        /// extension in RemoveDefaultFieldAsync and to add the table to the project.
        /// </summary>
        private string? _intermediateFileName = null;
        private bool _isBusy;
        /// <summary>
        /// Column positions keyed by the option field names. FindField returns -1 for a name it
        /// does not find, so options that are turned off leave -1 unless a column with that name
        /// exists anyway.
        /// </summary>
        private readonly SentinelDefaults _fieldIndexes = new SentinelDefaults();

        public SpatialTableImporter(AlignmentParameters parameters)
        {
            _parent = parameters;
            _options = parameters.Options;
        }

        /// <summary>
        /// After a run, this mirrors the IsBusy value of the cursor source that wrote the rows.
        /// </summary>
        public bool IsBusy
        {
            get { return _isBusy; }
            set { _isBusy = value; }
        }

        public Task StartImportAsync(ICancelTracker progress)
        {
            // The steps are awaited one after another, because each one needs the table or the
            // indexes set by the step before it.
            return QueuedTask.Run(async () =>
            {
                await CreateOutputTableAsync(progress);
                await AddOutputFieldsAsync(progress);
                WriteFeatures(progress);
                await LayerSourceHelpers.AddStandaloneTableAsync(_intermediateFileName);
            }, TaskCreationOptions.None);
        }

        /// <summary>
        /// Runs synchronously inside the queued task. The cursor source receives the opened table
        /// and the finished index map, so it must run after AddOutputFieldsAsync.
        /// </summary>
        private void WriteFeatures(ICancelTracker progress)
        {
            var cursorSource = new AlignmentCursorSource(_parent.InputSource, _parent.UseInputLayerSelection);
            cursorSource.Table = _inputTable;
            cursorSource.FieldIndexes = _fieldIndexes;
            cursorSource.Sources = _parent.CandidateSources;
            cursorSource.Options = _parent.Options;

            cursorSource.Run(progress, null);
            IsBusy = cursorSource.IsBusy;
        }

        /// <summary>
        /// For example, workspace C:\data\out.gdb and name Result give the path
        /// C:\data\out.gdb\Result. That path is used in the overwrite message and for the delete
        /// call.
        /// </summary>
        private async Task CreateOutputTableAsync(ICancelTracker progress)
        {
            string workspace = _parent.OutputWorkspace;
            string name = _parent.OutputTableName;
            string path = Path.Combine(workspace, name);

            // An existing output is only replaced when overwriting is allowed
            if (DatasetUtilities.DatasetExists(workspace, name))
            {
                // When the behavior setting forbids overwriting, an existing dataset stops the
                // whole import with an exception.
                if (!XtSingleton<BehaviorSettings>.Instance.OverwriteExistingOutputDataset)
                {
                    throw new InvalidOperationException(string.Format(Strings.OutputAlreadyExists, path));
                }

                IGPResult deleteResult = await GeoprocessingHelpers.DeleteAsync(path, null);
                GeoprocessingHelpers.CheckResult(deleteResult, GeoprocessingHelpers.ToolNames.DeleteDomainTool);
            }

            // Checked after any delete but before creation. A cancelled run returns here without
            // creating or opening the table.
            if (progress != null && progress.IsCancellationRequested)
            {
                return;
            }

            DatasetCreator.DatasetResult result = await DatasetCreator.CreateTableAsync(workspace, name, null, null, null, progress);
            // The path reported by the creator is stored, not the combined path, and all later
            // steps use it.
            _intermediateFileName = result.OutputPath;
            _inputTable = await DatasetUtilities.OpenDatasetAsync<Table>(_intermediateFileName);
        }

        private async Task AddOutputFieldsAsync(ICancelTracker progress)
        {
            // The token is available only when the tracker also implements ICancellationSource;
            // otherwise null is passed on to the geoprocessing calls.
            CancellationToken? cancellationToken = (progress as ICancellationSource)?.Token;

            // Container for any additional fields we need
            var additionalFields = new List<GeoprocessingHelpers.FieldDefinition>();

            if (_options.AddDistanceAlong)
            {
                additionalFields.Add(new GeoprocessingHelpers.FieldDefinition(_options.DistanceAlongFieldName, FieldType.Double, null));
            }

            if (_options.ShowFid)
            {
                var inputFields = _parent.CandidateSources.Select(FieldTypeSets.ToFieldType);
                // If any candidate source maps to BigInteger, the ID column becomes BigInteger;
                // otherwise it is Integer. For example, sources mapping to Integer and BigInteger
                // give a BigInteger column.
                FieldType idFieldType = inputFields.Any(a => a == FieldType.BigInteger) ? FieldType.BigInteger : FieldType.Integer;
                additionalFields.Add(new GeoprocessingHelpers.FieldDefinition(_options.FidFieldName, idFieldType, null));
            }

            if (_options.AddInputId)
            {
                // The input ID column takes the field type that FieldTypeSets derives from the
                // input source.
                FieldType alignmentIdFieldType = FieldTypeSets.ToFieldType(_parent.InputSource);
                additionalFields.Add(new GeoprocessingHelpers.FieldDefinition(_options.InputIDFieldName, alignmentIdFieldType, null));
            }

            if (_options.ShowDatasetPath)
            {
                var b = new GeoprocessingHelpers.FieldDefinition(_options.DatasetPathFieldName, FieldType.String, null);
                b.Length = DESCRIPTION_FIELD_LENGTH;
                additionalFields.Add(b);
            }
            if (_options.AddInputX)
            {
                additionalFields.Add(new GeoprocessingHelpers.FieldDefinition(_options.InputXFieldName, FieldType.Double, null));
            }
            if (_options.ShowDistance)
            {
                additionalFields.Add(new GeoprocessingHelpers.FieldDefinition(_options.DistanceFieldName, FieldType.Double, null));
            }
            if (_options.AddXField)
            {
                additionalFields.Add(new GeoprocessingHelpers.FieldDefinition(_options.XFieldName, FieldType.Double, null));
            }
            if (_options.AddYField)
            {
                additionalFields.Add(new GeoprocessingHelpers.FieldDefinition(_options.YFieldName, FieldType.Double, null));
            }
            if (_options.AddInputY)
            {
                additionalFields.Add(new GeoprocessingHelpers.FieldDefinition(_options.InputYFieldName, FieldType.Double, null));
            }
            if (_options.AddAngle)
            {
                additionalFields.Add(new GeoprocessingHelpers.FieldDefinition(_options.AngleFieldName, FieldType.Double, null));
            }
            if (_options.AddLineSide)
            {
                additionalFields.Add(new GeoprocessingHelpers.FieldDefinition(_options.LineSideFieldName, FieldType.SmallInteger, null));
            }

            // All chosen fields are added in one AddFields call, which is skipped when no option
            // is on.
            if (additionalFields.Count > 0)
            {
                IGPResult result = await GeoprocessingHelpers.AddFields(_inputTable, cancellationToken, additionalFields.ToArray());
                GeoprocessingHelpers.CheckResult(result, GeoprocessingHelpers.ToolNames.AddFields);
            }

            // Runs after the fields are added and before positions are read, so the indexes match
            // the final schema once a column has been removed.
            await RemoveDefaultFieldAsync(cancellationToken);

            // Positions are looked up by name, so the order in which fields were added does not
            // matter. Some property names differ from the option names: OffsetZ holds the
            // InputYFieldName column and QuaternaryIndex holds the InputXFieldName column.
            using (TableDefinition definition = _inputTable.GetDefinition())
            {
                _fieldIndexes.PrimaryIndex = definition.FindField(_options.DistanceAlongFieldName);
                _fieldIndexes.SecondaryIndex = definition.FindField(_options.FidFieldName);
                _fieldIndexes.TertiaryIndex = definition.FindField(_options.InputIDFieldName);
                _fieldIndexes.DatasetPath = definition.FindField(_options.DatasetPathFieldName);
                _fieldIndexes.QuaternaryIndex = definition.FindField(_options.InputXFieldName);
                _fieldIndexes.QuinaryIndex = definition.FindField(_options.DistanceFieldName);
                _fieldIndexes.OffsetX = definition.FindField(_options.XFieldName);
                _fieldIndexes.OffsetY = definition.FindField(_options.YFieldName);
                _fieldIndexes.OffsetZ = definition.FindField(_options.InputYFieldName);
                _fieldIndexes.Angle = definition.FindField(_options.AngleFieldName);
                _fieldIndexes.SenaryIndex = definition.FindField(_options.LineSideFieldName);
            }
        }

        /// <summary>
        /// Deletes a field only when the extension of the created table's path equals the value
        /// returned by the first Decrypt call. The field name comes from the second Decrypt call.
        /// For any other extension, the method does nothing.
        /// </summary>
        private async Task RemoveDefaultFieldAsync(CancellationToken? cancellationToken)
        {
            string path = _intermediateFileName;
            if (string.Equals(Path.GetExtension(path), StringResourceDecoder.Decrypt("", 62034)))
            {
                await GeoprocessingHelpers.DeleteField(path, StringResourceDecoder.Decrypt("", 57982), null, null,
                    cancellationToken,
                    GPExecuteToolFlags.None);
            }
        }
    }
}
