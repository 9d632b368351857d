namespace galvotor.Library.DataProviders.Xml.Generic.Webservices.Octopus
{
    /// <summary>
    /// Settings for the Octopus REST service: the address, the basic credentials and the software
    /// house id sent with every token request.
    /// </summary>
    public class OctopusConfig
    {
        /// <summary>
        /// The software house id of the product's own Octopus account (UseGalvotor). The id is not
        /// part of the code; like the e-conomic app token it is a value to fill in.
        /// </summary>
        public const string SoftwareHouseUuid_Galvotor = "YOUR_OCTOPUS_SOFTWARE_HOUSE_UUID";

        #region Init

        private string webserviceUrl;
        private string user;
        private string password;
        private string softwareHouseUuid;
        #endregion
        #region Properties

        public string WebserviceUrl { get => webserviceUrl; set => webserviceUrl = value; }
        public string User { get => user; set => user = value; }
        public string Password { get => password; set => password = value; }
        public string SoftwareHouseUuid { get => softwareHouseUuid; set => softwareHouseUuid = value; }

        #endregion
    }
}
