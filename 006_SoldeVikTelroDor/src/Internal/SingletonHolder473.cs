namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder473
    {
        // The field an elevation expression names: "[NAME]", "$feature.NAME" or "NAME"; null when it is not a plain field.
        public static string GetCleanedFieldName(string expression)
        {
            string name = expression.Trim();
            if (name.StartsWith("$feature.", System.StringComparison.OrdinalIgnoreCase))
                name = name.Substring("$feature.".Length);
            else if (name.Length > 1 && name[0] == '[' && name[name.Length - 1] == ']')
                name = name.Substring(1, name.Length - 2);
            foreach (char c in name)
                if (!char.IsLetterOrDigit(c) && c != '_')
                    return null;
            return name;
        }
    }
}
