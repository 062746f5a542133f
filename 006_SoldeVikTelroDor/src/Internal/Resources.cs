/*
 * Exposes localized message strings as static properties, each looked up by its own name in one
 * resource manager that is built on first use and then reused; Culture selects the culture for
 * every later lookup.
 */
using System.Globalization;
using System.Resources;

namespace SoldeVik.TelroDor.Internal
{
    internal static class Resources
    {
        /// <summary>
        /// Cached manager; stays null until ResourceManager is first read.
        /// </summary>
        private static ResourceManager resourceMan;

        /// <summary>
        /// The ??= builds the manager only on first read, from this class's full name and assembly,
        /// so later reads return the same object.
        /// </summary>
        internal static ResourceManager ResourceManager => resourceMan ??= new AbsentResourceManager(typeof(Resources).FullName, typeof(Resources).Assembly);

        /// <summary>
        /// Passed to every lookup below; null unless a caller assigns it.
        /// </summary>
        internal static CultureInfo Culture { get; set; }

        /// <summary>
        /// nameof keeps each resource key equal to its property name, so renaming a property also
        /// changes the key it looks up.
        /// </summary>
        internal static string CML_List_Separator => ResourceManager.GetString(nameof(CML_List_Separator), Culture);

        internal static string CMLFolder_Folder => ResourceManager.GetString(nameof(CMLFolder_Folder), Culture);

        internal static string FieldValidation_SqlReservedWord => ResourceManager.GetString(nameof(FieldValidation_SqlReservedWord), Culture);

        internal static string FieldValidation_InvalidNameLength => ResourceManager.GetString(nameof(FieldValidation_InvalidNameLength), Culture);

        internal static string FieldValidation_ExistsInScope => ResourceManager.GetString(nameof(FieldValidation_ExistsInScope), Culture);

        internal static string FieldValidation_Invalid => ResourceManager.GetString(nameof(FieldValidation_Invalid), Culture);

        internal static string FieldValidation_ReadOnlyMatch => ResourceManager.GetString(nameof(FieldValidation_ReadOnlyMatch), Culture);

        internal static string FieldValidation_TypeMismatch => ResourceManager.GetString(nameof(FieldValidation_TypeMismatch), Culture);

        internal static string FieldValidation_DuplicatedName => ResourceManager.GetString(nameof(FieldValidation_DuplicatedName), Culture);

        internal static string FieldValidation_InvalidCharacter => ResourceManager.GetString(nameof(FieldValidation_InvalidCharacter), Culture);

        internal static string FieldValidation_RenamedTo => ResourceManager.GetString(nameof(FieldValidation_RenamedTo), Culture);

        internal static string FieldLengthInvalid => ResourceManager.GetString(nameof(FieldLengthInvalid), Culture);
    }
}
