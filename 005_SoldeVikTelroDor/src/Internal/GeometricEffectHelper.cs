/*
 * Picks one scale value out of a chain of CIM geometric effects. GetEffectScale asks
 * InstanceHolder4316.fheu for a single effect; when that effect is a buffer or a tapered polygon,
 * it returns a number read from the effect's settings, and otherwise it returns -1. The private
 * methods model how each effect changes the geometry type it receives. They start from polyline
 * input and pass each effect's output type to the next effect, so the first effect that yields a
 * polygon can be found. The predicates at the end classify esriGeometryType values for those
 * rules.
 */
using ArcGIS.Core.CIM;
using System;

namespace SoldeVik.TelroDor.Internal
{
  internal static class GeometricEffectHelper
  {
    /// <summary>
    /// Only buffer and tapered-polygon effects produce a value. A tapered polygon combines two of
    /// its own readings through SharedHolder105.dcgt.
    /// </summary>
    internal static double GetEffectScale(CIMGeometricEffect[] effects)
    {
      CIMGeometricEffect cimgeometricEffect = InstanceHolder4316.fheu(effects);
      if (cimgeometricEffect != null)
      {
        if (cimgeometricEffect is CIMGeometricEffectBuffer buffer)
          return InstanceHolder4326.fhew(buffer);
        if (cimgeometricEffect is CIMGeometricEffectTaperedPolygon taperedPolygon)
          return SharedHolder105.dcgt(InstanceHolder4336.fhey(taperedPolygon), InstanceHolder4346.fhfa(taperedPolygon));
      }
      // A result of -1.0 means no buffer or tapered-polygon effect was found, including when fheu
      // returns null, so a negative result means no scale is available.
      return -1.0;
    }

    /// <summary>
    /// Walks the effects in order, giving each one the type produced by the previous one and
    /// starting with polyline. A null result type stops the walk with no match; the first effect
    /// whose result is polygon is returned. For example, if fhfc maps the first effect to polyline
    /// and the second to polygon, the second effect is returned and a third is never examined. A
    /// null or empty array, or a chain that never reaches polygon, returns null.
    /// </summary>
    private static CIMGeometricEffect FindPolygonEffect(CIMGeometricEffect[] effects)
    {
      if (effects == null)
        return null;
      esriGeometryType geometryType = esriGeometryType.esriGeometryPolyline;
      for (int index = 0; index < effects.Length; ++index)
      {
        CIMGeometricEffect effect = effects[index];
        esriGeometryType resultType = InstanceHolder4356.fhfc(effect, geometryType);
        if (resultType == esriGeometryType.esriGeometryNull)
          return null;
        if (resultType == esriGeometryType.esriGeometryPolygon)
          return effect;
        geometryType = resultType;
      }
      return null;
    }

    /// <summary>
    /// Handles two no-op cases before the general mapping. Dashes whose fhfg pattern is null or
    /// empty, and an offset whose fhfi value is exactly 0.0, return the input type unchanged when
    /// fhfe accepts it. A dashes effect that fails this test skips the else branch and falls
    /// through to the general lookup at the end. A null effect also passes the type through.
    /// </summary>
    private static esriGeometryType GetResultType(CIMGeometricEffect effect, esriGeometryType geometryType)
    {
      if (effect == null)
        return geometryType;
      if (effect is CIMGeometricEffectDashes dashes)
      {
        if (InstanceHolder4366.fhfe(geometryType) && (InstanceHolder4376.fhfg(dashes) == null || InstanceHolder4376.fhfg(dashes).Length == 0))
          return geometryType;
      }
      else if (effect is CIMGeometricEffectOffset offset && InstanceHolder4366.fhfe(geometryType) && InstanceHolder4386.fhfi(offset) == 0.0)
      {
        return geometryType;
      }
      return InstanceHolder4396.fhfk(Slot431.cppe(effect), geometryType);
    }

