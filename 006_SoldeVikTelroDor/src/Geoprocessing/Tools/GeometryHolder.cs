/*
 * Base for holders of one geometry type: subclasses share a protected list, appending through
 * AddGeometry and emptying it through Reset.
 */
using System.Collections.Generic;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Geoprocessing.Tools;

public abstract class GeometryHolder<T> where T : Geometry
{
    protected List<T> _geometries = new List<T>();

    protected virtual void AddGeometry(T geometry)
    {
        _geometries.Add(geometry);
    }

    protected virtual void Reset()
    {
        _geometries.Clear();
    }
}
