/*
 * Names the authentication schemes; Unknown is 0, so it is the default value.
 */
namespace BestHTTP.Authentication
{
    public enum AuthenticationTypes
    {
        Unknown,
        Basic,
        Digest
    }
}
