/*
 * Gathers input polygons with their object IDs from JSON or WKB. Process writes them all through a
 * PolygonCursor, and GetResultGeometries reads the resulting polygons back as WKB. Calls go in
 * this order: the constructor, GetFeature for each input, Process, then GetResultGeometries with
 * GetOid read for each item, and finally Finish to dispose the cursor. A DataException raised
 * while writing is turned into a message in Error instead of being rethrown.
 */
using System;
using System.Collections.Generic;
using ArcGIS.Core.Geometry;
using SoldeVik.TelroDor.Geoprocessing.Tools;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.Geoprocessing.Tools.DivideOverlappingAreas
{
	public class DivideOverlappingAreas
	{
		/// <summary>
		/// Maps cursor status codes to the messages that Process stores in Error.
		/// </summary>
		private static readonly Dictionary<StatusCode, string> Errors = new Dictionary<StatusCode, string>
		{
			{StatusCode.PolygonLayerUndefined, "Polygon layer undefined"},
			{StatusCode.FieldSettingsUndefined, "Field settings are undefined"},
			{StatusCode.ConnectionNotAllowed, "IgpConnection not allowed"},
			{StatusCode.FieldValueUndefined, "Field value undefined"},
			{StatusCode.UserAborted, "User aborted process"},
			{StatusCode.ComError, "COM exception: {0}"},
			{StatusCode.WkbError, "wkb error: {0}"},
			{StatusCode.ExistingLayer, "Existing layer"},
			{StatusCode.Undefined, ""},
			{StatusCode.Cancel, "Cancel"},
		};

		#region fields
		private readonly PolygonCursor _runner;
		protected SpatialReference _spatialReference;
		private readonly IGPCancelTracker _cancelTracker;
		public string Error;
		/// <summary>
		/// Holds the object ID of the polygon most recently yielded by GetResultGeometries.
		/// </summary>
		private long _oid;
		readonly EnvelopeBuilderEx _envBuilder = new EnvelopeBuilderEx();
		private List<(Polygon feature, long oid)> _polygonsIn = new List<(Polygon feature, long oid)>();
		#endregion

		public DivideOverlappingAreas(DivideOverlappingAreasProps props, IGPCancelTracker tracker)
		{
			_cancelTracker = tracker;
			// IsContinue is handed to the notifier and returns false once the tracker reports
			// cancellation.
			_runner = new PolygonCursor(new ProgressNotifier(IsContinue));

			_spatialReference = SpatialReferenceParser.ParseSpatialReference(props.SpatialReference, true);
			var opDataProps = new ExportOptions
			{
				SpatialReference = _spatialReference,
				PreserveHoles = props.FillInHoles,
				IncludeM = props.HasM,
				IncludeZ = props.HasZ,
				Extent = EnvelopeBuilderEx.FromJson(props.Extent)
			};
			_runner.Open(opDataProps);
		}

		public void GetFeature(string json, long oid)
		{
			var feature = GeometryJsonExtensions.FromJson<Polygon>(json);
			if (feature == null)
				return;
			// Null parses are dropped, and empty polygons go through a zero-distance buffer and
			// simplification before they are stored.
			if (feature.IsEmpty)
			{ 
				feature = GeometryEngine.Instance.Buffer(feature, 0) as Polygon;
				feature = GeometryEngine.Instance.SimplifyAsFeature(feature, true) as Polygon;
			}
			_polygonsIn.Add((feature, oid));
		}

		public void GetFeature(byte[] wkb, long oid)
		{
			// WKB does not carry a spatial reference, so the one parsed from the props is applied.
			var feature = GeometryWkbExtensions.FromWkb<Polygon>(wkb, _spatialReference);
			if (feature == null)
				return;
			if (feature.IsEmpty)
			{
				feature = GeometryEngine.Instance.Buffer(feature, 0) as Polygon;
				feature = GeometryEngine.Instance.SimplifyAsFeature(feature, true) as Polygon;
			}
			_polygonsIn.Add((feature, oid));
		}

		public void Process()
		{
			string error;
			try
			{
				_runner.WritePolygons(_polygonsIn);
			}
			catch (DataException e)
			{
				// Codes not found in the table fall back to the PolygonLayerUndefined message.
				if (!Errors.TryGetValue((StatusCode)e.ErrorCode, out error))
					error = Errors[StatusCode.PolygonLayerUndefined];
				Error = error;
			}
		}

		public IEnumerable<byte[]> GetResultGeometries()
		{
			// Iteration is lazy: _oid is set just before each yield, so GetOid must be read while
			// that item is current.
			foreach (var f in _runner.ReadPolygons())
			{
				var geometry = GeometryEngine.Instance.SimplifyAsFeature(f.Polygon, false) as Polygon;
				_oid = f.OBJECTID;
				yield return geometry.ToWkb();
			}
		}

		public long GetOid()
		{
			return _oid;
		}

		bool IsContinue(int i)
		{
			return !_cancelTracker.IsCanceled();
		}

		/// <summary>
		/// GetResultGeometries reads from the cursor lazily, so call this only after the results
		/// are fully consumed.
		/// </summary>
		public void Finish()
		{
			_runner.Dispose();
		}
	}
}