    /// <summary>
    /// Maps an effect's runtime Type and its input geometry type to an output type. Each branch
    /// first checks the input with one of the predicates and returns esriGeometryNull if the check
    /// fails. Otherwise it keeps the input type (add control points, move, offset, rotate, scale,
    /// wave) or returns a fixed polyline or polygon. Buffer accepts input that passes either fhfo
    /// or fhfe. Any effect type not listed returns esriGeometryNull.
    /// </summary>
    private static esriGeometryType GetResultTypeForEffectType(Type effectType, esriGeometryType geometryType)
    {
      if (effectType == typeof (CIMGeometricEffectAddControlPoints))
        return !InstanceHolder4366.fhfe(geometryType) ? esriGeometryType.esriGeometryNull : geometryType;
      if (effectType == typeof (CIMGeometricEffectArrow))
        return !InstanceHolder4406.fhfm(geometryType) ? esriGeometryType.esriGeometryNull : esriGeometryType.esriGeometryPolyline;
      if (effectType == typeof (CIMGeometricEffectBuffer))
        return !InstanceHolder4416.fhfo(geometryType) && !InstanceHolder4366.fhfe(geometryType) ? esriGeometryType.esriGeometryNull : esriGeometryType.esriGeometryPolygon;
      if (effectType == typeof (CIMGeometricEffectCircularSector))
        return !InstanceHolder4416.fhfo(geometryType) ? esriGeometryType.esriGeometryNull : esriGeometryType.esriGeometryPolygon;
      if (effectType == typeof (CIMGeometricEffectControlMeasureLine))
        return !InstanceHolder4406.fhfm(geometryType) ? esriGeometryType.esriGeometryNull : esriGeometryType.esriGeometryPolyline;
      if (effectType == typeof (CIMGeometricEffectCut))
        return !InstanceHolder4366.fhfe(geometryType) ? esriGeometryType.esriGeometryNull : esriGeometryType.esriGeometryPolyline;
      if (effectType == typeof (CIMGeometricEffectDashes))
        return !InstanceHolder4366.fhfe(geometryType) ? esriGeometryType.esriGeometryNull : esriGeometryType.esriGeometryPolyline;
      if (effectType == typeof (CIMGeometricEffectDonut))
        return !InstanceHolder4426.fhfq(geometryType) ? esriGeometryType.esriGeometryNull : esriGeometryType.esriGeometryPolygon;
      if (effectType == typeof (CIMGeometricEffectEnclosingPolygon))
        return !InstanceHolder4366.fhfe(geometryType) ? esriGeometryType.esriGeometryNull : esriGeometryType.esriGeometryPolygon;
      if (effectType == typeof (CIMGeometricEffectExtension))
        return !InstanceHolder4406.fhfm(geometryType) ? esriGeometryType.esriGeometryNull : esriGeometryType.esriGeometryPolyline;
      if (effectType == typeof (CIMGeometricEffectJog))
        return !InstanceHolder4406.fhfm(geometryType) ? esriGeometryType.esriGeometryNull : esriGeometryType.esriGeometryPolyline;
      if (effectType == typeof (CIMGeometricEffectLocalizerFeather))
        return !InstanceHolder4416.fhfo(geometryType) ? esriGeometryType.esriGeometryNull : esriGeometryType.esriGeometryPolygon;
      if (effectType == typeof (CIMGeometricEffectMove))
        return !InstanceHolder4366.fhfe(geometryType) ? esriGeometryType.esriGeometryNull : geometryType;
      if (effectType == typeof (CIMGeometricEffectOffset))
        return !InstanceHolder4366.fhfe(geometryType) ? esriGeometryType.esriGeometryNull : geometryType;
      if (effectType == typeof (CIMGeometricEffectOffsetHatch))
        return !InstanceHolder4366.fhfe(geometryType) ? esriGeometryType.esriGeometryNull : esriGeometryType.esriGeometryPolyline;
      if (effectType == typeof (CIMGeometricEffectOffsetTangent))
        return !InstanceHolder4406.fhfm(geometryType) ? esriGeometryType.esriGeometryNull : esriGeometryType.esriGeometryPolyline;
      if (effectType == typeof (CIMGeometricEffectRadial))
        return !InstanceHolder4416.fhfo(geometryType) ? esriGeometryType.esriGeometryNull : esriGeometryType.esriGeometryPolyline;
      if (effectType == typeof (CIMGeometricEffectRegularPolygon))
        return !InstanceHolder4416.fhfo(geometryType) ? esriGeometryType.esriGeometryNull : esriGeometryType.esriGeometryPolygon;
      if (effectType == typeof (CIMGeometricEffectReverse))
        return !InstanceHolder4406.fhfm(geometryType) ? esriGeometryType.esriGeometryNull : esriGeometryType.esriGeometryPolyline;
      if (effectType == typeof (CIMGeometricEffectRotate))
        return !InstanceHolder4366.fhfe(geometryType) ? esriGeometryType.esriGeometryNull : geometryType;
      if (effectType == typeof (CIMGeometricEffectScale))
        return !InstanceHolder4366.fhfe(geometryType) ? esriGeometryType.esriGeometryNull : geometryType;
      if (effectType == typeof (CIMGeometricEffectSuppress))
        return !InstanceHolder4366.fhfe(geometryType) ? esriGeometryType.esriGeometryNull : esriGeometryType.esriGeometryPolyline;
      if (effectType == typeof (CIMGeometricEffectTaperedPolygon))
        return !InstanceHolder4406.fhfm(geometryType) ? esriGeometryType.esriGeometryNull : esriGeometryType.esriGeometryPolygon;
      if (effectType == typeof (CIMGeometricEffectWave))
        return !InstanceHolder4366.fhfe(geometryType) ? esriGeometryType.esriGeometryNull : geometryType;
      return esriGeometryType.esriGeometryNull;
    }

    private static bool IsPoint(esriGeometryType geometryType)
    {
      return geometryType == esriGeometryType.esriGeometryPoint;
    }

    private static bool IsPointOrMultipoint(esriGeometryType geometryType)
    {
      return geometryType == esriGeometryType.esriGeometryPoint || geometryType == esriGeometryType.esriGeometryMultipoint;
    }

    private static bool IsPolyline(esriGeometryType geometryType)
    {
      return geometryType == esriGeometryType.esriGeometryPolyline;
    }

    private static bool IsPolygonOrEnvelope(esriGeometryType geometryType)
    {
      // Envelopes count as polygonal here.
      return geometryType == esriGeometryType.esriGeometryPolygon || geometryType == esriGeometryType.esriGeometryEnvelope;
    }

    private static bool IsPolylineOrPolygon(esriGeometryType geometryType)
    {
      // Envelopes also return true, as in IsPolygonOrEnvelope.
      return geometryType == esriGeometryType.esriGeometryPolyline || geometryType == esriGeometryType.esriGeometryPolygon || geometryType == esriGeometryType.esriGeometryEnvelope;
    }
  }
}
