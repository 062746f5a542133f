using System.Net;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder266
    {
        public static string Prepare(string text) => WebUtility.HtmlDecode(text);
    }
}
