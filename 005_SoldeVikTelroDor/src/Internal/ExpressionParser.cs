namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The field a layer's expression (elevation, label) shows: null when the expression is not a plain field.
/// </summary>
internal static class ExpressionParser
{
    private const string ArcadeFeaturePrefix = "$feature.";

    /// <summary>A field name written plain or in brackets: "NAME" or "[NAME]".</summary>
    internal static string GetFieldName(string expression)
    {
        string name = expression?.Trim();
        if (string.IsNullOrEmpty(name))
            return null;
        if (name.Length > 1 && name[0] == '[' && name[name.Length - 1] == ']')
            name = name.Substring(1, name.Length - 2);
        else if (name.StartsWith(ArcadeFeaturePrefix, System.StringComparison.OrdinalIgnoreCase))
            return GetArcadeFieldName(name);
        return IsFieldName(name) ? name : null;
    }

    /// <summary>A field name in an Arcade expression: "$feature.NAME" or "$feature["NAME"]".</summary>
    internal static string GetArcadeFieldName(string expression)
    {
        string name = expression?.Trim();
        if (string.IsNullOrEmpty(name) || !name.StartsWith("$feature", System.StringComparison.OrdinalIgnoreCase))
            return null;
        name = name.Substring("$feature".Length);
        if (name.StartsWith("."))
            name = name.Substring(1);
        else if (name.Length > 4 && name.StartsWith("[\"") && name.EndsWith("\"]"))
            name = name.Substring(2, name.Length - 4);
        else
            return null;
        return IsFieldName(name) ? name : null;
    }

    private static bool IsFieldName(string name)
    {
        if (name.Length == 0)
            return false;
        foreach (char c in name)
            if (!char.IsLetterOrDigit(c) && c != '_')
                return false;
        return true;
    }
}
