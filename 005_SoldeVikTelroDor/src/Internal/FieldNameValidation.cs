/*
 * Checks table, field and dataset names and either logs problems or returns a corrected name. The
 * two IMessageLog extensions run ordered checks and add at most one message per name; they return
 * the same log so calls can be chained. ValidateDatastoreName picks a rule set from the datastore
 * type: shapefile folders go to ValidateDatasetName, geodatabases to ValidateGeodatabaseName, and
 * other stores keep the name unchanged. Both validators apply fixes one after another to a working
 * copy and record an error in NameValidationResult.
 */
using ArcGIS.Core.Data;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using SoldeVik.TelroDor.Utilities;
using SoldeVik.TelroDor.Tools.Settings;
using SoldeVik.Core.Data.Fields;
using SoldeVik.TelroDor.Fields;
using SoldeVik.TelroDor.UI.Dialogs;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// Checks names of tables, fields and datasets against the rules of their datastore
    /// and reports or corrects the problems found.
    /// </summary>
    internal static class FieldNameValidation
    {
        /// <summary>
        /// Carries the name as given, the name after every correction, and the recorded error;
        /// Create starts with both names equal and leaves Error at its default value.
        /// </summary>
        internal sealed class NameValidationResult
        {

            public bool IsValid => Error == FieldValidationErrorType.NoError;
            public string ValidName { get; set; }
            public string OriginalName { get; set; }
            public FieldValidationErrorType Error { get; set; }
            public static NameValidationResult Create(string name)
            {
                var validation = new NameValidationResult();

                validation.OriginalName = name;
                validation.ValidName = name;

                return validation;
            }
        }

        private const string ReplacementPrefix = "_";

        /// <summary>
        /// Only the first failing check adds a message, so a name with several problems gets one
        /// report. A name that passes every check and is not already present at the location adds
        /// nothing.
        /// </summary>
        internal static IMessageLog ValidateFieldName(this IMessageLog log, string location, string name)
        {
            // The dot test looks at the name without its last extension, so "roads.shp" passes
            // while "a.b.shp" fails because "a.b" still holds a dot.
            if (!NameRules.TryGetValidName(location, name, out _)
                || Path.GetFileNameWithoutExtension(name).Contains('.'))
            {
                log.AddError(Strings.MSG_NAME_RefusedExtension, ErrorSeverity.High);
            }
            else if (!NameRules.IsWithinLengthLimit(location, name))
            {
                log.AddError(Strings.CODE_EditorException_ModifyLayerName, ErrorSeverity.Medium);
            }
            else if (!NameRules.LocationExists(location))
            {
                log.AddError(string.Format(Strings.MSG_LayerNamesNoDots, location), ErrorSeverity.High);
            }
            else if (NameRules.NameExists(location, name))
            {
                // The setting chooses between two case-mismatch warnings and their levels; neither
                // stops the name from being used.
                if (XtSingleton<BehaviorSettings>.Instance.AutoFixCase)
                {
                    log.AddWarning(Strings.MSG_LayerCaseMismatch, WarningLevel.Unspecified);
                }
                else
                {
                    log.AddWarning(Strings.MSG_LayerCaseMismatchRep, WarningLevel.Low);
                }
            }

            return log;
        }

        internal static IMessageLog ValidateTableName(this IMessageLog log, Geodatabase geodatabase, string name)
        {
            // Names in a database connection may be qualified with database and owner; only the table part is checked.
            if (geodatabase.GetConnector() is DatabaseConnectionProperties)
            {
                SQLSyntax sQLSyntax = geodatabase.GetSQLSyntax();

                if (sQLSyntax != null)
                {
                    var (_, _, tableName) = sQLSyntax.ParseTableName(name);
                    name = tableName;
                }
            }

            // No reserved length is passed, so the whole limit from the geodatabase profile is
            // available to the table part.
            var validation = ValidateGeodatabaseName(geodatabase, name, 0);
            if (!validation.IsValid)
            {
                // Length problems are logged as Medium and every other validation error as High.
                // Returning here means the existing-table warning is only checked for names that
                // passed validation.
                if (validation.Error == FieldValidationErrorType.InvalidNameLength)
                {
                    log.AddError(string.Format(Strings.CODE_EditorException_InvalidTableName, name), ErrorSeverity.Medium);
                }
                else
                {
                    log.AddError(Strings.MSG_NAME_RefusedExtension, ErrorSeverity.High);
                }
                return log;
            }

            if (NameRules.MatchesExistingTable(geodatabase, name))
            {
                if (XtSingleton<BehaviorSettings>.Instance.AutoFixCase)
                {
                    log.AddWarning(Strings.MSG_LayerCaseMismatch, WarningLevel.Unspecified);
                }
                else
                {
                    log.AddWarning(Strings.MSG_LayerCaseMismatchRep, WarningLevel.Low);
                }
            }
            return log;
        }

        /// <summary>
        /// File-system stores that are not shapefile folders, and datastores of any other type, get
        /// a result whose ValidName equals the input.
        /// </summary>
        internal static NameValidationResult ValidateDatastoreName(Datastore datastore, string name, int reservedLength = 0)
        {
            ArgumentGuard.NotNull(name, nameof(name));
            if (datastore is FileSystemDatastore fileSystemDatastore)
            {
                if (fileSystemDatastore.GetConnector() is FileSystemConnectionPath connectionPath
                    && connectionPath.Type == FileSystemDatastoreType.Shapefile)
                {
                    return ValidateDatasetName(datastore, name, reservedLength);
                }
                return NameValidationResult.Create(name);
            }
            if (datastore is Geodatabase geodatabase)
            {
                return ValidateGeodatabaseName(geodatabase, name, reservedLength);
            }
            return NameValidationResult.Create(name);
        }

        /// <summary>
        /// The steps run in a fixed order on the working name. Error is only set while IsValid is
        /// still true, so it keeps the first problem found, while ValidName gets every fix.
        /// </summary>
        internal static NameValidationResult ValidateGeodatabaseName(Geodatabase geodatabase, string name, int reservedLength = 0)
        {
            NameValidationResult validation = NameValidationResult.Create(name);
            FieldTypeProfile profile = FieldTypeProfile.FromGeodatabase(geodatabase);
            HashSet<char> invalidCharacters = profile.InvalidCharacters.ToHashSet();
            if (name.Length > 0)
            {
                // Only the first character is tested against InvalidCharacters; a bad first
                // character is kept and an underscore is put in front of it.
                if (invalidCharacters.Contains(name[0]))
                {
                    validation.Error = FieldValidationErrorType.InvalidCharacter;
                    name = "_" + name;
                }
            }
            StringComparer comparer = ((!profile.IsCaseSensitive) ? StringComparer.InvariantCultureIgnoreCase : StringComparer.InvariantCulture);
            // The reserved-word test uses the name after any prefix from the step above. Case
            // sensitivity follows the profile, so with a case-insensitive profile "select" matches
            // SELECT and becomes "_select".
            if (profile.ReservedWords.Contains(name, comparer))
            {
                if (validation.IsValid)
                {
                    validation.Error = FieldValidationErrorType.SqlReservedWord;
                }
                name = "_" + name;
            }
            IEnumerable<char> regexCharacters = profile.AllowedChars ?? Array.Empty<char>();
            // Builds a negated character class of the allowed characters. Regex.Escape does not
            // escape ']' or '-', so they get a backslash by hand to stay literal inside the
            // brackets. IgnoreCase lets either case of an allowed letter pass. If letters, digits
            // and '_' are allowed, "my field" becomes "my_field".
            Regex regex = ((!regexCharacters.Any()) ? null : new Regex("[^" + string.Join(string.Empty, regexCharacters.Select((char s) => (s == ']' || s == '-') ? "\\" + s : Regex.Escape(s.ToString()))) + "]", RegexOptions.IgnoreCase));
            if (regex != null && regex.IsMatch(name))
            {
                if (validation.IsValid)
                {
                    validation.Error = FieldValidationErrorType.InvalidCharacter;
                }
                name = regex.Replace(name, "_");
            }
            int? maxSize = profile.MaxFieldNameLength;
            // A missing limit falls back to int.MaxValue. The reserved length is taken off the
            // limit, so a limit of 64 with reservedLength 4 leaves 60.
            int maxLength = maxSize.GetValueOrDefault(int.MaxValue) - reservedLength;
            if (name.Length <= 0 || name.Length > maxLength)
            {
                if (validation.IsValid)
                {
                    validation.Error = FieldValidationErrorType.InvalidNameLength;
                }
                // An empty name is flagged, but it stays empty because Math.Min gives a length of
                // 0.
                name = name.Substring(0, Math.Min(name.Length, maxLength));
            }
            validation.ValidName = name;
            return validation;
        }

        /// <summary>
        /// Unlike the geodatabase version, this version sets Error directly in each character step.
        /// A later dot fix therefore overwrites an earlier error.
        /// </summary>
        internal static NameValidationResult ValidateDatasetName(Datastore datastore, string name, int reservedLength = 0)
        {
            NameValidationResult validation = NameValidationResult.Create(name);
            string path = datastore.GetDatastorePath();
            // When the path rules reject the name, their suggested name replaces it before the
            // remaining steps run.
            if (!NameRules.TryGetValidName(path, name, out string validName))
            {
                name = validName;
                validation.Error = FieldValidationErrorType.InvalidCharacter;
            }
            if (name.Contains('.'))
            {
                name = name.Replace('.', '_');
                validation.Error = FieldValidationErrorType.InvalidCharacter;
            }
            // The length limit shrinks as the datastore path grows. For a 20-character path and no
            // reserved length, it is 259 - 21 - 4 - 10 = 224.
            int maxLength = 259 - (path.Length + 1) - 4 - 10 - reservedLength;
            if (name.Length <= 0 || name.Length > maxLength)
            {
                if (validation.IsValid)
                {
                    validation.Error = FieldValidationErrorType.InvalidNameLength;
                }
                name = name.Substring(0, Math.Min(name.Length, maxLength));
            }
            validation.ValidName = name;

            return validation;
        }
    }
}
