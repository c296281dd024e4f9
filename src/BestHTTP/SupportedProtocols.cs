/*
 * Internal tag that tells plain HTTP apart from WebSocket; HTTP is the default.
 */
namespace BestHTTP
{
    internal enum SupportedProtocols
    {
        HTTP,
        WebSocket
    }
}
