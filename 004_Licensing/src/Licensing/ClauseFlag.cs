/*
 * Clause kinds. Filter, Finally and Fault are single bits, and plain Clause is zero.
 */
namespace Licensing
{
    internal enum ClauseFlag
    {
        Clause = 0,

        Filter = 1,

        Finally = 2,

        Fault = 4
    }
}
