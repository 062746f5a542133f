/*
 * Supplies per-feature-type field metadata for GPX layers: which attribute fields, extension
 * items, service field names and default fields apply to waypoints, routes, route points, tracks
 * and track points. Most lookups switch on GpxFeatureType and build a new array on every call.
 * GpxXmlHelpers.ParseFeature uses GetAttributes and GetFieldsForType, and CreateFeature calls
 * ParseFeature with no element to get just the field layout.
 */
using System.Collections.Generic;
using SoldeVik.GPX;

namespace SoldeVik.TelroDor.Internal
{
	internal static class GpxFeatureHelpers
	{
		/// <summary>
		/// Writes the source to a file only when it is a GpxDocument; any other IGpxSource, or
		/// null, is skipped with no error and nothing written.
		/// </summary>
		public static void ExportToPath(this IGpxSource source, string path)
		{
			GpxDocument document = source as GpxDocument;
			if (document != null)
			{
				document.ToDocument().Save(path);
			}
		}

		/// <summary>
		/// A null element makes ParseFeature stop after setting the type and the Standard and
		/// Extended attribute lists, so Extensions and LinkAttributes are not assigned here.
		/// </summary>
		public static GpxContext CreateFeature(GpxFeatureType featureLayerType)
		{
			return GpxXmlHelpers.ParseFeature(null, featureLayerType);
		}

		/// <summary>
		/// Returns the same eleven items that GetFieldsForType hands out across all feature types,
		/// in one array.
		/// </summary>
		public static ExtensionItemBase[] GetFieldDefinitions()
		{
			return new ExtensionItemBase[]
			{
				GpxExtensionItems.TrackPointItem1,
				GpxExtensionItems.TrackPointItem2,
				GpxExtensionItems.WayPointItem1,
				GpxExtensionItems.WayPointItem2,
				GpxExtensionItems.RouteItem1,
				GpxExtensionItems.RoutePointItem1,
				GpxExtensionItems.TrackItem1,
				GpxExtensionItems.TrackPointItem3,
				GpxExtensionItems.WayPointItem3,
				GpxExtensionItems.RouteItem2,
				GpxExtensionItems.TrackPointItem4
			};
		}

		/// <summary>
		/// Only route points and track points have service field names; waypoints and any other
		/// type yield an empty array.
		/// </summary>
		public static string[] GetServiceFieldNames(GpxFeatureType featureLayerType)
		{
			List<string> list = new();
			switch (featureLayerType)
			{
			case GpxFeatureType.WayPoint:
				break;
			case GpxFeatureType.RoutePoint:
				list.AddRange(GpxRoutePoint.ServiceFieldNames);
				break;
			case GpxFeatureType.TrackPoint:
				list.AddRange(GpxTrackPoint.ServiceFieldNames);
				break;
			}
			return list.ToArray();
		}

		/// <summary>
		/// Route points get one integer field and track points two, with names and aliases looked
		/// up by key; every other type returns an empty array.
		/// </summary>
		public static AttributeDescriptor[] GetDefaultFields(GpxFeatureType featureLayerType)
		{
			List<AttributeDescriptor> list = new List<AttributeDescriptor>();
			switch (featureLayerType)
			{
			case GpxFeatureType.WayPoint:
				break;
			case GpxFeatureType.RoutePoint:
				list.Add(new AttributeDescriptor(StringResourceDecoder.Decrypt("", 62166), StringResourceDecoder.Decrypt("", 58414), GpxGeometryKind.Integer));
				break;
			case GpxFeatureType.TrackPoint:
				list.Add(new AttributeDescriptor(StringResourceDecoder.Decrypt("", 58358), StringResourceDecoder.Decrypt("", 60790), GpxGeometryKind.Integer));
				list.Add(new AttributeDescriptor(StringResourceDecoder.Decrypt("", 58862), StringResourceDecoder.Decrypt("", 62810), GpxGeometryKind.Integer));
				break;
			}
			return list.ToArray();
		}

