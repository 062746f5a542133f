/*
 * Keeps recent tool runs, newest first, and writes the whole list to History.xml under the user's
 * application data folder after each addition. LoadFromXml reads the list back through the
 * Serializer helper.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Xml.Serialization;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.Tools.History;

[Serializable]
[XmlRoot("history")]
public class ToolsHistory
{
    private const string FileName = "History.xml";

    public ToolsHistory()
    {
        this.Size = 50;
        this.Version = "1.0";
        this.Items = new ObservableCollection<ExecutionResult>();
    }

    [XmlIgnore]
    public int Size { get; set; }

    [XmlAttribute("version")]
    public string? Version { get; set; }

    [XmlElement("process")]
    public ObservableCollection<ExecutionResult>? Items { get; set; }

    /// <summary>
    /// Ajoute un élément à l'historique et maintient la taille maximale.
    /// </summary>
    public void Add(ExecutionResult newItem)
    {
        // A null run is ignored and nothing is saved.
        if (newItem == null)
            return;

        // For example, with Size 50 and 50 items, the oldest item at index 49 is removed before
        // the new run goes in at index 0, which leaves 50 items.
        if (Items.Count >= this.Size && Items.Count > 0)
        {
            Items.RemoveAt(this.Size - 1);
        }

        Items.Insert(0, newItem);
        SaveToXml();
    }


    static string GetFolderPath()
    {
        return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "XTools Pro", "GP");
    }

    public void SaveToXml()
    {
        Serializer.SerializeObjectJSON<ToolsHistory>(Path.Combine(GetFolderPath(), FileName), this);
    }

    public static ToolsHistory LoadFromXml()
    {
        return Serializer.GetObjectJSON<ToolsHistory>(Path.Combine(GetFolderPath(), FileName));
    }
}
