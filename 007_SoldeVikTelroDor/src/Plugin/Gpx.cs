/*
 * Exposes a GPX file to ArcGIS as a plugin datasource whose tables each hold one feature type read
 * from the file. Open loads the dataset and builds table names from the file name and each feature
 * type, and OpenTable then creates each table on first request and caches it. Each table computes
 * and caches its extent from the points it reads and builds its field list once. Searches return a
 * filtered cursor over the dataset, or an empty cursor when a boolean setting reads false.
 */
using ArcGIS.Core.Data;
using ArcGIS.Core.Data.PluginDatastore;
using ArcGIS.Core.Geometry;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SoldeVik.TelroDor.Internal;
using Dataset = SoldeVik.TelroDor.Internal.Dataset;
using static SoldeVik.TelroDor.GPX.Conversion;

namespace SoldeVik.TelroDor.Plugin
{
	/// <summary>
	/// Datasource plugin for GPX.
	/// </summary>
	public class GpxPluginDatasourceTemplate : PluginDatasourceTemplate
	{
		/// <summary>
		/// Local path of the opened file; set only after the file is confirmed to exist.
		/// </summary>
		private string path;
		private Dataset dataset;
		/// <summary>
		/// Maps each table name to the feature type it serves; stays null until Open completes.
		/// </summary>
		private IDictionary<string, GpxFeatureType> featureTypeLookup;
		/// <summary>
		/// Holds the same keys as featureTypeLookup, each null until OpenTable first builds that
		/// table.
		/// </summary>
		private IDictionary<string, PluginTableTemplate> tables;

		/// <summary>
		/// Runs once per type and registers the plugin and the GpxLink configuration; any exception
		/// is caught, so registration failure does not stop the type from loading.
		/// </summary>
		static GpxPluginDatasourceTemplate()
		{
			try
			{
				PluginRegistry.Register(RegistrationInfo.Create());
				MessageLogger.Log(StringDecryptor.DecryptString("", 58865), Array.Empty<object>());
				ConfigRegistry.Instance.Register<GpxLink>(LinkRegistration.Create());
			}
			catch
			{
			}
		}

		public override void Open(Uri connectionPath)
		{
			MessageLogger.Log(StringDecryptor.DecryptString("", 63622), Array.Empty<object>());
			// When this setting reads false, Open returns without loading, leaving the lookups
			// null; the setting defaults to true when absent.
			if (!SettingsReader.ReadBool(SettingsSource.Load(), StringDecryptor.DecryptString("", 58897), true))
			{
				return;
			}
			var path = connectionPath.LocalPath;
			if (!File.Exists(path))
			{
				throw new FileNotFoundException(path);
			}
			this.path = path;
			dataset = ConfigRegistry.Instance.Load(this.path);

			var fileName = Path.GetFileName(this.path);
			// For file trip.gpx, a feature type ft becomes the key "trip.gpx_" followed by ft's
			// text, so names are unique per file and type.
			featureTypeLookup = dataset.ListFeatureTypes().ToDictionary(ft => $"{fileName}_{ft}", ft => ft);
			tables = featureTypeLookup.Keys.ToDictionary(k => k, k => (PluginTableTemplate)null);
		}

		public override void Close()
		{
			
		}

		public override PluginTableTemplate OpenTable(string name)
		{
			MessageLogger.Log(StringDecryptor.DecryptString("", 57579), Array.Empty<object>());
			if (!SettingsReader.ReadBool(SettingsSource.Load(), StringDecryptor.DecryptString("", 59757), true))
			{
				return null;
			}
			if (string.IsNullOrEmpty(name))
			{
				return null;
			}
			// Both lookups are null when Open returned early or was never called.
			if (featureTypeLookup == null || tables == null)
			{
				return null;
			}
			GpxFeatureType featureType = default;
			if (!featureTypeLookup.TryGetValue(name, out featureType))
			{
				return null;
			}
			// Builds the table only on first request and reuses the cached instance afterwards.
			if (tables[name] == null)
			{
				GpxPluginTableTemplate plugin = new(dataset, featureType, name);
				tables[name] = plugin;
			}
			return tables[name];
		}

		public override IReadOnlyList<string> GetTableNames()
		{
			return featureTypeLookup.Keys.ToArray();
		}

		public override bool IsQueryLanguageSupported()
		{
			return false;
		}
	}

