// Stand-in for BestHTTP's WebSocketFrameTypes enum (no package serves it): the frame opcodes for
// IWebSocketFrameWriter.cs to name, not the original.
namespace BestHTTP.WebSocket.Frames
{
    /// <summary>
    /// The websocket frame opcodes (RFC 6455) that IWebSocketFrameWriter.Type gives.
    /// </summary>
    public enum WebSocketFrameTypes : byte
    {
        Continuation = 0,
        Text = 1,
        Binary = 2,
        ConnectionClose = 8,
        Ping = 9,
        Pong = 10
    }
}
