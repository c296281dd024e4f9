namespace BestHTTP.Forms
{
    /// <summary>
    /// Determines rules for sending fields and name-value pairs.
    /// If you'll try to send a binary with this forms, try HTTPFormUsage.Multipart instead.
    /// </summary>
    public enum HTTPFormUsage
    {
        /// <summary>
        /// URLEncoded if all the fields are text based(no HTTPMultiPartForm or ByteArrayForm), otherwise Multipart.
        /// </summary>
        Automatic,

        /// <summary>
        /// Send as a x-www-form-urlencoded.
        /// </summary>
        UrlEncoded,

        /// <summary>
        /// Send the fields with multipart/form-data.
        /// </summary>
        Multipart,

        /// <summary>
        /// Use Unity's WWWForm class. The HTTPRequest's MethodType should be POST!
        /// </summary>
        Unity
    }
}
