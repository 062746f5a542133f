using SoldeVik.TelroDor.UI.Tools.FindDuplicates;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Creates the find duplicates page of what is done with the duplicates and how they are grouped.
/// </summary>
internal static class InstanceHolder2159
{
    public static OptionsViewModel CreateDuplicateOptions(EnumValueParameter<ActionType> removeDuplicatesParameter, EnumValueParameter<OutputRecordsOption> outputRecordsParameter,
        EnumValueParameter<GroupingIndexType> indexTypeParameter, FieldParameter indexFieldNameParameter, OutputRecordsOption defaultOutputRecordsValue, string defaultIndexFieldName)
        => new OptionsViewModel(removeDuplicatesParameter, outputRecordsParameter, indexTypeParameter, indexFieldNameParameter, defaultOutputRecordsValue, defaultIndexFieldName);
}
