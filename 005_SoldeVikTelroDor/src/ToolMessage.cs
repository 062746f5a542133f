using System;
using System.Xml.Serialization;

namespace SoldeVik.TelroDor;

/// <summary>
/// Represents a single ToolMessage.
/// </summary>
[Serializable]
public class ToolMessage
{
    /// <summary>
    /// Instantiates a <see cref="ToolMessage"/>.
    /// </summary>
    public ToolMessage() { }

    /// <summary>
    /// Instantiates a <see cref="ToolMessage"/>.
    /// </summary>
    /// <param name="type"></param>
    /// <param name="description"></param>
    public ToolMessage(ToolMessageType type, string description)
    {
        Type = type;
        Description = description;
    }

    /// <summary>
    /// Gets the message <see cref="ToolMessageType"/>.
    /// </summary>
    [XmlAttribute("type")]
    public ToolMessageType Type { get; set; }

    /// <summary>
    /// Gets the message description.
    /// </summary>
    [XmlText]
    public string Description { get; set; } = null!;
}
