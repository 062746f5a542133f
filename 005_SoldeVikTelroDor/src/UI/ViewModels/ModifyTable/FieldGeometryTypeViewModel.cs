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
            getValue = () => field.GetGeometryDescriptor().GetGeometryType();
            setValue = (value) => field.GetGeometryDescriptor().SetGeometryType(value);

            var types = new List<EnumUIItem<GeometryType>>();
            types.Add(EnumUIItem<GeometryType>.Wrap(GeometryType.Polygon, Properties.Resources.GeometryTypePolygon));
            types.Add(EnumUIItem<GeometryType>.Wrap(GeometryType.Polyline, Properties.Resources.GeometryTypePolyline));
            types.Add(EnumUIItem<GeometryType>.Wrap(GeometryType.Point, Properties.Resources.GeometryTypePoint));
            types.Add(EnumUIItem<GeometryType>.Wrap(GeometryType.Multipoint, Properties.Resources.GeometryTypeMultipoint));
            types.Add(EnumUIItem<GeometryType>.Wrap(GeometryType.MultiPatch, Properties.Resources.GeometryTypeMultipatch));

            Types = CollectionViewSource.GetDefaultView(types);
        }

        public ICollectionView Types { get; }

        internal string GetGeometryTypeDisplayName(GeometryType geometryType)
        {
            switch (geometryType)
            {
                case GeometryType.Point:
                    return Properties.Resources.GeometryTypePoint;
                case GeometryType.Multipoint:
                    return Properties.Resources.GeometryTypeMultipoint;
                case GeometryType.Polyline:
                    return Properties.Resources.GeometryTypePolyline;
                case GeometryType.Polygon:
                    return Properties.Resources.GeometryTypePolygon;
                case GeometryType.MultiPatch:
                    return Properties.Resources.GeometryTypeMultipatch;
            }

            return string.Empty;
        }
    }
}
