namespace galvotor.Library.Serialization
{
    /// <summary>
    /// A serialized object together with the version of the format its migrator wrote.
    /// </summary>
    public class VersionedSerializedObject
    {
        public int Version { get; set; }

        public string Object { get; set; }
    }
}
