/*
 * Builds a feature class description from a list of field descriptors and returns a map from each
 * kept field's original name to the name it is created under. Descriptors are filtered to included
 * fields that are neither OID nor Geometry, then passed through FieldValidation against the
 * geodatabase's FieldTypeProfile to get valid names. Any field whose valid name equals a reserved
 * word, ignoring case, is dropped. The remaining fields become FieldDescriptions and are combined
 * with a ShapeDescription built from the geometry arguments. The class is registered through
 * schemaBuilder.Create, and nothing here calls Build.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SoldeVik.TelroDor.Internal
{
    internal static class FeatureClassExtensions
    {
        public static IDictionary<string, string> CreateFeatureClassWithAliases(this ArcGIS.Core.Data.DDL.SchemaBuilder schemaBuilder, ArcGIS.Core.Data.Geodatabase geodatabase,
            ArcGIS.Core.Data.DDL.FeatureDatasetDescription datasetDescription, string name, IReadOnlyList<SoldeVik.Core.Data.Fields.FieldDescriptor> fieldDescriptors,
            ArcGIS.Core.Geometry.GeometryType geometryType, ArcGIS.Core.Geometry.SpatialReference spatialReference, bool hasZ, bool hasM)
        {
            // OID and Geometry descriptors are left out because the feature class description
            // supplies its own object ID and shape from the ShapeDescription.
            FeatureClassExtensions.ExcludedFieldTypeFilter excludedFieldTypeFilter = new FeatureClassExtensions.ExcludedFieldTypeFilter();
            excludedFieldTypeFilter.ExcludedTypes = new SoldeVik.TelroDor.Objects.Data.FieldType[]
            {
                SoldeVik.TelroDor.Objects.Data.FieldType.OID,
                SoldeVik.TelroDor.Objects.Data.FieldType.Geometry
            };
            FieldTypeProfile fieldTypeProfile = FieldTypeProfile.FromGeodatabase(geodatabase);
            IEnumerable<string> enumerable = fieldTypeProfile.ReservedWords;
            Func<SoldeVik.Core.Data.Fields.FieldDescriptor, bool> includedFunc;
            // The IsIncluded predicate is created on the first call, stored in the shared static
            // field and reused on later calls.
            if ((includedFunc = FeatureClassExtensions.FieldPredicateCache.IncludedPredicate) == null)
            {
                includedFunc = (FeatureClassExtensions.FieldPredicateCache.IncludedPredicate = new Func<SoldeVik.Core.Data.Fields.FieldDescriptor, bool>((SoldeVik.Core.Data.Fields.FieldDescriptor ex) => { return ex.IsIncluded; }));
            }
            IEnumerable<FieldValidation> enumerable2 = FieldValidation.Validate(
                fieldDescriptors
                    .Where(includedFunc)
                    .Where(new Func<SoldeVik.Core.Data.Fields.FieldDescriptor, bool>(excludedFieldTypeFilter.IsNotExcludedType))
                    .ToArray(),
                fieldTypeProfile, null, 0, null, null);
            List<ArcGIS.Core.Data.DDL.FieldDescription> list = new List<ArcGIS.Core.Data.DDL.FieldDescription>();
            IDictionary<string, string> dictionary = new Dictionary<string, string>();
            using (IEnumerator<FieldValidation> enumerator = enumerable2.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    FieldValidation fieldValidation = enumerator.Current;
                    // A new matcher is made for each field and holds that field's ValidName for
                    // the reserved-word lookup.
                    FeatureClassExtensions.FieldNameMatcher fieldNameMatcher = new FeatureClassExtensions.FieldNameMatcher();
                    SoldeVik.Core.Data.Fields.FieldDescriptor fieldDescriptor = fieldValidation.Descriptor;
                    string originalName = fieldDescriptor.Name;
                    fieldNameMatcher.TargetName = fieldValidation.ValidName;
                    // FirstOrDefault returns null when no reserved word matches, and only then is
                    // the field kept. For example, if the reserved words held "SELECT", a valid
                    // name "select" would match, so the field would be left out of both the field
                    // list and the returned map.
                    if (string.IsNullOrEmpty(enumerable.FirstOrDefault(new Func<string, bool>(fieldNameMatcher.MatchesTargetName))))
                    {
                        // The field is created under the validated name, not the original one,
                        // with its type converted by ToArcGISFieldType.
                        ArcGIS.Core.Data.DDL.FieldDescription fd = new ArcGIS.Core.Data.DDL.FieldDescription(fieldNameMatcher.TargetName, fieldDescriptor.FieldType.ToArcGISFieldType());
                        fd.AliasName = fieldDescriptor.AliasName;
                        fd.IsNullable = fieldDescriptor.IsNullable;
                        fd.Length = fieldDescriptor.Length;
                        fd.Precision = fieldDescriptor.Precision;
                        fd.Scale = fieldDescriptor.Scale;
                        list.Add(fd);
                        // Dictionary.Add throws ArgumentException if two kept descriptors share
                        // the same original Name.
                        dictionary.Add(originalName, fieldNameMatcher.TargetName);
                    }
                }
            }
            IEnumerable<SoldeVik.Core.Data.Fields.FieldDescriptor> enumerable4 = fieldDescriptors;
            Func<SoldeVik.Core.Data.Fields.FieldDescriptor, bool> func;
            if ((func = FeatureClassExtensions.FieldPredicateCache.GeometryPredicate) == null)
            {
                func = (FeatureClassExtensions.FieldPredicateCache.GeometryPredicate = new Func<SoldeVik.Core.Data.Fields.FieldDescriptor, bool>((SoldeVik.Core.Data.Fields.FieldDescriptor @if) => { return @if.FieldType == SoldeVik.TelroDor.Objects.Data.FieldType.Geometry; }));
            }
            enumerable4.FirstOrDefault(func);
            // The geometry type, spatial reference and Z/M flags come from the method arguments,
            // not from any Geometry descriptor.
            ArcGIS.Core.Data.DDL.ShapeDescription shapeDescription = new ArcGIS.Core.Data.DDL.ShapeDescription(geometryType, spatialReference);
            shapeDescription.HasZ = hasZ;
            shapeDescription.HasM = hasM;
            ArcGIS.Core.Data.DDL.FeatureClassDescription featureClassDescription = new ArcGIS.Core.Data.DDL.FeatureClassDescription(name, list, shapeDescription);
            // With a dataset description, the class is created inside that feature dataset; with
            // null, it is created at the geodatabase root.
            if (datasetDescription != null)
            {
                schemaBuilder.Create(datasetDescription, featureClassDescription);
            }
            else
            {
                schemaBuilder.Create(featureClassDescription);
            }
            // Keys are original names and values are created names. Fields dropped by any filter
            // have no entry, so callers cannot expect every descriptor to appear.
            return dictionary;
        }

        /// <summary>
        /// Static predicate slots shared by all calls; each stays null until its first use assigns
        /// it.
        /// </summary>
        [Serializable]
        internal sealed class FieldPredicateCache
        {
            public static Func<SoldeVik.Core.Data.Fields.FieldDescriptor, bool> IncludedPredicate;

            public static Func<SoldeVik.Core.Data.Fields.FieldDescriptor, bool> GeometryPredicate;

            public static readonly FeatureClassExtensions.FieldPredicateCache Instance = new FeatureClassExtensions.FieldPredicateCache();
        }

        /// <summary>
        /// ExcludedTypes must be assigned before IsNotExcludedType runs, because Contains over a
        /// null array throws.
        /// </summary>
        internal sealed class ExcludedFieldTypeFilter
        {
            internal bool IsNotExcludedType(SoldeVik.Core.Data.Fields.FieldDescriptor a)
            {
                return !this.ExcludedTypes.Contains<SoldeVik.TelroDor.Objects.Data.FieldType>(a.FieldType);
            }

            public SoldeVik.TelroDor.Objects.Data.FieldType[] ExcludedTypes;
        }

        /// <summary>
        /// The comparison is ordinal and ignores case, so "Shape" and "SHAPE" count as the same
        /// name.
        /// </summary>
        internal sealed class FieldNameMatcher
        {
            internal bool MatchesTargetName(string a)
            {
                return string.Equals(a, this.TargetName, StringComparison.OrdinalIgnoreCase);
            }

            public string TargetName;
        }
    }
}
