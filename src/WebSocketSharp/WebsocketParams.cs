/*
 * Defines byte-sized enums for WebSocket frames (byte order, compression, frame bits and opcodes)
 * and a connection state.
 */
using UnityEngine;

namespace WebSocketSharp
{
    public enum ByteOrder : byte
    {
        Little,
        Big
    }
    public enum CompressionMethod : byte
    {
        None,
        Deflate
    }
    internal enum Fin : byte
    {
        More,
        Final
    }
    internal enum Mask : byte
    {
        Unmask,
        Mask
    }
    /// <summary>
    /// The values are the WebSocket frame opcodes, where 8, 9 and 10 mark control frames.
    /// </summary>
    public enum Opcode : byte
    {
        Cont = 0,
        Text = 1,
        Binary = 2,
        Close = 8,
        Ping = 9,
        Pong = 10
    }
    internal enum Rsv : byte
    {
        Off,
        On
    }
    /// <summary>
    /// Stored as ushort, and Connecting is 0, so a default value reads as Connecting.
    /// </summary>
    public enum WebSocketState : ushort
    {
        Connecting,
        Open,
        Closing,
        Closed
    }
}
