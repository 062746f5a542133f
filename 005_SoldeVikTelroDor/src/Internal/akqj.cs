using SoldeVik.TelroDor.Objects.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// A spatial reference parameter's spatial reference (the set one, else the fallback).
/// </summary>
internal static class akqj
{
    public static ISpatialReference evgj(SpatialReferenceParameter parameter) => parameter.SpatialReference;
}
