/*
 * Configures a SliverEliminator from polygon importer options and runs it inside one edit
 * operation on the feature class. SliverOptions carries the settings. ValidateAsync may resolve a
 * string origin field name and add that field. ProcessAsync then copies the options onto the
 * eliminator and executes it. The resolved name passes between these two methods through a private
 * field.
 */
using System.Threading.Tasks;
using ArcGIS.Core.Geometry;
using SoldeVik.Core.Data.Fields;
using SoldeVik.TelroDor.Core;

namespace SoldeVik.TelroDor.Internal;

internal sealed class SliverOptions : SourceProperties
{
   public bool PreserveOriginal { get; set; }
   public string OriginFieldName { get; set; }
   public SpatialReference OutputSpatialReference { get; set; }
   public double? Tolerance { get; set; }
   public ShapeFactorType ShapeFactor { get; set; }
   public double SnapDistance { get; set; }
   public double MinimumWidth { get; set; }
   public SliverModificationType ModificationType { get; set; }
}

internal sealed class SliverOperation : FeatureImporter<SliverOptions>
{
   /// <summary>
   /// Only ValidateAsync sets this, and only when PreserveOriginal is on and a field name was
   /// given. Otherwise it stays null, so the eliminator receives no origin field.
   /// </summary>
   private string _originFieldName;

   public SliverOperation(SliverOptions options) : base(GeometryType.Polygon, options) { }

   /// <summary>Whether the input's table could be opened; the run stops where it couldn't.</summary>
   public bool HasValidInput { get; set; } = true;

   /// <summary>
   /// When HasValidInput is false, the run is skipped.
   /// </summary>
   protected override bool ShouldRun(ICancelTracker cancelTracker) => HasValidInput;

   protected override async Task ProcessAsync(ICancelTracker cancelTracker)
   {
      var eliminator = new SliverEliminator(Source.FeatureSource, Source.UseSelection, null)
      {
         FeatureClass = FeatureClass,
         ObjectIds = ObjectIds,
         OutputSpatialReference = Source.OutputSpatialReference,
         MinimumArea = Source.Tolerance,
         ShapeFactor = Source.ShapeFactor,
         ThinnessThreshold = Source.SnapDistance,
         CircularityThreshold = Source.SnapDistance,
         ModificationType = Source.ModificationType,
         OriginFieldName = Source.PreserveOriginal ? _originFieldName : null
      };

      var op = CreateEditOperation("configure layer");
      // The eliminator runs in the operation's callback against FeatureClass, and the awaited
      // result is checked through EnsureSucceeded(true).
      op.Callback(context => eliminator.Execute(cancelTracker, null), FeatureClass);
      await op.ExecuteAsync().EnsureSucceeded(true);
   }

   protected override async Task ValidateAsync(ICancelTracker cancelTracker)
   {
      await base.ValidateAsync(cancelTracker);

      // If either check returns early, no field is added and _originFieldName keeps its previous
      // value.
      if (!Source.PreserveOriginal)
         return;

      var fieldName = Source.OriginFieldName;
      if (string.IsNullOrEmpty(fieldName))
         return;

      // The helper is given the existing fields and OutputName, so the stored name can differ from
      // the requested one. ProcessAsync uses this resolved name.
      _originFieldName = LayerSourceHelpers.GetValidFieldName(fieldName, ArcGIS.Core.Data.FieldType.String, FeatureClass.GetDefinition().GetFields(), OutputName);

      var field = new FieldDescriptor
      {
         Name = fieldName,
         Type = SoldeVik.TelroDor.Objects.Data.FieldType.String
      };
      await AddField(OutputName, FeatureClass, field);
   }
}
