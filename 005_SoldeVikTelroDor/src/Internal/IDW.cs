/*
 * Builds a raster by inverse distance weighting from a point layer's numeric field, optionally
 * clipped to a mask polygon layer. InterpolationSettings carries the inputs.
 * IdwRasterProcessor.SetRasterProperties must run before ProcessRaster, because it alone sets the
 * extent and ignoreMask fields that ProcessRaster reads. SetRasterProperties sizes and places the
 * raster from the point extent, trimmed by the mask extent. ProcessRaster feeds the measured
 * points to a PointMeasureBuilder, copies each returned block into a pixel block, blanks cells
 * outside the mask's row spans and writes the block into the raster.
 */
namespace SoldeVik.TelroDor.Internal
{
   /// <summary>
   /// Plain settings bag with no validation, so null layers, an empty field name or a zero power
   /// reach IdwRasterProcessor unchanged.
   /// </summary>
   internal sealed class InterpolationSettings : RasterDatasetInfo
   {
      private FeatureSource pointLayer;
      /// <summary>
      /// Passed as the first GetExtent argument and as UseSelection on the point queries, so it
      /// decides whether only the selected points take part.
      /// </summary>
      private bool hasExtentFilter;
      private string valueFieldName;
      private FeatureSource maskLayer;
      /// <summary>
      /// Plays the same role for the mask layer that hasExtentFilter plays for the point layer.
      /// </summary>
      private bool useMask;
      /// <summary>
      /// Only IDW_LINEAR_INTERPOLATE and IDW_LINEAR_APPROXIMATE change the builder flags; any other
      /// value turns both linear options off.
      /// </summary>
      private SoldeVik.TelroDor.Enums.IDWAlgorithmType algorithm;
      private int power;

      public FeatureSource PointLayer
      {
         get
         {
            return this.pointLayer;
         }
         set
         {
            this.pointLayer = value;
         }
      }

      public bool HasExtentFilter
      {
         get
         {
            return this.hasExtentFilter;
         }
         set
         {
            this.hasExtentFilter = value;
         }
      }

      public string ValueFieldName
      {
         get
         {
            return this.valueFieldName;
         }
         set
         {
            this.valueFieldName = value;
         }
      }

      public FeatureSource MaskLayer
      {
         get
         {
            return this.maskLayer;
         }
         set
         {
            this.maskLayer = value;
         }
      }

      public bool UseMask
      {
         get
         {
            return this.useMask;
         }
         set
         {
            this.useMask = value;
         }
      }

      public SoldeVik.TelroDor.Enums.IDWAlgorithmType Algorithm
      {
         get
         {
            return this.algorithm;
         }
         set
         {
            this.algorithm = value;
         }
      }

      public int Power
      {
         get
         {
            return this.power;
         }
         set
         {
            this.power = value;
         }
      }
   }

   internal sealed class IdwRasterProcessor : RasterToolBase<InterpolationSettings>
   {
      /// <summary>
      /// Milliseconds; compared against TimeSpan.TotalMilliseconds in CheckCancellation.
      /// </summary>
      public const int CancelCheckInterval = 100;
      /// <summary>
      /// Starts as the point-layer extent and is narrowed to its intersection with the mask extent;
      /// ProcessRaster passes it to the builder as the interpolation extent.
      /// </summary>
      private ArcGIS.Core.Geometry.Envelope extent;
      /// <summary>
      /// Set when the projected mask extent is empty, so ProcessRaster then treats the run as
      /// unmasked.
      /// </summary>
      private bool ignoreMask;
      /// <summary>
      /// MinValue makes the first CheckCancellation call always reach the tracker.
      /// </summary>
      private System.DateTime lastCancelCheck = System.DateTime.MinValue;

      public IdwRasterProcessor(InterpolationSettings settings) : base(settings)
      {
      }

