using System;
using System.Collections.Generic;
using ArcGIS.Core.Geometry;
using SoldeVik.TelroDor.Geoprocessing.Tools;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.Geoprocessing.Tools.DivideOverlappingAreas
{
	public class DivideOverlappingAreas
	{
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
		private long _oid;
		readonly EnvelopeBuilderEx _envBuilder = new EnvelopeBuilderEx();
		private List<(Polygon feature, long oid)> _polygonsIn = new List<(Polygon feature, long oid)>();
		#endregion

		public DivideOverlappingAreas(DivideOverlappingAreasProps props, IGPCancelTracker tracker)
		{
			_cancelTracker = tracker;
			_runner = new PolygonCursor(IsContinue);

			_spatialReference = SpatialReference.FromJson(props.SpatialReference, true);
			var opDataProps = new ExportOptions
			{
				SpatialReference = _spatialReference,
				FillInHoles = props.FillInHoles,
				HasM = props.HasM,
				HasZ = props.HasZ,
				Extent = EnvelopeBuilderEx.FromJson(props.Extent)
			};
			_runner.SetOperationData(opDataProps);
		}

		public void GetFeature(string json, long oid)
		{
			var feature = json.GeometryFromJson<Polygon>();
			if (feature == null)
				return;
			if (feature.IsEmpty)
			{ 
				feature = GeometryEngine.Instance.Buffer(feature, 0) as Polygon;
				feature = GeometryEngine.Instance.SimplifyAsFeature(feature, true) as Polygon;
			}
			_polygonsIn.Add((feature, oid));
		}

		public void GetFeature(byte[] wkb, long oid)
		{
			var feature = wkb.GeometryFromWkb<Polygon>(_spatialReference);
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
				_runner.SetInputFc(_polygonsIn);
			}
			catch (DataException e)
			{
				if (!Errors.TryGetValue((StatusCode)e.ErrorCode, out error))
					error = Errors[StatusCode.PolygonLayerUndefined];
				Error = error;
			}
		}

		public IEnumerable<byte[]> GetResultGeometries()
		{
			foreach (var f in _runner.GetResultFc())
			{
				var geometry = GeometryEngine.Instance.SimplifyAsFeature(f.feature, false) as Polygon;
				_oid = f.oid;
				yield return geometry.ToWkb();
			}
		}

		public long GetOid()
		{
			return _oid;
		}

		bool IsContinue(int i)
		{
			return !_cancelTracker.Cancel;
		}

		public void Finish()
		{
			_runner.Finish();
		}
	}
}
