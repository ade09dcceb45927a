/*
 * Gives two connection modes, choosing a server or using a websocket.
 */
namespace Rummy
{
    public enum ConnectionType
    {
        ChooseServer,
        Websocket
    }
}
