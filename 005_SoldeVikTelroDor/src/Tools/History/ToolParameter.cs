/*
 * An XML-serializable record of one tool parameter in the run history, with its name and display
 * name as attributes and its text value as element content.
 */
using System;
using System.Xml.Serialization;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.Tools.History;

[Serializable]
public class ToolParameter
{
    public ToolParameter() { }

    public ToolParameter(IParameter parameter)
    {
        this.Name = parameter.Name;
        this.DisplayName = parameter.DisplayName;
        this.Value = parameter.ValueAsText;
        // An empty field parameter stores no value instead of its text form.
        if (parameter is FieldParameter fieldParameter && fieldParameter.IsEmpty2)
        {
            this.Value = null;
        }
    }

    [XmlAttribute("name")]
    public string? Name { get; set; }

    [XmlAttribute("displayName")]
    public string? DisplayName { get; set; }

    [XmlText]
    public string? Value { get; set; }
}
