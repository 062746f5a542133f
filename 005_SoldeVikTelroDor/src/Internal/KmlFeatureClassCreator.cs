/*
 * Sets up and fills a polygon feature class for KML/KMZ content. Two parameter classes carry the
 * template field list, the export options and some flags. ValidateAsync runs the base checks, adds
 * one extra field for each option that is turned on (all in a single Add Fields call), and then
 * stores every option field's index in the shared fieldIndexes object. ProcessAsync hands those
 * indexes, the templates and the options to a PreviewCursorSource and fills it inside one edit
 * operation. Because fieldIndexes is only filled in ValidateAsync, that method has to run before
 * ProcessAsync.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Core.Geoprocessing;
using ArcGIS.Desktop.Editing;
using SoldeVik.TelroDor.Core;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// TOOL PARAMETERS: Create a polygon feature class set up to receive KML/KMZ content
    /// </summary>
    internal sealed class KmlFeatureClassParameters : SourceProperties
    {
        /// <summary>
        /// Template field descriptions for the output. ValidateAsync maps each one to a FieldType
        /// to choose the type of the feature ID field.
        /// </summary>
        private FeatureSource[] outTemplateFieldInfos;
        public FeatureSource[] OutTemplateFieldInfos
        {
            get
            {
                return this.outTemplateFieldInfos;
            }
            set
            {
                this.outTemplateFieldInfos = value;
            }
        }

        private bool deleteIfExists;
        public bool DeleteIfExists
        {
            get
            {
                return this.deleteIfExists;
            }
            set
            {
                this.deleteIfExists = value;
            }
        }

        /// <summary>
        /// Export options that say which extra attribute fields to add and what their names are.
        /// </summary>
        private ExportOptions options;
        public ExportOptions Options
        {
            get
            {
                return this.options;
            }
            set
            {
                this.options = value;
            }
        }
    }

    /// <summary>
    /// TOOL: Create a polygon feature class set up to receive KML/KMZ content
    /// </summary>
    internal sealed class KmlFeatureClassCreator : FeatureImporter<KmlFeatureClassParameters>
    {
        /// <summary>
        /// Length given to the added name text field. It is the only added field whose length is
        /// set.
        /// </summary>
        private const int TextFieldLength = 254;

        /// <summary>
        /// Copy of the parameters' Options taken in the constructor. ValidateAsync reads this copy,
        /// while ProcessAsync passes this.Source.Options to the cursor source.
        /// </summary>
        private readonly ExportOptions options;

        /// <summary>
        /// Column indexes of the option fields, filled at the end of ValidateAsync and passed to
        /// the cursor source in ProcessAsync. One object is kept for the life of the tool.
        /// </summary>
        private readonly SentinelDefaults fieldIndexes = new SentinelDefaults();

        private bool shareFgdbForAllWork;
        public bool ShareFgdbForAllWork
        {
            get
            {
                return this.shareFgdbForAllWork;
            }
            set
            {
                this.shareFgdbForAllWork = value;
            }
        }

        /// <summary>
        /// Always returns false, so the base importer is told this tool does not need a spatial
        /// reference.
        /// </summary>
        public override bool RequiresSpatialReference
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// The base importer is fixed to polygon geometry. Parameters must not be null, because
        /// a.Options is read here.
        /// </summary>
        public KmlFeatureClassCreator(KmlFeatureClassParameters a) : base(GeometryType.Polygon, a)
        {
            this.options = a.Options;
        }

        /// <summary>
        /// Copies features from Source.Input into the output feature class and reports how many
        /// were written.
        /// </summary>
        protected override async Task ProcessAsync(ICancelTracker a)
        {
            FeatureClass featureClass = this.OutputFeatureClass;

            // The cursor source gets everything it needs to write rows: the target class, the
            // column indexes found during validation, the templates and the options.
            PreviewCursorSource cursorSource = new PreviewCursorSource(this.Source.Input, this.Source.Output);
            cursorSource.FeatureClass = featureClass;
            cursorSource.FieldIndexes = this.fieldIndexes;
            cursorSource.TemplateFieldInfos = this.Source.OutTemplateFieldInfos;
            cursorSource.Options = this.Source.Options;

            EditOperation operation = this.CreateEditOperation(StringResourceDecoder.Decrypt("", 62896));

            // Fill runs inside the edit callback, so every row it writes is part of the one edit
            // operation registered for featureClass.
            operation.Callback
            (
                context =>
                {
                    // Marks the feature class as changed within the edit context before rows are
                    // written, and again afterwards.
                    context.Invalidate(featureClass);

                    // Passes the cancel tracker through so a long fill can be stopped.
                    // ImportedCount is read only after the operation has finished.
                    cursorSource.Fill(a, null);

                    context.Invalidate(featureClass);
                },
                featureClass
            );

            // The count is reported only after the edit operation has been awaited and checked.
            await operation.ExecuteAsync().EnsureSucceeded(true);

            this.ReportImportedCount(cursorSource.ImportedCount);
        }

        /// <summary>
        /// After base validation, adds the optional attribute fields to the output and records
        /// their column indexes for ProcessAsync.
        /// </summary>
        protected override async Task ValidateAsync(ICancelTracker a)
        {
            await base.ValidateAsync(a);

            // Null when the tracker does not also implement ICancellationSource. In that case the
            // Add Fields call runs without a token.
            CancellationToken? cancellationToken =
                (a as ICancellationSource)
                ?.Token;

            // Fields are gathered first so they can all be created in one geoprocessing call.
            List<GeoprocessingHelpers.FieldDefinition> addFields =
                new List<GeoprocessingHelpers.FieldDefinition>();

            if (this.options.AddAreaField)
            {
                addFields.Add
                (
                    new GeoprocessingHelpers.FieldDefinition
                    (
                        this.options.AreaFieldName,
                        FieldType.Double,
                        null
                    )
                );
            }

            if (this.options.AddFeatureIdField)
            {
                // Chooses BigInteger when any template field maps to BigInteger, and Integer
                // otherwise. For example, templates of type Integer and BigInteger give a
                // BigInteger feature ID field, while templates of only String and Integer give
                // Integer.
                FieldType type =
                    this.Source.OutTemplateFieldInfos
                        .Select(FieldTypeSets.ToFieldType)
                        .Any(t => t == FieldType.BigInteger) ?
                        FieldType.BigInteger :
                        FieldType.Integer;

                addFields.Add
                (
                    new GeoprocessingHelpers.FieldDefinition
                    (
                        this.options.FeatureIdFieldName,
                        type,
                        null
                    )
                );
            }

            if (this.options.AddSourceIdField)
            {
                // Uses the input's object ID field type, so the copied source IDs keep the same
                // type as the IDs they came from.
                FieldType type = this.Source.Input.ObjectIdFieldType;

                addFields.Add
                (
                    new GeoprocessingHelpers.FieldDefinition
                    (
                        this.options.SourceIdFieldName,
                        type,
                        null
                    )
                );
            }

            if (this.options.AddNameField)
            {
                var field =
                    new GeoprocessingHelpers.FieldDefinition
                    (
                        this.options.NameFieldName,
                        FieldType.String,
                        null
                    );

                field.Length = TextFieldLength;

                addFields.Add(field);
            }

            if (this.options.AddLongitudeField)
            {
                addFields.Add
                (
                    new GeoprocessingHelpers.FieldDefinition
                    (
                        this.options.LongitudeFieldName,
                        FieldType.Double,
                        null
                    )
                );
            }

            if (this.options.AddLatitudeField)
            {
                addFields.Add
                (
                    new GeoprocessingHelpers.FieldDefinition
                    (
                        this.options.LatitudeFieldName,
                        FieldType.Double,
                        null
                    )
                );
            }

            if (this.options.AddAltitudeField)
            {
                addFields.Add
                (
                    new GeoprocessingHelpers.FieldDefinition
                    (
                        this.options.AltitudeFieldName,
                        FieldType.Double,
                        null
                    )
                );
            }

            if (this.options.AddHeadingField)
            {
                addFields.Add
                (
                    new GeoprocessingHelpers.FieldDefinition
                    (
                        this.options.HeadingFieldName,
                        FieldType.Double,
                        null
                    )
                );
            }

            if (this.options.AddTiltField)
            {
                addFields.Add
                (
                    new GeoprocessingHelpers.FieldDefinition
                    (
                        this.options.TiltFieldName,
                        FieldType.Double,
                        null
                    )
                );
            }

            if (this.options.AddRangeField)
            {
                addFields.Add
                (
                    new GeoprocessingHelpers.FieldDefinition
                    (
                        this.options.RangeFieldName,
                        FieldType.Double,
                        null
                    )
                );
            }

            // Altitude mode is stored as a small integer, while the other coordinate and view
            // values are doubles.
            if (this.options.AddAltitudeModeField)
            {
                addFields.Add
                (
                    new GeoprocessingHelpers.FieldDefinition
                    (
                        this.options.AltitudeModeFieldName,
                        FieldType.SmallInteger,
                        null
                    )
                );
            }

            // When no option is turned on, the geoprocessing tool is not run at all.
            if (addFields.Count > 0)
            {
                IGPResult result =
                    await GeoprocessingHelpers.AddFieldsAsync
                        (
                            this.OutputFeatureClass,
                            cancellationToken,
                            addFields.ToArray()
                        );

                // Checks the tool result under the Add Fields tool name, so a failed call is
                // handled before any lookup.
                GeoprocessingHelpers.CheckResult(result, GeoprocessingHelpers.ToolNames.AddFields);
            }

            FeatureClassDefinition featureClassDefinition =
                this.OutputFeatureClass
                    .GetDefinition();

            // Every option name is looked up, including ones whose field was not added. FindField
            // gives -1 for a name the class does not have, so a disabled option usually gets -1.
            // If a field with that name already existed, its real index is used instead.
            try
            {
                this.fieldIndexes.AreaFieldIndex = featureClassDefinition.FindField(this.options.AreaFieldName);
                this.fieldIndexes.FeatureIdFieldIndex = featureClassDefinition.FindField(this.options.FeatureIdFieldName);
                this.fieldIndexes.SourceIdFieldIndex = featureClassDefinition.FindField(this.options.SourceIdFieldName);
                this.fieldIndexes.NameFieldIndex = featureClassDefinition.FindField(this.options.NameFieldName);
                this.fieldIndexes.LongitudeFieldIndex = featureClassDefinition.FindField(this.options.LongitudeFieldName);
                this.fieldIndexes.LatitudeFieldIndex = featureClassDefinition.FindField(this.options.LatitudeFieldName);
                this.fieldIndexes.AltitudeFieldIndex = featureClassDefinition.FindField(this.options.AltitudeFieldName);
                this.fieldIndexes.HeadingFieldIndex = featureClassDefinition.FindField(this.options.HeadingFieldName);
                this.fieldIndexes.TiltFieldIndex = featureClassDefinition.FindField(this.options.TiltFieldName);
                this.fieldIndexes.RangeFieldIndex = featureClassDefinition.FindField(this.options.RangeFieldName);
                this.fieldIndexes.AltitudeModeFieldIndex = featureClassDefinition.FindField(this.options.AltitudeModeFieldName);
            }
            finally
            {
                // Runs in finally so the definition is released even if a lookup throws.
                featureClassDefinition?.Dispose();
            }
        }
    }

    /// <summary>
    /// TOOL PARAMETERS: Create a polygon feature class set up to receive KML/KMZ content
    /// </summary>
    internal sealed class KmlFeatureClassSelectionParameters : SelectionSourceBase
    {
        /// <summary>
        /// Template field descriptions, in the same role as in KmlFeatureClassParameters, for a
        /// selection-based source.
        /// </summary>
        private FeatureSource[] outTemplateFieldInfos;
        public FeatureSource[] OutTemplateFieldInfos
        {
            get
            {
                return this.outTemplateFieldInfos;
            }
            set
            {
                this.outTemplateFieldInfos = value;
            }
        }

        private bool shareFgdbForAllWork;
        public bool ShareFgdbForAllWork
        {
            get
            {
                return this.shareFgdbForAllWork;
            }
            set
            {
                this.shareFgdbForAllWork = value;
            }
        }

        /// <summary>
        /// Export options for the selection-based variant, with the same meaning as in
        /// KmlFeatureClassParameters.
        /// </summary>
        private ExportOptions options;
        public ExportOptions Options
        {
            get
            {
                return this.options;
            }
            set
            {
                this.options = value;
            }
        }
    }
}
