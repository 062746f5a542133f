/*
 * Extension helpers that turn a CIM data connection into a path string with doubled separators
 * collapsed, and test whether a feature class is an annotation or dimension class. Each test first
 * checks the class's own type. If that fails, it loads the class definition into a small filter
 * object and checks the geometry type and a fixed set of field names against that definition. The
 * definition is then passed to a final call in a finally block.
 */
using ArcGIS.Core.CIM;
using ArcGIS.Core.Data;
using ArcGIS.Core.Data.Mapping;
using ArcGIS.Core.Geometry;
using System.Linq;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.Internal
{
    internal static class GeodatabaseExtensions2
    {
        public static string GetDatabasePath(this CIMDataConnection a)
        {
            string connectionPath = NameFormatter.cuxw(SingletonHolder349.eivq(a, null));
            string path = connectionPath;
            // The separator rewrite runs only when this check on the formatted path and the empty
            // literal passes; otherwise the formatted string is returned as is.
            if (SingletonHolder1655.cnsn(path, ""))
            {
                // The inner call runs first with "//" and the outer one second with the doubled
                // backslash, each paired with a single backslash.
                path = InstanceHolder04110.ctao(InstanceHolder04110.ctao(path, "//", @"\"), @"\\", @"\");
            }
            return path;
        }

        public static bool IsAnnotationFeatureClass(this FeatureClass a)
        {
            // The filter is created before the null check so the finally block can read its
            // Definition.
            var filter = new AnnotationFieldFilter();
            if (a == null)
            {
                return false;
            }
            // The argument is replaced by this call's result, and every later check runs on that
            // result.
            a = InstanceHolder02913.dsym(a);
            if (a is AnnotationFeatureClass)
            {
                return true;
            }
            // The definition is stored on the filter so its methods can be passed as method groups
            // to All and Any below.
            filter.Definition = vqd.drgi(a);
            try
            {
                if (GeometryTypeSource.drgq(filter.Definition) != GeometryType.Polygon)
                {
                    return false;
                }
                var requiredFields = new[] { "LABELCLASS", "LABELCLASSID", "LABELTYPE", "LABELTYPEID", "HAS_LABEL" };
                var optionalFields = new[] { "HAS_ANNOTATION", "ANNOTATIONS_UPDATED" };
                // All five required names must match, and then at least one optional name must
                // match. A polygon class with every required field but neither optional field
                // returns false.
                if (requiredFields.All(filter.MatchesRequiredField))
                {
                    if (optionalFields.Any(filter.MatchesOptionalField))
                    {
                        return true;
                    }
                }
                return false;
            }
            finally
            {
                // The definition is passed to the final call on every exit after it is loaded,
                // including the early false for non-polygon geometry.
                if (filter.Definition != null)
                {
                    SingletonHolder0954.cnnd(filter.Definition);
                }
            }
        }

        public static bool IsDimensionFeatureClass(this FeatureClass a)
        {
            var filter = new DimensionFieldFilter();
            if (a == null)
            {
                return false;
            }
            a = InstanceHolder02913.dsym(a);
            if (a is DimensionFeatureClass)
            {
                return true;
            }
            filter.Definition = vqd.drgi(a);
            try
            {
                if (GeometryTypeSource.drgq(filter.Definition) != GeometryType.Polygon)
                {
                    return false;
                }
                // All stops at the first name that does not match, so one missing field among the
                // eighteen makes the result false.
                if (new[]
                {
                    "ANGULARCONVERSIONFACTOR",
                    "ANGULAREXT1",
                    "ANGULAREXT2",
                    "DIMENSIONHEIGHT",
                    "DIMENSIONWIDTH",
                    "DIST1TO4",
                    "DIST2TO3",
                    "EXTENSIONLINEOFFSET",
                    "FIRSTARROWHEIGHT",
                    "FIRSTARROWWIDTH",
                    "LEADERALLIGNMENT",
                    "LEADERLINEID",
                    "LEADERPATTERN",
                    "LEADERWIDTH",
                    "LINEALIGNMENT",
                    "MEASUREMENTSHAPE",
                    "OUTEREXTENSIONLINESHAPE",
                    "OUTSIDEARROWS"
                }.All(filter.MatchesDimensionField))
                {
                    return true;
                }
                return false;
            }
            finally
            {
                if (filter.Definition != null)
                {
                    SingletonHolder0954.cnnd(filter.Definition);
                }
            }
        }

        /// <summary>
        /// Callers must set Definition before either method runs. A field counts as present when
        /// the lookup returns zero or more.
        /// </summary>
        internal sealed class AnnotationFieldFilter
        {
            public FeatureClassDefinition Definition;

            internal bool MatchesRequiredField(string a)
            {
                return InstanceHolder21112.dtmm(Definition, a) >= 0;
            }

            internal bool MatchesOptionalField(string a)
            {
                return InstanceHolder21112.dtmm(Definition, a) >= 0;
            }
        }

        internal sealed class DimensionFieldFilter
        {
            public FeatureClassDefinition Definition;

            internal bool MatchesDimensionField(string a)
            {
                return InstanceHolder21112.dtmm(Definition, a) >= 0;
            }
        }
    }
}
