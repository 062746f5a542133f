/*
 * Wraps one dataset mapping as read-only properties for binding. Dataset and Map come from the
 * mapping itself. Name, path, timestamps and size come from its nested SearchResult. Every getter
 * reads the model on each access, so nothing is cached here.
 */
using System;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.UI.ViewModels;

namespace SoldeVik.TelroDor.UI.Tools.FindProjects;

public sealed class SearchResultViewModel : BaseViewModel<DatasetMapping>
{
    public SearchResultViewModel(DatasetMapping result)
    {
        Model = result;
    }
    

    public string Dataset => this.Model.Dataset;

    public string Map => this.Model.Map;
    
    public string Name => this.Model.SearchResult.Name;
    
    public string Path => this.Model.SearchResult.Path;

    public DateTime DateCreated => this.Model.SearchResult.DateCreated;

    public DateTime DateAccessed => this.Model.SearchResult.DateAccessed;

    public DateTime DateModified => this.Model.SearchResult.DateModified;

    public long Size => this.Model.SearchResult.Size;

    /// <summary>
    /// The text comes straight from the search result and is not formatted here from Size.
    /// </summary>
    public string SizeAsString => this.Model.SearchResult.SizeAsString;
}