      /// <summary>
      /// Sizes and positions the raster; no pixels are written here.
      /// </summary>
      protected override void SetRasterProperties(ArcGIS.Core.Data.Raster.Raster raster, SoldeVik.TelroDor.Core.ICancelTracker cancelTracker, IToolMessages messages)
      {
         cancelTracker.ThrowIfCancellationRequested();
         FeatureSource pointLayer = this.Tool.PointLayer;
         ArcGIS.Core.Geometry.SpatialReference spatialReference = this.Tool.CoordinateSystem;
         ArcGIS.Core.Geometry.Envelope pointExtent = pointLayer.GetExtent(this.Tool.HasExtentFilter, null, false);
         // An empty point extent aborts before any grid size is computed.
         if (pointExtent == null || pointExtent.IsEmpty)
         {
            throw StaticInstanceHolder494.Create(InterpolationMessages.IDWTaskClippingPolyNotOverlap);
         }
         this.extent = pointExtent;
         // Taken from the unclipped extent first and replaced only when the mask intersection
         // yields an extent.
         ArcGIS.Core.Geometry.Coordinate2D lowerLeft = this.extent.GetCoord2D();
         cancelTracker.ThrowIfCancellationRequested();
         FeatureSource maskLayer = this.Tool.MaskLayer;
         if (maskLayer != null)
         {
            ArcGIS.Core.Geometry.Envelope maskExtent = maskLayer.GetExtent(this.Tool.UseMask, null, true);
            if (!ArcGIS.Core.Geometry.SpatialReference.AreEqual(maskExtent.SpatialReference, spatialReference, false))
            {
               // The mask extent is projected into the output coordinate system so the
               // intersection below compares like coordinates.
               maskExtent = (ArcGIS.Core.Geometry.Envelope)ArcGIS.Core.Geometry.GeometryEngine.Instance.Project(maskExtent, spatialReference);
            }
            if (maskExtent.IsEmpty)
            {
               this.ignoreMask = true;
            }
            else
            {
               FeatureQuery maskQuery = new FeatureQuery();
               maskQuery.Source = maskLayer;
               maskQuery.UseSelection = this.Tool.UseMask;
               ArcGIS.Core.Data.SpatialQueryFilter maskFilter = new ArcGIS.Core.Data.SpatialQueryFilter();
               maskFilter.FilterGeometry = this.extent;
               maskFilter.SpatialRelationship = ArcGIS.Core.Data.SpatialRelationship.Intersects;
               maskQuery.Filter = maskFilter;
               long maskCount = 0L;
               // The cursor is opened only for its count and is disposed at once. A mask with no
               // feature touching the point extent aborts the run.
               using (ArcGIS.Core.Data.RowCursor maskCursor = maskQuery.OpenCursor(cancelTracker, out maskCount))
               {
                  if (maskCount <= 0L)
                  {
                     throw StaticInstanceHolder322.CreateException(InterpolationMessages.NoFeatureFoundInTheMask);
                  }
               }
               // In this branch maskExtent is known to be non-empty, so the extent becomes the
               // intersection of the point and mask extents.
               this.extent = !maskExtent.IsEmpty ? this.extent.Intersection(maskExtent) : null;
               if (this.extent != null)
               {
                  lowerLeft = this.extent.GetCoord2D();
               }
            }
         }
         int columns;
         int rows;
         // Falls back to the point extent when the intersection is null or empty, keeping the grid
         // size defined.
         if (this.extent != null && !this.extent.IsEmpty)
         {
            System.TupleExtensions.Deconstruct<int, int>(StaticHolder2972.GetGridSize(this.extent.Width, this.extent.Height, this.Tool.CellSize, int.MaxValue), out columns, out rows);
         }
         else
         {
            System.TupleExtensions.Deconstruct<int, int>(StaticHolder2972.GetGridSize(pointExtent.Width, pointExtent.Height, this.Tool.CellSize, int.MaxValue), out columns, out rows);
         }
         raster.SetDimensions(columns, rows);
         // Keeps the dimensions just set and moves the raster so its lower-left corner sits at the
         // chosen coordinate.
         raster.SetExtent(raster.GetExtent().MoveLowerLeftTo(lowerLeft.X, lowerLeft.Y));
      }

