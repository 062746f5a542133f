/*
 * Converts ArcGIS field and feature class definitions into FieldDescriptorEx and
 * GeometryDescriptor objects. FromField copies one field's metadata and normalizes its default
 * value, and ToFieldDescriptors applies it lazily to a sequence. The GetGeometryDef overloads read
 * shape type, Z/M flags, spatial reference and length/area field names, and return null when
 * reading fails. GetGeometryDefAsync runs the data-source overload inside QueuedTask.Run.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using ArcGIS.Core.Data;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using SoldeVik.TelroDor.Objects.Geometry;
using SoldeVik.TelroDor.Tools.ModifyTable;
using FieldType = SoldeVik.TelroDor.Objects.Data.FieldType;

namespace SoldeVik.TelroDor.Internal
{
    internal static class FieldDescriptorExtensions
    {
        public static FieldDescriptorEx FromField(this IFieldDefinition f)
        {
            var fieldType = f.FieldType;
            var fd = new FieldDescriptorEx
            {
                Name = f.Name,
                Alias = f.AliasName,
                IsEditable = f.IsEditable,
                IsNullable = f.IsNullable,
                IsRequired = f.IsRequired,
                Type = fieldType,
                DomainName = f.DomainDefinition?.Name,
                Length = f.Length,
                Precision = f.Precision,
                Scale = f.Scale,
                AllowedValues = FieldMetadataReader.GetAllowedValues(f),
            };

            // Defaults are widened: a SmallInteger default of short 5 becomes int 5, and a Single
            // default of 1.5f becomes double 1.5.
            var defaultValue = f.DefaultValue;
            if (fieldType == FieldType.SmallInteger && defaultValue != null)
            {
                defaultValue = System.Convert.ToInt32(defaultValue);
            }
            if (fieldType == FieldType.Single && defaultValue != null)
            {
                defaultValue = System.Convert.ToDouble(defaultValue);
            }
            // A null default leaves the descriptor's own DefaultValue untouched.
            if (defaultValue != null)
            {
                fd.DefaultValue = defaultValue;
            }

            return fd;
        }

        /// <summary>
        /// Deferred by yield: conversion happens only during enumeration and repeats on each pass.
        /// </summary>
        public static IEnumerable<FieldDescriptorEx> ToFieldDescriptors(this IEnumerable<IFieldDefinition> fields)
        {
            foreach (var f in fields)
            {
                yield return f.FromField();
            }
        }

        public static Task<GeometryDescriptor> GetGeometryDefAsync(this IDataSource source) => QueuedTask.Run(() => GetGeometryDef(source));

        internal static GeometryDescriptor GetGeometryDef(IDataSource source)
        {
            try
            {
                var featureSource = source as FeatureSource;
                // A FeatureSource supplies its class through GetFeatureClass; otherwise a
                // FeatureClassDataSource's FeatureClass is used; any other source yields null.
                var featureClass = featureSource?.GetFeatureClass() ?? (source as FeatureClassDataSource)?.FeatureClass;
                return featureClass?.GetGeometryDef();
            }
            catch
            {
                return null;
            }
        }

        internal static GeometryDescriptor GetGeometryDef(this FeatureClass fc)
        {
            try
            {
                // A null fc makes fd null, so the first fd call below throws and the outer catch
                // returns null.
                using var fd = fc?.GetDefinition();
                var o = new GeometryDescriptor
                {
                    GeometryType = fd.GetShapeType().ToGeometryType(),
                    HasZ = fd.HasZ(),
                    HasM = fd.HasM(),
                    SpatialReference = fd.GetSpatialReference().ObtainProxy(),
                };
                // Separate try blocks keep the descriptor when the length or area field can't be
                // read; that name just stays null.
                try
                {
                    o.LengthField = fd.GetLengthField();
                }
                catch { }
                try
                {
                    o.AreaField = fd.GetAreaField();
                }
                catch { }
                return o;
            }
            catch
            {
                return null;
            }
        }
    }
}
