/*
 * Lets the user pick a field's geometry type from a fixed set of five choices. The delegates read
 * and write field.GeometryDef.GeometryType, so a GeometryDef must exist. Types is the default
 * collection view over EnumUIItem entries, each pairing a GeometryType with its localized resource
 * name. GetGeometryTypeDisplayName maps a single value back to the same resource strings.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Data;
using SoldeVik.TelroDor.Objects.Geometry;
using SoldeVik.TelroDor.Tools.ModifyTable;
using SoldeVik.TelroDor.UI.Common;

namespace SoldeVik.TelroDor.UI.ViewModels.ModifyTable
{
    public sealed class FieldGeometryTypeViewModel : FieldPropertyViewModel<GeometryType>
    {
        public FieldGeometryTypeViewModel(FieldDescriptorEx field)
            : base(field, FieldPropertyType.GeometryType)
        {
            getValue = () => field.GeometryDef.GeometryType;
            setValue = (value) => field.GeometryDef.GeometryType = value;

            // The choices appear in the order they are added: Polygon, Polyline, Point,
            // Multipoint, MultiPatch.
            var types = new List<EnumUIItem<GeometryType>>();
            types.Add(new EnumUIItem<GeometryType>(GeometryType.Polygon, SmartCatalog.Resources.ContentType_Polygon_DisplayName));
            types.Add(new EnumUIItem<GeometryType>(GeometryType.Polyline, SmartCatalog.Resources.ContentType_Polyline_DisplayName));
            types.Add(new EnumUIItem<GeometryType>(GeometryType.Point, SmartCatalog.Resources.ContentType_Point_DisplayName));
            types.Add(new EnumUIItem<GeometryType>(GeometryType.Multipoint, SmartCatalog.Resources.ContentType_Multipoint_DisplayName));
            types.Add(new EnumUIItem<GeometryType>(GeometryType.MultiPatch, SmartCatalog.Resources.ContentType_Multipatch_DisplayName));

            Types = CollectionViewSource.GetDefaultView(types);
        }

        public ICollectionView Types { get; }

        internal string GetGeometryTypeDisplayName(GeometryType geometryType)
        {
            // Covers the same five types as Types, so adding a type means updating both places;
            // e.g. Polyline returns ContentType_Polyline_DisplayName.
            switch (geometryType)
            {
                case GeometryType.Point:
                    return SmartCatalog.Resources.ContentType_Point_DisplayName;
                case GeometryType.Multipoint:
                    return SmartCatalog.Resources.ContentType_Multipoint_DisplayName;
                case GeometryType.Polyline:
                    return SmartCatalog.Resources.ContentType_Polyline_DisplayName;
                case GeometryType.Polygon:
                    return SmartCatalog.Resources.ContentType_Polygon_DisplayName;
                case GeometryType.MultiPatch:
                    return SmartCatalog.Resources.ContentType_Multipatch_DisplayName;
            }

            // Any other geometry type gets an empty name.
            return string.Empty;
        }
    }
}