      /// <summary>
      /// Fills the raster block by block. Points come from a cursor that the builder reads lazily,
      /// and mask clipping is done per row with precomputed column spans.
      /// </summary>
      protected override void ProcessRaster(ArcGIS.Core.Data.Raster.Raster raster, SoldeVik.TelroDor.Core.ICancelTracker cancelTracker, IToolMessages messages)
      {
         IdwRasterProcessor.ProcessingContext context = new IdwRasterProcessor.ProcessingContext();
         context.Owner = this;
         context.CancelTracker = cancelTracker;
         FeatureSource pointLayer = this.Tool.PointLayer;
         ArcGIS.Core.Geometry.SpatialReference spatialReference = this.Tool.CoordinateSystem;
         string valueFieldName = this.Tool.ValueFieldName;
         FeatureClassResolver2.Resolve(pointLayer);
         context.FieldIndex = pointLayer.FindField(valueFieldName);
         // A missing value field is rejected before any cursor is opened.
         if (context.FieldIndex < 0)
         {
            throw SingletonHolder2776.CreateArgumentException(InterpolationMessages.Error_FieldDoesNotExists, InterpolationMessages.Error_FieldDoesNotExists_Spatial);
         }
         int width = raster.GetWidth();
         int height = raster.GetHeight();
         // Only the first element of the no-data array is used. When there is none, masked cells
         // are marked through a no-data bit mask instead.
         System.Array noDataValues = raster.GetNoDataValue() as System.Array;
         object noDataValue = noDataValues == null ? null : noDataValues.GetValue(0);
         context.CancelTracker.ThrowIfCancellationRequested();
         FeatureQuery query = new FeatureQuery();
         query.Source = pointLayer;
         query.UseSelection = this.Tool.HasExtentFilter;
         // Recycling is off because each feature's MapPoint is kept in the tuple after the feature
         // is disposed in ExtractPointValue.
         query.Recycling = false;
         RasterRowCoverage.RowSpans coverage = null;
         FeatureSource maskLayer = this.Tool.MaskLayer;
         if (maskLayer != null && !this.ignoreMask)
         {
            context.CancelTracker.SetMessage(InterpolationMessages.ReadingMaskFeatures);
            ArcGIS.Core.Geometry.Geometry maskShape = GeometryExtensions.QueryGeometry(maskLayer, this.Tool.UseMask, null);
            if (!ArcGIS.Core.Geometry.SpatialReference.AreEqual(maskShape.SpatialReference, spatialReference, false))
            {
               maskShape = ArcGIS.Core.Geometry.GeometryEngine.Instance.Project(maskShape, spatialReference);
            }
            ArcGIS.Core.Data.SpatialQueryFilter maskFilter = new ArcGIS.Core.Data.SpatialQueryFilter();
            // The simplified mask shape becomes the spatial filter of the point query itself, so
            // the later value cursor returns only points inside the mask.
            maskFilter.FilterGeometry = GeometryExtensions5.SimplifyAsFeature<ArcGIS.Core.Geometry.Geometry>(maskShape, true);
            maskFilter.SpatialRelationship = ArcGIS.Core.Data.SpatialRelationship.Intersects;
            query.Filter = maskFilter;
            long pointsInMask = 0L;
            using (ArcGIS.Core.Data.RowCursor maskCursor = query.OpenCursor(context.CancelTracker, out pointsInMask))
            {
               // At least two points must lie inside the mask; zero and one raise separate
               // messages.
               if (pointsInMask <= 0L)
               {
                  throw StaticInstanceHolder322.CreateException(InterpolationMessages.NoFeatureFoundInTheMask);
               }
               if (pointsInMask == 1L)
               {
                  throw StaticInstanceHolder322.CreateException(InterpolationMessages.OneFeatureFoundInTheMask);
               }
            }
            // Per-raster-row column spans covered by the mask polygon; masked-out cells are found
            // from these below.
            coverage = new RasterRowCoverage(raster).BuildRowSpans((ArcGIS.Core.Geometry.Polygon)maskShape, context.CancelTracker);
         }
         context.CancelTracker.ThrowIfCancellationRequested();
         context.CancelTracker.SetMessage(string.Format(InterpolationMessages.InterpolatingDataset, ToolDatasetNameProvider.GetDatasetName(this.Tool)));
         SoldeVik.TelroDor.Enums.IDWAlgorithmType algorithm = this.Tool.Algorithm;
         bool allowInterpolation = algorithm == SoldeVik.TelroDor.Enums.IDWAlgorithmType.IDW_LINEAR_INTERPOLATE;
         // The non-short-circuit OR makes approximation allowed for both linear types, while
         // interpolation is allowed only for IDW_LINEAR_INTERPOLATE.
         bool allowApproximation = algorithm == SoldeVik.TelroDor.Enums.IDWAlgorithmType.IDW_LINEAR_APPROXIMATE | allowInterpolation;
         // Reuses the mask filter when there is one, so the mask restriction carries over to the
         // value cursor.
         ArcGIS.Core.Data.QueryFilter valueFilter = query.Filter ?? new ArcGIS.Core.Data.QueryFilter();
         valueFilter.WhereClause = string.Concat(valueFieldName, string.Empty);
         query.Filter = valueFilter;
         long pointCount = 0L;
         using (ArcGIS.Core.Data.RowCursor cursor = query.OpenCursor(context.CancelTracker, out pointCount))
         {
            if (pointCount < 2L)
            {
               throw StaticInstanceHolder322.CreateException(InterpolationMessages.NotEnoughPoints);
            }
            // The builder's progress callback goes to ContinueProcessing, which throttles
            // cancellation checks.
            using (PointMeasureBuilder builder = new PointMeasureBuilder(new ProgressCallbackOptional(context.ContinueProcessing)))
            {
               QueryOptions options = new QueryOptions
               {
                  PointCount = pointCount,
                  AllowLinearApproximation = allowApproximation,
                  AllowLinearInterpolation = allowInterpolation,
                  Extent = this.extent,
                  Power = this.Tool.Power,
                  Width = width,
                  Height = height
               };
               builder.AddRecord(options);
               // Empty point shapes are dropped, then each feature becomes a (point, value) pair.
               // The sequence is lazy, so features are read while AddMeasuredPoints enumerates it.
               System.Collections.Generic.IEnumerable<System.ValueTuple<ArcGIS.Core.Geometry.MapPoint, double>> points = System.Linq.Enumerable.Select<ArcGIS.Core.Data.Feature, System.ValueTuple<ArcGIS.Core.Geometry.MapPoint, double>>(
                  System.Linq.Enumerable.Where<ArcGIS.Core.Data.Feature>(cursor.AsFeatures(), new System.Func<ArcGIS.Core.Data.Feature, bool>((ArcGIS.Core.Data.Feature feature) =>
                  {
                     return !((ArcGIS.Core.Geometry.MapPoint)feature.GetShape()).IsEmpty;
                  })),
                  new System.Func<ArcGIS.Core.Data.Feature, System.ValueTuple<ArcGIS.Core.Geometry.MapPoint, double>>(context.ExtractPointValue));
               builder.AddMeasuredPoints(points);
               context.CancelTracker.ThrowIfCancellationRequested();
               context.CancelTracker.SetPosition(0L);
               long totalCells = width * height;
               long processedCells = 0L;
               RasterInfo block;
               // GetResult keeps returning blocks until it returns null, which ends the loop.
               while ((block = builder.GetResult()) != null)
               {
                  IdwRasterProcessor.PixelSegment segment = new IdwRasterProcessor.PixelSegment();
                  context.CancelTracker.ThrowIfCancellationRequested();
                  int blockRows = block.Height;
                  int blockColumns = block.Width;
                  ArcGIS.Core.Data.Raster.PixelBlock pixelBlock = raster.CreatePixelBlock(blockColumns, blockRows);
                  System.Array pixels = pixelBlock.GetPixelData(0, true);
                  segment.StartColumn = block.OffsetX;
                  segment.EndColumn = segment.StartColumn + blockColumns - 1;
                  // Block offsets count rows from the bottom, while raster.Write expects a top
                  // row. For example, height 100, OffsetY 0 and block height 20 give topRow 80.
                  int topRow = height - block.OffsetY - block.Height;
                  for (int row = 0; row < blockRows; row++)
                  {
                     context.CancelTracker.ThrowIfCancellationRequested();
                     for (int column = 0; column < blockColumns; column++)
                     {
                        // Block row 0 is the bottom row, so it is written to the last pixel row.
                        // The pixel array is indexed as column, then row.
                        pixels.SetValue((object)block.Values[row, column], column, blockRows - 1 - row);
                     }
                  }
                  if (coverage == null)
                  {
                     processedCells += blockColumns * blockRows;
                  }
                  else
                  {
                     System.Collections.BitArray noDataMask = null;
                     if (noDataValue == null)
                     {
                        // All bits start as true (valid), and only cells outside the mask are
                        // cleared. The index is pixelRow * blockColumns + column, row-major.
                        noDataMask = new System.Collections.BitArray(blockRows * blockColumns, true);
                     }
                     for (int row = 0; row < blockRows; row++)
                     {
                        context.CancelTracker.SetPosition((int)(100L * processedCells / totalCells));
                        context.CancelTracker.ThrowIfCancellationRequested();
                        // Maps the block row back to its raster row with the same bottom-up flip
                        // used when copying values.
                        System.Collections.Generic.IReadOnlyList<System.Tuple<int, int>> rowSpans = coverage.Spans[topRow + blockRows - 1 - row];
                        // Keeps only spans that can overlap this block's columns. It drops spans
                        // ending before StartColumn and stops at the first one starting after
                        // EndColumn. The predicates are cached on the segment and reused for every
                        // row of the block.
                        System.Collections.Generic.IEnumerator<System.Tuple<int, int>> spans = rowSpans == null ? null : System.Linq.Enumerable.TakeWhile<System.Tuple<int, int>>(
                           System.Linq.Enumerable.SkipWhile<System.Tuple<int, int>>(rowSpans, segment.SkipPredicate ?? (segment.SkipPredicate = new System.Func<System.Tuple<int, int>, bool>(segment.StartsBeforeRange))),
                           segment.TakePredicate ?? (segment.TakePredicate = new System.Func<System.Tuple<int, int>, bool>(segment.EndsWithinRange))).GetEnumerator();
                        try
                        {
                           if (spans != null)
                           {
                              spans.MoveNext();
                           }
                           System.Tuple<int, int> span = spans != null ? spans.Current : null;
                           for (int column = 0; column < blockColumns; column++)
                           {
                              int rasterColumn = segment.StartColumn + column;
                              System.Nullable<int> spanStart = span == null ? default(System.Nullable<int>) : new System.Nullable<int>(span.Item1);
                              // Nullable comparison: with no span left, spanStart is null, the
                              // test is false and every remaining cell is masked.
                              if (rasterColumn >= spanStart)
                              {
                                 // Spans are inclusive ranges. Jumping to Item2 lets the loop
                                 // increment skip past the covered run. For example, StartColumn
                                 // 10 with spans (5,12) and (20,25) keeps raster columns 10–12 and
                                 // 20–25 and masks 13–19 and 26 onward. A span ending past the
                                 // block end simply ends the loop.
                                 column = span.Item2 - segment.StartColumn;
                                 span = spans.MoveNext() ? spans.Current : null;
                              }
                              else
                              {
                                 int pixelRow = blockRows - 1 - row;
                                 if (noDataValue != null)
                                 {
                                    pixels.SetValue(noDataValue, column, pixelRow);
                                 }
                                 else
                                 {
                                    noDataMask.Set(pixelRow * blockColumns + column, false);
                                 }
                              }
                           }
                        }
                        finally
                        {
                           if (spans != null)
                           {
                              spans.Dispose();
                           }
                        }
                        processedCells += blockColumns;
                     }
                     if (noDataMask != null)
                     {
                        // The BitArray is cast to bools in index order, matching the row-major
                        // layout used when clearing bits.
                        pixelBlock.SetNoDataMask(0, System.Linq.Enumerable.ToArray<bool>(System.Linq.Enumerable.Cast<bool>(noDataMask)));
                     }
                  }
                  context.CancelTracker.SetPosition((int)(100L * processedCells / totalCells));
                  context.CancelTracker.ThrowIfCancellationRequested();
                  pixelBlock.SetPixelData(0, pixels);
                  // StartColumn is used as the x offset because block OffsetX is already a raster
                  // column.
                  raster.Write(segment.StartColumn, topRow, pixelBlock);
               }
            }
         }
      }

