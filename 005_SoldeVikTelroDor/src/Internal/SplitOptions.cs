/*
 * Holds the settings for a split-by-attributes run on top of the inherited source properties:
 * output kind, geometry type, output name and path, the fields to split on, a naming postfix
 * choice and a template.
 */
using System.Collections.Generic;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class SplitOptions : SourceProperties
    {
        #region Public properties

        public SplitByAttributesOutputType OutputType { get; set; }

        public GeometryType GeometryType { get; set; }

        public string OutputName { get; set; }

        public List<string> FieldNames { get; set; }

        public DatasetNamePostfixType DatasetNamePostfixType { get; set; }

        public string OutputPath { get; set; }

        public string Template { get; set; }

        #endregion Public properties
    }
}
