/*
 * Marks this assembly for TypeResolver: a type name qualified with the assembly holding
 * DynamicMethodBuilder resolves to this one. No member of it is called.
 */
namespace Licensing
{
    internal static class DynamicMethodBuilder
    {
    }
}