      /// <summary>
      /// Asks the tracker at most once per CancelCheckInterval, so frequent builder callbacks cost
      /// little. Cancellation surfaces as the tracker's exception.
      /// </summary>
      private void CheckCancellation(SoldeVik.TelroDor.Core.ICancelTracker cancelTracker)
      {
         System.TimeSpan elapsed = System.DateTime.Now - this.lastCancelCheck;
         if (elapsed.TotalMilliseconds < CancelCheckInterval)
         {
            return;
         }
         this.lastCancelCheck = System.DateTime.Now;
         cancelTracker.ThrowIfCancellationRequested();
      }

      /// <summary>
      /// Holds the state that the builder callback and the point projection delegate need: the
      /// owning processor, the tracker and the value field index.
      /// </summary>
      internal sealed class ProcessingContext
      {
         public IdwRasterProcessor Owner;
         public SoldeVik.TelroDor.Core.ICancelTracker CancelTracker;
         public int FieldIndex;

         public ProcessingContext()
         {
         }

         /// <summary>
         /// Always returns true; stopping happens only through the exception thrown by
         /// CheckCancellation.
         /// </summary>
         internal bool ContinueProcessing(int progress)
         {
            this.Owner.CheckCancellation(this.CancelTracker);
            return true;
         }

         /// <summary>
         /// Null and DBNull values become 0.0 and are not skipped. The feature is disposed even if
         /// the conversion throws, but its MapPoint is returned after disposal.
         /// </summary>
         internal System.ValueTuple<ArcGIS.Core.Geometry.MapPoint, double> ExtractPointValue(ArcGIS.Core.Data.Feature feature)
         {
            try
            {
               ArcGIS.Core.Geometry.MapPoint point = ((ArcGIS.Core.Geometry.MapPoint)feature.GetShape());
               object value = feature[this.FieldIndex];
               double measure;
               if (value != null && !System.Convert.IsDBNull(value))
               {
                  measure = System.Convert.ToDouble(value);
               }
               else
               {
                  measure = 0.0;
               }
               return new System.ValueTuple<ArcGIS.Core.Geometry.MapPoint, double>(point, measure);
            }
            finally
            {
               if (feature != null)
               {
                  feature.Dispose();
               }
            }
         }
      }

      /// <summary>
      /// One instance is made per output block. StartColumn and EndColumn are the block's inclusive
      /// raster column range, which the span predicates test against.
      /// </summary>
      internal sealed class PixelSegment
      {
         public int StartColumn;
         public int EndColumn;
         public System.Func<System.Tuple<int, int>, bool> SkipPredicate;
         public System.Func<System.Tuple<int, int>, bool> TakePredicate;

         public PixelSegment()
         {
         }

         /// <summary>
         /// Returns true for spans ending left of the block, which SkipWhile then drops.
         /// </summary>
         internal bool StartsBeforeRange(System.Tuple<int, int> span)
         {
            return span.Item2 < this.StartColumn;
         }

         /// <summary>
         /// TakeWhile stops at the first span whose start lies right of the block, which relies on
         /// spans being ordered by column.
         /// </summary>
         internal bool EndsWithinRange(System.Tuple<int, int> span)
         {
            return span.Item1 <= this.EndColumn;
         }
      }
   }
}
