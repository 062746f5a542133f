/*
 * Why a proposed field name fails validation (the values of 005's FieldValidationErrorType).
 */
namespace SoldeVik.TelroDor.Internal
{
    public enum FieldValidationErrorType
    {
        NoError = 0,
        SqlReservedWord = 1,
        InvalidNameLength = 2,
        DuplicatedName = 3,
        InvalidCharacter = 4,
        Custom = 5
    }
}
