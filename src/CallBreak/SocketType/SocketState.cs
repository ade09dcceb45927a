/*
 * Lists connection states, from None through Connecting, Open and Running to Error and Disconnect.
 */
namespace CallBreak.SocketType
{
    public enum SocketState
    {
        None, Close, Connecting, Open, Running, Error, Disconnect
    }
}
