using System.Collections.Generic;
using System.Windows;
using SoldeVik.TelroDor.Parameters;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    /// <summary>
    /// Provides templates used to provide a parameter editing option to user for certain parameters.
    /// Is not a static class as we need to be able to access the same instance across multiple pages used in XTools.
    /// </summary>
    internal sealed class ParameterEditingTemplatesCollection : List<XtParameterEditingTemplate>
    {
    /// <summary>
    /// Initializes a new instance of <see cref="ParameterEditingTemplatesCollection"/> class
    /// </summary>
    public ParameterEditingTemplatesCollection()
        {

        }

    }
}
