namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder025
    {
        public static object GetWhen(TimeStamp stamp) => stamp.When;
    }
}
