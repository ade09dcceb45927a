/*
 * Marks whether an HTTP request is being read at its request line or its headers.
 */
namespace WebSocketSharp.Net
{
  internal enum InputState
  {
    RequestLine,
    Headers
  }
}
