namespace galvotor.Library.Communication
{
    /// <summary>
    /// Parts of the corporate-rating portal URLs that <see cref="CrPortalHelper"/> puts together.
    /// The portal's hosts are not part of this code: every environment points at this machine.
    /// </summary>
    public static class Consts
    {
        public const string http = "http";
        public const string https = "https";
        public const string doubleSep = "://";
        public const string sep = ":";
        public const string BackOfficeLocalDevAdress = "localhost";
        public const string BackOfficeTestAdress = "localhost";
        public const string BackOfficeTestPort = "";
        public const string PortalThirdParty = "localhost";
        public const string PortalThirdPartyPort = "";
    }
}
