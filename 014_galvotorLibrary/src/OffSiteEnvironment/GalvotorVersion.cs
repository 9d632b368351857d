namespace galvotor.Library.OffSiteEnvironment
{
    /// <summary>
    /// The content of a product folder's version file: which product it is, the branch it was
    /// built for and the change set it was built from.
    /// </summary>
    public class GalvotorVersion
    {
        public string ProductName { get; set; }

        public EnvironmentEnum Branch { get; set; }

        public long SolutionChangeSet { get; set; }
    }
}
