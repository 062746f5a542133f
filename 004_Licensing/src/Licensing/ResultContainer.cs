/*
 * Pairs a ConnectionState with an untyped payload. A default instance has state Type2 and a null
 * payload.
 */
namespace Licensing
{
    internal struct ResultContainer
    {
        public ConnectionState State;

        public object Payload;
    }
}
