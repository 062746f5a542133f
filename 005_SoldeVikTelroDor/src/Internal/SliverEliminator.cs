/*
 * Removes sliver parts from polygon features, or merges them into neighbouring parts.
 * BeforeProcess builds a ShapeFilter from the configured properties. In merge modes it then scans
 * the source twice: CollectSliverParts records each feature's sliver part indices and the features
 * whose outline is not empty, and FindMergeTargets picks the best intersecting neighbour part for
 * each sliver. The resulting map from target feature id to sliver parts goes to each
 * EliminationWorker, which writes the outline (unioned with its assigned slivers when merging) and
 * any unassigned slivers as separate features. DELETE and LABEL skip both scans, and the map stays
 * empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using SoldeVik.TelroDor.Core;

namespace SoldeVik.TelroDor.Internal
	{
	internal sealed class SliverEliminator : SplitFeatureCursor
		{
		#region Constants
		/// <summary>
		/// The memory check runs whenever an intersection or union counter lands on a multiple of
		/// this value.
		/// </summary>
		private const int MemoryCheckInterval = 250;
		#endregion

		#region Fields
		/// <summary>
		/// Running count of Intersection calls across all FindMergeTarget calls, used only to
		/// schedule the memory check.
		/// </summary>
		private int _intersectionCount;
		private readonly FeatureSource _source;
		private readonly Dictionary<ShapeFactorType, IGeometryMeasurer> _measurers;
		/// <summary>
		/// Key is the target's feature id and value is the sliver parts assigned to it. It starts
		/// empty, so DELETE and LABEL runs hand workers an empty map.
		/// </summary>
		private Dictionary<long, IReadOnlyList<PartKey>> _mergeTargets;
		/// <summary>
		/// Assigned in BeforeProcess, so a worker created before BeforeProcess runs would receive
		/// null.
		/// </summary>
		private ShapeFilter _shapeFilter;
		private SpatialReference _outputSpatialReference;
		private double? _minimumArea;
		private ShapeFactorType _shapeFactor;
		private double _thinnessThreshold;
		private double _circularityThreshold;
		private SliverModificationType _modificationType;
		private string _originFieldName;
		#endregion

		#region Constructors
		public SliverEliminator (FeatureSource source, bool sourceFiltered, QueryFilter queryFilter)
			: base (source, sourceFiltered, queryFilter, SplitMultipartMethod.SPLIT_INTO_COMPONENTS)
			{
			// Only THINNESS and CIRCULARITY have measurers, and BeforeProcess looks one up here by
			// ShapeFactor.
			_measurers = new Dictionary<ShapeFactorType, IGeometryMeasurer> {
				{ ShapeFactorType.THINNESS, new PowerCompactnessMetric() },
				{ ShapeFactorType.CIRCULARITY, new PolsbyPopperMetric() }
			};
			_mergeTargets = new Dictionary<long, IReadOnlyList<PartKey>>();
			_source = source;
			}
		#endregion

		#region Properties
		public SpatialReference OutputSpatialReference
			{
			get { return _outputSpatialReference; }
			set { _outputSpatialReference = value; }
			}

		public double? MinimumArea
			{
			get { return _minimumArea; }
			set { _minimumArea = value; }
			}

		public ShapeFactorType ShapeFactor
			{
			get { return _shapeFactor; }
			set { _shapeFactor = value; }
			}

		public double ThinnessThreshold
			{
			get { return _thinnessThreshold; }
			set { _thinnessThreshold = value; }
			}

		public double CircularityThreshold
			{
			get { return _circularityThreshold; }
			set { _circularityThreshold = value; }
			}

		public SliverModificationType ModificationType
			{
			get { return _modificationType; }
			set { _modificationType = value; }
			}

		public string OriginFieldName
			{
			get { return _originFieldName; }
			set { _originFieldName = value; }
			}
		#endregion

		#region Methods
		/// <remarks>
		/// Executed by background thread
		/// </remarks>
		protected override void BeforeProcess (ICancelTracker cancelTracker)
			{
			base.BeforeProcess(cancelTracker);

			// The properties are copied here, so changes made after processing starts have no
			// effect. THINNESS uses ThinnessThreshold and any other factor uses
			// CircularityThreshold.
			_shapeFilter = new ShapeFilter {
				ReferenceSystem = OutputSpatialReference,
				MinimumArea = MinimumArea,
				Metric = _measurers[ShapeFactor],
				MaxScore = ShapeFactor == ShapeFactorType.THINNESS ? ThinnessThreshold : CircularityThreshold
			};

			// These modes need no neighbour search, so _mergeTargets keeps the empty dictionary
			// from the constructor.
			if (ModificationType == SliverModificationType.DELETE)
				return;
			if (ModificationType == SliverModificationType.LABEL)
				return;

			IReadOnlyList<long> neighborOids;
			// The first pass finds sliver parts and candidate neighbours, and the second assigns a
			// target to each sliver part.
			var sliverParts = CollectSliverParts(cancelTracker, out neighborOids);
			_mergeTargets = FindMergeTargets(cancelTracker, sliverParts, neighborOids);
			}

		/// <summary>
		/// Every worker shares the same merge map and shape filter.
		/// </summary>
		protected override LayerProcessorBase.RowProcessor CreateItem (RowCursor sourceCursor) => new EliminationWorker(this, _source, _mergeTargets, _shapeFilter);

		/// <remarks>
		/// Executed by background thread
		/// </remarks>
		private Dictionary<long, IReadOnlyCollection<int>> CollectSliverParts (ICancelTracker cancelTracker, out IReadOnlyList<long> neighborOids)
			{
			// Features with no entries in PartsByIndex are left out, so each key has at least one
			// sliver index.
			var result = new Dictionary<long, IReadOnlyCollection<int>>();
			var oids = new List<long>();
			long total = 0;
			using (RowCursor cursor = OpenCursor(cancelTracker, out total))
				{
				int counter = 0;
				while (cursor.MoveNext())
					{
					var feature = (Feature)cursor.Current;
					long oid = feature.GetObjectID();
					// The message shows the number of rows finished before this one, and the
					// message after the loop shows the full count. For three rows it reads 0, 1, 2
					// and then 3.
					cancelTracker.SetMessage(string.Format(Tools.Properties.Resources.EliminateSlivers_CollectingSlivers, counter++, total));
					cancelTracker.ThrowIfCancellationRequested();
					SplitResult split = _shapeFilter.FilterParts((Polygon)feature.GetShape(), false);
					// A null split removes the feature from both the neighbour list and the sliver
					// map.
					if (split == null)
						continue;

					// Only features with a non-empty outline can receive slivers, so only they
					// restrict the neighbour query.
					if (!split.Outline.IsEmpty)
						oids.Add(oid);
					if (split.PartsByIndex != null && split.PartsByIndex.Any())
						result.Add(oid, split.PartsByIndex.Keys);
					}
				cancelTracker.SetMessage(string.Format(Tools.Properties.Resources.EliminateSlivers_CollectingSlivers, counter, total));
				cancelTracker.ThrowIfCancellationRequested();
				}

			neighborOids = oids;
			return result;
			}

		/// <remarks>
		/// Executed by background thread
		/// </remarks>
		private Dictionary<long, IReadOnlyList<PartKey>> FindMergeTargets (ICancelTracker cancelTracker, Dictionary<long, IReadOnlyCollection<int>> sliverParts, IReadOnlyList<long> neighborOids)
			{
			var result = new Dictionary<long, IReadOnlyList<PartKey>>();
			if (ModificationType == SliverModificationType.DELETE)
				return result;
			if (ModificationType == SliverModificationType.LABEL)
				return result;

			// With no candidate neighbours or no slivers there is nothing to pair, so no cursor is
			// opened.
			if (neighborOids.Count <= 0 || sliverParts.Count <= 0)
				return result;

			// sliverQuery reads only features that have slivers, and neighborQuery gets a new
			// spatial filter for each sliver part.
			var neighborQuery = new FeatureQuery { Source = _source };
			var sliverQuery = new FeatureQuery { Source = _source };
			sliverQuery.Filter = new QueryFilter { ObjectIDs = sliverParts.Keys.ToArray() };

			// This total of sliver parts across all features serves only as the progress
			// denominator.
			int partCount = sliverParts.SelectMany(p => p.Value).Count();
			long rowCount = 0;
			using (RowCursor sliverCursor = sliverQuery.OpenCursor(cancelTracker, out rowCount))
				{
				while (sliverCursor.MoveNext())
					{
					var feature = (Feature)sliverCursor.Current;
					long oid = feature.GetObjectID();
					// Indices recorded in the first pass are looked up in this split's
					// PartsByIndex, so the code expects both splits to number parts the same way.
					SplitResult split = _shapeFilter.FilterParts((Polygon)feature.GetShape(), true);
					if (split == null)
						continue;

					int counter = 0;
					foreach (int partIndex in sliverParts[oid])
						{
						cancelTracker.SetMessage(string.Format(Tools.Properties.Resources.EliminateSlivers_FindingNeighbors, counter++, partCount));
						cancelTracker.ThrowIfCancellationRequested();
						var sliver = new PartKey(oid, partIndex);
						Polygon sliverPolygon = split.PartsByIndex[partIndex];
						// Candidates must intersect the sliver part and be in the neighbour list.
						// The sliver's own feature can appear, and FindMergeTarget skips only the
						// sliver's own part.
						neighborQuery.Filter = new SpatialQueryFilter {
							SpatialRelationship = SpatialRelationship.Intersects,
							FilterGeometry = sliverPolygon,
							ObjectIDs = neighborOids
						};
						using (RowCursor neighborCursor = neighborQuery.OpenCursor(cancelTracker, out rowCount))
							{
							PartKey target = FindMergeTarget(sliver, sliverPolygon, neighborCursor);
							// A sliver with no acceptable neighbour gets no entry, so the worker
							// writes it as its own feature.
							if (target == null)
								continue;

							IReadOnlyList<PartKey> targets;
							// Only the target's feature id is kept, not its part index. The worker
							// therefore unions all of that feature's assigned slivers into its
							// outline.
							if (!result.TryGetValue(target.FeatureId, out targets))
								{
								targets = new List<PartKey>();
								result.Add(target.FeatureId, targets);
								}
							((List<PartKey>)targets).Add(sliver);
							}
						}
					cancelTracker.SetMessage(string.Format(Tools.Properties.Resources.EliminateSlivers_FindingNeighbors, counter, partCount));
					cancelTracker.ThrowIfCancellationRequested();
					}
				}
			return result;
			}

		/// <remarks>
		/// Executed by background thread
		/// </remarks>
		private PartKey FindMergeTarget (PartKey sliver, ArcGIS.Core.Geometry.Geometry sliverGeometry, RowCursor neighborCursor)
			{
			// Starting at MinValue lets the first scored candidate win, even with a score of 0.
			double bestScore = double.MinValue;
			PartKey result = null;
			while (neighborCursor.MoveNext())
				{
				var feature = (Feature)neighborCursor.Current;
				long oid = feature.GetObjectID();
				SplitResult split = _shapeFilter.FilterParts((Polygon)feature.GetShape(), true);
				if (split == null)
					continue;

				// The copy lets the outline be added under key -1 without changing
				// split.PartsByIndex.
				var parts = new Dictionary<int, Polygon>(split.PartsByIndex);
				if (!split.Outline.IsEmpty)
					parts.Add(-1, split.Outline);

				foreach (KeyValuePair<int, Polygon> entry in parts)
					{
					// Only the sliver part itself is skipped. Other parts of the same feature,
					// including its outline, remain candidates.
					if (sliver.FeatureId == oid && sliver.PartIndex == entry.Key)
						continue;

					Polygon part = entry.Value;
					if (part.IsEmpty || GeometryEngine.Instance.Disjoint(part, sliverGeometry))
						continue;

					// When the sliver is not a Polygon, sliverArea is null and the lifted
					// comparison is false, so no candidate is skipped for size. Otherwise a
					// candidate with area 5 is skipped for a sliver with area 8.
					double? sliverArea = sliverGeometry is Polygon sliverPolygon ? sliverPolygon.Area : (double?)null;
					if (part.Area < sliverArea)
						continue;

					// A shared boundary is tried first, then overlap, then point contact. Two
					// squares touching only at a corner give empty 1D and 2D results and a point.
					ArcGIS.Core.Geometry.Geometry intersection = GeometryEngine.Instance.Intersection(part, sliverGeometry, GeometryDimensionType.EsriGeometry1Dimension);
					_intersectionCount++;
					if (intersection.IsEmpty)
						{
						intersection = GeometryEngine.Instance.Intersection(part, sliverGeometry, GeometryDimensionType.EsriGeometry2Dimension);
						_intersectionCount++;
						if (intersection.IsEmpty)
							{
							intersection = GeometryEngine.Instance.Intersection(part, sliverGeometry, GeometryDimensionType.EsriGeometry0Dimension);
							_intersectionCount++;
							}
						}
					// Every MemoryCheckInterval-th count triggers a collection if managed memory
					// exceeds 512 MB.
					if (_intersectionCount % MemoryCheckInterval == 0)
						CollectGarbageAbove(512);

					double score = 0d;
					switch (ModificationType)
						{
						case SliverModificationType.MERGE_BY_AREA:
							// Area mode needs a non-empty Multipart intersection of positive
							// length, which rules out point contacts. It then scores by candidate
							// area, so the largest qualifying neighbour wins.
							if (intersection.IsEmpty)
								continue;
							var border = intersection as Multipart;
							if (border == null || border.Length < double.Epsilon)
								continue;
							score = part.Area;
							break;
						case SliverModificationType.MERGE_BY_LENGTH:
							// Length mode scores by shared length. A point-only contact scores 0
							// but can still win when no other candidate scores higher.
							var sharedBorder = intersection.IsEmpty ? null : intersection as Multipart;
							score = sharedBorder != null ? sharedBorder.Length : 0d;
							break;
						}
					// Equal scores replace the current best, so ties go to the later candidate.
					if (!(score < bestScore))
						{
						bestScore = score;
						result = new PartKey(oid, entry.Key);
						}
					}
				}
			return result;
			}

		/// <summary>
		/// Reads managed memory without forcing a collection and compares it in megabytes (1048576
		/// bytes each). Above the limit it collects, waits for finalizers, then collects again to
		/// reclaim objects those finalizers released. Any exception is swallowed so housekeeping
		/// never stops processing.
		/// </summary>
		private static void CollectGarbageAbove (long limitMegabytes)
			{
			try
				{
				if (GC.GetTotalMemory(false) / 1048576L > limitMegabytes)
					{
					GC.Collect();
					GC.WaitForPendingFinalizers();
					GC.Collect();
					}
				}
			catch
				{
				}
			}

		/// <summary>
		/// Identifies a polygon part by feature id and by its key in PartsByIndex, where -1 denotes
		/// the outline. The code compares instances through FeatureId and PartIndex, since the
		/// class defines no value equality.
		/// </summary>
		internal sealed class PartKey
			{
			private readonly long _featureId;
			private readonly int _partIndex;

			public PartKey (long featureId, int partIndex)
				{
				_featureId = featureId;
				_partIndex = partIndex;
				}

			public long FeatureId
				{
				get { return _featureId; }
				}

			public int PartIndex
				{
				get { return _partIndex; }
				}
			}

		/// <summary>
		/// One source row can yield several outputs. PreProcessRow queues the outline and the
		/// slivers to keep in _pendingParts, and each ShouldProcessRow call emits one entry until
		/// none remain.
		/// </summary>
		private sealed class EliminationWorker : SplitFeatureCursor.SplitRowCursor
			{
			private readonly SliverEliminator _owner;
			private readonly FeatureSource _source;
			private readonly ShapeFilter _shapeFilter;
			private readonly Dictionary<long, IReadOnlyList<PartKey>> _mergeTargets;
			/// <summary>
			/// The inverse of _mergeTargets gives, for each sliver feature id, the part indices
			/// merged into some target, which therefore must not be written on their own.
			/// </summary>
			private readonly Dictionary<long, int[]> _mergedPartsByFeature;
			private long _currentOid;
			private int _unionCount;
			/// <summary>
			/// An index of -1 means the field is absent, and the matching setter then writes
			/// nothing.
			/// </summary>
			private readonly int _originTypeFieldIndex = -1;
			private readonly int _areaFieldIndex = -1;
			private readonly int _lengthFieldIndex = -1;
			private readonly Dictionary<int, ArcGIS.Core.Geometry.Geometry> _pendingParts = new Dictionary<int, ArcGIS.Core.Geometry.Geometry>();
			/// <summary>
			/// Starting at -1 makes the first pre-increment display 0.
			/// </summary>
			private long _outputCount = -1L;

			public EliminationWorker (SliverEliminator owner, FeatureSource source, Dictionary<long, IReadOnlyList<PartKey>> mergeTargets, ShapeFilter shapeFilter)
					: base (owner)
				{
				_owner = owner;
				_mergeTargets = mergeTargets;
				_shapeFilter = shapeFilter;
				_source = source;

				using (FeatureClassDefinition definition = owner.FeatureClass.GetDefinition())
					{
					string originFieldName = owner.OriginFieldName;
					if (!string.IsNullOrEmpty(originFieldName))
						_originTypeFieldIndex = definition.FindField(originFieldName);
					// If the definition cannot report area or length fields, the indices stay at
					// -1 and WriteMeasures skips them.
					try
						{
						string lengthFieldName = definition.GetLengthField();
						if (!string.IsNullOrEmpty(lengthFieldName))
							_lengthFieldIndex = definition.FindField(lengthFieldName);
						string areaFieldName = definition.GetAreaField();
						if (!string.IsNullOrEmpty(areaFieldName))
							_areaFieldIndex = definition.FindField(areaFieldName);
						}
					catch
						{
						}
					_mergedPartsByFeature = _mergeTargets
						.SelectMany(m => m.Value)
						.GroupBy(p => p.FeatureId)
						.ToDictionary(g => g.Key, g => g.Select(p => p.PartIndex).ToArray());
					}
				}

			protected override string DoDescription (long originOid)
				{
				// Keeps the origin oid for the progress message in PreProcessRow.
				_currentOid = originOid;
				return base.DoDescription(originOid);
				}

			/// <remarks>
			/// Executed by background thread
			/// </remarks>
			protected override void PreProcessRow (Row row, ICancelTracker cancelTracker)
				{
				var feature = (Feature)row;
				long oid = feature.GetObjectID();
				// Drops whatever the previous row left queued.
				_pendingParts.Clear();
				SplitResult split = _shapeFilter.FilterParts((Polygon)feature.GetShape(), true);
				if (split == null)
					{
					// Nothing is queued, so ShouldProcessRow returns false at once and the row
					// produces no output.
					SetOriginType(EliminateSliversOriginType.Intact);
					return;
					}

				// The outline is always queued under -1, even when empty, and ShouldProcessRow
				// ignores empty entries.
				_pendingParts[-1] = split.Outline;
				// The row is marked Updated whenever parts were split off, even if they are later
				// deleted or merged elsewhere.
				SetOriginType(split.PartsByIndex.Count > 0 ? EliminateSliversOriginType.Updated : EliminateSliversOriginType.Intact);
				// In DELETE mode only the outline is queued, so sliver parts are dropped.
				if (_owner.ModificationType == SliverModificationType.DELETE)
					return;

				int[] mergedParts;
				_mergedPartsByFeature.TryGetValue(oid, out mergedParts);
				foreach (KeyValuePair<int, Polygon> entry in split.PartsByIndex)
					{
					// In LABEL mode the map is empty, so every sliver part is kept and later
					// written as its own feature labelled Sliver.
					if (mergedParts == null || !mergedParts.Contains(entry.Key))
						_pendingParts[entry.Key] = entry.Value;
					}
				cancelTracker.ThrowIfCancellationRequested();
				cancelTracker.SetMessage(string.Format(Tools.Properties.Resources.EliminateSlivers_WritingFeatures, ++_outputCount, _currentOid));
				}

			/// <remarks>
			/// Executed by background thread
			/// </remarks>
			protected override bool ShouldProcessRow (Row row, ICancelTracker cancelTracker)
				{
				// False ends output for this row once every remaining entry is empty.
				if (_pendingParts.All(p => p.Value.IsEmpty))
					return false;

				long oid = row.GetObjectID();
				KeyValuePair<int, ArcGIS.Core.Geometry.Geometry> next = _pendingParts.First(p => !p.Value.IsEmpty);
				int partIndex = next.Key;
				ArcGIS.Core.Geometry.Geometry geometry = next.Value;
				// A non-negative key is a sliver written alone. The outline keeps the origin type
				// set earlier, or gets Merged.
				if (partIndex >= 0)
					SetOriginType(EliminateSliversOriginType.Sliver);

				bool merging = _owner.ModificationType == SliverModificationType.MERGE_BY_AREA || _owner.ModificationType == SliverModificationType.MERGE_BY_LENGTH;
				// Only the outline absorbs slivers, and only in the two merge modes.
				if (merging && partIndex == -1)
					geometry = MergeSlivers(oid, geometry, cancelTracker);
				// Removing the entry makes the next call move on to the next part.
				_pendingParts.Remove(partIndex);

				SetShape(geometry);
				FillAttributes(_owner.ObjectIds, row);
				WriteMeasures(geometry);
				return true;
				}

			/// <remarks>
			/// Executed by background thread
			/// </remarks>
			private ArcGIS.Core.Geometry.Geometry MergeSlivers (long oid, ArcGIS.Core.Geometry.Geometry geometry, ICancelTracker cancelTracker)
				{
				// The outline is simplified first and returned unchanged when no slivers target
				// this feature.
				ArcGIS.Core.Geometry.Geometry result = GeometryEngine.Instance.SimplifyAsFeature(geometry, true);
				IReadOnlyList<PartKey> slivers;
				if (!_mergeTargets.TryGetValue(oid, out slivers) || slivers.Count <= 0)
					return result;

				var query = new FeatureQuery { Source = _source };
				// Several slivers can come from one feature, so ids are de-duplicated before
				// querying.
				query.Filter = new QueryFilter { ObjectIDs = slivers.Select(p => p.FeatureId).Distinct().ToArray() };
				long rowCount = 0;
				using (RowCursor cursor = query.OpenCursor(cancelTracker, out rowCount))
					{
					while (cursor.MoveNext())
						{
						var feature = (Feature)cursor.Current;
						long sliverOid = feature.GetObjectID();
						SplitResult split = _shapeFilter.FilterParts((Polygon)feature.GetShape(), true);
						if (split == null)
							continue;

						Dictionary<int, Polygon> parts = split.PartsByIndex;
						// Each assigned sliver is taken by its part index from a fresh split of
						// its source feature.
						foreach (Polygon sliver in slivers.Where(p => p.FeatureId == sliverOid).Select(p => parts[p.PartIndex]))
							{
							result = GeometryEngine.Instance.Union(result, GeometryEngine.Instance.SimplifyAsFeature(sliver, true));
							// Counts the simplify and the union. Because the step of 2 divides
							// 250, the check at 1024 MB runs every 125 slivers.
							_unionCount += 2;
							if (_unionCount % MemoryCheckInterval == 0)
								CollectGarbageAbove(1024);
							cancelTracker.ThrowIfCancellationRequested();
							}
						}
					}

				// Set once this feature has assigned slivers, even if the cursor returned no rows
				// to union.
				SetOriginType(EliminateSliversOriginType.Merged);
				return result;
				}

			private void SetOriginType (EliminateSliversOriginType originType)
				{
				// Without a configured or found origin field, nothing is written.
				if (_originTypeFieldIndex < 0)
					return;
				SetValue(_originTypeFieldIndex, originType.ToString());
				}

			private void WriteMeasures (ArcGIS.Core.Geometry.Geometry geometry)
				{
				var polygon = geometry as Polygon;
				// Non-polygon results get no area or length values.
				if (polygon == null)
					return;
				if (_areaFieldIndex >= 0)
					SetValue(_areaFieldIndex, polygon.Area);
				if (_lengthFieldIndex >= 0)
					SetValue(_lengthFieldIndex, polygon.Length);
				}
			}
		#endregion
		}
	}