	/// <summary>
	/// Table plugin for GPX.
	/// </summary>
	public class GpxPluginTableTemplate : PluginTableTemplate
	{
		private readonly Dataset dataset;
		private readonly GpxFeatureType featureType;
		private readonly string name;
		/// <summary>
		/// Cached on first GetExtent call and never refreshed.
		/// </summary>
		private Envelope extent;
		private List<PluginField> fields;

		public GpxPluginTableTemplate(Dataset dataset, GpxFeatureType featureType, string name)
		{
			this.dataset = dataset;
			this.name = name;
			this.featureType = featureType;
		}

		public override Envelope GetExtent()
		{
			if (extent != null)
			{
				return extent;
			}

			GpxFeatureType featureType = this.featureType;
			var pts = dataset.ReadPoints(featureType);
			// With no points, an empty envelope in the default spatial reference is cached instead
			// of bounds.
			if (!pts.Any()) 
			{
				extent = EnvelopeBuilderEx.CreateEnvelope(DefaultSpatialReference);
				return extent;
			}
			// CalculateBounds packs minimum and maximum longitude, latitude and elevation into
			// Top, Height, Left, Width, Right and Bottom, and the two coordinates below unpack
			// them back into X, Y and Z.
			var bbox = CalculateBounds(pts);
			var min = new Coordinate3D
			{
				Z = bbox.Right,
				X = bbox.Top,
				Y = bbox.Left
			};
			var max = new Coordinate3D
			{
				Z = bbox.Bottom,
				X = bbox.Height,
				Y = bbox.Width
			};
			extent = EnvelopeBuilderEx.CreateEnvelope(min, max, DefaultSpatialReference);
			return extent;
		}

		public override IReadOnlyList<PluginField> GetFields()
		{
			if (fields == null)
			{
				fields = new();

				// The OID and geometry fields always come first, ahead of the dataset's attribute
				// fields.
				fields.Add(new PluginField()
				{
					Name = "gpx_oid",
					AliasName = "gpx_oid",
					FieldType = FieldType.OID
				});

				PluginField shape = new PluginField()
				{
					Name = "shape",
					AliasName = "shape",
					FieldType = FieldType.Geometry
				};
				fields.Add(shape);

				bool indexed = false;

				foreach (var field in dataset.ListFields(featureType, indexed))
				{
					// The field's Path becomes the alias, and its value type is converted to the
					// ArcGIS field type.
					fields.Add(new PluginField()
					{
						Name = field.Name,
						AliasName = field.Path,
						FieldType = field.ValueType.ToEsri(),
						Length = field.Length
					});
				}
			}
			return fields;
		}

		public override string GetName() => name;

		public override GeometryType GetShapeType()
		{
			return featureType.ToEsri();
		}

		public override PluginCursorTemplate Search(QueryFilter queryFilter)
		{
			return this.CreateCursor(queryFilter);
		}

		public override PluginCursorTemplate Search(SpatialQueryFilter spatialQueryFilter)
		{
			return this.CreateCursor(spatialQueryFilter);
		}

		#region Private methods

		/// <summary> Get the bounds of the points. </summary>
		private static WindowBounds CalculateBounds(IEnumerable<GpxPoint> points)
		{
			double xMin = double.MaxValue, xMax = double.MinValue;
			double yMin = double.MaxValue, yMax = double.MinValue;
			double zMin = double.MaxValue, zMax = double.MinValue;
			foreach (var pt in points)
			{
				double x = pt.Longitude;
				if (x < xMin)
				{
					xMin = x;
				}
				if (x > xMax)
				{
					xMax = x;
				}
				double y = pt.Latitude;
				if (y < yMin)
				{
					yMin = y;
				}
				if (y > yMax)
				{
					yMax = y;
				}
				// A point without elevation counts as 0, so it can pull zMin or zMax toward zero.
				double z = pt.Elevation.GetValueOrDefault(0d);
				if (z < zMin)
				{
					zMin = z;
				}
				if (z > zMax)
				{
					zMax = z;
				}
			}
			return new WindowBounds
			{
				Top = xMin,
				Height = xMax,
				Left = yMin,
				Width = yMax,
				Right = zMin,
				Bottom = zMax
			};
		}

		private PluginCursorTemplate CreateCursor(QueryFilter queryFilter)
		{
			// When this setting reads false, searches return an empty cursor with the table's
			// fields instead of reading the dataset.
			if (!SettingsReader.ReadBool(SettingsSource.Load(), StringDecryptor.DecryptString("", 63433), true))
			{
				return new EmptyCursorTemplate(EmptyCursorSource.FromFields(fields));
			}
			return FilteredCursorFactory.Create(dataset, featureType, queryFilter, fields);
		}
		#endregion
	}
}
