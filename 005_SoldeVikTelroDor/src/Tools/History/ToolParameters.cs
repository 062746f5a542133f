/*
 * Holds the history record of a tool's parameters as repeated param elements.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.Tools.History;

[Serializable]
public class ToolParameters
{
    public ToolParameters() { }

    public ToolParameters(IParameterCollection parameters)
    {
        // Keeps only enabled parameters, in collection order; the parameterless constructor leaves
        // Params null.
        this.Params = parameters.Where(x => x.Enabled)
            .Select(x => new ToolParameter(x))
            .ToList();
    }

    [XmlElement("param")]
    public List<ToolParameter>? Params { get; set; }
}
