/*
 * Carries three strings for an event, each taken from the constructor and not settable from
 * outside the class.
 */
using System;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class TripleTextEventArgs(string firstValue, string secondValue, string thirdValue) : EventArgs
    {
        public string FirstValue { get; private set; } = firstValue;
        public string SecondValue { get; private set; } = secondValue;
        public string ThirdValue { get; private set; } = thirdValue;
    }
}
