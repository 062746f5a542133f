using System;
using ArcGIS.Core.Data;
using ArcGIS.Core.Data.DDL;
using SoldeVik.TelroDor.Configuration;
using SoldeVik.TelroDor.Extensions;
using SoldeVik.TelroDor.Objects;
using SoldeVik.TelroDor.UI.Controls.FieldPropertiesEditor;
using SoldeVik.TelroDor.UI.Converters;
using SoldeVik.TelroDor.UI.Properties;
using SoldeVik.TelroDor.ViewModels.PropertyEditor;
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
