/*
 * Grades compatibility between field types: full, none, with decreased precision, or only through
 * conversion to string.
 */
using System;
using ArcGIS.Core.Data;
using ArcGIS.Core.Data.DDL;
using SoldeVik.TelroDor.Objects;
using SoldeVik.TelroDor.UI.Properties;
using SoldeVik.TelroDor.Utilities;

namespace SoldeVik.TelroDor.Utilities
{
    [Serializable]
    public enum FieldTypeCompatibility
    {
        Full,
        None,
        DecreasePrecision,
        ToString
    }
}
