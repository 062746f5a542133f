using System;

namespace SoldeVik.TelroDor.Internal
{
    internal interface IResource : IDisposable
    {
        string FileName { get; }
    }
}
