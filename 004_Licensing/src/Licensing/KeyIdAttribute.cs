/*
 * Tags each member of the licensing contracts with its slot number (KeyId), counted from 0 in
 * declaration order.
 */
using System;

namespace Licensing
{
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = false)]
    public sealed class KeyIdAttribute : Attribute
    {
        public KeyIdAttribute(int id)
        {
            this.Id = id;
        }

        public int Id { get; }
    }
}
