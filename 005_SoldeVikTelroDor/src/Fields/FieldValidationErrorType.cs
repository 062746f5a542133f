/*
 * Classifies why a proposed field name fails validation, giving most failures a localized name and
 * a separate longer description.
 */
using System;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.Fields
{
    [Serializable]
    public enum FieldValidationErrorType
    {
        /// <summary>
        /// NoError is 0, so a default or freshly created value reports no error. Like Custom, it
        /// has no resource attributes.
        /// </summary>
        NoError = 0,
        [LocalizedDisplayName(typeof(Properties.Resources), "XtFieldValidationErrorType_SqlReservedWord")]
        [LocalizedDescription(typeof(Properties.Resources), "XtFieldValidationErrorType_SqlReservedWord_Description")]
        SqlReservedWord = 1,
        [LocalizedDisplayName(typeof(Properties.Resources), "XtFieldValidationErrorType_InvalidNameLength")]
        [LocalizedDescription(typeof(Properties.Resources), "XtFieldValidationErrorType_InvalidNameLength_Description")]
        InvalidNameLength = 2,
        [LocalizedDisplayName(typeof(Properties.Resources), "XtFieldValidationErrorType_DuplicatedName")]
        [LocalizedDescription(typeof(Properties.Resources), "XtFieldValidationErrorType_DuplicatedName_Description")]
        DuplicatedName = 3,
        [LocalizedDisplayName(typeof(Properties.Resources), "XtFieldValidationErrorType_InvalidCharacter")]
        [LocalizedDescription(typeof(Properties.Resources), "XtFieldValidationErrorType_InvalidCharacter_Description")]
        InvalidCharacter = 4,
        /// <summary>
        /// Custom carries no display name or description attributes, so a localized-name lookup
        /// finds nothing for it and the text has to come from elsewhere.
        /// </summary>
        Custom = 5
    }
}
