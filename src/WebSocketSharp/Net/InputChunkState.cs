/*
 * Tracks progress through a chunked body: none, body, body finished, or trailer.
 */
namespace WebSocketSharp.Net
{
  internal enum InputChunkState
  {
    None,
    Body,
    BodyFinished,
    Trailer
  }
}
