/*
 * Declares a static class, which can be neither instantiated nor derived from.
 * It reads "/name:value" or "-name:value" arguments (a bare "/name" has an empty value) into a table whose
 * names ignore case; other arguments are skipped.
 */
namespace ObriNo.Licensing.Desktop.Manager.Toolkit
{
    using System;
    using System.Collections.Generic;

    public static class CommandLineInterpreter
    {
        public static IDictionary<string, string> Parse(IEnumerable<string> args)
        {
            Dictionary<string, string> arguments = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (string arg in args)
            {
                if (string.IsNullOrEmpty(arg) || (arg[0] != '/' && arg[0] != '-'))
                {
                    continue;
                }
                int colon = arg.IndexOf(':');
                arguments[colon < 0 ? arg.Substring(1) : arg.Substring(1, colon - 1)] = colon < 0 ? string.Empty : arg.Substring(colon + 1);
            }
            return arguments;
        }
    }
}
