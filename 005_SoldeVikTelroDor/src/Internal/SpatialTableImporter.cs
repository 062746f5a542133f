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
using SoldeVik.TelroDor.Utilities;
using Table = ArcGIS.Core.Data.Table;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class SpatialTableImporter
    {
        private const int DESCRIPTION_FIELD_LENGTH = 254;
        private const string DefaultFieldName = "Field1";

        private readonly AlignmentParameters _parent;
        private readonly ExportOptions _options;
        private Table? _inputTable = null;
        private string? _intermediateFileName = null;
        private bool _isBusy;
        private readonly SentinelDefaults _fieldIndexes = new SentinelDefaults();

        public SpatialTableImporter(AlignmentParameters parameters)
        {
            _parent = parameters;
            _options = parameters.Options;
        }

        public bool IsBusy
        {
            get { return _isBusy; }
            set { _isBusy = value; }
        }

        public Task StartImportAsync(ICancelTracker progress)
        {
            return QueuedTask.Run(async () =>
            {
                await CreateOutputTableAsync(progress);
                await AddOutputFieldsAsync(progress);
                WriteFeatures(progress);
                await MapHelpers.AddStandaloneTableAsync(_intermediateFileName);
            }, TaskCreationOptions.None);
        }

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

        private async Task CreateOutputTableAsync(ICancelTracker progress)
        {
            string workspace = _parent.OutputWorkspace;
            string name = _parent.OutputTableName;
            string path = Path.Combine(workspace, name);

            // An existing output is only replaced when overwriting is allowed
            if (DatasetUtilities.Exists(workspace, name))
            {
                if (!XtSingleton<BehaviorSettings>.Instance.OverwriteOutput)
                {
                    throw new InvalidOperationException(string.Format(Strings.OutputAlreadyExists, path));
                }

                IGPResult deleteResult = await GeoprocessingHelpers.DeleteAsync(path, null, null);
                GeoprocessingHelpers.CheckResult(deleteResult, GeoprocessingHelpers.ToolNames.DeleteDomainTool);
            }

            if (progress != null && progress.IsCanceled)
            {
                return;
            }

            DatasetCreator.DatasetResult result = await DatasetCreator.CreateAsync(workspace, name, null, null, null, progress);
            _intermediateFileName = result.OutputPath;
            _inputTable = DatasetUtilities.GetDataset<Table>(_intermediateFileName);
        }

        private async Task AddOutputFieldsAsync(ICancelTracker progress)
        {
            CancellationToken? cancellationToken = (progress as ICancellationSource)?.Token;

            // Container for any additional fields we need
            var additionalFields = new List<GeoprocessingHelpers.FieldDefinition>();

            if (_options.AddMeasure)
            {
                additionalFields.Add(new GeoprocessingHelpers.FieldDefinition(_options.MeasureFieldName, FieldType.Double, null));
            }

            if (_options.AddSourceId)
            {
                var inputFields = _parent.CandidateSources.Select(FieldTypeSets.ToFieldType);
                FieldType idFieldType = inputFields.Any(a => a == FieldType.BigInteger) ? FieldType.BigInteger : FieldType.Integer;
                additionalFields.Add(new GeoprocessingHelpers.FieldDefinition(_options.SourceIdFieldName, idFieldType, null));
            }

            if (_options.AddAlignmentId)
            {
                FieldType alignmentIdFieldType = _parent.InputSource.IdFieldType;
                additionalFields.Add(new GeoprocessingHelpers.FieldDefinition(_options.AlignmentIdFieldName, alignmentIdFieldType, null));
            }

            if (_options.AddDescription)
            {
                var b = new GeoprocessingHelpers.FieldDefinition(_options.DescriptionFieldName, FieldType.String, null);
                b.Length = DESCRIPTION_FIELD_LENGTH;
                additionalFields.Add(b);
            }
            if (_options.AddOffset)
            {
                additionalFields.Add(new GeoprocessingHelpers.FieldDefinition(_options.OffsetFieldName, FieldType.Double, null));
            }
            if (_options.AddDistance)
            {
                additionalFields.Add(new GeoprocessingHelpers.FieldDefinition(_options.DistanceFieldName, FieldType.Double, null));
            }
            if (_options.AddX)
            {
                additionalFields.Add(new GeoprocessingHelpers.FieldDefinition(_options.XFieldName, FieldType.Double, null));
            }
            if (_options.AddY)
            {
                additionalFields.Add(new GeoprocessingHelpers.FieldDefinition(_options.YFieldName, FieldType.Double, null));
            }
            if (_options.AddZ)
            {
                additionalFields.Add(new GeoprocessingHelpers.FieldDefinition(_options.ZFieldName, FieldType.Double, null));
            }
            if (_options.AddAngle)
            {
                additionalFields.Add(new GeoprocessingHelpers.FieldDefinition(_options.AngleFieldName, FieldType.Double, null));
            }
            if (_options.AddSide)
            {
                additionalFields.Add(new GeoprocessingHelpers.FieldDefinition(_options.SideFieldName, FieldType.SmallInteger, null));
            }

            if (additionalFields.Count > 0)
            {
                IGPResult result = await GeoprocessingHelpers.AddFieldsAsync(_inputTable, cancellationToken, additionalFields.ToArray());
                GeoprocessingHelpers.CheckResult(result, GeoprocessingHelpers.ToolNames.AddFields);
            }

            await RemoveDefaultFieldAsync(cancellationToken);

            using (TableDefinition definition = _inputTable.GetDefinition())
            {
                _fieldIndexes.MeasureIndex = definition.FindField(_options.MeasureFieldName);
                _fieldIndexes.SourceIdIndex = definition.FindField(_options.SourceIdFieldName);
                _fieldIndexes.AlignmentIdIndex = definition.FindField(_options.AlignmentIdFieldName);
                _fieldIndexes.DescriptionIndex = definition.FindField(_options.DescriptionFieldName);
                _fieldIndexes.OffsetIndex = definition.FindField(_options.OffsetFieldName);
                _fieldIndexes.DistanceIndex = definition.FindField(_options.DistanceFieldName);
                _fieldIndexes.XIndex = definition.FindField(_options.XFieldName);
                _fieldIndexes.YIndex = definition.FindField(_options.YFieldName);
                _fieldIndexes.ZIndex = definition.FindField(_options.ZFieldName);
                _fieldIndexes.AngleIndex = definition.FindField(_options.AngleFieldName);
                _fieldIndexes.SideIndex = definition.FindField(_options.SideFieldName);
            }
        }

        private async Task RemoveDefaultFieldAsync(CancellationToken? cancellationToken)
        {
            string path = _intermediateFileName;
            if (string.Equals(Path.GetExtension(path), StringResourceDecoder.Decrypt("", 62034)))
            {
                await GeoprocessingHelpers.DeleteFieldsAsync(
                    GeoprocessingHelpers.MakeDeleteFieldValues(path, new string[] { StringResourceDecoder.Decrypt("", 57982) }),
                    cancellationToken,
                    GPExecuteToolFlags.None);
            }
        }
    }
}
