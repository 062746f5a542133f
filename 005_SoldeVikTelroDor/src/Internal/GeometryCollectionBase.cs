/*
 * Collects geometries of one subtype and returns them through an overridable copy step and a
 * required filter. Dispose clears the list through OnClear only once.
 */
using System;
using System.Collections.Generic;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

internal abstract class GeometryCollectionBase<T> : IGeometryAccumulator, IDisposable where T : Geometry
{
	private bool isDisposed;

	protected List<T> geometries = new List<T>();

	protected abstract GeometryType GeometryType { get; }

	protected abstract IEnumerable<Geometry> ApplyFilter(IEnumerable<Geometry> polys);

	public virtual void Add(Geometry geometry)
	{
		// A geometry of another type throws InvalidCastException here.
		geometries.Add((T)geometry);
	}

	public virtual void Clear()
	{
		geometries.Clear();
	}

	public int GetCount()
	{
		return geometries.Count;
	}

	public IEnumerable<Geometry> GetGeometries(bool copy)
	{
		if (geometries.Count == 0)
		{
			// An empty collection returns before ApplyFilter runs.
			return Array.Empty<Geometry>();
		}
		// Without copy, the filter receives the live internal list.
		IEnumerable<Geometry> polys = ((!copy) ? geometries : ProcessGeometries(geometries));
		return ApplyFilter(polys);
	}

	protected virtual IEnumerable<Geometry> ProcessGeometries(IEnumerable<Geometry> p0)
	{
		return p0;
	}

	protected virtual void OnClear()
	{
		geometries.Clear();
	}

	private void Dispose(bool disposing)
	{
		if (!isDisposed && disposing)
		{
			OnClear();
		}
		isDisposed = true;
	}

	public void Dispose()
	{
		Dispose(disposing: true);
	}
}
