/*
 * Request methods; Get is explicitly 0, so it is the default value.
 */
namespace BestHTTP
{
    public enum HTTPMethods
    {
        Get = 0,
        Head,
        Post,
        Put,
        Delete,
        Patch
    }
}
