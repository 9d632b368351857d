namespace galvotor.Library.DataProviders.Xml.Generic.Webservices.Octopus
{
    /// <summary>
    /// Body of the token request; the lower-case names are the JSON names.
    /// </summary>
    public class Credentials
    {
        public string user { get; set; }
        public string password { get; set; }
    }

    /// <summary>
    /// Answer of the token request.
    /// </summary>
    public class AccessToken
    {
        public string token { get; set; }
    }

    /// <summary>
    /// Answer of the dossier token request.
    /// </summary>
    public class DossierToken
    {
        public string Dossiertoken { get; set; }
    }

    /// <summary>
    /// Error body the service returns with a failed call.
    /// </summary>
    public class ErrorObject
    {
        public string ErrorMessage { get; set; }
        public string technicalInfo { get; set; }
    }
}
