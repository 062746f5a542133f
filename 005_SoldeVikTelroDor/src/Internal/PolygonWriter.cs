/*
 * Runs an AlignmentJob over polygons. The constructor creates the job with the progress callback.
 * WriteSettings stores the settings and applies options and an extent derived from them to the
 * job. WritePolygons pairs each polygon, converted to Polyline2, with its id and hands the records
 * to the job. EnumeratePolygons reads the job's records back as ArcGIS polygons with the same ids.
 * WriteSettings has to run before EnumeratePolygons, since _settings stays null until then.
 */
using ArcGIS.Core.Geometry;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SoldeVik.TelroDor.Internal;

internal sealed class PolygonWriter : IDisposable
{
    private readonly AlignmentJob _job;

    private ExportOptions4 _settings = null!;

    private bool _disposed;

    public PolygonWriter(ProgressCallbackOptional progress)
    {
        _job = SingletonHolder3334.ffki(progress);
    }

    public void WriteSettings(ExportOptions4 settings)
    {
        _settings = settings;
        AlignmentJob job = _job;
        // Builds fresh options from the settings and sets them on the job before the extent is
        // given.
        AlignmentOptions2 options = SingletonHolder3344.ffkk();
        SingletonHolder3364.ffko(options, SingletonHolder3354.ffkm(settings));
        SingletonHolder3374.ffkq(job, options);
        Envelope3 extent = SingletonHolder91.fers(SingletonHolder3384.ffks(settings));
        SingletonHolder3394.ffku(_job, extent);
    }

    public void WritePolygons(IEnumerable<(ArcGIS.Core.Geometry.Polygon, long)> shapes)
    {
        // The id in Item2 travels with each record, so results can be matched back to their input.
        IEnumerable<GeometryRecord<Polyline2>> records = shapes.Select(((ArcGIS.Core.Geometry.Polygon, long) shape) => SingletonHolder3454.fflg(SingletonHolder90.ferq(shape.Item1), shape.Item2));
        SingletonHolder3404.ffkw(_job, records);
        SingletonHolder3414.ffky(_job);
    }

    /// <summary>
    /// As an iterator, nothing runs until enumeration starts; flags and spatial reference are read
    /// then and reused for every record.
    /// </summary>
    public IEnumerable<(ArcGIS.Core.Geometry.Polygon Polygon, long Id)> EnumeratePolygons()
    {
        // Flags start at None and gain a bit only when the settings check succeeds; for example, Z
        // true and M false yields HasZ alone.
        AttributeFlags flags = AttributeFlags.None;
        if (SingletonHolder3474.fflk(_settings))
        {
            flags |= AttributeFlags.HasZ;
        }
        if (SingletonHolder3484.fflm(_settings))
        {
            flags |= AttributeFlags.HasM;
        }
        SpatialReference spatialReference = SingletonHolder1724.fexy(_settings);
        foreach (GeometryRecord<Polyline2> record in SingletonHolder3494.fflo(_job))
        {
            long id = SingletonHolder3504.fflq(record);
            ArcGIS.Core.Geometry.Polygon polygon = SingletonHolder1804.feyo(record.Geometry);
            yield return (SingletonHolder3514.ffls(InstanceHolder33811.dtwg(polygon), flags, spatialReference), id);
        }
    }

    private void Dispose(bool disposing)
    {
        // A second Dispose returns here, so the job is released at most once.
        if (_disposed)
        {
            return;
        }
        if (disposing)
        {
            SingletonHolder1824.feys(_job);
        }
        _disposed = true;
    }

    public void Dispose()
    {
        Dispose(true);
    }
}
