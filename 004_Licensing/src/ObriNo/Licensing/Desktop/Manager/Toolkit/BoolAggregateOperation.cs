/*
 * Picks how several bools combine; And, value zero, is the default.
 */
namespace ObriNo.Licensing.Desktop.Manager.Toolkit
{
    using System;

    [Serializable]
    public enum BoolAggregateOperation
    {
        And = 0,
        Or = 1
    }
}
