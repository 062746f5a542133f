namespace SoldeVik.TelroDor.Internal
{
#pragma warning disable 1591

    public class ErrorInfo
    {
        public int Code { get; set; }

        public string Message { get; set; }
    }

#pragma warning restore 1591
}
