/*
 * Declares the tool item for FindDuplicatesTool by closing the generic ToolItem base over it.
 */
using SoldeVik.TelroDor.Tools.FindDuplicates;
using SoldeVik.TelroDor.UI.Common.Commands;

namespace SoldeVik.TelroDor.UI.Tools.FindDuplicates;

public class FindDuplicatesItem : ToolItem<FindDuplicatesTool>;
