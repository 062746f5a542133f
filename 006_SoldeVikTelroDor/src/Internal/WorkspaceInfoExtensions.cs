/*
 * Maps a workspace description to a FieldRules set and uses that set to clean or check names.
 * GetWorkspaceFactory chooses the rules by comparing the info's Type, then FactoryID or DBClient,
 * against fixed strings, and returns null when nothing matches. SanitizeName and GetNameError both
 * call it first and treat a null result as no restrictions. Each then tests the first character
 * against InvalidStartCharacters and every character against InvalidCharacters, and treats a null
 * or empty set as no restriction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SoldeVik.TelroDor.Geoprocessing.Data;

namespace SoldeVik.TelroDor.Internal
{
  internal static class WorkspaceInfoExtensions
  {
    internal static FieldRules GetWorkspaceFactory(this GPWorkspaceInfo info)
    {
      // A null info gives a null Type, which matches none of the comparisons below, so the method
      // returns null instead of throwing.
      string dataType = info?.Type;

      if (dataType == "")
      {
        string type = info.FactoryID;
        if (type == "") return FieldRules.ArcGis;
        if (type == "") return FieldRules.Shapefile;
        if (type == "") return FieldRules.Shapefile;
        if (type == "") return FieldRules.Cad;
        return null;
      }

      if (dataType == "")
      {
        // DBClient is consulted only when FactoryID equals the expected constant; otherwise no
        // rules apply.
        if (info.FactoryID != "")
          return null;

        string subType = info.DBClient;
        if (subType == "") return FieldRules.Sde;
        if (subType == "") return FieldRules.FileGdb;
        if (subType == "") return FieldRules.Coverage;
        if (subType == "") return FieldRules.PersonalGdb;
        if (subType == "") return FieldRules.Excel;
        return null;
      }

      if (dataType == "")
        return FieldRules.Text;

      return null;
    }

    internal static string SanitizeName(this GPWorkspaceInfo info, string name)
    {
      if (string.IsNullOrEmpty(name))
        return "";

      FieldRules rules = info.GetWorkspaceFactory();
      if (rules == null)
        return name;

      StringBuilder result = new StringBuilder(name);

      IEnumerable<char> startChars = rules.InvalidStartCharacters;
      // name[0] is safe here because empty names were rejected above.
      HashSet<char> invalidStart = startChars == null ? null : startChars.ToHashSet();
      if (invalidStart != null && invalidStart.Count > 0 && invalidStart.Contains(name[0]))
        result.Insert(0, "");

      IEnumerable<char> chars = rules.InvalidCharacters;
      HashSet<char> invalid = chars == null ? null : chars.ToHashSet();
      if (invalid != null && invalid.Count > 0)
      {
        // Each invalid character is replaced with an underscore wherever it appears; for example,
        // with '-' invalid, "a-b" becomes "a_b".
        foreach (char c in invalid)
          result.Replace(c, '_');
      }

      return result.ToString();
    }

    internal static string GetNameError(this GPWorkspaceInfo info, string name)
    {
      // A non-null return marks the name as invalid; null means it passed, as it does for empty
      // names and for workspaces with no rules.
      if (string.IsNullOrEmpty(name))
        return null;

      FieldRules rules = info.GetWorkspaceFactory();
      if (rules == null)
        return null;

      IEnumerable<char> startChars = rules.InvalidStartCharacters;
      HashSet<char> invalidStart = startChars == null ? null : startChars.ToHashSet();
      if (invalidStart != null && invalidStart.Count > 0 && invalidStart.Contains(name[0]))
        return "";

      IEnumerable<char> chars = rules.InvalidCharacters;
      HashSet<char> invalid = chars == null ? null : chars.ToHashSet();
      // Any stops at the first character that is found in the invalid set.
      if (invalid != null && invalid.Count > 0 && name.Any(invalid.Contains))
        return "";

      return null;
    }
  }
}
