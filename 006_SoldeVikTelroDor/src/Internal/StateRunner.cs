namespace SoldeVik.TelroDor.Internal
{
#pragma warning disable 1591

    public static class StateRunner
    {
        public static void RunStates()
        {
            ConnectionState state = SingletonHolder3142.sno(SingletonHolder0722.rux());
            switch (state)
            {
                case ConnectionState.Disconnected:
                    throw SingletonHolder3172.snu();
                case ConnectionState.Refused:
                    throw SingletonHolder3152.snq();
                case ConnectionState.TimedOut:
                    throw SingletonHolder3162.sns();
                case ConnectionState.Faulted:
                    throw SingletonHolder3182.snw();
            }
        }
    }

#pragma warning restore 1591
}
