/*
 * Builds the per-feature-type layout of GPX features: integer property columns, basic and extended
 * attribute lists that pair an XML element name with a typed column, plain column names, and
 * candidate element templates. GpxXml.ParseFeature combines GetFeatureProperties, two
 * BuildFeatureAttributes calls (Basic, then Extended) and GetFeatureCategories into one
 * GpxWriteContext, so the lists here set the shape of every context it returns. Each method builds
 * new arrays and new templates on every call. A feature type that no switch case matches gets an
 * empty array rather than an exception.
 */
namespace SoldeVik.TelroDor.Internal;

using System.Collections.Generic;
using System.Linq;

internal static class FeatureHelpers {
	/// <summary>
	/// Only a GpxDocument is tagged, and the tag overwrites its metadata version. Any other Dataset
	/// subtype, and null (a type pattern never matches null), is left untouched without error.
	/// </summary>
	public static void TagFeature (this Dataset dataset, string tag) {
		switch (dataset) {
			case GpxDocument document: {
				document.Metadata.Version = tag;
				break;
			}
		}
	}

	// GpxFeatureType -> GpxWriteContext
	public static GpxWriteContext CreateFeature (GpxFeatureType featureType) {
		// Passing a null element makes ParseFeature return right after filling Fields,
		// BasicAttributes and ExtendedAttributes, so Templates and ChildAttributes are not set on
		// this context.
		return GpxXml.ParseFeature (null, featureType);
	}

	// Unit -> [ElementTemplate]
	public static ElementTemplate[] GetDefaultSymbols () {
		// Returns the same eleven template factories that GetFeatureCategories spreads across
		// waypoint (3), route (2), route point (1), track (1) and track point (4). Here they are
		// interleaved in a fixed order instead of grouped by type.
		return [
			ElementTemplates.CreateTrackPointTemplate1 (),
			ElementTemplates.CreateTrackPointTemplate2 (),
			ElementTemplates.CreateWayPointTemplate1 (),
			ElementTemplates.CreateWayPointTemplate2 (),
			ElementTemplates.CreateRouteTemplate1 (),
			ElementTemplates.CreateRoutePointTemplate (),
			ElementTemplates.CreateTrackTemplate (),
			ElementTemplates.CreateTrackPointTemplate3 (),
			ElementTemplates.CreateWayPointTemplate3 (),
			ElementTemplates.CreateRouteTemplate2 (),
			ElementTemplates.CreateTrackPointTemplate4 ()
		];
	}

	// GpxFeatureType -> [string]
	public static string[] GetFeatureColumns (GpxFeatureType featureType) {
		// Only route points and track points contribute names. Waypoints, routes and tracks get an
		// empty array. Copying through a list means callers can change the returned array without
		// touching the source name lists.
		List<string> columns = new List<string> ();
		switch (featureType) {
			case GpxFeatureType.RoutePoint: {
				columns.AddRange (RoutePointFeature.AttributeNames);
				break;
			}
			case GpxFeatureType.TrackPoint: {
				columns.AddRange (TrackPointFeature.AttributeNames);
				break;
			}
		}
		return columns.ToArray ();
	}

	/// <summary>
	/// These integer columns become GpxWriteContext.Fields: one for route points, two for track
	/// points, none for other types.
	/// </summary>
	public static ColumnSpec[] GetFeatureProperties (GpxFeatureType featureType) {
		List<ColumnSpec> properties = new List<ColumnSpec> ();
		switch (featureType) {
			case GpxFeatureType.RoutePoint: {
				properties.Add (new ColumnSpec (StringDecryptor.DecryptString ("", 61676), StringDecryptor.DecryptString ("", 59959), FieldKind.Integer));
				break;
			}
			case GpxFeatureType.TrackPoint: {
				properties.Add (new ColumnSpec (StringDecryptor.DecryptString ("", 57763), StringDecryptor.DecryptString ("", 63570), FieldKind.Integer));
				properties.Add (new ColumnSpec (StringDecryptor.DecryptString ("", 62140), StringDecryptor.DecryptString ("", 58771), FieldKind.Integer));
				break;
			}
		}
		return properties.ToArray ();
	}

