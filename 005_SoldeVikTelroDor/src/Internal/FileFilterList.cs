using System.Collections.Generic;
using System.Linq;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The file filters of a file parameter, shown as a file dialog's filter text (caption|patterns|...).
/// </summary>
internal sealed class FileFilterList : List<IFileFilter>, IFileFilterList
{
    public bool IncludeAllFiles { get; set; }

    public bool AllowMultiSelect { get; set; }

    public override string ToString() => string.Join("|", this.Select(f => $"{f}|{string.Join(";", f.Extensions2.Select(e => "*." + e))}"));
}