		/// <summary>
		/// Standard and Extended are checked separately, so both flags give both lists, Standard
		/// entries first. Point types share one layout and routes and tracks a smaller one:
		/// TrackPoint with Standard alone yields 6 entries, with both flags 17; Route with both
		/// yields 6. Other types give an empty array.
		/// </summary>
		public static LayerInfo[] GetAttributes(GpxFeatureType featureLayerType, GpxFlags attributesToInclude)
		{
			List<LayerInfo> list = new List<LayerInfo>();
			switch (featureLayerType)
			{
			case GpxFeatureType.WayPoint:
			case GpxFeatureType.RoutePoint:
			case GpxFeatureType.TrackPoint:
				if (attributesToInclude.HasFlag(GpxFlags.Standard))
				{
					list.AddRange(new LayerInfo[]
					{
						CreateLayerInfo(GpxFeatureBase.GpxFeatureNames.Name, 61020, 61020, GpxGeometryKind.String),
						CreateLayerInfo(GpxFeatureBase.GpxFeatureNames.Description, 62485, 60864, GpxGeometryKind.String),
						CreateLayerInfo(GpxFeatureBase.GpxFeatureNames.StyleName, 60167, 60167, GpxGeometryKind.String),
						CreateLayerInfo(GpxPointBase.GpxElementNames.SymbolElement, 57429, 61563, GpxGeometryKind.String),
						CreateLayerInfo(GpxPointBase.GpxElementNames.Time, 62364, 62364, GpxGeometryKind.DateTime),
						CreateLayerInfo(GpxPointBase.GpxElementNames.ElevationElement, 62908, 62908, GpxGeometryKind.Double)
					});
				}
				if (attributesToInclude.HasFlag(GpxFlags.Extended))
				{
					list.AddRange(new LayerInfo[]
					{
						CreateLayerInfo(GpxPointBase.GpxElementNames.GeoidHeightElement, 58262, 60010, GpxGeometryKind.Double),
						CreateLayerInfo(GpxPointBase.GpxElementNames.MagneticVariationElement, 58603, 62617, GpxGeometryKind.Double),
						CreateLayerInfo(GpxFeatureBase.GpxFeatureNames.IconName, 62595, 62595, GpxGeometryKind.String),
						CreateLayerInfo(GpxFeatureBase.GpxFeatureNames.Type, 60417, 60417, GpxGeometryKind.String),
						CreateLayerInfo(GpxPointBase.GpxElementNames.FixType, 59818, 58288, GpxGeometryKind.String),
						CreateLayerInfo(GpxPointBase.GpxElementNames.SatellitesElement, 60860, 59418, GpxGeometryKind.Integer),
						CreateLayerInfo(GpxPointBase.GpxElementNames.HdopElement, 58237, 62910, GpxGeometryKind.Double),
						CreateLayerInfo(GpxPointBase.GpxElementNames.VdopElement, 60728, 61292, GpxGeometryKind.Double),
						CreateLayerInfo(GpxPointBase.GpxElementNames.PdopElement, 57813, 57429, GpxGeometryKind.Double),
						CreateLayerInfo(GpxPointBase.GpxElementNames.AgeOfDgpsElement, 59037, 60553, GpxGeometryKind.Double),
						CreateLayerInfo(GpxPointBase.GpxElementNames.DgpsStationElement, 59830, 62377, GpxGeometryKind.Integer)
					});
				}
				break;
			// Routes and tracks get only feature-level fields; point elements such as time,
			// elevation or satellites are left out.
			case GpxFeatureType.Route:
			case GpxFeatureType.Track:
				if (attributesToInclude.HasFlag(GpxFlags.Standard))
				{
					list.AddRange(new LayerInfo[]
					{
						CreateLayerInfo(GpxFeatureBase.GpxFeatureNames.Name, 61020, 61020, GpxGeometryKind.String),
						CreateLayerInfo(GpxFeatureBase.GpxFeatureNames.Description, 62485, 60864, GpxGeometryKind.String),
						CreateLayerInfo(GpxFeatureBase.GpxFeatureNames.StyleName, 60167, 60167, GpxGeometryKind.String)
					});
				}
				if (attributesToInclude.HasFlag(GpxFlags.Extended))
				{
					list.AddRange(new LayerInfo[]
					{
						CreateLayerInfo(GpxFeatureBase.GpxFeatureNames.IconName, 62595, 62595, GpxGeometryKind.String),
						CreateLayerInfo(GalleryItem2.Constants.ValueAttributeName, 57782, 57782, GpxGeometryKind.String),
						CreateLayerInfo(GpxFeatureBase.GpxFeatureNames.Type, 60417, 60417, GpxGeometryKind.String)
					});
				}
				break;
			}
			return list.ToArray();
		}

		/// <summary>
		/// Pairs an element name with an AttributeDescriptor whose name and alias are looked up by
		/// key; equal keys give the same string for both.
		/// </summary>
		private static LayerInfo CreateLayerInfo(string elementName, int nameKey, int aliasKey, GpxGeometryKind kind)
		{
			LayerInfo info = new LayerInfo();
			info.Name = elementName;
			info.Field = new AttributeDescriptor(StringResourceDecoder.Decrypt("", nameKey), StringResourceDecoder.Decrypt("", aliasKey), kind);
			return info;
		}

		/// <summary>
		/// Gives 3 items for waypoints, 2 for routes, 1 each for route points and tracks, 4 for
		/// track points and an empty array otherwise; ParseFeature filters this list against a
		/// child element.
		/// </summary>
		public static ExtensionItemBase[] GetFieldsForType(GpxFeatureType featureLayerType)
		{
			ExtensionItemBase[] array;
			switch (featureLayerType)
			{
			case GpxFeatureType.WayPoint:
				array = new ExtensionItemBase[3]
				{
					GpxExtensionItems.WayPointItem1,
					GpxExtensionItems.WayPointItem2,
					GpxExtensionItems.WayPointItem3
				};
				break;
			case GpxFeatureType.Route:
				array = new ExtensionItemBase[2]
				{
					GpxExtensionItems.RouteItem1,
					GpxExtensionItems.RouteItem2
				};
				break;
			case GpxFeatureType.RoutePoint:
				array = new ExtensionItemBase[1] { GpxExtensionItems.RoutePointItem1 };
				break;
			case GpxFeatureType.Track:
				array = new ExtensionItemBase[1] { GpxExtensionItems.TrackItem1 };
				break;
			case GpxFeatureType.TrackPoint:
				array = new ExtensionItemBase[4]
				{
					GpxExtensionItems.TrackPointItem1,
					GpxExtensionItems.TrackPointItem2,
					GpxExtensionItems.TrackPointItem3,
					GpxExtensionItems.TrackPointItem4
				};
				break;
			default:
				array = new ExtensionItemBase[0];
				break;
			}
			return array;
		}
	}
}