	/// <summary>
	/// The two flags are tested independently. Basic together with Extended yields the basic
	/// entries followed by the extended ones, and neither flag yields an empty array. ParseFeature
	/// asks for each flag separately, so in a context they stay in two lists.
	/// </summary>
	public static ItemHolder[] BuildFeatureAttributes (GpxFeatureType featureType, FeatureFlags flags) {
		List<ItemHolder> items = new List<ItemHolder> ();
		switch (featureType) {
			case GpxFeatureType.WayPoint:
			case GpxFeatureType.RoutePoint:
			case GpxFeatureType.TrackPoint: {
				// The point basic set has six entries. The first three column specs match the
				// route/track basic set exactly, so shared columns line up across feature types.
				// Time is typed Date and elevation Double.
				if (flags.HasFlag (FeatureFlags.Basic)) {
					ItemHolder[] basic = 
						[
						new ItemHolder {
							ElementName = GpxElementBase.XmlNames.DefaultName,
							Column = new ColumnSpec (StringDecryptor.DecryptString ("", 57398), StringDecryptor.DecryptString ("", 57398), FieldKind.String)
						},
						new ItemHolder {
							ElementName = GpxElementBase.XmlNames.SecondaryName,
							Column = new ColumnSpec (StringDecryptor.DecryptString ("", 58882), StringDecryptor.DecryptString ("", 58733), FieldKind.String)
						},
						new ItemHolder {
							ElementName = GpxElementBase.XmlNames.TertiaryName,
							Column = new ColumnSpec (StringDecryptor.DecryptString ("", 60593), StringDecryptor.DecryptString ("", 60593), FieldKind.String)
						},
						new ItemHolder {
							ElementName = GpxPointBase.ElementNames.NameName,
							Column = new ColumnSpec (StringDecryptor.DecryptString ("", 63410), StringDecryptor.DecryptString ("", 61606), FieldKind.String)
						},
						new ItemHolder {
							ElementName = GpxPointBase.ElementNames.TimeName,
							Column = new ColumnSpec (StringDecryptor.DecryptString ("", 60305), StringDecryptor.DecryptString ("", 60305), FieldKind.Date)
						},
						new ItemHolder {
							ElementName = GpxPointBase.ElementNames.ElevationName,
							Column = new ColumnSpec (StringDecryptor.DecryptString ("", 63147), StringDecryptor.DecryptString ("", 63147), FieldKind.Double)
						}
						];
					items.AddRange (basic);
				}
				// The point extended set has eleven entries. Measurements are typed Double, while
				// the satellite count and station id are Integer.
				if (flags.HasFlag (FeatureFlags.Extended)) {
					ItemHolder[] extended = 
						[
						new ItemHolder {
							ElementName = GpxPointBase.ElementNames.MagneticVariationName,
							Column = new ColumnSpec (StringDecryptor.DecryptString ("", 60074), StringDecryptor.DecryptString ("", 61719), FieldKind.Double)
						},
						new ItemHolder {
							ElementName = GpxPointBase.ElementNames.GeoidHeightName,
							Column = new ColumnSpec (StringDecryptor.DecryptString ("", 63244), StringDecryptor.DecryptString ("", 63612), FieldKind.Double)
						},
						new ItemHolder {
							ElementName = GpxElementBase.XmlNames.QuaternaryName,
							Column = new ColumnSpec (StringDecryptor.DecryptString ("", 57797), StringDecryptor.DecryptString ("", 57797), FieldKind.String)
						},
						new ItemHolder {
							ElementName = GpxElementBase.XmlNames.QuinaryName,
							Column = new ColumnSpec (StringDecryptor.DecryptString ("", 59416), StringDecryptor.DecryptString ("", 59416), FieldKind.String)
						},
						new ItemHolder {
							ElementName = GpxPointBase.ElementNames.FixTypeName,
							Column = new ColumnSpec (StringDecryptor.DecryptString ("", 57755), StringDecryptor.DecryptString ("", 59842), FieldKind.String)
						},
						new ItemHolder {
							ElementName = GpxPointBase.ElementNames.SatellitesName,
							Column = new ColumnSpec (StringDecryptor.DecryptString ("", 61830), StringDecryptor.DecryptString ("", 57917), FieldKind.Integer)
						},
						new ItemHolder {
							ElementName = GpxPointBase.ElementNames.HdopName,
							Column = new ColumnSpec (StringDecryptor.DecryptString ("", 62655), StringDecryptor.DecryptString ("", 60920), FieldKind.Double)
						},
						new ItemHolder {
							ElementName = GpxPointBase.ElementNames.VdopName,
							Column = new ColumnSpec (StringDecryptor.DecryptString ("", 57723), StringDecryptor.DecryptString ("", 60928), FieldKind.Double)
						},
						new ItemHolder {
							ElementName = GpxPointBase.ElementNames.PdopName,
							Column = new ColumnSpec (StringDecryptor.DecryptString ("", 60146), StringDecryptor.DecryptString ("", 59529), FieldKind.Double)
						},
						new ItemHolder {
							ElementName = GpxPointBase.ElementNames.AgeOfDgpsDataName,
							Column = new ColumnSpec (StringDecryptor.DecryptString ("", 62363), StringDecryptor.DecryptString ("", 59288), FieldKind.Double)
						},
						new ItemHolder {
							ElementName = GpxPointBase.ElementNames.DgpsStationIdName,
							Column = new ColumnSpec (StringDecryptor.DecryptString ("", 61662), StringDecryptor.DecryptString ("", 58654), FieldKind.Integer)
						}
						];
					items.AddRange (extended);
				}
				break;
			}
			// Routes and tracks carry none of the point fields: three basic entries and three
			// extended ones. In the extended set, the ElementBase value attribute sits between the
			// quaternary and quinary entries.
			case GpxFeatureType.Route:
			case GpxFeatureType.Track: {
				if (flags.HasFlag (FeatureFlags.Basic)) {
					ItemHolder[] basic = 
						[
						new ItemHolder {
							ElementName = GpxElementBase.XmlNames.DefaultName,
							Column = new ColumnSpec (StringDecryptor.DecryptString ("", 57398), StringDecryptor.DecryptString ("", 57398), FieldKind.String)
						},
						new ItemHolder {
							ElementName = GpxElementBase.XmlNames.SecondaryName,
							Column = new ColumnSpec (StringDecryptor.DecryptString ("", 58882), StringDecryptor.DecryptString ("", 58733), FieldKind.String)
						},
						new ItemHolder {
							ElementName = GpxElementBase.XmlNames.TertiaryName,
							Column = new ColumnSpec (StringDecryptor.DecryptString ("", 60593), StringDecryptor.DecryptString ("", 60593), FieldKind.String)
						}
						];
					items.AddRange (basic);
				}
				if (flags.HasFlag (FeatureFlags.Extended)) {
					ItemHolder[] extended = 
						[
						new ItemHolder {
							ElementName = GpxElementBase.XmlNames.QuaternaryName,
							Column = new ColumnSpec (StringDecryptor.DecryptString ("", 57797), StringDecryptor.DecryptString ("", 57797), FieldKind.String)
						},
						new ItemHolder {
							ElementName = ElementBase.ElementNames.ValueAttributeName,
							Column = new ColumnSpec (StringDecryptor.DecryptString ("", 62873), StringDecryptor.DecryptString ("", 62873), FieldKind.String)
						},
						new ItemHolder {
							ElementName = GpxElementBase.XmlNames.QuinaryName,
							Column = new ColumnSpec (StringDecryptor.DecryptString ("", 59416), StringDecryptor.DecryptString ("", 59416), FieldKind.String)
						}
						];
					items.AddRange (extended);
				}
				break;
			}
		}
		return items.ToArray ();
	}

	// GpxFeatureType -> [ElementTemplate]
	public static ElementTemplate[] GetFeatureCategories (GpxFeatureType featureType) {
		switch (featureType) {
			case GpxFeatureType.WayPoint: {
				return [
					ElementTemplates.CreateWayPointTemplate1 ()
					, ElementTemplates.CreateWayPointTemplate2 ()
					, ElementTemplates.CreateWayPointTemplate3 ()
				];
			}
			case GpxFeatureType.Route: {
				return [
					ElementTemplates.CreateRouteTemplate1 ()
					, ElementTemplates.CreateRouteTemplate2 ()
				];
			}
			case GpxFeatureType.RoutePoint: {
				return [
					ElementTemplates.CreateRoutePointTemplate ()
				];
			}
			case GpxFeatureType.Track: {
				return [
					ElementTemplates.CreateTrackTemplate ()
				];
			}
			case GpxFeatureType.TrackPoint: {
				return [
					ElementTemplates.CreateTrackPointTemplate1 ()
					, ElementTemplates.CreateTrackPointTemplate2 ()
					, ElementTemplates.CreateTrackPointTemplate3 ()
					, ElementTemplates.CreateTrackPointTemplate4 ()
				];
			}
			default: {
				return [];
			}
		}
	}
}
