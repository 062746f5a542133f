using System;

namespace SoldeVik.TelroDor.Geoprocessing
{
    public interface IPythonParameter
    {

        string GetValueAsText();
        /// <summary>
        /// String value of the parameter as it would appear in a geoprocessing dialog box.
        /// </summary>
        string ValueAsText { get; }
    }
}
