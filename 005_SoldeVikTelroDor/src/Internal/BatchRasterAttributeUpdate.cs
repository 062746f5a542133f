/*
 * Collects, for one raster, band entries that each pair a band index with a field name.
 * RasterBandSet checks each index against the raster's band count, read once at construction, and
 * keeps at most one entry per index, in the order added. RasterBand2 compares by index and field
 * name together.
 */
using ArcGIS.Core.Data;
using ArcGIS.Core.Data.Raster;
using ArcGIS.Desktop.Framework.Contracts;
using ArcGIS.Desktop.Framework.Dialogs;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using ArcGIS.Desktop.Mapping;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SoldeVik.TelroDor.Internal;

internal sealed class RasterBandSet
{
    private readonly List<RasterBand2> _bands;
    private readonly int _bandCount;
    private readonly Raster _raster;

    public RasterBandSet(Raster raster)
    {
        if (raster == null)
            throw new ArgumentNullException(nameof(raster));
        _raster = raster;
        _bands = new List<RasterBand2>(_raster.GetBandCount());
        _bandCount = _raster.GetBandCount();
    }

    public Raster SourceRaster => _raster;
    public IReadOnlyList<RasterBand2> Bands => _bands;

    public void AddBand(int index, string fieldName)
    {
        // Valid indexes run from 0 to band count minus one, so on a 3-band raster index 3 throws.
        if (index < 0 || index >= _bandCount)
            throw new ArgumentOutOfRangeException(nameof(index), "Index is out of range");
        // A repeated index is ignored without error, so the first field name given for it wins
        // even if a later call names another.
        if (_bands.Any(b => b.Index == index))
            return;
        _bands.Add(new RasterBand2(index, fieldName));
    }
}

internal sealed class RasterBand2 : IEquatable<RasterBand2>
{
    public RasterBand2(int index, string fieldName)
    {
        if (index < 0)
            throw new ArgumentOutOfRangeException(nameof(index));
        Index = index;
        if (fieldName == null)
            throw new ArgumentNullException(nameof(fieldName));
        FieldName = fieldName;
    }

    public int Index { get; }
    public string FieldName { get; }
    /// <summary>
    /// Starts at -1 until assigned and takes no part in equality or hashing.
    /// </summary>
    public int Position { get; set; } = -1;

    public override int GetHashCode()
    {
        int index = Index;
        return index.GetHashCode() ^ FieldName.GetHashCode();
    }

    public override string ToString()
    {
        return $"[{Index} {FieldName}]";
    }

    public override bool Equals(object? obj)
    {
        return obj is RasterBand2 other && Equals(other);
    }

    public bool Equals(RasterBand2? other)
    {
        if (other is null)
            return false;
        if (Index != other.Index)
            return false;
        // Ordinal comparison; neither name can be null, since the constructor rejects null.
        return string.Equals(FieldName, other.FieldName);
    }
}
