/*
 * Names the line-ending states: none, after a CR, or after an LF.
 */
namespace WebSocketSharp.Net
{
  internal enum LineState
  {
    None,
    CR,
    LF
  }
}
