namespace galvotor.Library.WcfClientManager
{
    public static class Globals
    {
        /// <summary>
        /// The session cookie of the portal: the interceptor sends it with every call and stores
        /// the one the portal sets in a reply.
        /// </summary>
        public static string Cookie;
    }
}
