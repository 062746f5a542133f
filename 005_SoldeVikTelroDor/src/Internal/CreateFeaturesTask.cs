/*
 * Imports features into a target feature class. The constructor reads layers, flags, a tolerance
 * and a unit from the parameters once and caches them in properties. ProcessAsync builds a
 * geometry from the primary layer, turns each object id into an item, and sets up a cursor over
 * the secondary layer with the target class, items, tolerance and unit. It then runs an edit
 * operation whose callback imports through that cursor between two invalidations of the target
 * class. CreateFeaturesParameters holds the layer, flag and distance options, creating a default
 * distance on first read.
 */
using System.Linq;
using System.Threading.Tasks;
using SoldeVik.TelroDor.Core;
using ArcGIS.Core.Geometry;
using ArcGIS.Core.Data;
using ArcGIS.Desktop.Editing;

namespace SoldeVik.TelroDor.Internal
{
   internal sealed class CreateFeaturesTask : FeatureImporter<CreateFeaturesParameters>
   {
      private string? label;
      private FeatureSource? primaryLayer;
      private bool isEnabled;
      private FeatureSource? secondaryLayer;
      private bool isSelectionOnly;
      private double tolerance;
      private Unit? distanceUnit;

      public CreateFeaturesTask(GeometryType geomType, CreateFeaturesParameters options)
          : base(geomType, options)
      {
         // Each value is read once, after the base constructor has run, so later changes to Source
         // are not seen unless these properties are reassigned.
         this.PrimaryLayer = SelfHolder4532.GetLayer(this.Source);
         this.IsEnabled = SelfHolder456.GetIsEnabled(this.Source);
         this.SecondaryLayer = SelfHolder0923.GetSecondaryLayer(this.Source);
         this.IsSelectionOnly = SelfHolder0973.GetSelectionOnly(this.Source);
         // Tolerance and DistanceUnit both come from the same options object of Source.
         this.Tolerance = AreaCalculator.GetValue(SelfHolder1013.GetOptions(this.Source));
         this.DistanceUnit = PerimeterCalculator.GetUnit(SelfHolder1013.GetOptions(this.Source));
      }

      public FeatureSource? PrimaryLayer
      {
         get
         {
            return this.primaryLayer;
         }
         set
         {
            this.primaryLayer = value;
         }
      }

      public bool IsEnabled
      {
         get
         {
            return this.isEnabled;
         }
         set
         {
            this.isEnabled = value;
         }
      }

      public FeatureSource? SecondaryLayer
      {
         get
         {
            return this.secondaryLayer;
         }
         set
         {
            this.secondaryLayer = value;
         }
      }

      public bool IsSelectionOnly
      {
         get
         {
            return this.isSelectionOnly;
         }
         set
         {
            this.isSelectionOnly = value;
         }
      }

      public string? Label
      {
         get
         {
            return this.label;
         }
         set
         {
            // A null label is stored as null without normalizing, and any other value is
            // normalized before it is stored.
            this.label = value == null ? null : SingletonHolder1506.Normalize(value);
         }
      }

      public double Tolerance
      {
         get
         {
            return this.tolerance;
         }
         set
         {
            this.tolerance = value;
         }
      }

      public Unit? DistanceUnit
      {
         get
         {
            return this.distanceUnit;
         }
         set
         {
            this.distanceUnit = value;
         }
      }

      protected override async Task ProcessAsync(ICancelTracker ct)
      {
         Geometry geometry = SelfHolder0993.CreateGeometry(this.PrimaryLayer, this.IsEnabled, null);
         // Makes one item per object id in the same order, and an empty ObjectIds gives an empty
         // array rather than null.
         FieldCapitalizationSettings[] items = this.ObjectIds.Select(id => SelfHolder4492.Create(id)).ToArray();

         GeometryBufferCursor cursor = SelfHolder1003.CreateCursor(this.SecondaryLayer, this.IsSelectionOnly, geometry, null);
         SelfHolder460.SetTargetClass(cursor, SelfHolder0943.GetFeatureClass(this));
         SelfHolder461.SetItems(cursor, items);
         SelfHolder1023.SetTolerance(cursor, this.Tolerance);
         // The unit is read again from Source instead of from DistanceUnit, so assigning
         // DistanceUnit after construction does not change the cursor, while Tolerance above does
         // follow its property.
         SelfHolder1033.SetUnit(cursor, PerimeterCalculator.GetUnit(SelfHolder1013.GetOptions(this.Source)));

         FeatureClass targetClass = SelfHolder0943.GetFeatureClass(this);

         EditOperation operation = SelfHolder1043.CreateEditOperation(this, StringResourceDecoder.Decrypt("", 60734));
         // The callback runs only when the operation is executed below, and the target class is
         // invalidated both before and after the import.
         SelfHolder465.Callback(operation, context =>
         {
            SelfHolder4502.Invalidate(context, targetClass);
            SelfHolder4512.Import(cursor, ct, null);
            SelfHolder4502.Invalidate(context, targetClass);
         }, targetClass);
         // The method finishes only after the awaited execution of the operation completes.
         await SelfHolder467.WithContext(SelfHolder466.Execute(operation), true);
      }
   }

   internal sealed class CreateFeaturesParameters : SourceProperties
   {
      private FeatureSource? layer;
      private bool isEnabled;
      private Distance? options;

      public FeatureSource? Layer
      {
         get
         {
            return this.layer;
         }
         set
         {
            this.layer = value;
         }
      }

      public bool IsEnabled
      {
         get
         {
            return this.isEnabled;
         }
         set
         {
            this.isEnabled = value;
         }
      }

      public Distance Options
      {
         get
         {
            // The default is created on the first read and cached, so this getter never returns
            // null.
            return this.options ?? (this.options = SingletonHolder04411.CreateDefault());
         }
         set
         {
            // An equal value leaves the stored instance in place, and only a different one
            // replaces it.
            if (!InstanceHolder2547.AreEqual(this.options, value))
            {
               this.options = value;
            }
         }
      }
   }
}
