/*
 * Declares a band-map tool parameter that only forwards the tool name, parameter name, type
 * (required by default) and direction (input by default) to ToolParameter2, adding no state of its
 * own.
 */
using ArcGIS.Core.Data;
using ArcGIS.Core.Data.UtilityNetwork;
using ArcGIS.Desktop.Mapping;
using SoldeVik.TelroDor.Geoprocessing;
using SoldeVik.TelroDor.Parameters;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.Tools.Parameters
{
    public class BandMapParameter : ToolParameter2
    {
        #region Constructors

        public BandMapParameter(string toolName, string paramName, ParameterType paramType = ParameterType.Required, ParameterDirection paramDirection = ParameterDirection.Input) 
            : base(toolName, paramName, paramType, paramDirection) { }

        #endregion
    }
}
