/*
 * Flag values for HTTP authentication schemes, each on its own bit so they combine; for example
 * Digest | Basic is 9.
 */
using System;

namespace WebSocketSharp.Net
{
  [Flags]
  public enum AuthenticationSchemes
  {
    None = 0,
    Digest = 1,
    Basic = 8,
    Anonymous = 32768
  }
}
