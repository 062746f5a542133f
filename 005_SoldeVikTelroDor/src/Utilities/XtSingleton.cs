namespace SoldeVik.TelroDor.Utilities
{
    internal class XtSingleton<T> where T : class, new() 
    {
        private XtSingleton()
        {
        }

        public static T Instance
        {
            get { return XtSingletonCreator._classInstance; }
        }

        private class XtSingletonCreator
        {
            // ReSharper disable once InconsistentNaming
            // EXPLICIT STATIC CONSTRUCTOR TO TELL C# COMPILER DON'T MARK TYPE AS beforefieldinit
            static XtSingletonCreator()
            {
                _classInstance = new T();
            }

            internal static readonly T _classInstance;
        }
    }
}
