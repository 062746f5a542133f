/*
 * Turns one recorded tool execution into a command descriptor that can be listed and run again.
 * The constructor copies the display fields from the execution's tool, uses the execution Id as
 * the ID and snapshots the parameters as name and value pairs. Execute later passes those pairs to
 * the matched tool item's Initialize and then awaits that item's Execute, so a rerun uses the
 * recorded values. The property setters do not raise PropertyChanged, so callers must invoke
 * OnPropertyChanged themselves.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.History;

namespace SoldeVik.TelroDor.UI.ViewModels.ToolsNavigator.Tools;

public class HistoryCommandItem : ICommandDescriptor, INotifyPropertyChanged
{
    /// <summary>
    /// Filled once in the constructor and reused on every Execute call.
    /// </summary>
    private readonly KeyValuePair<string, string>[] _toolParameters;
    private readonly UI.Common.Commands.BaseToolItem _toolItem;
    private string _id = default, _name = default, _caption = default, _description = default,
        _category = default, _tags = default, _iconId = default, _videoId = default;
    private bool _isChecked = default;
    private bool _isEnabled = true;

    public event PropertyChangedEventHandler PropertyChanged;

    public HistoryCommandItem(ExecutionResult executionResult, UI.Common.Commands.BaseToolItem item)
    {
        _toolItem = item;
        var tool = executionResult.Tool;
        Name = tool.Name;
        Caption = tool.Name;
        ID = executionResult.Id;
        Description = tool.Description;
        Category = "<category>";
        // The item is null when no tool matched the history Id, and the null-conditional access
        // then leaves IconId null.
        IconId = item?.IconId;
        Tags = "";
        // ToArray builds the pairs now, so Execute does not re-enumerate
        // executionResult.Parameters.Params.
        _toolParameters = executionResult.Parameters.Params.Select(a => new KeyValuePair<string, string>(a.Name, a.Value)).ToArray();
    }

    public string ID { get => _id; protected set => _id = value; }
    public string Name { get => _name; protected set => _name = value; }
    public string Caption { get => _caption; protected set => _caption = value; }
    public string Description { get => _description; protected set => _description = value; }
    public bool IsEnabled { get => _isEnabled; protected set => _isEnabled = value; }
    public bool IsChecked { get => _isChecked; protected set => _isChecked = value; }
    public string Category { get => _category; protected set => _category = value; }
    public string Tags { get => _tags; protected set => _tags = value; }
    public string IconId { get => _iconId; protected set => _iconId = value; }
    public string VideoId { get => _videoId; protected set => _videoId = value; }

    public async Task Execute()
    {
        // With no matched tool item, Execute completes without doing anything.
        if (_toolItem != null)
        {
            // Initialize must run before Execute so that the tool starts with the recorded
            // parameter values.
            _toolItem.Initialize(_toolParameters);
            await _toolItem.Execute();
        }
    }

    /// <summary>
    /// CallerMemberName fills in the calling property's name when no argument is passed.
    /// </summary>
    public void OnPropertyChanged([CallerMemberName] string propertyName = null)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
