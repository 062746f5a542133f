using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;

namespace SoldeVik.TelroDor;

/// <summary>
/// Represents a collection of <see cref="ToolMessage" />.
/// </summary>
[Serializable]
public sealed class ToolMessages : IToolMessages
{
    private readonly List<ToolMessage> _messages = [];

    /// <summary>
    /// Represents a collection of tool messages.
    /// </summary>
    [XmlElement("msg")]
    public List<ToolMessage> Messages
    {
        get
        {
            return _messages;
        }
    }

    /// <summary>
    /// Adds a tool message.
    /// </summary>
    public void Add(ToolMessage message) => _messages.Add(message);

    /// <summary>
    /// Adds a informative message.
    /// </summary>
    public void AddMessage(string message) => _messages.Add(new(ToolMessageType.Informative, message));

    /// <summary>
    /// Adds a warning message.
    /// </summary>
    public void AddWarning(string message) => _messages.Add(new(ToolMessageType.Warning, message));

    /// <summary>
    /// Adds an error message.
    /// </summary>
    public void AddError(string message) => _messages.Add(new(ToolMessageType.Error, message));

    /// <summary>
    /// The progress text of a processor that loads related rows ({0}: how many).
    /// </summary>
    public static string RelatedRowsDescription => Properties.Resources.RelatedRowsDescription;

    /// <summary>
    /// Gets whether there are messages.
    /// </summary>
    public bool HasMessages => _messages.Any(x => x.Type == ToolMessageType.Informative);

    /// <summary>
    /// Gets whether there are warnings.
    /// </summary>
    public bool HasWarnings => _messages.Any(x => x.Type == ToolMessageType.Warning);

    /// <summary>
    /// Gets whether there are errors.
    /// </summary>
    public bool HasErrors => _messages.Any(x => x.Type == ToolMessageType.Error);

    /// <summary>
    /// Returns a text representation of all informative messages.
    /// </summary>
    public string BuildMessage() => BuildMessage(_messages.Where(m => m.Type == ToolMessageType.Informative));

    /// <summary>
    /// Returns a text representation of all warning messages.
    /// </summary>
    public string BuildWarning() => BuildMessage(_messages.Where(m => m.Type == ToolMessageType.Warning));

    /// <summary>
    /// Returns a text representation of all error messages.
    /// </summary>
    public string BuildError() => BuildMessage(_messages.Where(m => m.Type == ToolMessageType.Error));

    private static string BuildMessage(IEnumerable<ToolMessage> messages)
    {
        if (messages.Count() == 1)
            return messages.First().Description.Trim();

        StringBuilder sb = new StringBuilder();
        int num = 1;
        using IEnumerator<ToolMessage> enumerator = messages.GetEnumerator();
        while (enumerator.MoveNext())
        {
            ToolMessage current = enumerator.Current!;
            sb.AppendLine($"{num++}" + ": " + current.Description);
        }
        return sb.ToString().Trim();
    }

    /// <summary>The message of an output that the input features can't be written to.</summary>
    public static string GetOutputValidationMessage() => Tools.Properties.Resources.OutputSameAsInput;
}
